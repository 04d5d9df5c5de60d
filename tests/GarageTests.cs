// Garage: a compact Garage scene built here, driven through the game's own scripts.
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Scenes;

/// <summary>
/// Builds a small garage scene in code and drives the real garage, trailer and colour-picker
/// scripts through their button methods. After each step it checks saved progress, coins and UI
/// state. Start clears static state, writes the Cars, CarsPay and Settings JSON to PlayerPrefs,
/// then registers Build for the Garage scene, loads it and runs one frame. The helper members read
/// results back from that JSON, from Text components and from active flags. Every test ends by
/// asserting that EngineHost recorded no exceptions.
/// </summary>
public class GarageTests
{
	static readonly string[] Names = { "uaz469", "niva", "dt75" };
	ls_mainscriptgarage G;
	ls_trailersscripts T;
	ls_colorpick P;
	GameObject Cars, CarCanvas, Trails, TrailCanvas, Mosts;

	// money and which cars are bought ("011": the first not, the others yes); then the scene and its first frame
	static void Reset()
	{
		EngineHost.Reset();
		// Invariant culture keeps the numbers written into and parsed from the saved text free of
		// locale separators; Money's int.Parse uses the current culture.
		CultureInfo.CurrentCulture = CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
		// These are static fields, so they keep their values from one test to the next unless
		// cleared here; the Donate flag starts as finished.
		ls_mainscriptgarage.IDcar = 0; ls_mainscriptgarage.ColorCheck = false; Donate.end_operation = true;
	}

	void Start(int money, string buy = "011")
	{
		Reset();
		string cars = "", pay = "";
		for (int i = 0; i < 3; i++)
		{
			// The buy flag goes in through a "{0}" marker and Replace, not string.Format, because
			// the JSON braces in the text would make Format throw. Only car 2 starts on wheel 19.
			string c = (i > 0 ? "," : "") + "\"" + i + "\":{\"lang_name\":\"" + Names[i] + "\",\"buy\":\"{0}\",\"wheel\":\"" + (i == 2 ? 19 : 0)
				+ "\",\"tuning\":\"0\",\"height\":\"0\",\"power\":\"0\",\"rope\":\"0\",\"beep\":\"0\"}";
			// With buy "011", car 0 gets "false" and cars 1 and 2 get "true"; CarsPay marks every
			// car unpaid.
			cars += c.Replace("{0}", buy[i] == '1' ? "true" : "false");
			pay += c.Replace("{0}", "false");
		}
		PlayerPrefs.SetString("Cars", "{\"cars\":{" + cars + "}}");
		PlayerPrefs.SetString("CarsPay", "{\"cars\":{" + pay + "}}");
		// Both money fields start at the same value; the tests read back only "money".
		PlayerPrefs.SetString("Settings", "{\"settings\":{\"save\":{\"money\":\"" + money + "\",\"global_money\":\"" + money + "\"}}}");
		Open();
	}

	void Open()
	{
		EngineHost.RegisterScene("Garage", Build);
		EngineHost.LoadScene("Garage");
		EngineHost.Frame();
	}

	void Build()
	{
		Obj("Lang").AddComponent<Lang>();
		Obj("Camera").tag = "MainCamera";
		GameObject.Find("Camera").AddComponent<Camera>();
		foreach (string s in new[] { "s_next", "s_apply", "s_beep" }) Obj(s).AddComponent<AudioSource>();
		Mosts = Obj("mosts");
		Obj("AdMobFullscreen").AddComponent<AndroidAdMobBannerInterstitial>();
		Cars = Obj("Cars");
		GameObject main = Obj("MAIN", Cars);
		G = main.AddComponent<ls_mainscriptgarage>();
		main.AddComponent<Donate>();
		P = main.AddComponent<ls_colorpick>();
		GameObject most = Obj("Most");
		most.AddComponent<LineRenderer>();
		G.Most = EngineHost.MakePrefab(most);
		G.WheelS = new ls_mainscriptgarage.Wheels[20];
		// Only wheel slots 0, 1, 2 and 19 get a prefab. The wheel test relies on this: three right
		// presses from wheel 0 reach 19.
		for (int i = 0; i < 20; i++) G.WheelS[i] = new ls_mainscriptgarage.Wheels { whobj = i < 3 || i == 19 ? EngineHost.MakePrefab(Obj("wheel" + i)) : null };
		G.CarS = new ls_mainscriptgarage.Car[3];
		for (int i = 0; i < 3; i++)
		{
			// Each car gets body/tuning/t0..t4, body/ROPE and four wheel children; the tests find
			// these by path, so renaming them breaks the asserts.
			GameObject car = Obj("car" + i, main), body = Obj("body", car), tun = Obj("tuning", body), wh = Obj("Wheels", car);
			Obj("ROPE", body);
			for (int k = 0; k < 5; k++) Obj("t" + k, tun);
			// The paint test expects only the material whose name starts with an underscore to
			// take the picked colour, and glass to stay white.
			Add<Renderer>("paint", body).sharedMaterial = new Material("_paint");
			Add<Renderer>("glass", body).sharedMaterial = new Material("glass");
			foreach (string w in new[] { "WheelFL", "WheelFR", "WheelRL", "WheelRR" }) Obj(w, wh);
			// Only dt75 gets WH_GUS and track, which the wheel test expects to be active on that
			// tractor.
			if (i == 2) { Obj("WH_GUS", body); Obj("track", car); }
			// Car 2 costs 20000 and the others 10000; 12000 coins afford car 0 but not car 2. Only
			// car 2 is flagged tracktor and ropeoff.
			G.CarS[i] = new ls_mainscriptgarage.Car { name = Names[i], carobj = car, cost_score = i == 2 ? 20000 : 10000, track = i != 1, tracktor = i == 2, ropeoff = i == 2, cargo = "cargo" + i };
		}
		G.beep = new AudioClip[7];
		for (int i = 0; i < 7; i++) G.beep[i] = new AudioClip { name = "beep" + i };

		GameObject c = CarCanvas = Obj("CarCanvas"), panel = Obj("BuyPanel", c, false), arrows = Obj("Arrows", c), upd = Obj("Tuning", c, false);
		foreach (string n in new[] { "Text1", "Text2", "TextCost", "TextDon" }) Add<Text>(n, panel);
		Add<Button>("but_2", upd); Add<Button>("but_5", upd);
		G.ui_buy_donate_cash = panel.transform; G.ui_arrow = arrows.transform; G.ui_updatebut = upd.transform;
		G.ui_arrow_left = Add<Button>("Left", arrows).transform; G.ui_arrow_right = Add<Button>("Right", arrows).transform;
		G.ui_buy_button = Add<Button>("BuyButton", c).transform;
		Add<Text>("Text", G.ui_buy_button.gameObject);
		G.ui_textbuycar = Add<Text>("Price", c); G.ui_textcostcar = Add<Text>("Cost", c); G.ui_textcash = Add<Text>("Cash", c);
		G.txt_cargo = Add<Text>("Cargo", c); G.txt_carname = Add<Text>("CarName", c);
		G.ui_testdrive = Obj("TestDrive", c).transform; G.ui_main = Obj("Main", c).transform; G.ui_cost_back = Obj("CostBack", c).transform;
		G.ui_lock = Obj("Lock", c).transform; G.ui_cost_set = Obj("CostSet", c).transform; G.ui_Colorpicker = Obj("Colorpicker", c).transform;
		G.tun_body = Add<Image>("b", c); G.tun_wheels = Add<Image>("w", c); G.tun_height = Add<Image>("h", c);
		G.tun_engine = Add<Image>("e", c); G.tun_rope = Add<Image>("r", c); G.tun_break = Add<Image>("k", c);

		TrailCanvas = Obj("TrailCanvas", null, false);
		Trails = Obj("Trails", null, false);
		T = Trails.AddComponent<ls_trailersscripts>();
		T.txt_money = Add<Text>("Money", TrailCanvas); T.txt_name = Add<Text>("Name", TrailCanvas); T.txt_cargo = Add<Text>("Cargo", TrailCanvas);
		T.Trailer = new ls_trailersscripts.Trailers[3];
		for (int i = 0; i < 3; i++) T.Trailer[i] = new ls_trailersscripts.Trailers { carobj = Obj("trailer" + i, Trails), cargo = "load" + i, dist = i };
		// Both scripts share the same two canvases and two roots, so either one's ChangeCarTrail
		// toggles the same objects.
		G.TrailCanvas = T.TrailCanvas = TrailCanvas; G.Trails = T.Trails = Trails; G.CarCanvas = T.CarCanvas = CarCanvas; G.Cars = T.Cars = Cars;
	}

	/// <summary>
	/// Concatenating with "" turns the message entry into text, and gives "" if the entry is null.
	/// </summary>
	static string L(string k) { return "" + Lang.mess[k]; }
	/// <summary>
	/// Strips the quotes that the JSON text keeps around string values, so a flag compares as plain
	/// "true".
	/// </summary>
	static string Car(int i, string f, string key = "Cars") { return new JSONObject(PlayerPrefs.GetString(key))["cars"][i][f].ToString().Replace("\"", ""); }
	static int Money { get { return int.Parse(new JSONObject(PlayerPrefs.GetString("Settings"))["settings"]["save"]["money"].ToString().Replace("\"", "")); } }
	static string Txt(string n) { return GameObject.Find(n).GetComponent<Text>().text; }
	string BuyText { get { return G.ui_buy_button.Find("Text").GetComponent<Text>().text; } }
	bool BuyOn { get { return G.ui_buy_button.GetComponent<Button>().interactable; } }
	/// <summary>
	/// activeSelf is the object's own flag, not whether its parents are active too.
	/// </summary>
	static bool On(Component c) { return c.gameObject.activeSelf; }
	static bool On(GameObject g, string path) { return g.transform.Find(path).gameObject.activeSelf; }
	static string NoMoney { get { return L("attention") + ": " + L("none_money"); } }

	[Fact]
	public void BrowseWrapsAroundAndBuysCarWithCoins()
	{
		Start(12000);
		Assert.Equal(L("uaz469"), G.txt_carname.text);
		Assert.Equal(L("ls_buy"), BuyText);
		Assert.Equal("12000", G.ui_textcash.text);
		// With three cars, left from car 0 wraps to car 2 and right from car 2 wraps back to 0;
		// only the current car's object stays active.
		G.ArrowLeft();
		Assert.Equal(2, ls_mainscriptgarage.IDcar);
		Assert.Equal(L("dt75"), G.txt_carname.text);
		Assert.True(G.CarS[2].carobj.activeSelf);
		Assert.False(G.CarS[0].carobj.activeSelf);
		G.ArrowRight();
		Assert.Equal(0, ls_mainscriptgarage.IDcar);
		Assert.True(G.CarS[0].carobj.activeSelf);
		Assert.False(G.CarS[2].carobj.activeSelf);
		G.ButtonBuy();
		Assert.Equal("10000", G.ui_textcostcar.text);
		Assert.Equal(L("uaz469"), Txt("TextCost"));
		// 12000 - 10000 leaves 2000, and the button now offers tuning because the car is owned.
		G.BuyCash();
		Assert.Equal(2000, Money);
		Assert.Equal("true", Car(0, "buy"));
		Assert.Equal("2000", G.ui_textcash.text);
		Assert.Equal(L("ls_tuning"), BuyText);
		Assert.False(On(G.ui_buy_donate_cash));
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void TooFewCoinsForCarShowsNoneMoneyAndChangesNothing()
	{
		Start(12000, "010");
		G.ArrowLeft();
		G.ButtonBuy();
		Assert.Equal("20000", G.ui_textcostcar.text);
		// 12000 is below dt75's 20000, so the only effect is one no-money message; coins, the buy
		// flag and the arrows stay as they were.
		G.BuyCash();
		Assert.Equal(new[] { NoMoney }, AndroidMessage.shown);
		Assert.Equal(12000, Money);
		Assert.Equal("false", Car(2, "buy"));
		Assert.Equal(L("ls_buy"), BuyText);
		Assert.True(On(G.ui_arrow));
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void BodyTuningPaysOnlyLevelsNotYetBoughtAndBackStepsOneLevel()
	{
		Start(20000);
		// With the default "011", right goes to niva, which is owned, so ButtonBuy opens the
		// tuning buttons.
		G.ArrowRight();
		G.ButtonBuy();
		Assert.True(On(G.ui_updatebut));
		G.Upgrade(1);
		G.ArrowRight(); G.ArrowRight();
		// The price counts only levels not yet bought: 4100 to reach level 2 from nothing, then
		// 2800 for level 3 once level 2 is paid.
		Assert.Equal("4100", G.ui_textbuycar.text);
		G.ButtonBuy();
		Assert.Equal("4100", G.ui_textcostcar.text);
		Assert.Equal(L("ls_body"), Txt("TextCost"));
		G.BuyCash();
		Assert.Equal(15900, Money);
		// ls_bodybuy keeps one digit per car, so "020" records level 2 bought for car 1. Level 2
		// shows child t1 and fills the bar to half.
		Assert.Equal("020", PlayerPrefs.GetString("ls_bodybuy"));
		Assert.Equal("2", Car(1, "tuning"));
		GameObject body = G.CarS[1].carobj.transform.Find("body").gameObject;
		Assert.True(On(body, "tuning/t1"));
		Assert.False(On(body, "tuning/t2"));
		Assert.Equal(0.5f, G.tun_body.fillAmount, 3);
		G.ArrowLeft();
		// Stepping back to level 1 sets it without charging, since it is already owned.
		G.ButtonBuy();
		Assert.Equal("1", Car(1, "tuning"));
		Assert.Equal(15900, Money);
		G.ArrowRight(); G.ArrowRight();
		Assert.Equal("2800", G.ui_textbuycar.text);
		// Each back goes one screen up: part view, then tuning menu, then car browser, and then
		// MainMenu through the LoadLevel scene.
		G.ButtonBack();
		Assert.True(On(G.ui_updatebut));
		Assert.False(On(G.ui_arrow));
		G.ButtonBack();
		Assert.False(On(G.ui_updatebut));
		Assert.True(On(G.ui_arrow));
		G.ButtonBack();
		Assert.Equal("MainMenu", PlayerPrefs.GetString("loadlevel"));
		Assert.Equal("LoadLevel", Application.loadedLevelName);
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void WheelsAreBoughtThenSetTracksAreNumber19AndTractorsKeepThem()
	{
		Start(80000, "111");
		G.ButtonBuy();
		G.Upgrade(2);
		G.ArrowRight();
		// 80000 - 2800 = 77200. Each character of ls_whsbuy flags one wheel slot, so "11" means
		// wheels 0 and 1 are owned.
		Assert.Equal("2800", G.ui_textbuycar.text);
		Assert.Equal(L("ls_buy"), BuyText);
		G.ButtonBuy();
		Assert.Equal(L("ls_wheel"), Txt("TextCost"));
		G.BuyCash();
		Assert.Equal(77200, Money);
		Assert.Equal("11000000000000000000", PlayerPrefs.GetString("ls_whsbuy").Substring(0, 20));
		Assert.Equal("1", Car(0, "wheel"));
		Assert.Equal(L("ls_be_set"), BuyText);
		G.ArrowLeft();
		// Going back to owned wheel 0 sets it for free.
		G.ButtonBuy();
		Assert.Equal("0", Car(0, "wheel"));
		Assert.Equal(77200, Money);
		G.ArrowRight(); G.ArrowRight(); G.ArrowRight();
		// Slot 19, the tracks, is the last one, so the right arrow is disabled; 77200 - 65000 =
		// 12200.
		Assert.Equal("65000", G.ui_textbuycar.text);
		Assert.False(G.ui_arrow_right.GetComponent<Button>().interactable);
		G.ButtonBuy();
		G.BuyCash();
		Assert.Equal(12200, Money);
		Assert.Equal('1', PlayerPrefs.GetString("ls_whsbuy")[19]);
		Assert.Equal("19", Car(0, "wheel"));
		G.ButtonBack(); G.ButtonBack();
		// Left from car 0 wraps to the tractor dt75. Its two tuning buttons are expected to be
		// disabled, and its track parts stay shown.
		G.ArrowLeft();
		G.ButtonBuy();
		Assert.False(GameObject.Find("but_2").GetComponent<Button>().interactable);
		Assert.False(GameObject.Find("but_5").GetComponent<Button>().interactable);
		Assert.True(On(G.CarS[2].carobj, "body/WH_GUS"));
		Assert.True(On(G.CarS[2].carobj, "track"));
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void HeightByDistanceAndEngineAndWinchUpToFive()
	{
		Start(50000, "111");
		G.ButtonBuy();
		G.Upgrade(3);
		// The level the car already has cannot be bought, so the button reads no-change and is
		// disabled.
		Assert.Equal(L("ls_non_change"), BuyText);
		Assert.False(BuyOn);
		G.ArrowRight(); G.ArrowRight();
		Assert.Equal("3600", G.ui_textbuycar.text);
		G.ButtonBuy();
		// Height is charged at once on ButtonBuy, without BuyCash: 50000 - 3600 = 46400, and
		// height 2 fills the bar to 0.7.
		Assert.Equal(46400, Money);
		Assert.Equal("2", Car(0, "height"));
		Assert.Equal(0.7f, G.tun_height.fillAmount, 3);
		for (int i = 0; i < 9; i++) G.ArrowLeft();
		// 3600 for two steps is 1800 a step, so 12600 is seven steps. The left arrow therefore
		// stops seven steps below level 2, although it is pressed nine times.
		Assert.Equal("12600", G.ui_textbuycar.text);
		Assert.False(G.ui_arrow_left.GetComponent<Button>().interactable);
		G.ButtonBack();
		G.Upgrade(4);
		Assert.Equal("3600", G.ui_textbuycar.text);
		for (int i = 0; i < 5; i++) G.ButtonBuy();
		Assert.Equal("5", Car(0, "power"));
		// Five engine levels cost 46400 - 23400 = 23000 in all; at level 5 the bar is full and
		// buying is disabled.
		Assert.Equal(23400, Money);
		Assert.False(BuyOn);
		Assert.Equal(1f, G.tun_engine.fillAmount, 3);
		G.ButtonBack();
		G.Upgrade(5);
		Assert.False(On(G.CarS[0].carobj, "body/ROPE"));
		for (int i = 0; i < 5; i++) G.ButtonBuy();
		Assert.Equal("5", Car(0, "rope"));
		// Five winch levels cost 23400 - 11900 = 11500; the ROPE object appears only once the
		// winch is bought.
		Assert.Equal(11900, Money);
		Assert.True(On(G.CarS[0].carobj, "body/ROPE"));
		Assert.Equal(1f, G.tun_rope.fillAmount, 3);
		G.ButtonBack();
		G.Upgrade(5);
		Assert.False(BuyOn);
		Assert.False(On(G.ui_cost_back));
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void HornIsBoughtSetAndPlayed()
	{
		Start(3000, "111");
		AudioSource s = GameObject.Find("s_beep").GetComponent<AudioSource>();
		G.ButtonBuy();
		// Opening the horn part plays the fitted horn, and each arrow press previews the next
		// clip.
		G.Upgrade(7);
		Assert.Same(G.beep[0], s.clip);
		Assert.True(s.isPlaying);
		Assert.Equal(L("ls_be_set"), BuyText);
		G.ArrowRight();
		Assert.Same(G.beep[1], s.clip);
		Assert.Equal("2800", G.ui_textbuycar.text);
		G.ButtonBuy();
		Assert.Equal(L("ls_beep"), Txt("TextCost"));
		G.BuyCash();
		// 3000 - 2800 = 200, and ls_beepbuy flags horns 0 and 1 as owned for the slot string.
		Assert.Equal(200, Money);
		Assert.Equal("11000000000000000000", PlayerPrefs.GetString("ls_beepbuy").Substring(0, 20));
		Assert.Equal("1", Car(0, "beep"));
		G.ArrowLeft();
		// Horn 0 is owned but no longer fitted, so it offers set rather than buy, and setting it
		// costs nothing.
		Assert.Equal(L("ls_set"), BuyText);
		G.ButtonBuy();
		Assert.Equal("0", Car(0, "beep"));
		Assert.Same(G.beep[0], s.clip);
		Assert.Equal(200, Money);
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void DonateUnpaidGrantsNothingPaidGrantsCarAndPart()
	{
		Start(0);
		G.ButtonBuy();
		// The billing request is logged at once, but the operation finishes only on the next
		// frame. While unpaid, it grants nothing and shows no message.
		G.BuyDonate();
		Assert.Contains("Billing: purchase uaz469", EngineHost.Log);
		Assert.False(Donate.end_operation);
		EngineHost.Frame();
		Assert.True(Donate.end_operation);
		Assert.Equal("false", Car(0, "buy"));
		Assert.Empty(AndroidMessage.shown);
		// Once billing answers paid, the car is marked bought in both Cars and CarsPay, and the
		// button switches to tuning after the frame.
		Billing.testAnswersPaid = true;
		G.ButtonBuy();
		G.BuyDonate();
		Assert.Equal(L("ls_buy"), BuyText);
		EngineHost.Frame();
		Assert.Equal("true", Car(0, "buy"));
		Assert.Equal("true", Car(0, "buy", "CarsPay"));
		Assert.Equal(L("ls_tuning"), BuyText);
		G.ButtonBuy();
		G.Upgrade(1);
		G.ArrowRight();
		G.ButtonBuy();
		G.BuyDonate();
		Assert.Contains("Billing: purchase uaz469_tuning", EngineHost.Log);
		EngineHost.Frame();
		// Buying body level 1 through donation stores 5 for car 0 in ls_bodybuy, and level 2 is
		// then set with 0 coins still at 0.
		Assert.Equal("500", PlayerPrefs.GetString("ls_bodybuy"));
		G.ArrowRight(); G.ArrowRight();
		G.ButtonBuy();
		Assert.Equal("2", Car(0, "tuning"));
		Assert.Equal(0, Money);
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void TrailersShowroomBothWaysThenTestDrive()
	{
		Start(500);
		// Mosts has two children after the first frame in the car view and none after switching to
		// trailers.
		Assert.Equal(2, Mosts.transform.childCount);
		G.ChangeCarTrail();
		EngineHost.Frame();
		Assert.Equal(0, Mosts.transform.childCount);
		Assert.True(TrailCanvas.activeSelf && Trails.activeSelf);
		Assert.False(CarCanvas.activeSelf || Cars.activeSelf);
		// The shown number is the trailer index plus one: index 1 shows №2 with cargo load1. Two
		// right presses go to 2, then wrap to 0 (№1); left wraps back to 2.
		Assert.Equal(L("trailer") + " №2", T.txt_name.text);
		Assert.Equal("500", T.txt_money.text);
		Assert.Equal("load1", T.txt_cargo.text);
		T.arrowright();
		T.arrowright();
		Assert.Equal(L("trailer") + " №1", T.txt_name.text);
		Assert.True(T.Trailer[0].carobj.activeSelf);
		Assert.False(T.Trailer[1].carobj.activeSelf);
		T.arrowleft();
		Assert.Equal("load2", T.txt_cargo.text);
		T.ChangeCarTrail();
		Assert.False(TrailCanvas.activeSelf || Trails.activeSelf);
		Assert.True(CarCanvas.activeSelf && Cars.activeSelf);
		G.ArrowRight();
		// The test drive stores the browsed car's index, sets the TestDrive flag and loads map_0
		// through the LoadLevel scene.
		G.OpenTestDrive();
		Assert.Equal(1, PlayerPrefs.GetInt("CarTestDriveID"));
		Assert.Equal("true", PlayerPrefs.GetString("TestDrive"));
		Assert.Equal("map_0", PlayerPrefs.GetString("loadlevel"));
		Assert.Equal("LoadLevel", Application.loadedLevelName);
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void PaintColoursUnderscoreMaterialsAndPickStoresScreenPixel()
	{
		Start(0);
		P.ColorCar("FF0000");
		Transform body = G.CarS[0].carobj.transform.Find("body");
		Assert.Equal(Color.red, body.Find("paint").GetComponent<Renderer>().material.color);
		Assert.Equal(Color.white, body.Find("glass").GetComponent<Renderer>().material.color);
		Screen.SetResolution(64, 48, false);
		Input.mousePosition = new Vector3(10, 20, 0);
		// The pixel under the mouse is set to green; after PickColor and a frame, the car's colour
		// is saved as ToHtmlStringRGB text, so (0, 1, 0) becomes "00FF00".
		EngineHost.ScreenColor(10, 20, new Color(0, 1, 0));
		P.PickColor();
		EngineHost.Frame();
		Assert.Equal("00FF00", Car(0, "color"));
		Assert.True(ls_mainscriptgarage.ColorCheck);
		Assert.Empty(EngineHost.Exceptions);
	}
}
