/*
 * Handles the Photon connection lifecycle for a multiplayer session. Once the lobby is joined, the
 * "multiplayer" preference picks one of three paths: create a room, join a named room, or join a
 * random one. If no random room is found, a public room with a generated name is created instead.
 * On entering a room, the local player's selected car settings are published as Photon custom
 * properties before the car is spawned. Disconnect callbacks use the static connected flag to
 * choose between a reconnect window and a count of failed attempts.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
public class ConnectInGame : Photon.MonoBehaviour {
	public Text ConnectionText;
	public static bool connected;
	public GameObject ReconectWindows;
	int count_connect = 0;
	bool one_connect = true;
	public static string network_state = null;
	public virtual void Awake(){
	}
	private string message = string.Empty;

	public virtual void OnJoinedLobby(){
		// These preferences must hold valid text before the lobby is joined. A missing key gives
		// an empty string, which bool.Parse and int.Parse reject with an exception.
		bool visible = bool.Parse(PlayerPrefs.GetString ("visible"));
		int maxPlayersRoom = int.Parse (PlayerPrefs.GetString ("maxPlayersRoom"));
		// Any other mode value matches no case, so nothing is created or joined.
		switch (PlayerPrefs.GetString ("multiplayer")) {
		case "create":
			if (Settings.log) { Debug.Log("Идёт создание сервера"); }
			RoomOptions roomOp = new RoomOptions();
			roomOp.isOpen = true;
			roomOp.isVisible = visible;
			// The value is parsed again as a byte. For example, 8 becomes "8" and then 8; anything
			// outside 0–255 throws an OverflowException.
			roomOp.maxPlayers = byte.Parse(string.Empty+maxPlayersRoom);
			PhotonNetwork.CreateRoom(PlayerPrefs.GetString("roomName"), roomOp, null);
			break;
			
		case "connect":
			if (Settings.log) { Debug.Log("Идёт подключение к серверу"); }
			PhotonNetwork.JoinRoom(PlayerPrefs.GetString("roomName"));
			break;
		case "random":
			if (Settings.log) { Debug.Log("Идёт подключение к случайному серверу"); }
			PhotonNetwork.JoinRandomRoom();
			break;
		}
	}
	public virtual void OnPhotonRandomJoinFailed()
	{
		if (Settings.log) { Debug.Log("Не удалось найти случайный сервер, создаем сервер сами."); }
		RoomOptions roomOp = new RoomOptions();
		roomOp.isOpen = true;
		roomOp.isVisible = true;
		// The fallback room ignores the saved visibility and size and is always public with four
		// slots.
		roomOp.maxPlayers = 4;
		PhotonNetwork.CreateRoom(GenerateName(), roomOp, null);
	}
	string GenerateName(){
		string Room = string.Empty;
		// Random.Range(0,10) on ints yields 0–9, so the name is two groups of three digits, such
		// as "042-917". Leading zeros are kept because the digits are concatenated.
		Room = Room+string.Empty+Random.Range(0,10)+Random.Range(0,10)+Random.Range(0,10);
		Room = Room+"-"+Random.Range(0,10)+Random.Range(0,10)+Random.Range(0,10);
		return Room;
	}
	public virtual void OnFailedToConnectToPhoton(DisconnectCause cause) { if (Settings.log) { Debug.LogError("Cause: " + cause); } }
	public void OnJoinedRoom(){
		if(PhotonNetwork.isMasterClient){
			if (Settings.log) { Debug.Log("Сервер"); }
		} else {
			if (Settings.log) { Debug.Log("Клиент"); }
		}
		GetComponent<CheckVersion> ().enabled = true;

		MainScript Script = GameObject.Find ("MAIN").GetComponent<MainScript> ();
		// A pending rename overrides the name stored in the saved settings JSON.
		if (PlayerPrefs.HasKey ("change_name")) {
			MainScript.jsonSettings ["settings"] ["save"].SetField ("name", string.Empty + PlayerPrefs.GetString ("change_name"));
		}
		int premium = 0;
		if (PlayerPrefs.HasKey ("premium_7day")) {
			premium = 1;
		}

		PhotonPlayer me = PhotonNetwork.player;
		// Other clients read these properties in ControllerMP.Start to rebuild this car's wheels,
		// rope and tuning. Each value except money comes from the entry keyed by the first
		// selected car's id. Quotes are stripped before int.Parse, so both "3" and 3 parse.
		ExitGames.Client.Photon.Hashtable myC = new ExitGames.Client.Photon.Hashtable ();
		myC.Add ("money", 0);
		myC.Add ("car_id", Script.SelectCars [0]);
		myC.Add ("premium", premium);
		myC.Add ("tuning", (int.Parse(MainScript.jsonCars ["cars"] [string.Empty + Script.SelectCars [0]] ["tuning"].ToString().Replace("\"",string.Empty))));
		myC.Add ("wheel", (int.Parse(MainScript.jsonCars ["cars"] [string.Empty + Script.SelectCars [0]] ["wheel"].ToString().Replace("\"",string.Empty))));
		myC.Add ("height", (int.Parse(MainScript.jsonCars ["cars"] [string.Empty + Script.SelectCars [0]] ["height"].ToString().Replace("\"",string.Empty))));
		myC.Add ("rope", (int.Parse(MainScript.jsonCars ["cars"] [string.Empty + Script.SelectCars [0]] ["rope"].ToString().Replace("\"",string.Empty))));
		me.SetCustomProperties (myC);

		Script.FirstSpawnCar ("mp");

	}
	public void OnDisconnectedFromPhoton ()
	{
		// When connected is true, the drop is treated as a lost session. Otherwise it counts as a
		// failed attempt, and from the second failure on, the server-full toast is shown.
		if (connected) {
			ReconectWindows.SetActive (true);
			if (Settings.log) {
				Debug.Log ("OnDisconnectedFromPhoton");
			}
			AndroidToast.ShowToastNotification (string.Empty + Lang.mess ["OnDisconnectedFromPhoton"]);
		} else {
			count_connect++;
			if (count_connect >= 2) {
				AndroidToast.ShowToastNotification (string.Empty + Lang.mess ["server_is_full"]);
				if (Settings.log) {
					Debug.Log ("Сервер переполнен");
				}
			}
		}
	}

	public void OnPhotonPlayerDisconnected(PhotonPlayer player){
		// The leaving player's trailer is found by the "Trailer_Player#" + ID naming pattern.
		Destroy (GameObject.Find ("Trailer_Player#" + player.ID));
		AndroidToast.ShowToastNotification (string.Empty+Lang.mess ["OnPhotonPlayerDisconnected1"]+" "+player.name+" "+Lang.mess ["OnPhotonPlayerDisconnected2"]);
		if (Settings.log) { Debug.Log("OnPlayerDisconneced: " + player.name); }
	}

	public void OnPhotonPlayerConnected(PhotonPlayer player){
		// The message is built as a prefix text, the player name, then a suffix text.
		AndroidToast.ShowToastNotification (string.Empty+Lang.mess ["OnPhotonPlayerDisconnected1"]+" "+player.name+" "+Lang.mess ["OnPhotonPlayerConnected1"]);
		if (Settings.log) { Debug.Log(string.Empty+Lang.mess ["OnPhotonPlayerDisconnected1"]+" "+player.name+" "+Lang.mess ["OnPhotonPlayerConnected1"]); }
	}

	public void OnMasterClientSwitched(PhotonPlayer player)
	{
	if (Settings.log) { Debug.Log("OnMasterClientSwitched: " + player); }
	}
}
