/*
 * Drives the multiplayer menu on top of Photon PUN. The create, join and random buttons read the
 * room name and visibility from the UI and call LoadScene, which checks the app version, stores
 * the settings in PlayerPrefs and makes the Photon room request. LoadScene then sets start_game,
 * so OnGUI polls the detailed connection state, shows it in PanelPopUp and loads the map level
 * once the state reaches Joining. While start_connect is set, Update separately feeds the state
 * into ConnectInfo to show lobby progress or player and room counts. ClosePanelPopUp clears these
 * flags, which stops both polls.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.IO;
using System.Globalization;

public class MenuConnect : MonoBehaviour
{
	public GameObject PanelPopUp, ConnectLoadScreen;
	/// <summary>
	/// start_game turns on the OnGUI state poll until Joining is reached; server_is_full stops
	/// Update from overwriting the full-server text.
	/// </summary>
	bool connectFailed, show_preloader, server_is_full, start_game;
	/// <summary>
	/// Public static and read by Update; Awake, LoadScene and ClosePanelPopUp all reset it to
	/// false.
	/// </summary>
	public static bool start_connect = false;
	bool visible = true;
	int maxPlayersRoom = 6;
	string roomName = "#Room#";
	string message = string.Empty;
	string network_state = string.Empty;
	/// <summary>
	/// Runs on every GUI event while start_game is set and turns the connectionStateDetailed name
	/// into Lang text; a state with no case keeps its raw enum name.
	/// </summary>
	void OnGUI ()
	{
		if (start_game) {
			message = (PhotonNetwork.connectionStateDetailed.ToString ());
			network_state = message;

			switch (message) {
			case "ConnectingToNameServer":
				message = string.Empty + Lang.mess ["ConnectingToNameServer"] + "...";
				break;
			case "PeerCreated":
				message = string.Empty + Lang.mess ["PeerCreated"];
				break;
			case "Authenticating":
				// Only this state also switches on ConnectLoadScreen.
				ConnectLoadScreen.SetActive (true);
				message = string.Empty + Lang.mess ["Authenticating"] + "...";
				break;
			case "Authenticated":
				message = string.Empty + Lang.mess ["Authenticating"] + "...";
				break;
			case "ConnectingToMasterserver":
				message = string.Empty + Lang.mess ["ConnectingToMasterserver"] + "...";
				break;
			case "ConnectedToMaster":
				message = string.Empty + Lang.mess ["ConnectedToMaster"] + "!";
				break;
			case "ConnectingToGameserver":
				message = string.Empty + Lang.mess ["ConnectingToGameserver"] + "...";
				break;
			case "Joining":
				message = string.Empty + Lang.mess ["Joining"] + "...";
				break;
			case "Joined":
				message = string.Empty + Lang.mess ["Joined"];
				break;

			case "JoinedLobby":
				message = string.Empty + Lang.mess ["Joining"] + "...";
				break;

			}


			PanelPopUp.SetActive (true);
			GameObject.Find ("PanelPopUp/InfoText").GetComponent <Text> ().text = string.Empty + message;

			// Joining
			if (network_state == "Joining") {
				PanelPopUp.SetActive (false);
				start_game = false;
				PhotonNetwork.LoadLevel (PlayerPrefs.GetString ("loadlevel"));
			}
		}

	}
	void Awake ()
	{
		// With scene sync on, the other clients in the room follow a LoadLevel made by the room's
		// master client.
		PhotonNetwork.automaticallySyncScene = true;
		start_connect = false;
	}
	/// <summary>
	/// An empty name becomes Room# plus Range(0, 9999), an int range that excludes 9999, e.g.
	/// Room#4821.
	/// </summary>
	public void CreateServer(){
		ClosePanelPopUp ();
		ChangeNickPhoton ();

		if (GameObject.Find ("InputField/Text")) {
			roomName = GameObject.Find ("InputField/Text").GetComponent<Text> ().text;
		}
		if (roomName.Length <= 0)
			roomName = "Room#" + UnityEngine.Random.Range (0, 9999);

		// A checked Toggle means a hidden room, so visible is its inverse; with no Toggle in the
		// scene the room is visible.
		if (GameObject.Find ("Toggle")) {
			visible = !GameObject.Find ("Toggle").GetComponent<Toggle> ().isOn;
		} else {
			visible = true;
		}
		if (!visible)
			maxPlayersRoom = 6;


		bool ServerNameTrue = true;

		// A name already in PUN's current room list shows a warning, and no room is created.
		RoomInfo[] rooms;
		rooms = PhotonNetwork.GetRoomList(); 
		for (int k = 0; k < rooms.Length; k++){
			if (rooms [k].name == roomName) {
				ServerNameTrue = false;
				AndroidMessage.Create (string.Empty + Lang.mess ["attention"], string.Empty + Lang.mess ["server_name_found"]);
			}
		}

		if (ServerNameTrue) {
			LoadScene ("create");
		}


	}
	/// <summary>
	/// Joins only a room whose exact name is in the current room list; otherwise it shows the
	/// not-found warning and makes no Photon call.
	/// </summary>
	public void JoinServer (){
		ClosePanelPopUp ();
		ChangeNickPhoton ();
		roomName = GameObject.Find ("InputField/Text").GetComponent<Text> ().text;
		bool ServerFound = false;
		RoomInfo[] rooms;
		rooms = PhotonNetwork.GetRoomList(); 
		for (int k = 0; k < rooms.Length; k++){
			if (rooms [k].name == roomName) {
				ServerFound = true;
				LoadScene ("connect");
			}
		}
		if (!ServerFound) {
			AndroidMessage.Create (string.Empty + Lang.mess ["attention"], string.Empty + Lang.mess ["server_name_not_found"]);

		}	
	}
	public void JoinRandomServer (){
		ClosePanelPopUp ();
		ChangeNickPhoton ();
		LoadScene ("random");
	}

	/// <summary>
	/// action is create, connect or random; any other value skips the switch but still sets
	/// start_game.
	/// </summary>
	public void LoadScene(string action){

		// Versions are compared as invariant floats, so 1.5 >= 1.4 allows multiplayer, but 1.10
		// parses to 1.1 and counts as lower than 1.9.
		if (float.Parse (PlayerPrefs.GetString ("versionName"), CultureInfo.InvariantCulture) >= float.Parse (PlayerPrefs.GetString ("mp_ver"), CultureInfo.InvariantCulture)) {
			start_connect = false;
			PlayerPrefs.SetString ("visible", "" + visible);
			PlayerPrefs.SetString ("roomName", "" + roomName);
			PlayerPrefs.SetString ("maxPlayersRoom", "" + maxPlayersRoom);
			PlayerPrefs.SetString ("multiplayer", action);
			PlayerPrefs.SetString ("loadlevel", "map_" + MainMenu.map_id);


			// The values are read back from the strings just saved, so Photon gets them exactly as
			// stored in PlayerPrefs.
			visible = bool.Parse (PlayerPrefs.GetString ("visible"));
			maxPlayersRoom = int.Parse (PlayerPrefs.GetString ("maxPlayersRoom"));

		

			switch (PlayerPrefs.GetString ("multiplayer")) {
			case "create":
				if (Settings.log)
					Debug.Log ("Идёт создание сервера");
				// maxPlayers is a byte; the int goes through a string and Byte.Parse, so the
				// default 6 stays 6.
				RoomOptions options = new RoomOptions () { isVisible = visible, maxPlayers = Byte.Parse (string.Empty + maxPlayersRoom) };
				options.isOpen = true;

				PhotonNetwork.CreateRoom (PlayerPrefs.GetString ("roomName"), options, null);

			


				break;
			case "connect":
				if (Settings.log)
					Debug.Log ("Идёт подключение к серверу");
					
				PhotonNetwork.JoinRoom (PlayerPrefs.GetString ("roomName"));
				break;
			case "random":
				if (Settings.log)
					Debug.Log ("Идёт подключение к случайному серверу");
				
				PhotonNetwork.JoinRandomRoom ();
				break;
			}

			// Starts the OnGUI poll that loads the map once the room is being joined.
			start_game = true;
		} else {
			AndroidMessage.Create (string.Empty + Lang.mess ["attention"], string.Empty + Lang.mess ["not_access_mp"]);
			if (Settings.log)
				Debug.Log ("У вас старая версия игры, доступ в мультиплеер запрещен (Обновите игру на Google Play)");
			GameObject.Find ("MAIN").GetComponent<MainMenu> ().page ("main");
		}
	}





	/// <summary>
	/// PUN calls this when JoinRandomRoom finds no room; this player then creates a visible, open
	/// room with a generated name and the current maxPlayersRoom.
	/// </summary>
	public virtual void OnPhotonRandomJoinFailed ()
	{
		if (Settings.log)
			Debug.Log ("Не удалось найти случайный сервер, создаем сервер сами.");

		RoomOptions options = new RoomOptions () { isVisible = true, maxPlayers = (byte)(maxPlayersRoom) };
		options.isOpen = true;

		PhotonNetwork.CreateRoom (GenerateName (), options, null);
	}
	/// <summary>
	/// Produces two groups of three digits joined by a dash, e.g. 407-215; each Range(0, 10) gives
	/// a digit from 0 to 9.
	/// </summary>
	string GenerateName ()
	{
		string tmpStr = string.Empty;
		tmpStr += string.Empty + UnityEngine.Random.Range (0, 10) + string.Empty + UnityEngine.Random.Range (0, 10) + string.Empty + UnityEngine.Random.Range (0, 10);
		tmpStr += "-" + UnityEngine.Random.Range (0, 10) + string.Empty + UnityEngine.Random.Range (0, 10) + string.Empty + UnityEngine.Random.Range (0, 10);
		return tmpStr;
	}
	public virtual void OnFailedToConnectToPhoton (DisconnectCause cause)
	{
		if (Settings.log)
			Debug.LogError ("Cause: " + cause);
	}
	//сервер переполнен
	public virtual void OnPhotonMaxCccuReached(){
		// server_is_full makes Update stop replacing this popup text with connection progress.
		if (Settings.log)
			Debug.Log ("Сервер переполнен");
		server_is_full = true;
		PanelPopUp.SetActive (true);
		GameObject.Find ("PanelPopUp/InfoText").GetComponent <Text> ().text = string.Empty + Lang.mess ["full_server"];
	}
	/// <summary>
	/// Clears room settings left from an earlier session; LoadScene writes them again.
	/// </summary>
	public void Start (){
		PlayerPrefs.DeleteKey ("visible");
		PlayerPrefs.DeleteKey ("roomName");
		PlayerPrefs.DeleteKey ("maxPlayersRoom");
	}
	public void ClosePanelPopUp(){
		PanelPopUp.SetActive (false);
		show_preloader = false;
		start_connect = false;
		start_game = false;
		server_is_full = false;
	}
	/// <summary>
	/// ConnectedToMaster and JoinedLobby count as ready and hide the popup; any other state keeps
	/// it shown, and states with no case fall back to the Authenticating text.
	/// </summary>
	public void ConnectInfo(string message){
		if (message == "ConnectedToMaster" || message == "JoinedLobby") {
			PanelPopUp.SetActive (false);
			show_preloader = false;
		} else {
			show_preloader = true;
		}


		switch (message) {
		case "ConnectingToNameServer":
			message = string.Empty + Lang.mess ["ConnectingToNameServer"] + "...";
			break;
		case "PeerCreated":
			message = string.Empty + Lang.mess ["PeerCreated"];
			break;
		case "Authenticating":
			message = string.Empty + Lang.mess ["Authenticating"] + "...";
			break;

		case "ConnectingToMasterserver":
			message = string.Empty + Lang.mess ["ConnectingToMasterserver"] + "...";
			break;
		case "ConnectedToMaster":
			message = string.Empty + Lang.mess ["ConnectedToMaster"] + "!";
			break;
		default:
			message = string.Empty + Lang.mess ["Authenticating"] + "...";
			break;

		}

		if (show_preloader) {
			PanelPopUp.SetActive (true);
			GameObject.Find ("PanelPopUp/InfoText").GetComponent <Text> ().text = string.Empty + message;
		}
		// When ready, connect_info shows PUN's counts of players in rooms and of rooms; while
		// connecting, it shows the name-server text.
		if (!show_preloader) {
			if (GameObject.Find ("connect_info")) {
				message = string.Empty + Lang.mess ["count_on_map_players"] + ": " + PhotonNetwork.countOfPlayersInRooms;
				message += "\n" + Lang.mess ["count_on_map_servers"] + ": " + PhotonNetwork.countOfRooms;
				message += "\n\n\nMultiplayer v1.1";
				GameObject.Find ("connect_info").GetComponent<Text> ().text = string.Empty + message;
			}
		} else {
			if(GameObject.Find ("connect_info"))
				GameObject.Find ("connect_info").GetComponent<Text> ().text = string.Empty +  Lang.mess ["ConnectingToNameServer"] + "...";
		}

	}
	/// <summary>
	/// A change_name pref wins; otherwise the saved JSON name is used with its quote characters
	/// stripped, since the node's ToString keeps them.
	/// </summary>
	public void ChangeNickPhoton(){
		if (PlayerPrefs.HasKey ("change_name")) {
			PhotonNetwork.playerName = PlayerPrefs.GetString ("change_name");
		} else {
			PhotonNetwork.playerName = MainMenu.jsonSettings ["settings"] ["save"] ["name"].ToString().Replace("\"", string.Empty);
		}
	}
	public void ReconnectPhoton(){
		// PUN uses this string as the game version and only matches clients that share it, so
		// including map_id keeps each map's rooms apart.
		PlayerPrefs.SetString ("connect_info", "map_" + MainMenu.map_id + "_" + GameObject.Find ("MAIN").GetComponent<MainMenu> ().SecretKeyMp);
		PhotonNetwork.Disconnect ();
		PhotonNetwork.ConnectUsingSettings (PlayerPrefs.GetString ("connect_info"));

	}
	/// <summary>
	/// ConnectInfo runs twice per frame; the second call, with the real state, overrides the text
	/// and popup state that the first one set.
	/// </summary>
	void Update(){
		if (start_connect && !server_is_full) {
			ConnectInfo ("ConnectingToNameServer");
			PhotonNetwork.automaticallySyncScene = true;

			ConnectInfo (string.Empty + PhotonNetwork.connectionStateDetailed.ToString ());
		}



	}


}
