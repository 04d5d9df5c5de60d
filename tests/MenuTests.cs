/*
 * Tests the MainMenu component's button methods and the PlayerPrefs data they write. Build adds,
 * to Scenes.MainMenu, the named buttons, texts and page objects those methods look up. Menu resets
 * EngineHost, fixes the culture, and registers a MainMenu scene that runs Build plus an optional
 * extra step on every load. Reload loads that scene and runs one frame. PlayerPrefs survives
 * Reload, so each reload behaves like a later run of the game. Checks read which pages are active,
 * the button sprites, the Settings JSON, and the shown messages and dialogs.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The main menu's buttons on the menu objects (example's builder plus what these methods look up).
public class MenuTests {
	// the example's main menu plus the objects the buttons' methods find by name
	public static GameObject Build() {
		// Pages P and settings submenus S are indexed as the tests use them: S[0] is the default
		// settings submenu, S[1] game and S[2] graphics.
		GameObject main = Scenes.MainMenu();
		MainMenu m = main.GetComponent<MainMenu>();
		GameObject[] P = m.Pages, S = m.SettingsSubMenu;
		Scenes.Add<AndroidAdMobBannerInterstitial>("AdMobFullscreen");
		// Each button is a named child of its submenu, so a method can find it and change its
		// sprite.
		Btns(S[0], "VolumeOnButton", "VolumeOffButton", "VibrateOnButton", "VibrateOffButton", "AutoLowButton", "AutoMediumButton", "AutoHighButton");
		Btns(S[1], "HeadlightOnButton", "HeadlightOffButton");
		Btns(S[2], "FPSLowButton", "FPSMediumButton", "FPSHighButton");
		foreach (string s in new[] { "Low", "Medium", "High" }) Btns(S[1], "CountGrass" + s + "Button", "CountAnimals" + s + "Button");
		for (int i = 1; i <= 6; i++) Btns(S[2], "QualityTexture" + i + "Button");
		Btns(P[1], "SpecButtonShop", "OtherButtonShop", "PackButtonShop");
		Scenes.Txt("PageTextShop", P[1]);
		// Shop category s gets 3 - s subpages: spec 3, other 2, pack 1, which are the counts
		// ShopPages expects.
		for (int s = 0; s < 3; s++) for (int i = 1; i <= 3 - s; i++) Scenes.Obj("subpage" + i, m.ShopPage[s]);
		Scenes.Add<Image>("RightArrow", P[3]);
		Scenes.Add<Image>("LeftArrow", P[3]);
		Scenes.Add<Image>("ViewMap", P[5]);
		for (int i = 1; i <= 2; i++) Scenes.Obj("SelectPreviewCar", Scenes.Btn("SelectCar" + i + "Button", P[5]).gameObject);
		Btns(P[5], "day", "evening", "auto_time", "downfall", "sun", "auto_weater");
		GameObject icons = Scenes.Obj("AllCarsIcons");
		Scenes.Obj("none", icons);
		// Eighteen car icons named 0 to 17, plus a none icon, one for each platform slot built
		// below.
		for (int i = 0; i < 18; i++) Scenes.Obj("" + i, icons);
		for (int p = 1; p <= 3; p++) {
			GameObject sub = Scenes.Obj("subpage" + p, P[6]);
			// Page p holds slots (p - 1) × 6 to p × 6 - 1, so subpage 2 holds platform_car6 to
			// platform_car11.
			for (int i = (p - 1) * 6; i < p * 6; i++) Scenes.Obj("car_icon_point", Scenes.Obj("platform_car" + i, sub));
		}
		Scenes.Txt("PageTextCarList", P[6]);
		Scenes.Txt("Text", Scenes.Obj("PanelNick", P[4]));
		Scenes.Add<Toggle>("ToggleChangeNick", P[9]);
		Scenes.Txt("Text", Scenes.Add<InputField>("InputFieldChangeNick", P[9]).gameObject);
		Scenes.Txt("PlaceholderChangeNick", P[9]);
		return main;
	}

	static void Btns(GameObject parent, params string[] names) { foreach (string n in names) Scenes.Btn(n, parent); }

	static MainMenu Menu(Action extra = null) {
		// The invariant culture keeps numbers written to and read from PlayerPrefs independent of
		// the machine's locale.
		CultureInfo.DefaultThreadCurrentCulture = CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		EngineHost.Reset();
		MainMenu.map_id = 1; Settings.log = true; // the game's default: the rate prompt test reads the log
		Scenes.Register();
		// The loader runs on every load, so extra also runs again on each Reload.
		EngineHost.RegisterScene("MainMenu", () => { Build(); if (extra != null) extra(); });
		return Reload();
	}

	// the menu loaded again (back from another scene / next run)
	static MainMenu Reload() {
		EngineHost.LoadScene("MainMenu");
		EngineHost.Frame();
		// Loading and the first frame must throw nothing before the menu is handed back.
		Assert.Empty(EngineHost.Exceptions);
		return GameObject.Find("MAIN").GetComponent<MainMenu>();
	}

	/// <summary>
	/// Concatenating with "" turns the message object into a string.
	/// </summary>
	static string T(string key) { return "" + Lang.mess[key]; }
	/// <summary>
	/// Containment is enough because the shown message may add text around the localized string.
	/// </summary>
	static bool Shown(string key) { return AndroidMessage.shown.Any(s => s.Contains(T(key))); }
	/// <summary>
	/// Indices of the active entries, for example { 0, 4 } when only pages 0 and 4 are shown.
	/// </summary>
	static int[] On(GameObject[] a) { return Enumerable.Range(0, a.Length).Where(i => a[i].activeSelf).ToArray(); }
	static GameObject Go(string path) { return GameObject.Find(path); }
	static string Txt(string path) { return Go(path).GetComponent<Text>().text; }
	/// <summary>
	/// A button counts as lit when its sprite is SettingsButtonOn[1].
	/// </summary>
	static bool Lit(MainMenu m, string button) { return Go(button).GetComponent<Button>().image.sprite == m.SettingsButtonOn[1]; }
	/// <summary>
	/// The value under settings.game is printed and stripped of quotes, so strings and numbers both
	/// compare as plain text.
	/// </summary>
	static string Game(string key) { return new JSONObject(PlayerPrefs.GetString("Settings"))["settings"]["game"][key].ToString().Replace("\"", ""); }

	static void Buy(int car) {
		// Marks one car as bought in the saved Cars JSON; the menu reads it on the next load.
		JSONObject j = new JSONObject(PlayerPrefs.GetString("Cars"));
		j["cars"]["" + car].SetField("buy", "true");
		PlayerPrefs.SetString("Cars", j.Print(false));
	}

	static Localize Loc(string key, bool up = false, string key2 = "", string between = "", string between2 = "") {
		// Each Localize text sits on its own object named Loc_ plus the key; the first key, the
		// second key and the texts between them are joined as the menu fills it.
		Localize l = Scenes.Txt("Loc_" + key).gameObject.AddComponent<Localize>();
		l.LocalizeText = key; l.ToUpper = up; l.LocalizeText2 = key2; l.BetweenText = between; l.BetweenText2 = between2;
		return l;
	}

	// Lang maps the system language once and keeps it; on a Ukrainian phone the menu's Localize texts are Ukrainian
	[Fact]
	public void LanguageFromSystemOnceAndLocalizedTexts() {
		// Russian maps to 0, English to 1, and German falls back to 1.
		var cases = new[] { (SystemLanguage.Russian, 0, "Играть"), (SystemLanguage.English, 1, "Play"), (SystemLanguage.German, 1, "Play") };
		foreach (var (sys, lang, play) in cases) {
			EngineHost.Reset();
			Application.systemLanguage = sys;
			Lang.SelectLang();
			Assert.Equal(lang, PlayerPrefs.GetInt("Lang"));
			Assert.Equal(play, T("play"));
			// Switching the system language and selecting again must keep the stored language,
			// because the mapping is done only once.
			Application.systemLanguage = sys == SystemLanguage.Russian ? SystemLanguage.English : SystemLanguage.Russian;
			Lang.SelectLang();
			Assert.Equal(lang, PlayerPrefs.GetInt("Lang"));
			Assert.Equal(play, T("play"));
		}
		Text shop = null, playGarage = null, nick = null;
		Menu(() => {
			PlayerPrefs.SetString("name", "Ivan");
			// The system language is set inside the scene loader, after Menu's reset, so Ukrainian
			// is the first choice and gives language 2.
			Application.systemLanguage = SystemLanguage.Ukrainian;
			shop = Loc("shop", true).GetComponent<Text>();
			playGarage = Loc("play", false, "garage", " (", ")").GetComponent<Text>();
			nick = Loc("nick_realtime", true).GetComponent<Text>();
		});
		Assert.Equal(2, PlayerPrefs.GetInt("Lang"));
		Assert.Equal("МАГАЗИН", shop.text);
		// The play and garage texts are joined with " (" before and ")" after the second key.
		Assert.Equal("Грати (Гараж)", playGarage.text);
		// The nick_realtime text shows the saved name, upper-cased here by ToUpper.
		Assert.Equal("IVAN", nick.text);
	}

	// each page name shows its pages
	[Fact]
	public void PagesShowTheirPanels() {
		MainMenu m = Menu();
		// Each page name shows a fixed set of page indices; page 4 comes along with several of
		// them.
		var pages = new (string, int[])[] { ("main", new[] { 0, 4 }), ("settings", new[] { 2, 4 }), ("shop", new[] { 1 }), ("selectmap", new[] { 3, 4 }),
			("selectmap_back", new[] { 3, 4 }), ("optionsmap", new[] { 4, 5 }), ("selectcar", new[] { 6 }), ("bonus", new[] { 4, 7 }),
			("changenick", new[] { 9 }), ("savedata", new[] { 10 }), ("daybonus", new[] { 4, 11 }) };
		foreach (var (name, shown) in pages) {
			m.page(name);
			Assert.Equal(shown, On(m.Pages));
		}
		// None of the pages after selectmap in the list changes the stored menu_page.
		Assert.Equal("selectmap", PlayerPrefs.GetString("menu_page"));
		m.page("garage");
		// The garage page stores the Garage target and opens the LoadLevel scene.
		Assert.Equal("Garage", PlayerPrefs.GetString("loadlevel"));
		Assert.Equal("LoadLevel", Application.loadedLevelName);
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void NetworkRefusedForOldVersionAndMapsNeedTwoCars() {
		MainMenu m = Menu();
		// App version 0.896 is below the multiplayer version 0.933, so the network page is refused
		// and the menu stays on the main pages.
		PlayerPrefs.SetString("versionName", "0.896");
		PlayerPrefs.SetString("mp_ver", "0.933");
		m.page("network");
		Assert.True(Shown("not_access_mp"));
		Assert.Equal(new[] { 0, 4 }, On(m.Pages));
		Assert.NotEqual("network", PlayerPrefs.GetString("menu_page"));
		// Maps 1 and 2 are refused with none_access_map when the car list is opened; at this point
		// no car has been bought.
		foreach (int map in new[] { 1, 2 }) {
			AndroidMessage.shown.Clear();
			MainMenu.map_id = map;
			m.page("select_car_start");
			Assert.True(Shown("none_access_map"));
			Assert.False(m.Pages[6].activeSelf);
		}
		MainMenu.map_id = 3;
		// Opening the car list for map 3 clears any earlier Car1 choice.
		PlayerPrefs.SetInt("Car1", 5);
		m.page("select_car_start");
		Assert.True(m.Pages[6].activeSelf);
		Assert.False(PlayerPrefs.HasKey("Car1"));
		Assert.Empty(EngineHost.Exceptions);
	}

	// settings buttons save into the Settings data and light their button
	[Fact]
	public void SettingsSavedAndLit() {
		MainMenu m = Menu();
		m.page("settings");
		Assert.Equal(new[] { 0 }, On(m.SettingsSubMenu));
		Assert.True(Lit(m, "VolumeOnButton") && Lit(m, "VibrateOnButton"));
		m.Volume(false);
		m.Vibrate(false);
		Assert.True(Lit(m, "VolumeOffButton") && !Lit(m, "VolumeOnButton") && AudioListener.pause);
		Assert.True(Lit(m, "VibrateOffButton") && !Lit(m, "VibrateOnButton"));
		Assert.Equal("false", Game("volume"));
		Assert.Equal("false", Game("vibrate"));

		// Each pack sets headlights, grass, animals, fps, texture quality and definition together;
		// definition i gives a screen width of 569, 853 or 1280.
		var packs = new[] { ("low", "false", "2", 569), ("medium", "false", "4", 853), ("high", "true", "6", 1280) };
		for (int i = 0; i < 3; i++) {
			var (pack, light, tex, width) = packs[i];
			m.ChangeOptionPack(pack);
			Assert.Equal(pack, PlayerPrefs.GetString("option_pack"));
			Assert.Equal(light, Game("headlight"));
			foreach (string k in new[] { "count_grass", "count_animals", "fps" }) Assert.Equal(pack, Game(k));
			Assert.Equal(tex, Game("quality_texture"));
			Assert.Equal("" + i, Game("definition"));
			Assert.Equal(width, Screen.width);
			// The Auto button name is built by capitalising the pack's first letter, for example
			// low becomes AutoLowButton; only the chosen pack's button is lit.
			foreach (var (p, _, _, _) in packs) Assert.Equal(p == pack, Lit(m, "Auto" + char.ToUpper(p[0]) + p.Substring(1) + "Button"));
		}

		// After the low pack, the game submenu shows low grass and animals lit, and individual
		// changes then override the pack.
		m.ChangeOptionPack("low");
		m.Settings_SubMenu("game");
		Assert.Equal(new[] { 1 }, On(m.SettingsSubMenu));
		Assert.True(Lit(m, "CountGrassLowButton") && Lit(m, "CountAnimalsLowButton"));
		m.ChangeHeadlight(true);
		m.ChangeCountGrass("high");
		m.ChangeCountAnimals("medium");
		Assert.True(Lit(m, "HeadlightOnButton") && !Lit(m, "HeadlightOffButton"));
		Assert.True(Lit(m, "CountGrassHighButton") && !Lit(m, "CountGrassLowButton") && Lit(m, "CountAnimalsMediumButton"));
		Assert.Equal("true|high|medium", Game("headlight") + "|" + Game("count_grass") + "|" + Game("count_animals"));

		m.Settings_SubMenu("graphics");
		Assert.True(Lit(m, "FPSLowButton") && Lit(m, "QualityTexture2Button"));
		// The low pack's definition 0 shows the low_2 label.
		Assert.Equal(T("low_2"), m.DefinitionText.text);
		m.ChangeFPS("high");
		m.ChangeQualityTexture(5);
		Assert.True(Lit(m, "FPSHighButton") && !Lit(m, "FPSLowButton") && Lit(m, "QualityTexture5Button") && !Lit(m, "QualityTexture2Button"));
		Assert.Equal("high|5", Game("fps") + "|" + Game("quality_texture"));
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void LanguageAndDefinitionCycle() {
		MainMenu m = Menu();
		m.page("settings");
		// After a plain reset the menu starts in English, language 1.
		Assert.Equal("English", m.SelectLanguageText.text);
		// next goes 1, 2, 0, 1 and prev goes 1, 0, 2, each wrapping around three languages; the
		// menu's own texts are refreshed on every change.
		foreach (var (dir, lang, name) in new[] { ("next", 2, "Ukrainian"), ("next", 0, "Russian"), ("next", 1, "English"), ("prev", 0, "Russian"), ("prev", 2, "Ukrainian") }) {
			m.ChangeLanguage(dir);
			Assert.Equal(lang, PlayerPrefs.GetInt("Lang"));
			Assert.Equal(name, m.SelectLanguageText.text);
			Assert.Equal(new[] { "Играть", "Play", "Грати" }[lang], m.LocalizText[1].text);
			Assert.Equal(T("start").ToUpper(), m.LocalizText[4].text);
		}

		m.Settings_SubMenu("graphics");
		Assert.Equal(T("normally"), m.DefinitionText.text);
		// From definition 2, prev goes 0, 1, 2 and next goes 1, 0, 2, wrapping around; every step
		// rewrites the screen width and the label.
		foreach (var (dir, i, width, label) in new[] { ("prev", 0, 569, "low_2"), ("prev", 1, 853, "medium_2"), ("prev", 2, 1280, "normally"), ("next", 1, 853, "medium_2"), ("next", 0, 569, "low_2"), ("next", 2, 1280, "normally") }) {
			m.ChangeDefinition(dir);
			Assert.Equal("" + i, Game("definition"));
			Assert.Equal(width, Screen.width);
			Assert.Equal(T(label), m.DefinitionText.text);
		}
		Assert.Empty(EngineHost.Exceptions);
	}

	// map preview, stars and arrows; options of the map
	[Fact]
	public void MapPreviewAndOptions() {
		MainMenu m = Menu();
		m.page("selectmap");
		// Difficulty per map id; min(diff + 1, 5) stars are shown, so map 1 with diff 2 lights
		// stars 0 to 2.
		int[] diff = { 0, 2, 3, 5 };
		Action<int> check = id => {
			Assert.Equal(id, MainMenu.map_id);
			Assert.Same(m.PreviewMap[id], m.PreviewButton.image.sprite);
			Assert.Equal(T("map" + id + "_name").ToUpper(), m.PreviewText.text);
			Assert.Equal(Enumerable.Range(0, Math.Min(diff[id] + 1, 5)).ToArray(), On(m.diffFullSprite));
			// Map ids run 0 to 3: the left arrow is off at 0 and the right arrow off at 3.
			Assert.Equal(id > 0, Go("LeftArrow").GetComponent<Image>().enabled);
			Assert.Equal(id < 3, Go("RightArrow").GetComponent<Image>().enabled);
		};
		check(1);
		m.BackMap();
		check(0);
		for (int i = 1; i <= 3; i++) { m.NextMap(); check(i); }

		m.page("optionsmap");
		Assert.Same(m.ViewMap[3], Go("ViewMap").GetComponent<Image>().sprite);
		Assert.True(Go("SelectCar2Button").GetComponent<Image>().enabled);
		// The defaults before any change are day time and auto weather.
		Assert.Equal("day|auto", PlayerPrefs.GetString("time_map") + "|" + PlayerPrefs.GetString("weather_map"));
		foreach (var (time, button) in new[] { ("evening", "evening"), ("day", "day"), ("auto", "auto_time") }) {
			m.ChangeTimeMap(time);
			Assert.Equal(time, PlayerPrefs.GetString("time_map"));
			Assert.True(Lit(m, button));
			// Exactly one time button is lit after each change.
			Assert.Equal(1, new[] { "day", "evening", "auto_time" }.Count(b => Lit(m, b)));
		}
		// At least one of the time changes showed the option_none_ver message.
		Assert.True(Shown("option_none_ver"));
		foreach (var (weather, button) in new[] { ("sun", "sun"), ("downfall", "downfall"), ("auto", "auto_weater") }) {
			m.ChangeWeatherMap(weather);
			Assert.Equal(weather, PlayerPrefs.GetString("weather_map"));
			Assert.Equal(1, new[] { "sun", "downfall", "auto_weater" }.Count(b => Lit(m, b)));
			Assert.True(Lit(m, button));
		}
		Assert.Empty(EngineHost.Exceptions);
	}

	// cars for a game: list pages, Car1/Car2, no car twice, start (none, network -> connect, map)
	[Fact]
	public void SelectCarsAndStart() {
		Menu();
		// The car is bought after the first load and then reloaded, so the menu lists it.
		Buy(0);
		MainMenu m = Reload();
		PlayerPrefs.SetString("versionName", "0.933");
		PlayerPrefs.SetString("mp_ver", "0.933");
		m.page("selectmap");
		m.page("select_car_start");
		Assert.True(m.Pages[6].activeSelf);
		// A bought car 0 puts one icon under the first platform's icon point.
		Assert.Equal("1/3", Txt("PageTextCarList"));
		Assert.Equal(1, Go("platform_car0/car_icon_point").transform.childCount);
		// Subpages wrap 1 to 3. GameObject.Find ignores inactive objects, so only the current
		// subpage's first slot is found; (page % 3) × 6 is the first slot of the following page,
		// for example platform_car12 while on page 2.
		foreach (var (dir, page) in new[] { ("next", 2), ("prev", 1), ("prev", 3), ("next", 1) }) {
			m.ChangeSubPagesListCar(dir);
			Assert.Equal(page + "/3", Txt("PageTextCarList"));
			Assert.NotNull(Go("platform_car" + (page - 1) * 6));
			Assert.Null(Go("platform_car" + (page % 3) * 6));
		}

		m.StartGame();
		// Starting with no car chosen shows an error and loads no level.
		Assert.True(Shown("error_select_none"));
		Assert.Null(EngineHost.PendingLevel);

		// After SelectCar(2), platform 1 stores 2 in Car1; repeating platform 1 is refused with
		// reselect_car, and platform 0 then fills Car2 with 0.
		m.SelectCar(2);
		m.SelectCarPlatform(1);
		Assert.Equal(2, PlayerPrefs.GetInt("Car1"));
		Assert.False(PlayerPrefs.HasKey("Car2"));
		AndroidMessage.shown.Clear();
		m.SelectCarPlatform(1);
		Assert.True(Shown("reselect_car"));
		Assert.False(PlayerPrefs.HasKey("Car2"));
		m.SelectCarPlatform(0);
		Assert.Equal("2|0", PlayerPrefs.GetInt("Car1") + "|" + PlayerPrefs.GetInt("Car2"));
		m.page("optionsmap");
		Assert.Equal(1, Go("SelectCar1Button/SelectPreviewCar").transform.childCount);
		Assert.Equal(1, Go("SelectCar2Button/SelectPreviewCar").transform.childCount);

		// Choosing the network page removes Car2, and the options page then disables the second
		// car button.
		m.page("network");
		Assert.False(PlayerPrefs.HasKey("Car2"));
		m.page("optionsmap");
		Assert.False(Go("SelectCar2Button").GetComponent<Button>().enabled);
		m.StartGame();
		// In network mode StartGame opens the connect pages 4 and 8 instead of loading a map.
		Assert.Equal(new[] { 4, 8 }, On(m.Pages));
		Assert.True(MenuConnect.start_connect);

		m.page("selectmap");
		// Once back to selectmap, StartGame stores map_1 as the level for map id 1 and opens
		// LoadLevel.
		m.StartGame();
		Assert.Equal("map_1", PlayerPrefs.GetString("loadlevel"));
		Assert.Equal("LoadLevel", Application.loadedLevelName);
		Assert.Empty(EngineHost.Exceptions);
	}

	// nickname: 3..18 characters kept, others refused; toggle between saved and changed name
	[Fact]
	public void ChangeNick() {
		// The saved name is written in the scene loader, so the nick panel shows it on load.
		MainMenu m = Menu(() => PlayerPrefs.SetString("name", "Ivan"));
		m.page("main");
		Assert.Equal("Ivan", Txt("PanelNick/Text"));
		m.page("changenick");
		m.ChangeNick("show");
		Toggle toggle = Go("ToggleChangeNick").GetComponent<Toggle>();
		InputField input = Go("InputFieldChangeNick").GetComponent<InputField>();
		// With no changed name stored, the toggle starts on, meaning the saved name is used.
		Assert.True(toggle.isOn);
		// With the toggle on, the field is locked and its placeholder shows the saved name.
		m.ChangeNick("toggle");
		Assert.False(input.interactable);
		Assert.Equal("Ivan", Txt("PlaceholderChangeNick"));

		toggle.isOn = false;
		m.ChangeNick("toggle");
		Assert.True(input.interactable);
		// Two characters and nineteen characters are both refused: nothing is stored and the page
		// stays open.
		foreach (string bad in new[] { "ab", new string('x', 19) }) {
			AndroidMessage.shown.Clear();
			Go("InputFieldChangeNick/Text").GetComponent<Text>().text = bad;
			m.ChangeNick("edit");
			Assert.True(Shown("nick_lenght"));
			Assert.False(PlayerPrefs.HasKey("change_name"));
			Assert.True(m.Pages[9].activeSelf);
		}
		// Three and eighteen characters are the accepted limits; a kept name is stored, shown on
		// the panel, and the main pages return.
		foreach (string ok in new[] { "Bob", new string('y', 18) }) {
			m.page("changenick");
			Go("InputFieldChangeNick/Text").GetComponent<Text>().text = ok;
			m.ChangeNick("edit");
			Assert.Equal(ok, PlayerPrefs.GetString("change_name"));
			Assert.Equal(new[] { 0, 4 }, On(m.Pages));
			Assert.Equal(ok, Txt("PanelNick/Text"));
		}

		m.page("changenick");
		// Once a changed name exists, the toggle starts off and the placeholder shows that changed
		// name.
		m.ChangeNick("show");
		Assert.False(toggle.isOn);
		m.ChangeNick("toggle");
		Assert.Equal(new string('y', 18), Txt("PlaceholderChangeNick"));
		// Editing with the toggle on deletes the changed name, and the panel falls back to the
		// saved one.
		toggle.isOn = true;
		m.ChangeNick("edit");
		Assert.False(PlayerPrefs.HasKey("change_name"));
		Assert.Equal("Ivan", Txt("PanelNick/Text"));
		Assert.Empty(EngineHost.Exceptions);
	}

	// shop: one category and one sub page at a time, counted
	[Fact]
	public void ShopPages() {
		MainMenu m = Menu();
		// The first settings submenu button is lit after load, so its sprite is taken as the lit
		// sprite.
		Sprite on = m.SettingsSubMenuButton[0].GetComponent<Button>().image.sprite;
		m.page("shop");
		Assert.Equal(new[] { 0 }, On(m.ShopPage));
		Assert.Same(on, Go("SpecButtonShop").GetComponent<Button>().image.sprite);
		Action<int, int> check = (cur, count) => {
			Assert.Equal(cur + "/" + count, Txt("PageTextShop"));
			// Only the current subpage is active, and therefore only it can be found by
			// GameObject.Find.
			for (int i = 1; i <= count; i++) Assert.Equal(i == cur, Go("subpage" + i) != null);
		};
		check(1, 3);
		m.ChangeSubPagesShop("next");
		check(2, 3);
		// Two prev steps from page 2 wrap past page 1 to page 3.
		m.ChangeSubPagesShop("prev");
		m.ChangeSubPagesShop("prev");
		check(3, 3);
		m.ChangeSubPagesShop("next");
		check(1, 3);
		// Changing category lights its button, dims the previous one, and restarts at subpage 1 of
		// that category's count.
		m.ChangePageShop("other");
		Assert.Equal(new[] { 1 }, On(m.ShopPage));
		Assert.Same(on, Go("OtherButtonShop").GetComponent<Button>().image.sprite);
		Assert.NotSame(on, Go("SpecButtonShop").GetComponent<Button>().image.sprite);
		check(1, 2);
		m.ChangeSubPagesShop("prev");
		check(2, 2);
		m.ChangePageShop("pack");
		check(1, 1);
		m.ChangePageShop("spec");
		check(1, 3);
		Assert.Empty(EngineHost.Exceptions);
	}

	// third run: rate prompt; RATED -> save page and a cloud save started
	[Fact]
	public void RatePromptSaves() {
		// A count_run of 3 makes this load show the rate popup with the save-data question.
		MainMenu m = Menu(() => PlayerPrefs.SetInt("count_run", 3));
		AndroidDialog popup = AndroidDialog.open;
		Assert.IsType<AndroidRateUsPopUp>(popup);
		Assert.Equal(T("save_data_answer"), popup.message);
		// RATED opens the save page; the next frame connects Google Play, stores a local- Google
		// ID and logs the upload.
		AndroidDialog.Answer(AndroidDialogResult.RATED);
		Assert.Equal(new[] { 10 }, On(m.Pages));
		EngineHost.Frame();
		Assert.Equal(GPConnectionState.STATE_CONNECTED, GooglePlayConnection.State);
		Assert.StartsWith("local-", PlayerPrefs.GetString("GoogleID"));
		Assert.Contains("Отправлено", EngineHost.Log);
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void RatePromptOncePerRunUntilDeclined() {
		Menu();
		// A next run clears the once-per-run key and raises count_run before reloading.
		Action nextRun = () => { PlayerPrefs.DeleteKey("none_show_gamesave_time"); PlayerPrefs.SetInt("count_run", PlayerPrefs.GetInt("count_run") + 1); Reload(); };
		nextRun();
		nextRun();
		// Two runs after the first load are not enough; the third one shows the popup.
		Assert.Null(AndroidDialog.open);
		nextRun();
		Assert.IsType<AndroidRateUsPopUp>(AndroidDialog.open);
		AndroidDialog.Answer(AndroidDialogResult.REMIND);
		// A reload that does not clear none_show_gamesave_time shows no popup, so the prompt
		// appears at most once per run.
		Reload();
		Assert.Null(AndroidDialog.open);
		nextRun();
		Assert.IsType<AndroidRateUsPopUp>(AndroidDialog.open);
		// DECLINED stores none_show_gamesave = 1, and later runs show no popup.
		AndroidDialog.Answer(AndroidDialogResult.DECLINED);
		Assert.Equal(1, PlayerPrefs.GetInt("none_show_gamesave"));
		nextRun();
		Assert.Null(AndroidDialog.open);
		Assert.Empty(EngineHost.Exceptions);
	}
}
