// The scenes of the first screens, built as the game's scenes hold them (the scenes are not written): only the objects
// the scripts look up or hold in fields; art is left blank (empty sprites).
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
	public const string First = "Start";

	// the game's build order: Application.loadedLevel 0, 1, 2 (Localize checks level 2 for the main menu)
	public static void Register()
	{
		EngineHost.RegisterScene(First, () => FirstScene());
		EngineHost.RegisterScene("LoadLevel", () => LoadingScreen());
		EngineHost.RegisterScene("MainMenu", () => MainMenu());
	}

	public static GameObject Obj(string name, GameObject parent = null, bool active = true)
	{
		GameObject g = new GameObject(name);
		if (parent) g.transform.SetParent(parent.transform, false);
		if (!active) g.SetActive(false);
		return g;
	}

	// an object holding a component T (a Text, Image, Button...)
	public static T Add<T>(string name, GameObject parent = null, bool active = true) where T : Component
	{
		return Obj(name, parent, active).AddComponent<T>();
	}

	public static Text Txt(string name, GameObject parent = null, bool active = true)
	{
		return Add<Text>(name, parent, active);
	}

	public static Button Btn(string name, GameObject parent = null, bool active = true)
	{
		Button b = Add<Button>(name, parent, active);
		b.gameObject.AddComponent<Image>().sprite = new Sprite { name = name };
		return b;
	}

	static Sprite[] Sprites(string name, int n)
	{
		Sprite[] s = new Sprite[n];
		for (int i = 0; i < n; i++) s[i] = new Sprite { name = name + i };
		return s;
	}

	public static GameObject FirstScene()
	{
		GameObject g = Obj("StartFirstScene");
		g.AddComponent<Lang>();
		g.AddComponent<StartFirstScene>().ObjShowWaitWindow = Obj("WaitWindow", null, false);
		return g;
	}

	public static LoadLevel LoadingScreen()
	{
		GameObject canvas = Obj("Canvas");
		LoadLevel l = Obj("LoadLevel").AddComponent<LoadLevel>();
		l.Title1 = Txt("Title1", canvas);
		l.Title2 = Txt("Title2", canvas);
		l.Progress = Txt("Progress", canvas);
		l.ProgressImage = Add<Image>("ProgressImage", canvas);
		l.StartGameButton = Btn("StartGameButton", canvas, false);
		l.EndTextProgress = Txt("EndTextProgress", l.StartGameButton.gameObject);
		l.Partners = Obj("Partners", canvas, false);
		return l;
	}

	// pages of MainMenu.Pages by index (page(name) switches them)
	public static readonly string[] PageNames = { "MainPage", "ShopPage", "SettingsPage", "SelectMapPage", "TopBar", "OptionsMapPage",
		"SelectCarPage", "BonusPage", "ConnectPage", "NickPage", "SaveDataPage", "DayBonusPage" };

	// the main menu scene; returns MAIN (MainMenu, SaveScript, MenuConnect, Lang). Pages are found as MAIN's MainMenu.Pages.
	public static GameObject MainMenu()
	{
		GameObject canvas = Obj("Canvas");
		GameObject main = Obj("MAIN");
		main.AddComponent<Lang>();
		global::MainMenu m = main.AddComponent<global::MainMenu>();
		m.Pages = new GameObject[PageNames.Length];
		for (int i = 0; i < m.Pages.Length; i++) m.Pages[i] = Obj(PageNames[i], canvas, i == 0 || i == 4);
		GameObject p = m.Pages[0], top = m.Pages[4], set = m.Pages[2];

		m.TextView = new[] { Txt("Coins", top), Txt("NewsText", p) };
		// LocalizText by the page that shows them: main buttons, select map, update buttons, settings
		m.LocalizText = new Text[38];
		GameObject green = Btn("UpdateButtonGreen", p).gameObject, red = Btn("UpdateButtonRed", p).gameObject;
		for (int i = 0; i < 38; i++)
		{
			GameObject at = i == 3 ? red : i == 8 ? green : i < 3 ? p : i < 10 ? m.Pages[3] : set;
			m.LocalizText[i] = Txt("LocalizText" + i, at);
		}
		m.SettingsSubMenu = new GameObject[3];
		m.SettingsSubMenuButton = new GameObject[3];
		for (int i = 0; i < 3; i++)
		{
			m.SettingsSubMenu[i] = Obj("SettingsSubMenu" + i, set, i == 0);
			m.SettingsSubMenuButton[i] = Btn("SettingsSubMenuButton" + i, set).gameObject;
		}
		m.SettingsButtonOn = Sprites("SettingsButtonOn", 2);
		m.SettingsButton2On = Sprites("SettingsButton2On", 2);
		m.SelectLanguageText = Txt("SelectLanguageText", set);
		m.DefinitionText = Txt("DefinitionText", set);
		m.ShopPage = new GameObject[3];
		for (int i = 0; i < 3; i++) m.ShopPage[i] = Obj("ShopSubPage" + i, m.Pages[1], i == 0);
		m.NetworkSubWindow = new[] { Obj("NetworkSubWindow0", m.Pages[8]), Obj("NetworkSubWindow1", m.Pages[8], false) };
		m.PreviewButton = Btn("PreviewButton", m.Pages[3]);
		m.PreviewText = Txt("PreviewText", m.Pages[3]);
		m.PreviewMap = Sprites("PreviewMap", 4);
		m.ViewMap = Sprites("ViewMap", 4);
		m.diffFullSprite = new GameObject[5];
		for (int i = 0; i < 5; i++) m.diffFullSprite[i] = Add<Image>("diffFull" + i, m.Pages[3]).gameObject;

		main.AddComponent<SaveScript>().LastSaveTime = Txt("LastSaveTime", m.Pages[10]);
		MenuConnect c = main.AddComponent<MenuConnect>();
		c.PanelPopUp = Obj("PanelPopUp", canvas, false);
		Txt("InfoText", c.PanelPopUp);
		c.ConnectLoadScreen = Obj("ConnectLoadScreen", canvas, false);
		return main;
	}
}
