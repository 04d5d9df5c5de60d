// Stand-in for Photon PUN's PhotonNetwork (the Photon cloud is not reached): one local client in process; the cloud's rooms and
// the other players are simulated (PhotonCloud). Connecting and joining step their state over the next frames (EngineHost.FrameStarted).
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Connect, join and disconnect calls only queue actions in steps, and Step, run at each
/// EngineHost.FrameStarted, takes one per frame. So the client moves through ClientState one value
/// per frame, unlike PUN, whose timing follows the server, and callbacks go out by
/// PhotonCloud.Send. LoadLevel holds the queue until EngineHost has switched the level. Drop and a
/// failed join clear the queue.
/// </summary>
public enum ClientState { PeerCreated, ConnectingToNameServer, Authenticating, ConnectingToMasterserver, ConnectedToMaster, JoinedLobby, ConnectingToGameserver, Joining, Joined, Disconnected }
public enum DisconnectCause { }
public enum PhotonTargets { All, Others }

public class RoomOptions
{
	public bool isVisible = true;
	public bool isOpen = true;
	public byte maxPlayers;	// 0: no limit
}

public class RoomInfo
{
	public string name;
	public byte maxPlayers;
	public bool open = true, visible = true;
	public string version;	// the game version (lobby) it is listed in; null: every version
	public readonly List<PhotonPlayer> players = new List<PhotonPlayer>();
	public int playerCount { get { return players.Count; } }
	internal int masterId, nextId = 1;
}

public class Room : RoomInfo
{
}

public class PhotonPlayer
{
	public int ID;
	public string name;
	public readonly bool isLocal;
	public readonly ExitGames.Client.Photon.Hashtable customProperties = new ExitGames.Client.Photon.Hashtable();

	public PhotonPlayer(bool isLocal, int actorID, string name)
	{
		this.isLocal = isLocal;
		ID = actorID;
		this.name = name;
	}

	public void SetCustomProperties(ExitGames.Client.Photon.Hashtable props)
	{
		// Only this local table changes; unlike PUN, nothing is sent to other clients and no
		// properties-changed callback follows.
		foreach (KeyValuePair<object, object> kv in props) {
			if (kv.Value == null) customProperties.Remove(kv.Key);
			else customProperties[kv.Key] = kv.Value;
		}
	}

	public override string ToString()
	{
		return "#" + ID + " '" + name + "'";
	}
}

namespace ExitGames.Client.Photon
{
	public class Hashtable : Dictionary<object, object>
	{
		public new object this[object key] {
			get { object v; TryGetValue(key, out v); return v; }
			set { base[key] = value; }
		}
	}
}

public static class PhotonNetwork
{
	public static ClientState connectionStateDetailed { get; private set; }
	public static bool automaticallySyncScene;
	public static PhotonPlayer player { get; private set; }
	public static Room room { get; private set; }
	static readonly List<Action> steps = new List<Action>();	// one step a frame
	static bool loading;	// LoadLevel holds the messages until the level is switched

	static PhotonNetwork()
	{
		Clear();
		EngineHost.FrameStarted += Step;
		EngineHost.Resetting += Clear;
	}

	static void Clear()
	{
		connectionStateDetailed = ClientState.PeerCreated;
		automaticallySyncScene = false;
		player = new PhotonPlayer(true, -1, string.Empty);
		room = null;
		steps.Clear();
		loading = false;
	}

	static void Step()
	{
		if (loading) {
			if (EngineHost.PendingLevel == null) loading = false;	// the new level runs its Awake/Start this frame; messages go on next frame
			return;
		}
		if (steps.Count == 0) return;
		Action a = steps[0];
		steps.RemoveAt(0);
		a();
	}

	static void To(ClientState s)
	{
		steps.Add(delegate { connectionStateDetailed = s; });
	}

	public static string playerName { get { return player.name; } set { player.name = value; } }
	public static bool connected { get { return connectionStateDetailed != ClientState.PeerCreated && connectionStateDetailed != ClientState.Disconnected && connectionStateDetailed != ClientState.ConnectingToNameServer; } }
	public static bool isMasterClient { get { return room != null && room.masterId == player.ID; } }
	public static PhotonPlayer[] playerList { get { return room == null ? new PhotonPlayer[0] : room.players.ToArray(); } }
	public static int countOfRooms { get { return connected ? PhotonCloud.Listed(false).Count : 0; } }
	public static int GetPing() { return PhotonCloud.ping; }

	public static int countOfPlayersInRooms {
		get {
			int n = 0;
			if (connected) foreach (Room r in PhotonCloud.Listed(false)) n += r.playerCount;
			return n;
		}
	}

	public static RoomInfo[] GetRoomList()
	{
		return connected && room == null ? PhotonCloud.Listed(true).ToArray() : new RoomInfo[0];
	}

	public static bool ConnectUsingSettings(string gameVersion)
	{
		if (connectionStateDetailed != ClientState.PeerCreated && connectionStateDetailed != ClientState.Disconnected) {
			Debug.LogWarning("ConnectUsingSettings: already connected (" + connectionStateDetailed + ")");
			return false;
		}
		PhotonCloud.gameVersion = gameVersion;
		connectionStateDetailed = ClientState.ConnectingToNameServer;
		steps.Add(delegate {
			if (!PhotonCloud.maxCcuReached) { connectionStateDetailed = ClientState.Authenticating; return; }
			Drop();
			PhotonCloud.Send("OnPhotonMaxCccuReached");
			PhotonCloud.Send("OnDisconnectedFromPhoton");
		});
		To(ClientState.ConnectingToMasterserver);
		To(ClientState.ConnectedToMaster);
		steps.Add(delegate {
			connectionStateDetailed = ClientState.JoinedLobby;
			PhotonCloud.Send("OnJoinedLobby");
		});
		return true;
	}

	public static void Disconnect()
	{
		if (connectionStateDetailed == ClientState.PeerCreated || connectionStateDetailed == ClientState.Disconnected) return;
		Drop();
		steps.Add(delegate { PhotonCloud.Send("OnDisconnectedFromPhoton"); });
	}

	internal static void Drop()
	{
		steps.Clear();
		connectionStateDetailed = ClientState.Disconnected;
		if (room == null) return;
		PhotonCloud.Leave(player, false);
		room = null;
		player.ID = -1;
	}

	static bool Ready(string op)
	{
		if ((connectionStateDetailed == ClientState.JoinedLobby || connectionStateDetailed == ClientState.ConnectedToMaster) && steps.Count == 0) return true;
		Debug.LogError(op + " failed: the client is not in the lobby (" + connectionStateDetailed + ")");
		return false;
	}

	public static bool CreateRoom(string roomName, RoomOptions roomOptions, object typedLobby)
	{
		if (!Ready("CreateRoom")) return false;
		RoomOptions o = roomOptions ?? new RoomOptions();
		Join("OnPhotonCreateRoomFailed", delegate {
			if (PhotonCloud.Find(roomName) != null) return "A game with this name exists already";
			Room r = PhotonCloud.OpenRoom(roomName, 0, o.maxPlayers, o.isOpen, o.isVisible);
			r.version = PhotonCloud.gameVersion;
			return r;
		});
		return true;
	}

	public static bool JoinRoom(string roomName)
	{
		if (!Ready("JoinRoom")) return false;
		Join("OnPhotonJoinRoomFailed", delegate {
			Room r = PhotonCloud.Find(roomName);
			if (r == null) return "Game does not exist";
			if (!r.open) return "Game closed";
			if (r.maxPlayers > 0 && r.playerCount >= r.maxPlayers) return "Game full";
			return r;
		});
		return true;
	}

	public static bool JoinRandomRoom()
	{
		if (!Ready("JoinRandomRoom")) return false;
		Join("OnPhotonRandomJoinFailed", delegate {
			foreach (Room r in PhotonCloud.Listed(true))
				if (r.open && (r.maxPlayers == 0 || r.playerCount < r.maxPlayers)) return r;
			return "No match found";
		});
		return true;
	}

	// pick answers the room to join, or why not
	static void Join(string failed, Func<object> pick)
	{
		Room target = null;
		steps.Add(delegate {
			object o = pick();
			target = o as Room;
			if (target != null) { connectionStateDetailed = ClientState.ConnectingToGameserver; return; }
			steps.Clear();
			connectionStateDetailed = ClientState.JoinedLobby;
			// PUN passes these failure callbacks the return code and then the message; this array
			// holds only the message string.
			PhotonCloud.Send(failed, new object[] { o });
		});
		To(ClientState.Joining);
		steps.Add(delegate {
			player.ID = target.nextId++;
			target.players.Add(player);
			if (target.playerCount == 1) target.masterId = player.ID;
			room = target;
			connectionStateDetailed = ClientState.Joined;
			PhotonCloud.Send("OnJoinedRoom");
		});
	}

	public static void LoadLevel(string levelName)
	{
		loading = true;
		Application.LoadLevel(levelName);
	}

	// the driver's stand-in for a prefab kept in a Resources folder
	public static void RegisterPrefab(string name, GameObject prefab)
	{
		PhotonCloud.prefabs[name] = prefab;
	}

	public static GameObject Instantiate(string prefabName, Vector3 position, Quaternion rotation, int group)
	{
		if (room == null) {
			Debug.LogError("PhotonNetwork.Instantiate " + prefabName + ": not in a room");
			return null;
		}
		return PhotonCloud.Spawn(prefabName, position, rotation, player.ID);
	}

	public static void Destroy(GameObject targetGo)
	{
		// Unlike PUN, which removes the object on every client in the room, this only destroys it
		// locally.
		UnityEngine.Object.Destroy(targetGo);
	}
}
