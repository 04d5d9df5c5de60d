/*
 * These xUnit tests drive the game's start through the host engine. Each test's constructor resets
 * the host and registers the scenes; the tests then load a scene, advance frames and check
 * PlayerPrefs keys, UI texts and the loaded level. The helpers read saved JSON back out of
 * PlayerPrefs and strip quotes so values compare as plain text. Every test ends by asserting that
 * the host recorded no exceptions.
 */
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Game start, loading screen, main menu first start (offline), through the scenes of example/Scenes.cs.
public class StartTests
{
	public StartTests()
	{
		// The invariant culture keeps number text such as "0.933" the same whatever the machine's
		// locale is.
		CultureInfo.DefaultThreadCurrentCulture = CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		EngineHost.Reset();
		// xUnit builds a new instance for each test, so this setup runs before every test.
		Scenes.Register();
	}

	/// <summary>
	/// Parses the JSON text saved under a PlayerPrefs key.
	/// </summary>
	static JSONObject J(string key) { return new JSONObject(PlayerPrefs.GetString(key)); }
	/// <summary>
	/// Removes every double quote, so a stored string "3500" compares as 3500 and a string flag
	/// compares as true.
	/// </summary>
	static string S(JSONObject o) { return o.ToString().Replace("\"", ""); }
	static T Find<T>() where T : Object { return Object.FindObjectOfType<T>(); }

	/// <summary>
	/// One frame lets MainMenu's startup code run and write its defaults before the MAIN object is
	/// returned.
	/// </summary>
	static GameObject Menu()
	{
		EngineHost.LoadScene("MainMenu");
		EngineHost.Frame();
		return GameObject.Find("MAIN");
	}

	[Fact]
	public void GameStart_SetsVersionCountsRunsAndRequestsLoadingScreen()
	{
		// This flag is set only so that the check after the loop can show the start scene deletes
		// it.
		PlayerPrefs.SetInt("none_show_gamesave_time", 1);
		// On the fourth pass count_run is expected to be 1 again, so the run counter starts over
		// after three starts.
		foreach (int run in new[] { 1, 2, 3, 1 })
		{
			EngineHost.LoadScene(Scenes.First);
			// Before any frame has run, the start scene is build index 0.
			Assert.Equal(0, Application.loadedLevel);
			EngineHost.Frame();
			Assert.Equal(run, PlayerPrefs.GetInt("count_run"));
			Assert.Equal("0.933", PlayerPrefs.GetString("mp_ver"));
		}
		Assert.Equal("0.933", PlayerPrefs.GetString("versionName"));
		Assert.Equal("62", PlayerPrefs.GetString("versionCode"));
		Assert.Equal(1, PlayerPrefs.GetInt("GameID"));
		Assert.Equal("Dirt On Tires", PlayerPrefs.GetString("GameName"));
		Assert.False(PlayerPrefs.HasKey("none_show_gamesave_time"));
		// start_game_load tells the loading screen it was reached from game start. The next test
		// shows that the loading screen clears it and shows the partners.
		Assert.Equal(1, PlayerPrefs.GetInt("start_game_load"));
		Assert.Equal("MainMenu", PlayerPrefs.GetString("loadlevel"));
		Assert.Equal("LoadLevel", Application.loadedLevelName);
		Assert.NotNull(Find<LoadLevel>());
		// a multiplayer version once saved is kept
		PlayerPrefs.SetString("mp_ver", "0.5");
		EngineHost.LoadScene(Scenes.First);
		EngineHost.Frame();
		Assert.Equal("0.5", PlayerPrefs.GetString("mp_ver"));
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void LoadingScreen_ShowsTitlesProgressAndButton_LoadsTargetOnlyAfterStartScene()
	{
		// Language 0 gives the Russian titles checked below.
		PlayerPrefs.SetInt("Lang", 0);
		EngineHost.LoadScene(Scenes.First);
		EngineHost.Frame();
		LoadLevel l = Find<LoadLevel>();
		// A second frame lets LoadLevel fill in its texts and consume start_game_load.
		EngineHost.Frame();
		Assert.Equal("Идёт загрузка игры", l.Title1.text);
		Assert.Equal("Dirt On Tires", l.Title2.text);
		Assert.Equal("Нажмите на экран чтобы продолжить...", l.EndTextProgress.text);
		Assert.True(l.Partners.activeSelf);
		Assert.False(PlayerPrefs.HasKey("start_game_load"));

		// After 100 frames the bar is about half full. By 250 frames it has finished, and the
		// start button has replaced the percentage.
		EngineHost.RunFrames(100);
		Assert.False(l.StartGameButton.gameObject.activeSelf);
		Assert.True(l.Progress.gameObject.activeSelf);
		Assert.InRange(l.ProgressImage.fillAmount, 0.45f, 0.55f);
		EngineHost.RunFrames(150);
		Assert.True(l.StartGameButton.gameObject.activeSelf);
		Assert.False(l.Progress.gameObject.activeSelf);
		Assert.Equal("100%", l.Progress.text);
		Assert.Equal("LoadLevel", Application.loadedLevelName);
		// The target level only stays pending here. It is not activated until StartScene is
		// called.
		Assert.Equal("MainMenu", EngineHost.PendingLevel);

		l.StartScene();
		EngineHost.Frame();
		Assert.Equal("MainMenu", Application.loadedLevelName);
		// MainMenu is build index 2.
		Assert.Equal(2, Application.loadedLevel);
		Assert.Null(EngineHost.PendingLevel);
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void LoadingScreen_NotFromGameStart_HidesPartners()
	{
		// SelectLang picks the language from the system culture, which here gives the English
		// "Loading".
		Lang.SelectLang();
		PlayerPrefs.SetString("loadlevel", "MainMenu");
		// The loading scene is opened directly, without start_game_load, so the partners stay
		// hidden.
		EngineHost.LoadScene("LoadLevel");
		EngineHost.Frame();
		Assert.False(Find<LoadLevel>().Partners.activeSelf);
		Assert.Equal("Loading", Find<LoadLevel>().Title1.text);
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void MainMenu_FirstStart_WritesDefaultsOnceAndShowsCoins()
	{
		// These older keys are set so the test can check that a first start removes them.
		PlayerPrefs.SetString("Car1", "1");
		PlayerPrefs.SetString("multiplayer", "1");
		GameObject main = Menu();
		MainMenu m = main.GetComponent<MainMenu>();
		JSONObject set = J("Settings")["settings"], cars = J("Cars")["cars"], trailers = J("Trailers")["trailers"];
		Assert.Equal("3500", S(set["save"]["money"]));
		Assert.Equal("3500", S(set["save"]["global_money"]));
		Assert.Equal("0", S(set["save"]["count_missions"]));
		Assert.StartsWith("Guest №", S(set["save"]["name"]));
		Assert.Equal("2", S(set["game"]["definition"]));
		Assert.False(PlayerPrefs.HasKey("name"));
		// A first start writes a fixed table of 18 cars, and 5 trailers follow below.
		Assert.Equal(18, cars.list.Count);
		Assert.Equal("UAZ452d", S(cars["2"]["code_name"]));
		Assert.Equal("true", S(cars["2"]["buy"]));
		Assert.Equal("19", S(cars["14"]["wheel"]));
		Assert.Equal(18, J("CarsPay")["cars"].list.Count);
		Assert.Equal(5, trailers.list.Count);
		Assert.Equal("true", S(trailers["0"]["buy"]));
		Assert.Equal(0, PlayerPrefs.GetInt("TrailerID"));
		Assert.Equal("3500", m.TextView[0].text);
		Assert.Equal("Shop", m.LocalizText[0].text);
		Assert.Equal("day", PlayerPrefs.GetString("time_map"));
		Assert.Equal("auto", PlayerPrefs.GetString("weather_map"));
		Assert.False(PlayerPrefs.HasKey("Car1") || PlayerPrefs.HasKey("multiplayer"));
		// The default definition of 2 sets a 1280-wide screen.
		Assert.Equal(1280, Screen.width);
		EngineHost.RunFrames(3); // offline: no update button, no news
		Assert.Null(GameObject.Find("UpdateButtonGreen"));
		Assert.Null(GameObject.Find("UpdateButtonRed"));
		// Offline the news text stays empty.
		Assert.Equal("", m.TextView[1].text);

		// a second start keeps the player's data
		JSONObject all = J("Settings");
		// The saved money and a car's buy flag are changed, then the menu is reloaded to show that
		// they are not overwritten.
		all["settings"]["save"].SetField("money", "120");
		PlayerPrefs.SetString("Settings", all.Print(false));
		JSONObject c = J("Cars");
		c["cars"]["0"].SetField("buy", "true");
		PlayerPrefs.SetString("Cars", c.Print(false));
		m = Menu().GetComponent<MainMenu>();
		Assert.Equal("120", m.TextView[0].text);
		Assert.Equal("true", S(J("Cars")["cars"]["0"]["buy"]));
		Assert.Equal(18, J("Cars")["cars"].list.Count);
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void MainMenu_OlderSave_GainsFieldsAndCars()
	{
		// one_start marks an existing install, so the menu takes its migration path rather than
		// writing fresh defaults.
		PlayerPrefs.SetInt("one_start", 1);
		PlayerPrefs.SetInt("Lang", 3); // a language number of an older version: chosen again from the system's
		PlayerPrefs.SetString("is_internet", "false");
		PlayerPrefs.SetString("Settings", "{\"settings\":{\"save\":{\"money\":\"700\",\"name\":\"Old\"},\"game\":{\"definition\":\"0\"}}}");
		string cars = "";
		// Builds cars "0" to "9" with code names C0 to C9, standing for an older save with ten
		// cars.
		for (int i = 0; i < 10; i++) cars += (i > 0 ? "," : "") + "\"" + i + "\":{\"code_name\":\"C" + i + "\",\"buy\":\"false\"}";
		PlayerPrefs.SetString("Cars", "{\"cars\":{" + cars + "}}");
		PlayerPrefs.SetString("ls_whsbuy", new string('1', 40));
		MainMenu m = Menu().GetComponent<MainMenu>();

		JSONObject save = J("Settings")["settings"]["save"], c = J("Cars")["cars"];
		Assert.Equal("700", S(save["global_money"]));
		Assert.Equal("0", S(save["count_missions"]));
		Assert.Equal(1, PlayerPrefs.GetInt("Lang"));
		Assert.Equal("Shop", m.LocalizText[0].text);
		Assert.Equal("700", m.TextView[0].text);
		Assert.Equal("Loading error: no Internet connection.", m.TextView[1].text);
		Assert.Equal(18, c.list.Count);
		Assert.Equal("C3", S(c["3"]["code_name"]));
		string[] added = { "MAZ509", "KAMAZ6520", "ZIL4545", "TATRA813", "DT75", "KRAZ255", "MTZ80", "ZIS5" };
		// Cars 10 to 17 are appended in this order after the player's ten.
		for (int i = 0; i < 8; i++) Assert.Equal(added[i], S(c["" + (10 + i)]["code_name"]));
		Assert.Equal("19", S(c["14"]["wheel"]));
		for (int i = 0; i < 18; i++) Assert.Equal("0", S(c["" + i]["beep"]));
		Assert.Equal(18, J("CarsPay")["cars"].list.Count);
		Assert.Equal(5, J("Trailers")["trailers"].list.Count);
		// 40 ones go in. Afterwards the 20th and 40th characters are 0 and all the others remain
		// 1.
		Assert.Equal(new string('1', 19) + "0" + new string('1', 19) + "0", PlayerPrefs.GetString("ls_whsbuy"));
		Assert.Equal(1, PlayerPrefs.GetInt("ls_temp_01"));
		// The saved definition of 0 gives a screen smaller than 1280x720.
		Assert.True(Screen.width < 1280 && Screen.height < 720); // a lower saved definition
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void MainMenu_PremiumKeysThatDoNotMatch_AreRemoved()
	{
		Menu();
		// A premium value that is the hash of its own key name does not match the value the menu
		// expects, so on the next start both premium keys are deleted.
		PlayerPrefs.SetString("premium_7day", crypt.md5_crypt("premium_7day"));
		PlayerPrefs.SetString("premium_test_7day", "0");
		Menu();
		Assert.False(PlayerPrefs.HasKey("premium_7day"));
		Assert.False(PlayerPrefs.HasKey("premium_test_7day"));
		Assert.Empty(EngineHost.Exceptions);
	}
}
