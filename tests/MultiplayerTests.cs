// Multiplayer on the Photon stand-in: lobby (MenuConnect), in game (ConnectInGame, ControllerMP, RotateNick,
// PlayerList, ChatRoom, DataSend, CheckVersion). The test stands in for the other players and their rooms (PhotonCloud).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Hash = ExitGames.Client.Photon.Hashtable;

public class MultiplayerTests
{
	static T Get<T>(string path) { return GameObject.Find(path).GetComponent<T>(); }
	static string Txt(string path) { return Get<Text>(path).text; }
	static string LastMessage { get { return AndroidMessage.shown.LastOrDefault(); } }
	static string LastToast { get { return AndroidToast.shown.LastOrDefault(); } }

	// frames until done, collecting the lobby's status texts as they change
	static List<string> Run(Func<bool> done)
	{
		var seen = new List<string>();
		// At most 20 frames run, and done is checked before each one, so a condition that already
		// holds returns an empty list. If it never holds, the loop just ends and the caller's
		// asserts report the failure.
		for (int i = 0; i < 20 && !done(); i++)
		{
			EngineHost.Frame();
			// GameObject.Find returns only active objects, so texts are collected only while the
			// popup is showing. A text equal to the last one recorded is skipped, which collapses
			// repeats across frames; a text that comes back after a different one is recorded
			// again.
			GameObject t = GameObject.Find("PanelPopUp/InfoText");
			if (t && seen.LastOrDefault() != t.GetComponent<Text>().text) seen.Add(t.GetComponent<Text>().text);
		}
		return seen;
	}

	// ---- lobby: the main menu with the network page's objects; map_1 is a plain scene here
	static MenuConnect Menu(string version = "1.5")
	{
		// Each call starts from a fresh engine with no server address and the invariant culture. A
		// test that switched to ru-RU and then failed before switching back does not leak its
		// culture into the next one.
		EngineHost.Reset();
		Environment.SetEnvironmentVariable("DOT_SERVER", null);
		CultureInfo.DefaultThreadCurrentCulture = CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		PlayerPrefs.SetInt("Lang", 1);
		PlayerPrefs.SetString("versionName", version);
		// These versions decide the lobby's access check: the default 1.5 is above mp_ver 1.4 and
		// is let in, while 1.0 in Lobby_OldVersionRefusedAndFullServer is refused.
		PlayerPrefs.SetString("mp_ver", "1.4");
		// With map_id 1 and SecretKeyMp "KEY", the first test expects the game version sent on
		// connect to be "map_1_KEY".
		MainMenu.map_id = 1;
		Scenes.Register();
		EngineHost.RegisterScene("MainMenu", () => {
			// Page 8 gets the objects the lobby code finds by name: the info text, the name input
			// with its Text child, and the privacy toggle.
			GameObject main = Scenes.MainMenu(), page = main.GetComponent<MainMenu>().Pages[8];
			main.GetComponent<MainMenu>().SecretKeyMp = "KEY";
			Scenes.Txt("connect_info", page);
			Scenes.Txt("Text", Scenes.Add<InputField>("InputField", page).gameObject);
			Scenes.Add<Toggle>("Toggle", page);
		});
		// The map scene holds only a Terrain object, which is enough to check by scene name that
		// joining loaded it.
		EngineHost.RegisterScene(MapScene.Name, () => Scenes.Obj("Terrain"));
		EngineHost.LoadScene("MainMenu");
		// One frame lets the loaded scene's objects start before MAIN is looked up.
		EngineHost.Frame();
		return GameObject.Find("MAIN").GetComponent<MenuConnect>();
	}

	static List<string> Connect()
	{
		// Opening the "connect" page starts the connection. Frames then run until the client
		// reaches the lobby, and the status texts seen on the way are returned.
		Get<MainMenu>("MAIN").page("connect");
		return Run(() => PhotonNetwork.connectionStateDetailed == ClientState.JoinedLobby);
	}

	/// <summary>
	/// The name is written to the input's Text child, not to InputField.text, and the create and
	/// join calls read it from there.
	/// </summary>
	static void Name(string n) { Get<Text>("InputField/Text").text = n; }

	[Fact]
	public void Lobby_ConnectStatusCreateServerAndMapLoad()
	{
		MenuConnect c = Menu();
		PhotonCloud.OpenRoom("Alpha", 2, 6);
		List<string> seen = Connect();
		Assert.Equal("map_1_KEY", PhotonCloud.gameVersion);
		Assert.Equal(new[] { "Synchronizing...", "Connecting to main server..." }, seen);
		Assert.False(c.PanelPopUp.activeSelf);
		// The two players and one server come from the Alpha room opened before connecting.
		Assert.Equal("Players on map: 2\nServers: 1\n\n\nMultiplayer v1.1", Txt("connect_info"));
		// a name a room already has is refused
		Name("Alpha");
		c.CreateServer();
		Assert.Equal("Attention: Server with this name already exists", LastMessage);
		// Frames run after the refusal, so a room joined late would still show up in the next
		// check.
		EngineHost.RunFrames(5);
		Assert.Null(PhotonNetwork.room);
		// else created (the toggle makes it private: not listed, still open); Joining loads the map; a comma-decimal locale reads the versions too
		Name("Beta");
		Get<Toggle>("Toggle").isOn = true;
		CultureInfo.CurrentCulture = new CultureInfo("ru-RU");
		c.CreateServer();
		seen = Run(() => PhotonNetwork.room != null);
		Assert.Equal(new[] { "Connecting to game server..." }, seen);
		Assert.Equal(MapScene.Name, Application.loadedLevelName);
		Room r = PhotonNetwork.room;
		Assert.Equal("Beta", r.name);
		// The six-player limit is asserted as a fixed value; it does not come from Alpha's six.
		Assert.Equal(6, r.maxPlayers);
		Assert.False(r.visible);
		Assert.True(r.open);
		// Whoever creates a room becomes its master client.
		Assert.True(PhotonNetwork.isMasterClient);
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void Lobby_JoinServerRefusesUnknownName()
	{
		MenuConnect c = Menu();
		// Alpha already holds 2 players, so a successful join brings its count to 3.
		Room alpha = PhotonCloud.OpenRoom("Alpha", 2, 6);
		Connect();
		Name("Nope");
		c.JoinServer();
		Assert.Equal("Attention: Server with this name was not found", LastMessage);
		EngineHost.RunFrames(5);
		Assert.Null(PhotonNetwork.room);
		Name("Alpha");
		c.JoinServer();
		Run(() => PhotonNetwork.room != null);
		Assert.Same(alpha, PhotonNetwork.room);
		Assert.Equal(3, alpha.playerCount);
		Assert.Equal(MapScene.Name, Application.loadedLevelName);
		Assert.Empty(EngineHost.Exceptions);
	}

	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void Lobby_JoinRandomServerJoinsOpenRoomOrCreatesOne(bool open)
	{
		MenuConnect c = Menu();
		// The full 6/6 room must never be picked. When no open room exists, a new one is created
		// with a name like "123-456" and only this client in it.
		PhotonCloud.OpenRoom("Full", 6, 6);
		Room o = open ? PhotonCloud.OpenRoom("Open", 1, 6) : null;
		Connect();
		c.JoinRandomServer();
		Run(() => PhotonNetwork.room != null);
		if (open) Assert.Same(o, PhotonNetwork.room);
		else Assert.Matches(@"^\d{3}-\d{3}$", PhotonNetwork.room.name);
		Assert.Equal(open ? 2 : 1, PhotonNetwork.room.playerCount);
		Assert.Equal(MapScene.Name, Application.loadedLevelName);
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void Lobby_OldVersionRefusedAndFullServer()
	{
		// Version 1.0 is below mp_ver 1.4. The request is refused with the no-access text, the
		// menu falls back to page 0 and no room is ever created.
		MenuConnect c = Menu("1.0");
		Connect();
		Name("Beta");
		c.CreateServer();
		Assert.Equal("Attention: " + Lang.mess["not_access_mp"], LastMessage);
		GameObject[] pages = Get<MainMenu>("MAIN").Pages;
		Assert.True(pages[0].activeSelf);
		Assert.False(pages[8].activeSelf);
		EngineHost.RunFrames(5);
		Assert.Empty(PhotonCloud.rooms);
		Assert.Equal("MainMenu", Application.loadedLevelName);
		// the cloud is full: the message stays while the menu runs
		Menu();
		// Menu() above reset the engine, and with this flag set the connection is rejected. The
		// three extra frames check that the overcrowded text stays while the menu keeps running.
		PhotonCloud.maxCcuReached = true;
		Connect();
		EngineHost.RunFrames(3);
		Assert.Equal("Servers are overcrowded", Txt("PanelPopUp/InfoText"));
		Assert.False(PhotonNetwork.connected);
		Assert.Empty(EngineHost.Exceptions);
	}

	// ---- in game: map_1 (MapScene) with the multiplayer objects; room "Trail" holds Bob (premium) and Eve in "connect" mode
	static Room room;
	/// <summary>
	/// These are shared by the in-game tests. Map fills them only in "connect" mode, so the create
	/// and random tests leave them holding an earlier test's values.
	/// </summary>
	static PhotonPlayer bob, eve;

	static Hash Props(int money, int premium, int tuning, int wheel, int rope)
	{
		// A negative money value stores null under "money", as for Eve. Her row then reads
		// "Earned: 0 coin." in the player list.
		return new Hash { { "money", money < 0 ? null : (object)money }, { "car_id", 0 }, { "premium", premium }, { "tuning", tuning }, { "wheel", wheel }, { "height", 0 }, { "rope", rope } };
	}

	static void Map(string mode, string version = "1.0", Action before = null)
	{
		Environment.SetEnvironmentVariable("DOT_SERVER", null);
		MapScene.Prepare(0, -1, () => PlayerPrefs.SetInt("Lang", 1));
		// These car settings become the player's own properties on joining: tuning 2, wheel 1,
		// height 1, rope 1 in the join test.
		MapScene.SetCar(0, "tuning", 2);
		MapScene.SetCar(0, "wheel", 1);
		MapScene.SetCar(0, "height", 1);
		MapScene.SetCar(0, "rope", 1);
		// what the lobby leaves for the map
		string[] prefs = { "versionName", version, "mp_ver", "0.5", "multiplayer", mode, "roomName", "Trail", "visible", "True", "maxPlayersRoom", "6" };
		for (int i = 0; i < prefs.Length; i += 2) PlayerPrefs.SetString(prefs[i], prefs[i + 1]);
		if (mode == "connect")
		{
			room = PhotonCloud.OpenRoom("Trail", 0, 6);
			bob = PhotonCloud.PlayerJoins(room, "Bob", Props(40, 1, 1, 3, 0));
			// Bob is premium with wheel 3, tuning 1 and no winch; Eve has no money entry and has
			// the winch flag.
			eve = PhotonCloud.PlayerJoins(room, "Eve", Props(-1, 0, 0, 0, 1));
		}
		// The hook runs after the prefs are written, so it can override them, as the create test
		// does with "visible" and the version test with the server address and culture.
		before?.Invoke();
		MapScene.Load(MpCar, MpScene);
		Assert.True(Get<ConnectInGame>("ConnectManager").enabled);
		PhotonNetwork.playerName = "Me";
		PhotonNetwork.ConnectUsingSettings("map_1_KEY");
		// Up to 20 frames wait for the room, and then one more frame runs so each test starts a
		// frame after joining.
		for (int i = 0; i < 20 && PhotonNetwork.room == null; i++) EngineHost.Frame();
		EngineHost.Frame();
	}

	static void MpCar(GameObject car)
	{
		// MapScene.Load calls this for the player's car. The local car loses its Nick after
		// loading, as asserted in the join test, while cars spawned for others keep it.
		car.AddComponent<PhotonView>();
		car.AddComponent<ControllerMP>();
		GameObject body = car.transform.Find("body").gameObject;
		foreach (string n in new[] { "HandsPoints", "SteeringWheelParent", "COG" }) MapScene.Obj(n, body);
		MapScene.Obj<TextMesh>("Text", MapScene.Obj<RotateNick>("Nick", body).gameObject);
	}

	static void MpScene()
	{
		MainScript ms = MapScene.Main;
		foreach (MainScript.CarsAll c in ms.CarsPrefab)
			if (c.car) { PhotonNetwork.RegisterPrefab(c.car.name, c.car); PhotonNetwork.RegisterPrefab(c.tank.name, c.tank); }
		ms.gameObject.AddComponent<DataSend>();
		GameObject cm = GameObject.Find("ConnectManager"), canvas = MapScene.Obj("CanvasMP");
		cm.AddComponent<PhotonView>();
		// CheckVersion starts disabled; the join test expects it to be enabled once the room is
		// joined.
		cm.AddComponent<CheckVersion>().enabled = false;
		PlayerList pl = cm.AddComponent<PlayerList>();
		// The list and chat windows are built inactive, so they stay hidden until opened.
		pl.PlayerListWindow = MapScene.Obj("PlayerListWindow", canvas, false);
		foreach (string n in new[] { "StatsPing", "StatsCountPlayer", "ServerName" }) MapScene.Obj<Text>(n, pl.PlayerListWindow);
		MapScene.Obj("ContentPlayerList", pl.PlayerListWindow);
		GameObject info = MapScene.Obj<Image>("PlayerInfo").gameObject;
		FieldPlayerInfo f = info.AddComponent<FieldPlayerInfo>();
		f.NickName = MapScene.Obj<Text>("Nick", info);
		f.Money = MapScene.Obj<Text>("Money", info);
		// The row and chat-message templates are turned into prefabs, and the components create
		// one copy per player or message.
		pl.PrefabPlayerInfo = EngineHost.MakePrefab(info);
		ChatRoom chat = cm.AddComponent<ChatRoom>();
		chat.ChatWindow = MapScene.Obj("ChatWindow", canvas, false);
		chat.ScreenRect = MapScene.Obj<ScrollRect>("ScreenRect", chat.ChatWindow).gameObject;
		chat.ContentMessageList = MapScene.Obj("ContentMessageList", chat.ScreenRect).transform;
		chat.SendText = MapScene.Obj<Text>("Text", MapScene.Obj<InputField>("ChatInput", chat.ChatWindow).gameObject);
		chat.ChatButton = MapScene.Obj<Image>("ChatButton", canvas, false).gameObject;
		MapScene.Obj<Text>("Text", chat.ChatButton);
		GameObject block = MapScene.Obj<Image>("InfoMessage").gameObject;
		block.AddComponent<InfoMessage>().message = MapScene.Obj<Text>("Text", block);
		chat.InfoMessageBlockPrefab = EngineHost.MakePrefab(block);
	}

	static GameObject Spawn(PhotonPlayer p)
	{
		// Another player's car is spawned from the network side. After one frame it can be found
		// as "Player#" plus that player's ID.
		PhotonCloud.InstantiateFor(p, "UAZ469", Vector3.zero, Quaternion.identity);
		EngineHost.Frame();
		return GameObject.Find("Player#" + p.ID);
	}

	[Fact]
	public void InGame_JoinSpawnOtherPlayersNickAndPlayerList()
	{
		Map("connect");
		Assert.Same(room, PhotonNetwork.room);
		Hash me = PhotonNetwork.player.customProperties;
		// The own properties start with zero money, car 0 and no premium, followed by the car
		// settings set in Map.
		Assert.Equal(new object[] { 0, 0, 0, 2, 1, 1, 1 }, new[] { "money", "car_id", "premium", "tuning", "wheel", "height", "rope" }.Select(k => me[k]));
		GameObject mine = MapScene.Car(0);
		Assert.Equal(PhotonNetwork.player.ID, mine.GetComponent<PhotonView>().ownerId);
		Assert.Equal("UAZ469", mine.name);
		Assert.Equal(StateMP.MyPlayer, mine.GetComponent<ControllerMP>()._StateMP);
		Assert.Null(mine.transform.Find("body/Nick"));
		Assert.True(Get<CheckVersion>("ConnectManager").enabled);
		// Bob's car: renamed, driving scripts gone, his wheels (3), tuning (1), no winch, green nick tag
		GameObject other = Spawn(bob);
		Assert.Equal(StateMP.OtherPlayer, other.GetComponent<ControllerMP>()._StateMP);
		Assert.Null(other.GetComponent<EVP.VehicleController>());
		Assert.Null(other.GetComponent<EVP.VehicleStandardInput>());
		Assert.Null(other.GetComponent<FuelTank>());
		Assert.Null(other.transform.Find("body/Cameras"));
		Assert.True(other.GetComponent<Rigidbody>().isKinematic);
		Assert.Equal("wheel3(Clone)", other.transform.Find("Wheels/WheelFL-0/mirror").GetChild(0).name);
		Assert.True(other.transform.Find("body/tuning/tuning1").gameObject.activeSelf);
		Assert.Null(other.transform.Find("body/tuning/tuning2"));
		Assert.Null(other.transform.Find("body/Others/RopeObjs"));
		Assert.NotNull(mine.transform.Find("body/Others/RopeObjs"));
		TextMesh nick = other.transform.Find("body/Nick").GetComponentInChildren<TextMesh>();
		Assert.Equal("Bob", nick.text);
		// The colours are compared as Color32 so that float rounding of 19/255 cannot fail the
		// check. Premium Bob is green, and Eve, without premium, is white.
		Assert.Equal((Color32)new Color(19 / 255f, 1, 0, 1), (Color32)nick.color);
		nick = Spawn(eve).transform.Find("body/Nick").GetComponentInChildren<TextMesh>();
		Assert.Equal("Eve", nick.text);
		Assert.Equal(Color.white, nick.color);
		// coins earned in multiplayer go to the player's "money"; the list shows them
		ProfilePlayer.AddCoins(250);
		Assert.Equal(250, me["money"]);
		MapScene.Main.ChangeCarOrPlayerList();
		Assert.Equal("Ping: 50", Txt("StatsPing"));
		// Bob, Eve and this client make 3 of the room's 6.
		Assert.Equal("Players: 3/6", Txt("StatsCountPlayer"));
		Assert.Equal("Server \"Trail\"", Txt("ServerName"));
		Transform list = GameObject.Find("ContentPlayerList").transform;
		var rows = Enumerable.Range(0, list.childCount).Select(i => list.GetChild(i).GetComponent<FieldPlayerInfo>()).Select(r => r.NickName.text + ": " + r.Money.text);
		// Rows are checked in child order, with this client's coins from AddCoins shown last.
		Assert.Equal(new[] { "Bob: Earned: 40 coin.", "Eve: Earned: 0 coin.", "Me: Earned: 250 coin." }, rows);
		Assert.Empty(EngineHost.Exceptions);
	}

	[Theory]
	[InlineData("create")]
	[InlineData("random")]
	public void InGame_ConnectCreatesRoomOrRandomFailureCreatesOne(string mode)
	{
		// Create mode hides the room because "visible" is set to False. The room that random mode
		// falls back to is still visible and has a limit of 4, as the asserts below expect.
		Map(mode, before: () => PlayerPrefs.SetString("visible", "False"));
		Room r = PhotonNetwork.room;
		if (mode == "create") Assert.Equal("Trail", r.name);
		else Assert.Matches(@"^\d{3}-\d{3}$", r.name);
		Assert.Equal(mode == "create" ? 6 : 4, r.maxPlayers);
		Assert.True(r.open);
		Assert.Equal(mode != "create", r.visible);
		Assert.Equal(PhotonNetwork.player.ID, MapScene.Car(0).GetComponent<PhotonView>().ownerId);
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void InGame_ChatLengthFilterReceiveAndLimit()
	{
		Map("create");
		ChatRoom chat = Get<ChatRoom>("ConnectManager");
		PhotonView view = chat.GetComponent<PhotonView>();
		InputField input = chat.SendText.transform.parent.GetComponent<InputField>();
		// The InputField and its Text child are both set, because sending reads the child and the
		// sent message clears the input.
		Action<string> type = s => { input.text = chat.SendText.text = s; };
		Func<string> last = () => chat.ContentMessageList.GetChild(chat.ContentMessageList.childCount - 1).GetComponent<InfoMessage>().message.text;
		Assert.True(chat.ChatButton.activeSelf);
		type("a");
		chat.SendMessageChat();
		// A single character is refused and nothing is sent.
		Assert.Equal("Attention: The message must exceed 2 characters!", LastMessage);
		Assert.Empty(PhotonCloud.sentRpcs);
		type("ты чмо, hui");
		chat.SendMessageChat();
		PhotonCloud.SentRpc rpc = Assert.Single(PhotonCloud.sentRpcs);
		// Filtered words are replaced with "***" before sending, and the same filtered text is
		// shown locally.
		Assert.Equal(new object[] { "Me", "ты ***, ***" }, rpc.args);
		Assert.Equal("", input.text);
		Assert.Equal("Me:\nты ***, ***", last());
		PhotonCloud.ReceiveRPC(view, "ChatMessage", "Bob", "hi");
		Assert.Equal("Bob:\nhi", last());
		// While the window is closed, the button counts unread messages: the own message plus
		// Bob's makes 2.
		Assert.Equal("2", Txt("ChatButton/Text"));
		// 33 more messages make 35 in total. After a frame only the newest 30 remain, ending with
		// m32, and the counter stops at 30.
		for (int i = 0; i < 33; i++) PhotonCloud.ReceiveRPC(view, "ChatMessage", "Bob", "m" + i);
		EngineHost.Frame();
		Assert.Equal(30, chat.ContentMessageList.childCount);
		Assert.Equal("Bob:\nm32", last());
		Assert.Equal("30", Txt("ChatButton/Text"));
		chat.OpenChat();
		Assert.True(chat.ChatWindow.activeSelf);
		// Opening the chat resets the unread counter.
		Assert.Equal("0", Txt("ChatButton/Text"));
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void InGame_DataSendRpcsPlayersJoiningLeavingAndDisconnect()
	{
		Map("connect");
		GameObject car = Spawn(bob);
		MainScript ms = MapScene.Main;
		PhotonView view = ms.GetComponent<PhotonView>();
		// The arguments are Bob's ID, 0 and 2. The trailer named after his player ID is jointed to
		// his car, and its Gryz2 object is active.
		PhotonCloud.ReceiveRPC(view, "Trailer", bob.ID, 0, 2);
		GameObject trailer = GameObject.Find("Trailer_Player#" + bob.ID);
		Assert.Same(trailer.GetComponent<Rigidbody>(), car.GetComponent<CharacterJoint>().connectedBody);
		Assert.True(trailer.transform.Find("body/missions-objects/Gryz2").gameObject.activeSelf);
		PhotonCloud.ReceiveRPC(view, "StartBeep", 1, bob.ID);
		// Beep index 1 selects CarsBeep[1] and plays it on the car of the player whose ID is
		// passed.
		Assert.Same(ms.CarsBeep[1], car.GetComponent<AudioSource>().clip);
		Assert.True(car.GetComponent<AudioSource>().isPlaying);
		PhotonCloud.ReceiveRPC(view, "StartAnim", 0, bob.ID);
		Assert.True(car.transform.Find("body/MainBone").GetComponent<Animation>().isPlaying);
		GameObject cargo = car.transform.Find("body/missions-objects/Gryz3").gameObject;
		// The cargo number 3 picks Gryz3, and the second argument shows it with 1 and hides it
		// with 0.
		PhotonCloud.ReceiveRPC(view, "SendGryzAction", 3, 1, bob.ID);
		Assert.True(cargo.activeSelf);
		PhotonCloud.ReceiveRPC(view, "SendGryzAction", 3, 0, bob.ID);
		Assert.False(cargo.activeSelf);
		// joining and leaving
		PhotonCloud.PlayerJoins(room, "Zed");
		Assert.Equal("Player Zed has connected", LastToast);
		PhotonCloud.PlayerLeaves(bob);
		// A frame passes before the checks that Bob's car and trailer are gone.
		EngineHost.Frame();
		Assert.Equal("Player Bob has disconnected", LastToast);
		Assert.Null(GameObject.Find("Trailer_Player#" + bob.ID));
		Assert.Null(GameObject.Find("Player#" + bob.ID));
		// the connection drops: reconnect window
		PhotonCloud.DropConnection();
		// The reconnect window is found by its path as named in the scene.
		Assert.True(GameObject.Find("ConnectManager/ReconectWindows").activeSelf);
		Assert.Equal("You have been disconnected", LastToast);
		Assert.Empty(EngineHost.Exceptions);
	}

	[Theory]
	[InlineData("0.9", true)]
	[InlineData("1.0", false)]
	public void InGame_CheckVersionSendsOldClientToMenu(string version, bool back)
	{
		GameServers server = new GameServers();
		// The server is started on port 0 and its address reaches the game through DOT_SERVER.
		server.Start(0);	// multiplayer_ver.html: 0.933
		try
		{
			// The ru-RU culture checks that the fetched "0.933" is still compared correctly with a
			// comma-decimal locale.
			Map("create", version, () => { Environment.SetEnvironmentVariable("DOT_SERVER", server.Address); CultureInfo.CurrentCulture = new CultureInfo("ru-RU"); });
			// Each round waits for pending web requests and then runs a frame, so the reply is
			// read and acted on.
			for (int i = 0; i < 5; i++) { WWW.WaitAll(); EngineHost.Frame(); }
			Assert.Equal("0.933", PlayerPrefs.GetString("mp_ver"));
			if (back)
			{
				Assert.Equal("Attention: " + Lang.mess["not_access_mp"], LastMessage);
				Assert.Equal("MainMenu", PlayerPrefs.GetString("loadlevel"));
				// An old client goes to the LoadLevel scene with "MainMenu" stored as the level to
				// load next; an allowed client stays on the map and the CheckVersion component is
				// removed.
				Assert.Equal("LoadLevel", Application.loadedLevelName);
			}
			else
			{
				Assert.Equal(MapScene.Name, Application.loadedLevelName);
				Assert.Null(GameObject.Find("ConnectManager").GetComponent<CheckVersion>());
			}
			Assert.Empty(EngineHost.Exceptions);
		}
		finally
		{
			// The server, environment and culture are restored even when an assert fails, so the
			// next test does not inherit them.
			server.Stop();
			Environment.SetEnvironmentVariable("DOT_SERVER", null);
			CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		}
	}
}
