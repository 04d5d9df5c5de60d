using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// Sign-in, update check, cloud save (and the start's stats ping): the scripts talk to the GameServers stand-in on loopback.
public class OnlineTests : IDisposable {
	/// <summary>
	/// xUnit builds a new instance per test, so each test gets its own server, stopped again in
	/// Dispose.
	/// </summary>
	readonly GameServers server = new GameServers();
	string dir;

	public OnlineTests() {
		CultureInfo.DefaultThreadCurrentCulture = CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		EngineHost.Reset();
		server.Start(0);
		Environment.SetEnvironmentVariable("DOT_SERVER", server.Address);
		Scenes.Register();
	}

	public void Dispose() {
		Environment.SetEnvironmentVariable("DOT_SERVER", null);
		server.Stop();
		// Only tests that called Data made a folder.
		if (dir != null) Directory.Delete(dir, true);
	}

	// server files in a temp folder: version.html from (code, critical) of curr, previous1, previous2
	void Data(string mpVer, params object[] v) {
		// v holds pairs of version code and critical flag, for curr, previous1 and previous2 in
		// that order.
		dir = Directory.CreateTempSubdirectory("dot").FullName;
		string[] n = { "curr", "previous1", "previous2" };
		// For example, 63 and false become "version_code":"63", "version_app":"0.63",
		// "critical":false and "text_update":"fix63". The flag is lowercased because a C# bool
		// prints as "False", which is not valid JSON.
		string json = "{" + string.Join(",", n.Select((k, i) => "\"" + k + "\":{\"version_code\":\"" + v[2 * i] + "\",\"version_app\":\"0." + v[2 * i] + "\",\"critical\":" + v[2 * i + 1].ToString().ToLower() + ",\"text_update\":\"fix" + v[2 * i] + "\"}")) + "}";
		File.WriteAllText(Path.Combine(dir, "version.html"), json);
		File.WriteAllText(Path.Combine(dir, "news.html"), "Big news");
		File.WriteAllText(Path.Combine(dir, "multiplayer_ver.html"), mpVer);
		server.DataDir = dir;
	}

	// frames to start the requests (a scene switched at a frame's end starts on the next), their answers, then frames to read them
	static void Wait() {
		EngineHost.RunFrames(2);
		WWW.WaitAll();
		EngineHost.RunFrames(3);
	}

	/// <summary>
	/// The concatenation turns a null entry into an empty string.
	/// </summary>
	static string M(string key) { return "" + Lang.mess[key]; }
	static MainMenu Menu { get { return GameObject.Find("MAIN").GetComponent<MainMenu>(); } }
	static bool Shown(string key) { return AndroidMessage.shown.Any(s => s.Contains(M(key))); }
	/// <summary>
	/// Locked because requests are recorded on the server's side while the test reads.
	/// </summary>
	bool Asked(string path) { lock (server.Requests) return server.Requests.Any(r => r.Contains(path)); }

	// the loading screen's start button, then the menu with the server's answers
	static void ToMenu() {
		EngineHost.RunFrames(2);
		GameObject.Find("LoadLevel").GetComponent<LoadLevel>().StartScene();
		Wait();
	}

	static void OpenMenu() {
		// The installed version is code 62, named 0.933.
		PlayerPrefs.SetString("versionCode", "62");
		PlayerPrefs.SetString("versionName", "0.933");
		EngineHost.LoadScene("MainMenu");
		Wait();
	}

	static bool Active(string name) { return GameObject.Find(name) != null; }

	Stats StatsScene() {
		EngineHost.RegisterScene("Start", () => { Scenes.Obj("Lang").AddComponent<Lang>(); Scenes.Obj("Stats").AddComponent<Stats>(); });
		EngineHost.LoadScene("Start");
		return GameObject.Find("Stats").GetComponent<Stats>();
	}

	/// <summary>
	/// Trimmed because a JSON string value prints with its quotes.
	/// </summary>
	static string SettingsName() { return new JSONObject(PlayerPrefs.GetString("Settings"))["settings"]["save"]["name"].ToString().Trim('"'); }

	// Sign-in at start: the account's name and id kept, the name into Settings, the stats ping sent, the menu loaded;
	// a name changed by hand stays; without Settings the name waits in "name"; a failed sign-in gives a guest name and the no-internet message
	[Fact]
	public void SignInKeepsAccountOrHandNameAndFailureGivesGuest() {
		string guest = "{\"settings\":{\"save\":{\"name\":\"Guest\"}}}";
		PlayerPrefs.SetString("Settings", guest);
		StatsScene().ConnectGooglePlayGames();
		Wait();
		// A local sign-in takes the system user's name, with "local-" plus that name as the id.
		string user = Environment.UserName;
		Assert.Equal("local-" + user, PlayerPrefs.GetString("GoogleID"));
		Assert.Equal(user, PlayerPrefs.GetString("GoogleName"));
		Assert.Equal(user, SettingsName());
		Assert.True(Asked("/stats/send?identifier=local-" + user + "&"));
		ToMenu();
		Assert.Equal("MainMenu", Application.loadedLevelName);

		PlayerPrefs.SetString("Settings", guest);
		// A name changed by hand wins, so Settings keeps "Guest".
		PlayerPrefs.SetString("change_name", "Me");
		StatsScene().ConnectGooglePlayGames();
		Wait();
		Assert.Equal("Guest", SettingsName());
		PlayerPrefs.DeleteKey("Settings");
		StatsScene().ConnectGooglePlayGames();
		Wait();
		Assert.Equal(user, PlayerPrefs.GetString("name"));
		Assert.Empty(AndroidMessage.shown);
		GooglePlayConnection.FailNextSignIn = true;
		StatsScene().ConnectGooglePlayGames();
		Wait();
		// A failed sign-in still sends the stats ping, which makes four pings for four starts, and
		// it stays on the loading screen.
		Assert.StartsWith(M("guest") + " №", PlayerPrefs.GetString("name"));
		Assert.Equal("false", PlayerPrefs.GetString("is_internet"));
		Assert.True(Shown("error1_no_internet_text"));
		Assert.Equal(4, server.Requests.Count(r => r.Contains("/stats/send")));
		Assert.Equal("LoadLevel", Application.loadedLevelName);
		Assert.Empty(EngineHost.Exceptions);
	}

	// Update check and news, from the game's start (its stats ping): news shown, a newer version -> red button and dialog, YES -> store
	[Fact]
	public void StartShowsNewsAndNewerVersionOpensStore() {
		Data("0.95", 63, false, 62, false, 61, false);
		EngineHost.LoadScene("Start");
		ToMenu();
		// Without a sign-in the identifier is sent empty.
		Assert.True(Asked("/stats/send?identifier=&"));
		Assert.Equal("MainMenu", Application.loadedLevelName);
		Assert.Equal("Big news", Menu.TextView[1].text);
		Assert.Equal("0.95", PlayerPrefs.GetString("mp_ver"));
		Assert.True(Active("UpdateButtonRed"));
		Assert.False(Active("UpdateButtonGreen"));
		AndroidDialog d = AndroidDialog.open;
		Assert.Equal(M("title_update") + "!", d.title);
		// Only the text of versions newer than the installed 62 is listed.
		Assert.Contains("fix63", d.message);
		Assert.DoesNotContain("fix62", d.message);
		AndroidDialog.Answer(AndroidDialogResult.YES);
		Assert.Equal(new[] { "http://links.example/offroad_store" }, Application.OpenedURLs);
		Assert.Empty(EngineHost.Exceptions);
	}

	// the installed version marked critical gives the critical text; NO remembers it (no dialog again); the same version -> green button
	[Fact]
	public void CriticalUpdateRefusedOnceAndSameVersionGreen() {
		string def = server.DataDir;
		// previous1 is the installed 62 and is marked critical, which is what brings up the
		// critical dialog.
		Data("0.933", 64, false, 62, true, 61, false);
		OpenMenu();
		Assert.Equal(M("critical_update") + "!", AndroidDialog.open.title);
		Assert.StartsWith(M("critical_update_text"), AndroidDialog.open.message);
		AndroidDialog.Answer(AndroidDialogResult.NO);
		// Answering NO stores the installed code, so the next menu shows the red button without
		// asking again.
		Assert.Equal("62", PlayerPrefs.GetString("curr_version"));
		OpenMenu();
		Assert.True(Active("UpdateButtonRed"));
		Assert.Null(AndroidDialog.open);
		server.DataDir = def;
		OpenMenu();
		Assert.True(Active("UpdateButtonGreen"));
		Assert.False(Active("UpdateButtonRed"));
		Assert.Null(AndroidDialog.open);
		Assert.Empty(Application.OpenedURLs);
		Assert.Empty(EngineHost.Exceptions);
	}

	static readonly string[] Kept = { "Cars", "Trailers", "Settings", "ls_whsbuy", "ls_bodybuy" };
	static string[] KeptNow() { return Kept.Select(k => PlayerPrefs.GetString(k)).ToArray(); }

	// Cloud save: save signs in and posts, the date shown; the save page when signed in; load restores the progress and restarts the menu
	[Fact]
	public void CloudSaveAndLoadRestoreProgress() {
		OpenMenu();
		PlayerPrefs.SetString("ls_whsbuy", "1,3");
		PlayerPrefs.SetString("ls_bodybuy", "2");
		JSONObject settings = new JSONObject(PlayerPrefs.GetString("Settings"));
		// A name containing "=" checks that the saved data survives the trip unchanged.
		settings["settings"]["save"].SetField("name", "Max=1");
		PlayerPrefs.SetString("Settings", settings.Print());
		string[] saved = KeptNow();
		SaveScript save = Menu.GetComponent<SaveScript>();
		save.CheckAccount("save");
		Wait();
		string date = PlayerPrefs.GetString("last_save_time");
		Assert.Matches(@"^\d{4}-\d\d-\d\d ", date);
		Assert.Equal(M("last_saved") + ": " + date, save.LastSaveTime.text);
		Assert.True(Shown("save_complete_data"));
		Menu.ShowSaveWindow();
		Assert.True(Menu.Pages[10].activeSelf);
		Assert.False(Menu.Pages[0].activeSelf);
		// Overwritten so that only a load can bring the saved values back.
		foreach (string k in Kept) PlayerPrefs.SetString(k, "lost");
		PlayerPrefs.SetString("change_name", "Me");
		// Cleared so "3500" proves the coin text was redrawn after loading.
		Menu.TextView[0].text = "";
		save.CheckAccount("load");
		Wait();
		Assert.Equal(saved, KeptNow());
		Assert.False(PlayerPrefs.HasKey("change_name"));
		Assert.Equal("3500", Menu.TextView[0].text);
		Assert.True(Menu.Pages[10].activeSelf);
		Assert.True(Shown("load_complete"));
		Assert.Empty(EngineHost.Exceptions);
	}

	// no save on the server -> "no_save"; the third quick press -> "dont_press_fast" and nothing sent; a minute later it goes again
	[Fact]
	public void LoadWithoutSaveAndTooFastPresses() {
		OpenMenu();
		SaveScript save = Menu.GetComponent<SaveScript>();
		save.CheckAccount("load");
		Wait();
		Assert.True(Shown("no_save"));
		// The save counts as one of the quick presses, so the following load is the third and is
		// refused.
		save.CheckAccount("save");
		Wait();
		save.CheckAccount("load");
		Wait();
		Assert.True(Shown("dont_press_fast"));
		Assert.Equal(1, server.Requests.Count(r => r.Contains("/saves/load")));
		// Advances past the one-minute wait, after which a load is sent again.
		EngineHost.Frame(61);
		save.CheckAccount("load");
		Wait();
		Assert.Equal(2, server.Requests.Count(r => r.Contains("/saves/load")));
		Assert.Empty(EngineHost.Exceptions);
	}
}
