/*
 * Runs the game's main menu scene. On Start it creates or upgrades the player's saved JSON in
 * PlayerPrefs (settings, two car lists, trailers), builds a ladder of screen resolutions from the
 * current screen size, starts three background text downloads and applies the saved resolution.
 * Update polls those downloads every frame to fill the news block, record the multiplayer version
 * and offer an update dialog. UI buttons call page() to swap panels in the Pages array, while the
 * settings, shop, map and car-selection handlers share the same PlayerPrefs keys and reparse the
 * Settings JSON before each change. Chosen cars, menu mode and target scene name are left in
 * PlayerPrefs, and the map choice in the static map_id, before a scene is loaded.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Text;
using System.Globalization;

/// <summary>
/// MonoBehaviour attached to the menu object; several handlers are public so UI buttons can call
/// them with a string or bool argument naming the choice.
/// </summary>
public class MainMenu : MonoBehaviour { 
	public string SecretKeyMp;
	/// <summary>
	/// Top-level panels addressed by fixed index in page(); indexes up to 11 are used, and page()
	/// deactivates every entry before activating the ones a page name needs.
	/// </summary>
	public GameObject[] Pages;
	/// <summary>
	/// Index 0 shows the saved money amount and index 1 shows the news block text or the
	/// no-internet message.
	/// </summary>
	public Text[] TextView;
	/// <summary>
	/// Parsed once from the downloaded version file in Update; the entries curr, previous1 and
	/// previous2 are read from it.
	/// </summary>
	public static JSONObject jsonVersions = null;
	/// <summary>
	/// Shared settings tree; every setter below reparses it from the Settings key before changing
	/// one field, then writes the whole tree back.
	/// </summary>
	public static JSONObject jsonSettings = null;
	/// <summary>
	/// Car list parsed from the Cars key in updateJsonData and extended there with any car entries
	/// an older save lacks.
	/// </summary>
	public static JSONObject jsonCarAdd = null;
	/// <summary>
	/// Parsed from the CarsPay key in updateJsonData.
	/// </summary>
	public static JSONObject jsonCarPayAdd = null;

	/// <summary>
	/// Index 0 is the green button shown when the installed version is current, index 1 the red one
	/// shown when a newer version code was downloaded; both start hidden.
	/// </summary>
	GameObject[] UpdateButton = new GameObject[2];

	// ugui
	public GameObject[] SettingsSubMenu;
	/// <summary>
	/// Parallel to SettingsSubMenu by index; Start reads the sprites of its first two entries as
	/// the selected and unselected tab looks, so they must be in those states in the scene.
	/// </summary>
	public GameObject[] SettingsSubMenuButton;
	/// <summary>
	/// Captured once in Start and reused for both settings tabs and shop category buttons.
	/// </summary>
	private Sprite ButtonCatOn;
	private Sprite ButtonCatOff;	
	/// <summary>
	/// Index 0 is the unselected option sprite and index 1 the selected one; every option row
	/// resets all its buttons to 0 and then marks one with 1.
	/// </summary>
	public Sprite[] SettingsButtonOn;
	/// <summary>
	/// Same two-state pair as SettingsButtonOn, used only for the random and friends network
	/// buttons.
	/// </summary>
	public Sprite[] SettingsButton2On;
	public Text SelectLanguageText;

	/// <summary>
	/// Resolution ladder filled in Start: index 0 is the smallest size and the last index is the
	/// native screen size, with each step 1.5 times smaller; length is 1 to 4 depending on the
	/// screen.
	/// </summary>
	int[] definition_width;
	int[] definition_height;
	/// <summary>
	/// Always four labels, filled by Localization; index i labels the ladder step i, so a shorter
	/// ladder simply leaves the upper labels unused.
	/// </summary>
	string[] definition_string;
	
	public Button PreviewButton;
	public Text PreviewText;
	/// <summary>
	/// Five difficulty icons; ChangePreviewMap turns on every icon whose index is at most the map's
	/// diff value.
	/// </summary>
	public GameObject[] diffFullSprite;
	/// <summary>
	/// Indexed directly by map_id, so it needs one sprite per entry in map_data.
	/// </summary>
	public Sprite[] PreviewMap;
	/// <summary>
	/// Larger map image shown on the options page, also indexed by map_id.
	/// </summary>
	public Sprite[] ViewMap;
	/// <summary>
	/// Static, so the chosen map survives reloading this scene within the same run; starts at 1.
	/// </summary>
	public static int map_id = 1;
	/// <summary>
	/// Built by FirstStartForMap; holds four maps keyed "0" to "3", each with a diff value.
	/// </summary>
	JSONObject map_data;

	/// <summary>
	/// Display names in the same order as the integer stored under the Lang key, so only 0 to 2 are
	/// valid indexes.
	/// </summary>
	string[] lang_name = new string[3];
	int select_lang_i;
	/// <summary>
	/// Name of the open settings tab; the Change* setters repaint their buttons only when their own
	/// tab is open, because GameObject.Find cannot reach buttons on an inactive tab.
	/// </summary>
	string curr_open_page = "general";

	public Text DefinitionText;
	/// <summary>
	/// Current position in the resolution ladder, loaded from the definition setting when the
	/// graphics tab opens.
	/// </summary>
	int definition_i;

	/// <summary>
	/// Number of sub pages in the current shop category, counted when the category changes.
	/// </summary>
	int count_page;
	string curr_page_string;
	public GameObject[] ShopPage;
	/// <summary>
	/// Category buttons, looked up again on every ChangePageShop call and indexed in step with
	/// ShopPage.
	/// </summary>
	GameObject[] ShopButton = new GameObject[3];
	/// <summary>
	/// Per-category caches of shop sub pages; each stays empty until its category is first opened,
	/// then is kept for the life of this component.
	/// </summary>
	GameObject[] SpecPage = new GameObject[0];
	GameObject[] OtherPage = new GameObject[0];
	GameObject[] PackPage = new GameObject[0];
	/// <summary>
	/// One-based shop sub page number shown as "n/count".
	/// </summary>
	int curr_page_id = 1;

	/// <summary>
	/// Car slot (1 or 2) the platform picker writes to, set by SelectCar.
	/// </summary>
	int num_select_car_id;
	/// <summary>
	/// Guards SortingShowCar so the platforms are filled only on the first call; the list does not
	/// change afterwards while this component lives.
	/// </summary>
	bool first_sort_list = true;
	JSONObject jsonCars;
	JSONObject jsonCarsPay;
	/// <summary>
	/// Maps a platform index to the car id shown on it; owned cars fill the first platforms in id
	/// order.
	/// </summary>
	int[] BuyCars; 
	int buy_cars_i;

	/// <summary>
	/// Zero-based page index for the car list, unlike the one-based shop page number.
	/// </summary>
	int curr_page_id_listcar;
	bool first_start_listcar = true;
	/// <summary>
	/// Three car list pages, looked up by name on the first ChangeSubPagesListCar call.
	/// </summary>
	GameObject[] ListCarPage = new GameObject[3];

	/// <summary>
	/// Index 0 is the random-match window and index 1 the friends window.
	/// </summary>
	public GameObject[] NetworkSubWindow;

	bool random = true;

	// Environment
	string url_server = "http://api.offroad.example/index.php/";
	/// <summary>
	/// Base address for the three text files downloaded in Start.
	/// </summary>
	string url_git_server = "http://settings.example/settingsgames/offroad4/";
	
	/// <summary>
	/// Download handles created in Start and polled in Update; Update reads them every frame, so
	/// they must exist before it runs.
	/// </summary>
	private WWW www_getversion;
	private WWW www_getmpver;
	private WWW www_getenewsblock;
	
	/// <summary>
	/// Set once the matching download has been handled, so its result is applied only once.
	/// </summary>
	private bool getversion_bool = false;
	private bool getmpver_bool = false;
	private bool getnewsblock = false;
	
	/// <summary>
	/// Both values are read from PlayerPrefs in Start; versionCode must parse as an integer for the
	/// update check in Update.
	/// </summary>
	private string versionName;
	private string versionCode;

	// other
	bool firstStart = true;
	/// <summary>
	/// Menu labels filled by Localization at fixed indexes 0 to 37, so it needs at least 38
	/// entries.
	/// </summary>
	public Text[] LocalizText;
	GameObject BlockNewsText;
	/// <summary>
	/// Number of failed Google Play sign-in attempts in ShowSaveWindow; it is never reset, so after
	/// two retries only the error message appears.
	/// </summary>
	int count_enter = 0;

	// pop up
	void onRatePopUpClose(AndroidDialogResult result) {
		// Rate prompt callback: RATED opens the save page and starts the save account check,
		// REMIND does nothing, and DECLINED stores a flag that stops the prompt from being built
		// again.
		if(result == AndroidDialogResult.RATED) {
			GameObject.Find("MAIN").GetComponent<MainMenu>().page("savedata");
			GameObject.Find("MAIN").GetComponent<SaveScript>().CheckAccount("save");
		} else	if(result == AndroidDialogResult.REMIND) {
		} else	if(result == AndroidDialogResult.DECLINED) {
			// Start checks this key before showing the prompt, so a decline suppresses it on every
			// later start.
			PlayerPrefs.SetInt("none_show_gamesave", 1);
		}
	}

	/// <summary>
	/// Start Game
	/// </summary>
	public void Start() {
		// Если старый язык
		if(PlayerPrefs.HasKey("Lang") && PlayerPrefs.GetInt("Lang") > 2) { PlayerPrefs.DeleteKey("Lang"); Lang.SelectLang(); }

		// Проверяем отзыв по игре
			if(!PlayerPrefs.HasKey("none_show_gamesave") && !PlayerPrefs.HasKey("none_show_gamesave_time")) {
				// count_run is only read here; with no key the prompt is skipped.
				if(PlayerPrefs.HasKey("count_run")) {
					int count_run = PlayerPrefs.GetInt("count_run");
					
					// Example: a stored count_run of 3 or more opens the prompt with localized
					// title and text and hooks onRatePopUpClose to its result.
					if(count_run >= 3) {
						AndroidRateUsPopUp popUp =  AndroidRateUsPopUp.Create("" + Lang.mess["attention"], "" + Lang.mess["save_data_answer"], "");
						popUp.ActionComplete += onRatePopUpClose;
					}
				}
			}
			// Written on every start right after the check above, so the prompt can only appear on
			// a start that finds neither key and already sees count_run at 3 or more.
			if(!PlayerPrefs.HasKey("none_show_gamesave_time")) PlayerPrefs.SetInt("none_show_gamesave_time", 1);
			// is_internet holds the text "false" when offline; the news area then shows an error
			// text, which Update replaces if the news download later succeeds.
			if(PlayerPrefs.GetString("is_internet") == "false") {
				TextView[1].text = "" + Lang.mess["error2_no_internet_newsblock"];
			}

		// Starts analytics tracking and sends one event for the main screen.
		SA_Singleton<AndroidGoogleAnalytics>.instance.StartTracking();
		SA_Singleton<AndroidGoogleAnalytics>.instance.SetTrackerID("UA-XXXXXXXX-X");
		SA_Singleton<AndroidGoogleAnalytics>.instance.SendEvent("Category", "Action", "label", 100, "screen", "main");
		SA_Singleton<AndroidGoogleAnalytics>.instance.EnableAdvertisingIdCollection(true);

		//------- Load http & https (online) -------
		www_getversion = new WWW("" + url_git_server + "version.html");
		// The three downloads run in the background while Start continues; Update picks up each
		// result when its request reports isDone without an error.
		www_getmpver = new WWW("" + url_git_server + "multiplayer_ver.html");
		www_getenewsblock = new WWW("" + url_git_server + "news.html");
		
		// Both version strings come from PlayerPrefs; with no key they are empty strings.
		versionCode = PlayerPrefs.GetString("versionCode");
		versionName = PlayerPrefs.GetString("versionName");

		//------- Init Defintion -------//
		int sizeX = Screen.width;
		// sizeX and sizeY are reduced below while building the ladder, so the native size is
		// stored first.
		int sizeY = Screen.height;

		// Fixed at four so Localization can fill every label whatever the ladder length.
		definition_string = new string[4];

		// Picks the ladder length from how many 1.5 times reductions keep at least 320x240.
		// Example 1920x1080: divided by 3.375 gives about 569x320, so four steps, and the native
		// size goes to index 3. For 800x480 three reductions fail, two fail on height (about 213),
		// one gives about 533x320, so two steps.
		if(sizeX/1.5f/1.5f/1.5f >= 320 && sizeY/1.5f/1.5f/1.5f >= 240) {
			definition_width = new int[4];
			definition_height = new int[4];
			definition_width[3] = sizeX;
			definition_height[3] = sizeY;
		} else if(sizeX/1.5f/1.5f >= 320 && sizeY/1.5f/1.5f >= 240) {
			definition_width = new int[3];
			definition_height = new int[3];
			definition_width[2] = sizeX;
			definition_height[2] = sizeY;
		}
		else if(sizeX/1.5f >= 320 && sizeY/1.5f >= 240) {
			definition_width = new int[2];
			definition_height = new int[2];
			definition_width[1] = sizeX;
			definition_height[1] = sizeY;
		} else {
			definition_width = new int[1];
			definition_height = new int[1];
			definition_width[0] = sizeX;
			definition_height[0] = sizeY;
		}

		// Fills the lower steps from the top down, each 1.5 times smaller than the last and
		// rounded. Example 1920x1080: i=0 gives 1280x720 at index 2, i=1 gives 853x480 at index 1,
		// i=2 gives 569x320 at index 0.
		for(int i=0; i< 3; i++) {
			bool one = true;
			
			// The same 320x240 floor used to size the arrays stops the loop, so it never writes
			// below index 0; later passes just leave the arrays as they are.
			if(sizeX/1.5f < 320 || sizeY/1.5f < 240) {
				one = false;
			} else {
				sizeX = UnityEngine.Mathf.RoundToInt(sizeX/1.5f);
				sizeY = UnityEngine.Mathf.RoundToInt(sizeY/1.5f);
				
				// Length - 2 - i walks downward from the step just under the native size.
				definition_width[definition_width.Length - 2 - i] = sizeX;
				definition_height[definition_height.Length - 2 - i] = sizeY;
			}
		}

		//------- Init Language -------//
		lang_name[0] = "Russian";
		// Order must match the Lang index; Start deletes any stored Lang above 2 because it would
		// fall outside this array.
		lang_name[1] = "English";
		lang_name[2] = "Ukrainian";

		// Update UI
		if(!UpdateButton[0]) UpdateButton[0] = GameObject.Find("UpdateButtonGreen");
		// Looked up only when unset; GameObject.Find sees only active objects, so these buttons
		// must be active in the scene when Start runs.
		if(!UpdateButton[1]) UpdateButton[1] = GameObject.Find("UpdateButtonRed");
		
		// Both buttons stay hidden until Update finishes the version check and shows one of them.
		if(UpdateButton[0]) UpdateButton[0].SetActive(false);
		if(UpdateButton[1]) UpdateButton[1].SetActive(false);

		//------- UGUI -------//
		ButtonCatOn = SettingsSubMenuButton[0].GetComponent<Button>().image.sprite;
		// Must run before any Settings_SubMenu call, which repaints these buttons with the
		// captured sprites.
		ButtonCatOff = SettingsSubMenuButton[1].GetComponent<Button>().image.sprite;

		// Builds map_data before anything calls ChangePreviewMap.
		FirstStartForMap();
		// Fills definition_string before CheckOptionsButton or ChangeDefinition read it.
		Localization();
		// Time and weather are reset on every start, so each visit begins with day and auto.
		PlayerPrefs.SetString("time_map", "day");
		PlayerPrefs.SetString("weather_map", "auto");
		// Clears the previous car choices and multiplayer flag, so StartGame requires a fresh
		// selection each time.
		PlayerPrefs.DeleteKey("Car1");
		PlayerPrefs.DeleteKey("Car2");
		PlayerPrefs.DeleteKey("multiplayer");

		// First Start Game
		if(!PlayerPrefs.HasKey("one_start")) {
			// Written first so this block runs only once per install.
			PlayerPrefs.SetInt("one_start", 1);
			
			// A temporary guest name with a random number from 300 to 799 is copied into the
			// settings JSON and then deleted below.
			if(!PlayerPrefs.HasKey("name")) PlayerPrefs.SetString("name", "" + Lang.mess["guest"] + " №" + UnityEngine.Random.Range(300, 800));

			// Default settings: 3500 money, zero missions, and medium presets for grass, animals
			// and fps.
			string settings_def = "{\"settings\":{";
			settings_def += "\"save\":{\"money\":\"3500\", \"global_money\":\"3500\", \"count_missions\":\"0\", \"name\":\"" + PlayerPrefs.GetString("name") + "\"}";
			// The default definition is the last ladder index, which is the native screen size.
			settings_def += ",\"game\":{\"control\":\"0\", \"volume\":\"true\", \"vibrate\":\"true\", \"headlight\":\"true\", \"count_grass\":\"medium\", \"count_animals\":\"medium\", \"fps\":\"medium\", \"quality_texture\":\"6\", \"definition\":\"" + (definition_width.Length - 1) + "\"}";
			settings_def += "}}";
			PlayerPrefs.SetString("Settings", settings_def);

			// The name lives only inside the Settings JSON from here on.
			if(PlayerPrefs.HasKey("name")) PlayerPrefs.DeleteKey("name");
			
			// Default car list with keys "0" to "17"; other code reads cars by building the key
			// from a loop index, so keys must stay contiguous from 0.
			string cars_def = "{\"cars\":{";
			cars_def += "\"0\":{\"code_name\":\"UAZ469\",\"lang_name\":\"uaz469\",\"buy\":\"false\",\"wheel\":\"0\",\"tuning\":\"0\", \"height\":\"0\",\"power\":\"0\", \"rope\":\"0\", \"beep\":\"0\"}";
			cars_def += ",\"1\":{\"code_name\":\"NIVA\",\"lang_name\":\"niva\",\"buy\":\"false\",\"wheel\":\"0\",\"tuning\":\"0\", \"height\":\"0\",\"power\":\"0\", \"rope\":\"0\", \"beep\":\"0\"}";
			// Car "2" is the only one marked bought, so a new player owns exactly one car.
			cars_def += ",\"2\":{\"code_name\":\"UAZ452d\",\"lang_name\":\"uaz452d\",\"buy\":\"true\",\"wheel\":\"0\",\"tuning\":\"0\", \"height\":\"0\",\"power\":\"0\", \"rope\":\"0\", \"beep\":\"0\"}";
			cars_def += ",\"3\":{\"code_name\":\"GAZ66\",\"lang_name\":\"gaz66\",\"buy\":\"false\",\"wheel\":\"0\",\"tuning\":\"0\", \"height\":\"0\",\"power\":\"0\", \"rope\":\"0\", \"beep\":\"0\"}";
			cars_def += ",\"4\":{\"code_name\":\"ZIL\",\"lang_name\":\"zil\",\"buy\":\"false\",\"wheel\":\"0\",\"tuning\":\"0\", \"height\":\"0\",\"power\":\"0\", \"rope\":\"0\", \"beep\":\"0\"}";
			cars_def += ",\"5\":{\"code_name\":\"ZIL130\",\"lang_name\":\"zil130\",\"buy\":\"false\",\"wheel\":\"0\",\"tuning\":\"0\", \"height\":\"0\",\"power\":\"0\", \"rope\":\"0\", \"beep\":\"0\"}";
			cars_def += ",\"6\":{\"code_name\":\"KAMAZ\",\"lang_name\":\"kamaz\",\"buy\":\"false\",\"wheel\":\"0\",\"tuning\":\"0\", \"height\":\"0\",\"power\":\"0\", \"rope\":\"0\", \"beep\":\"0\"}";
			cars_def += ",\"7\":{\"code_name\":\"TIGER\",\"lang_name\":\"tiger\",\"buy\":\"false\",\"wheel\":\"0\",\"tuning\":\"0\", \"height\":\"0\",\"power\":\"0\", \"rope\":\"0\", \"beep\":\"0\"}";
			cars_def += ",\"8\":{\"code_name\":\"PAZ\",\"lang_name\":\"paz\",\"buy\":\"false\",\"wheel\":\"0\",\"tuning\":\"0\", \"height\":\"0\",\"power\":\"0\", \"rope\":\"0\", \"beep\":\"0\"}";
			cars_def += ",\"9\":{\"code_name\":\"URAL\",\"lang_name\":\"ural\",\"buy\":\"false\",\"wheel\":\"0\",\"tuning\":\"0\", \"height\":\"0\",\"power\":\"0\", \"rope\":\"0\", \"beep\":\"0\"}";
			
			cars_def += ",\"10\":{\"code_name\":\"MAZ509\",\"lang_name\":\"maz509\",\"buy\":\"false\",\"wheel\":\"0\",\"tuning\":\"0\", \"height\":\"0\",\"power\":\"0\", \"rope\":\"0\", \"beep\":\"0\"}";
			cars_def += ",\"11\":{\"code_name\":\"KAMAZ6520\",\"lang_name\":\"kamaz6520\",\"buy\":\"false\",\"wheel\":\"0\",\"tuning\":\"0\", \"height\":\"0\",\"power\":\"0\", \"rope\":\"0\", \"beep\":\"0\"}";
			cars_def += ",\"12\":{\"code_name\":\"ZIL4545\",\"lang_name\":\"zil4545\",\"buy\":\"false\",\"wheel\":\"0\",\"tuning\":\"0\", \"height\":\"0\",\"power\":\"0\", \"rope\":\"0\", \"beep\":\"0\"}";
			cars_def += ",\"13\":{\"code_name\":\"TATRA813\",\"lang_name\":\"tatra813\",\"buy\":\"false\",\"wheel\":\"0\",\"tuning\":\"0\", \"height\":\"0\",\"power\":\"0\", \"rope\":\"0\", \"beep\":\"0\"}";
			// This car alone starts with wheel set to 19.
			cars_def += ",\"14\":{\"code_name\":\"DT75\",\"lang_name\":\"dt75\",\"buy\":\"false\",\"wheel\":\"19\",\"tuning\":\"0\", \"height\":\"0\",\"power\":\"0\", \"rope\":\"0\", \"beep\":\"0\"}";
			cars_def += ",\"15\":{\"code_name\":\"KRAZ255\",\"lang_name\":\"kraz255\",\"buy\":\"false\",\"wheel\":\"0\",\"tuning\":\"0\", \"height\":\"0\",\"power\":\"0\", \"rope\":\"0\", \"beep\":\"0\"}";
			cars_def += ",\"16\":{\"code_name\":\"MTZ80\",\"lang_name\":\"mtz80\",\"buy\":\"false\",\"wheel\":\"0\",\"tuning\":\"0\", \"height\":\"0\",\"power\":\"0\", \"rope\":\"0\", \"beep\":\"0\"}";
			cars_def += ",\"17\":{\"code_name\":\"ZIS5\",\"lang_name\":\"zis5\",\"buy\":\"false\",\"wheel\":\"0\",\"tuning\":\"0\", \"height\":\"0\",\"power\":\"0\", \"rope\":\"0\", \"beep\":\"0\"}";
			cars_def += "}}";
			// Saved before updateJsonData runs, so the upgrade checks there find every entry
			// already present.
			PlayerPrefs.SetString("Cars", cars_def);

			// Second list with the same content; updateJsonData later overwrites this key from the
			// Cars data anyway.
			cars_def = "{\"cars\":{";
			cars_def += "\"0\":{\"code_name\":\"UAZ469\",\"lang_name\":\"uaz469\",\"buy\":\"false\",\"wheel\":\"0\",\"tuning\":\"0\", \"height\":\"0\",\"power\":\"0\", \"rope\":\"0\", \"beep\":\"0\"}";
			cars_def += ",\"1\":{\"code_name\":\"NIVA\",\"lang_name\":\"niva\",\"buy\":\"false\",\"wheel\":\"0\",\"tuning\":\"0\", \"height\":\"0\",\"power\":\"0\", \"rope\":\"0\", \"beep\":\"0\"}";
			cars_def += ",\"2\":{\"code_name\":\"UAZ452d\",\"lang_name\":\"uaz452d\",\"buy\":\"true\",\"wheel\":\"0\",\"tuning\":\"0\", \"height\":\"0\",\"power\":\"0\", \"rope\":\"0\", \"beep\":\"0\"}";
			cars_def += ",\"3\":{\"code_name\":\"GAZ66\",\"lang_name\":\"gaz66\",\"buy\":\"false\",\"wheel\":\"0\",\"tuning\":\"0\", \"height\":\"0\",\"power\":\"0\", \"rope\":\"0\", \"beep\":\"0\"}";
			cars_def += ",\"4\":{\"code_name\":\"ZIL\",\"lang_name\":\"zil\",\"buy\":\"false\",\"wheel\":\"0\",\"tuning\":\"0\", \"height\":\"0\",\"power\":\"0\", \"rope\":\"0\", \"beep\":\"0\"}";
			cars_def += ",\"5\":{\"code_name\":\"ZIL130\",\"lang_name\":\"zil130\",\"buy\":\"false\",\"wheel\":\"0\",\"tuning\":\"0\", \"height\":\"0\",\"power\":\"0\", \"rope\":\"0\", \"beep\":\"0\"}";
			cars_def += ",\"6\":{\"code_name\":\"KAMAZ\",\"lang_name\":\"kamaz\",\"buy\":\"false\",\"wheel\":\"0\",\"tuning\":\"0\", \"height\":\"0\",\"power\":\"0\", \"rope\":\"0\", \"beep\":\"0\"}";
			cars_def += ",\"7\":{\"code_name\":\"TIGER\",\"lang_name\":\"tiger\",\"buy\":\"false\",\"wheel\":\"0\",\"tuning\":\"0\", \"height\":\"0\",\"power\":\"0\", \"rope\":\"0\", \"beep\":\"0\"}";
			cars_def += ",\"8\":{\"code_name\":\"PAZ\",\"lang_name\":\"paz\",\"buy\":\"false\",\"wheel\":\"0\",\"tuning\":\"0\", \"height\":\"0\",\"power\":\"0\", \"rope\":\"0\", \"beep\":\"0\"}";
			cars_def += ",\"9\":{\"code_name\":\"URAL\",\"lang_name\":\"ural\",\"buy\":\"false\",\"wheel\":\"0\",\"tuning\":\"0\", \"height\":\"0\",\"power\":\"0\", \"rope\":\"0\", \"beep\":\"0\"}";

			cars_def += ",\"10\":{\"code_name\":\"MAZ509\",\"lang_name\":\"maz509\",\"buy\":\"false\",\"wheel\":\"0\",\"tuning\":\"0\", \"height\":\"0\",\"power\":\"0\", \"rope\":\"0\", \"beep\":\"0\"}";
			cars_def += ",\"11\":{\"code_name\":\"KAMAZ6520\",\"lang_name\":\"kamaz6520\",\"buy\":\"false\",\"wheel\":\"0\",\"tuning\":\"0\", \"height\":\"0\",\"power\":\"0\", \"rope\":\"0\", \"beep\":\"0\"}";
			cars_def += ",\"12\":{\"code_name\":\"ZIL4545\",\"lang_name\":\"zil4545\",\"buy\":\"false\",\"wheel\":\"0\",\"tuning\":\"0\", \"height\":\"0\",\"power\":\"0\", \"rope\":\"0\", \"beep\":\"0\"}";
			cars_def += ",\"13\":{\"code_name\":\"TATRA813\",\"lang_name\":\"tatra813\",\"buy\":\"false\",\"wheel\":\"0\",\"tuning\":\"0\", \"height\":\"0\",\"power\":\"0\", \"rope\":\"0\", \"beep\":\"0\"}";
			cars_def += ",\"14\":{\"code_name\":\"DT75\",\"lang_name\":\"dt75\",\"buy\":\"false\",\"wheel\":\"19\",\"tuning\":\"0\", \"height\":\"0\",\"power\":\"0\", \"rope\":\"0\", \"beep\":\"0\"}";
			cars_def += ",\"15\":{\"code_name\":\"KRAZ255\",\"lang_name\":\"kraz255\",\"buy\":\"false\",\"wheel\":\"0\",\"tuning\":\"0\", \"height\":\"0\",\"power\":\"0\", \"rope\":\"0\", \"beep\":\"0\"}";
			cars_def += ",\"16\":{\"code_name\":\"MTZ80\",\"lang_name\":\"mtz80\",\"buy\":\"false\",\"wheel\":\"0\",\"tuning\":\"0\", \"height\":\"0\",\"power\":\"0\", \"rope\":\"0\", \"beep\":\"0\"}";
			cars_def += ",\"17\":{\"code_name\":\"zis5\",\"lang_name\":\"zis5\",\"buy\":\"false\",\"wheel\":\"0\",\"tuning\":\"0\", \"height\":\"0\",\"power\":\"0\", \"rope\":\"0\", \"beep\":\"0\"}";
			cars_def += "}}";
			PlayerPrefs.SetString("CarsPay", cars_def);
		}
		// Must run after the defaults above so it upgrades both new and old saves.
		updateJsonData();

		// Parsed after updateJsonData so it sees any entries it added.
		jsonCars = new JSONObject(PlayerPrefs.GetString("Cars"), -2, false, false);
		jsonSettings = new JSONObject(PlayerPrefs.GetString("Settings"), -2, false, false);

		// ToString keeps JSON quotes around string values, so they are stripped before display;
		// the same Replace pattern appears throughout.
		TextView[0].text = jsonSettings["settings"]["save"]["money"].ToString().Replace("\"", "");
		
		// Check premium
		if(PlayerPrefs.HasKey("premium_7day")) {
			// day holds the two-digit month and m the day of the month, as the format strings
			// show.
			int day = int.Parse("" + System.DateTime.Now.ToString("MM"));
			int m = int.Parse("" + System.DateTime.Now.ToString("dd"));
			int y = int.Parse("" + System.DateTime.Now.ToString("yyyy"));
			// Builds a rough day number: month times 30 plus day plus year times 360, so
			// consecutive calendar days usually differ by 1.
			int times = day * 30 + m + y * 360;

			string status_premium = PlayerPrefs.GetString("premium_7day");
			bool expired = true;
			// Accepts the stored hash if it matches the hash built for today's number or any of
			// the seven before it, eight values in all.
			for(int i=0; i< 8; i++) {
				if(status_premium == crypt.md5_crypt("premium_7dayYOUR_SALT_PREFIX" + (times - i) + "YOUR_SALT_SUFFIX")) expired = false;
			}

			// A value matching none of the eight is removed, which ChangeNetworkSubWindow then
			// treats as no premium.
			if(expired) {
				PlayerPrefs.DeleteKey("premium_7day");
			}
		}
		// Same eight-value check for the test key, with its own key name in the hashed text.
		if(PlayerPrefs.HasKey("premium_test_7day")) {
			int day = int.Parse("" + System.DateTime.Now.ToString("MM"));
			int m = int.Parse("" + System.DateTime.Now.ToString("dd"));
			int y = int.Parse("" + System.DateTime.Now.ToString("yyyy"));
			int times = day * 30 + m + y * 360;
			
			string status_premium = PlayerPrefs.GetString("premium_test_7day");
			bool expired = true;
			for(int i=0; i< 8; i++) {
				if(status_premium == crypt.md5_crypt("premium_test_7dayYOUR_SALT_PREFIX" + (times - i) + "YOUR_SALT_SUFFIX")) expired = false;
			}
			
			if(expired) {
				PlayerPrefs.DeleteKey("premium_test_7day");
			}
		}

		// The stored index picks the ladder step; it is written only as an index into
		// definition_width.
		int def = int.Parse(jsonSettings["settings"]["game"]["definition"].ToString().Replace("\"", ""));
		// Applied windowed at the saved step; the same call is made again whenever
		// ChangeDefinition runs.
		Screen.SetResolution(definition_width[def], definition_height[def], false);
		firstStart = false;

		// Reports progress on one achievement on every menu start.
		Achievements.UnlockSteps("YOUR_ACHIEVEMENT_ID");
	}

	/// <summary>
	/// Upgrades older saves in place: fills missing keys, adds car entries and fields added over
	/// time, then writes Cars, CarsPay and Settings back.
	/// </summary>
	private void updateJsonData() {
		// Only a save without CarsPay gets this shorter fifteen-entry list.
		if(!PlayerPrefs.HasKey("CarsPay")) {
			string cars_pay_def = "{\"cars\":{";
			cars_pay_def += "\"0\":{\"code_name\":\"UAZ469\",\"lang_name\":\"uaz469\",\"buy\":\"false\",\"wheel\":\"0\",\"tuning\":\"0\", \"height\":\"0\",\"power\":\"0\", \"rope\":\"0\", \"beep\":\"0\"}";
			cars_pay_def += ",\"1\":{\"code_name\":\"NIVA\",\"lang_name\":\"niva\",\"buy\":\"false\",\"wheel\":\"0\",\"tuning\":\"0\", \"height\":\"0\",\"power\":\"0\", \"rope\":\"0\", \"beep\":\"0\"}";
			cars_pay_def += ",\"2\":{\"code_name\":\"UAZ452d\",\"lang_name\":\"uaz452d\",\"buy\":\"true\",\"wheel\":\"0\",\"tuning\":\"0\", \"height\":\"0\",\"power\":\"0\", \"rope\":\"0\", \"beep\":\"0\"}";
			cars_pay_def += ",\"3\":{\"code_name\":\"GAZ66\",\"lang_name\":\"gaz66\",\"buy\":\"false\",\"wheel\":\"0\",\"tuning\":\"0\", \"height\":\"0\",\"power\":\"0\", \"rope\":\"0\", \"beep\":\"0\"}";
			cars_pay_def += ",\"4\":{\"code_name\":\"ZIL\",\"lang_name\":\"zil\",\"buy\":\"false\",\"wheel\":\"0\",\"tuning\":\"0\", \"height\":\"0\",\"power\":\"0\", \"rope\":\"0\", \"beep\":\"0\"}";
			cars_pay_def += ",\"5\":{\"code_name\":\"ZIL130\",\"lang_name\":\"zil130\",\"buy\":\"false\",\"wheel\":\"0\",\"tuning\":\"0\", \"height\":\"0\",\"power\":\"0\", \"rope\":\"0\", \"beep\":\"0\"}";
			cars_pay_def += ",\"6\":{\"code_name\":\"KAMAZ\",\"lang_name\":\"kamaz\",\"buy\":\"false\",\"wheel\":\"0\",\"tuning\":\"0\", \"height\":\"0\",\"power\":\"0\", \"rope\":\"0\", \"beep\":\"0\"}";
			cars_pay_def += ",\"7\":{\"code_name\":\"TIGER\",\"lang_name\":\"tiger\",\"buy\":\"false\",\"wheel\":\"0\",\"tuning\":\"0\", \"height\":\"0\",\"power\":\"0\", \"rope\":\"0\", \"beep\":\"0\"}";
			cars_pay_def += ",\"8\":{\"code_name\":\"PAZ\",\"lang_name\":\"paz\",\"buy\":\"false\",\"wheel\":\"0\",\"tuning\":\"0\", \"height\":\"0\",\"power\":\"0\", \"rope\":\"0\", \"beep\":\"0\"}";
			cars_pay_def += ",\"9\":{\"code_name\":\"URAL\",\"lang_name\":\"ural\",\"buy\":\"false\",\"wheel\":\"0\",\"tuning\":\"0\", \"height\":\"0\",\"power\":\"0\", \"rope\":\"0\", \"beep\":\"0\"}";

			cars_pay_def += ",\"10\":{\"code_name\":\"MAZ509\",\"lang_name\":\"maz509\",\"buy\":\"false\",\"wheel\":\"0\",\"tuning\":\"0\", \"height\":\"0\",\"power\":\"0\", \"rope\":\"0\", \"beep\":\"0\"}";
			cars_pay_def += ",\"11\":{\"code_name\":\"KAMAZ6520\",\"lang_name\":\"kamaz6520\",\"buy\":\"false\",\"wheel\":\"0\",\"tuning\":\"0\", \"height\":\"0\",\"power\":\"0\", \"rope\":\"0\", \"beep\":\"0\"}";
			cars_pay_def += ",\"12\":{\"code_name\":\"ZIL4545\",\"lang_name\":\"zil4545\",\"buy\":\"false\",\"wheel\":\"0\",\"tuning\":\"0\", \"height\":\"0\",\"power\":\"0\", \"rope\":\"0\", \"beep\":\"0\"}";
			cars_pay_def += ",\"13\":{\"code_name\":\"TATRA813\",\"lang_name\":\"tatra813\",\"buy\":\"false\",\"wheel\":\"0\",\"tuning\":\"0\", \"height\":\"0\",\"power\":\"0\", \"rope\":\"0\", \"beep\":\"0\"}";
			cars_pay_def += ",\"14\":{\"code_name\":\"DT75\",\"lang_name\":\"DT75\",\"buy\":\"false\",\"wheel\":\"0\",\"tuning\":\"0\", \"height\":\"0\",\"power\":\"0\", \"rope\":\"0\", \"beep\":\"0\"}";
			cars_pay_def += "}}";
			PlayerPrefs.SetString("CarsPay", cars_pay_def);
		}
		
		// These three parses load whatever is stored, fresh defaults or an older save.
		jsonCarAdd = new JSONObject(PlayerPrefs.GetString("Cars"), -2, false, false);
		jsonCarPayAdd = new JSONObject(PlayerPrefs.GetString("CarsPay"), -2, false, false);
		jsonSettings = new JSONObject(PlayerPrefs.GetString("Settings"), -2, false, false);

		// One-time rewrite guarded by ls_temp_01: every twentieth character of ls_whsbuy becomes
		// "0". Example: for a 40 character string, positions 19 and 39 are replaced and the rest
		// are copied.
		if(!PlayerPrefs.HasKey("ls_temp_01")) {
			string temp;
			string temp2 = "";
			string ls = PlayerPrefs.GetString("ls_whsbuy");
			for(int i=0; i < ls.Length; i++) {
				// (i+1) % 20 == 0 picks zero-based positions 19, 39, 59 and so on.
				if((i+1) % 20 == 0) {
					temp = "0";
				} else {
					temp = ls.Substring(i, 1);
				}
				temp2 += temp;
			}
			PlayerPrefs.SetString("ls_whsbuy", temp2);
			PlayerPrefs.SetInt("ls_temp_01", 1);
		}

		// Older saves lack global_money; it starts equal to the current money and count_missions
		// at 0.
		if(!jsonSettings["settings"]["save"].HasField("global_money")) { 
			jsonSettings["settings"]["save"].AddField("global_money", "" + jsonSettings["settings"]["save"]["money"].ToString().Replace("\"", ""));
			jsonSettings["settings"]["save"].AddField("count_missions", "0");
			PlayerPrefs.SetString("Settings", jsonSettings.Print(false));
		}

		// Each block adds a missing car with the same field set as the defaults and saves right
		// away.
		if(!jsonCarAdd["cars"].HasField("10")) {
			jsonCarAdd["cars"].AddField("10", "");
			jsonCarAdd["cars"]["10"].AddField("code_name", "MAZ509");
			jsonCarAdd["cars"]["10"].AddField("lang_name", "maz509");
			jsonCarAdd["cars"]["10"].AddField("buy", "false");
			jsonCarAdd["cars"]["10"].AddField("wheel", "0");
			jsonCarAdd["cars"]["10"].AddField("tuning", "0");
			jsonCarAdd["cars"]["10"].AddField("height", "0");
			jsonCarAdd["cars"]["10"].AddField("power", "0");
			jsonCarAdd["cars"]["10"].AddField("rope", "0");			
			jsonCarAdd["cars"]["10"].AddField("beep", "0");			
			
			PlayerPrefs.SetString("Cars", jsonCarAdd.Print(false));
		}
		if(!jsonCarAdd["cars"].HasField("11")) {
			jsonCarAdd["cars"].AddField("11", "");
			jsonCarAdd["cars"]["11"].AddField("code_name", "KAMAZ6520");
			jsonCarAdd["cars"]["11"].AddField("lang_name", "kamaz6520");
			jsonCarAdd["cars"]["11"].AddField("buy", "false");
			jsonCarAdd["cars"]["11"].AddField("wheel", "0");
			jsonCarAdd["cars"]["11"].AddField("tuning", "0");
			jsonCarAdd["cars"]["11"].AddField("height", "0");
			jsonCarAdd["cars"]["11"].AddField("power", "0");
			jsonCarAdd["cars"]["11"].AddField("rope", "0");			
			jsonCarAdd["cars"]["11"].AddField("beep", "0");			
			
			PlayerPrefs.SetString("Cars", jsonCarAdd.Print(false));
		}
		// Cars "12" and "13" are added together and are saved by the later writes in this method.
		if(!jsonCarAdd["cars"].HasField("12")) {
			jsonCarAdd["cars"].AddField("12", "");
			jsonCarAdd["cars"]["12"].AddField("code_name", "ZIL4545");
			jsonCarAdd["cars"]["12"].AddField("lang_name", "zil4545");
			jsonCarAdd["cars"]["12"].AddField("buy", "false");
			jsonCarAdd["cars"]["12"].AddField("wheel", "0");
			jsonCarAdd["cars"]["12"].AddField("tuning", "0");
			jsonCarAdd["cars"]["12"].AddField("height", "0");
			jsonCarAdd["cars"]["12"].AddField("power", "0");
			jsonCarAdd["cars"]["12"].AddField("rope", "0");			
			jsonCarAdd["cars"]["12"].AddField("beep", "0");			

			jsonCarAdd["cars"].AddField("13", "");
			jsonCarAdd["cars"]["13"].AddField("code_name", "TATRA813");
			jsonCarAdd["cars"]["13"].AddField("lang_name", "tatra813");
			jsonCarAdd["cars"]["13"].AddField("buy", "false");
			jsonCarAdd["cars"]["13"].AddField("wheel", "0");
			jsonCarAdd["cars"]["13"].AddField("tuning", "0");
			jsonCarAdd["cars"]["13"].AddField("height", "0");
			jsonCarAdd["cars"]["13"].AddField("power", "0");
			jsonCarAdd["cars"]["13"].AddField("rope", "0");			
			jsonCarAdd["cars"]["13"].AddField("beep", "0");			
		}
		// The added DT75 entry starts with wheel 19, matching the first-start default.
		if(!jsonCarAdd["cars"].HasField("14")) {
			jsonCarAdd["cars"].AddField("14", "");
			jsonCarAdd["cars"]["14"].AddField("code_name", "DT75");
			jsonCarAdd["cars"]["14"].AddField("lang_name", "dt75");
			jsonCarAdd["cars"]["14"].AddField("buy", "false");
			jsonCarAdd["cars"]["14"].AddField("wheel", "19");
			jsonCarAdd["cars"]["14"].AddField("tuning", "0");
			jsonCarAdd["cars"]["14"].AddField("height", "0");
			jsonCarAdd["cars"]["14"].AddField("power", "0");
			jsonCarAdd["cars"]["14"].AddField("rope", "0");			
			jsonCarAdd["cars"]["14"].AddField("beep", "0");			
		
			PlayerPrefs.SetString("Cars", jsonCarAdd.Print(false));
		}
		if(!jsonCarAdd["cars"].HasField("15")) {
			jsonCarAdd["cars"].AddField("15", "");
			jsonCarAdd["cars"]["15"].AddField("code_name", "KRAZ255");
			jsonCarAdd["cars"]["15"].AddField("lang_name", "kraz255");
			jsonCarAdd["cars"]["15"].AddField("buy", "false");
			jsonCarAdd["cars"]["15"].AddField("wheel", "0");
			jsonCarAdd["cars"]["15"].AddField("tuning", "0");
			jsonCarAdd["cars"]["15"].AddField("height", "0");
			jsonCarAdd["cars"]["15"].AddField("power", "0");
			jsonCarAdd["cars"]["15"].AddField("rope", "0");			
			jsonCarAdd["cars"]["15"].AddField("beep", "0");			
			
			PlayerPrefs.SetString("Cars", jsonCarAdd.Print(false));
		}
		if(!jsonCarAdd["cars"].HasField("16")) {
			jsonCarAdd["cars"].AddField("16", "");
			jsonCarAdd["cars"]["16"].AddField("code_name", "MTZ80");
			jsonCarAdd["cars"]["16"].AddField("lang_name", "mtz80");
			jsonCarAdd["cars"]["16"].AddField("buy", "false");
			jsonCarAdd["cars"]["16"].AddField("wheel", "0");
			jsonCarAdd["cars"]["16"].AddField("tuning", "0");
			jsonCarAdd["cars"]["16"].AddField("height", "0");
			jsonCarAdd["cars"]["16"].AddField("power", "0");
			jsonCarAdd["cars"]["16"].AddField("rope", "0");			
			jsonCarAdd["cars"]["16"].AddField("beep", "0");			
			
			PlayerPrefs.SetString("Cars", jsonCarAdd.Print(false));
		}
		if(!jsonCarAdd["cars"].HasField("17")) {
			jsonCarAdd["cars"].AddField("17", "");
			jsonCarAdd["cars"]["17"].AddField("code_name", "ZIS5");
			jsonCarAdd["cars"]["17"].AddField("lang_name", "zis5");
			jsonCarAdd["cars"]["17"].AddField("buy", "false");
			jsonCarAdd["cars"]["17"].AddField("wheel", "0");
			jsonCarAdd["cars"]["17"].AddField("tuning", "0");
			jsonCarAdd["cars"]["17"].AddField("height", "0");
			jsonCarAdd["cars"]["17"].AddField("power", "0");
			jsonCarAdd["cars"]["17"].AddField("rope", "0");			
			jsonCarAdd["cars"]["17"].AddField("beep", "0");			
			
			PlayerPrefs.SetString("Cars", jsonCarAdd.Print(false));
		}
		
		// Checks only car "0" as a marker; if it lacks beep, every car gets beep 0.
		if(!jsonCarAdd["cars"]["0"].HasField("beep")) {
			// Walks keys "0" to Count-1, so it relies on car keys being contiguous from 0.
			for(int i=0; i< jsonCarAdd["cars"].list.Count; i++) {
				jsonCarAdd["cars"]["" + i].AddField("beep", "0");	
			}
		}
		
		PlayerPrefs.SetString("Cars", jsonCarAdd.Print(false));
		// CarsPay is written from the same Cars tree, so after this call both keys hold the same
		// content.
		PlayerPrefs.SetString("CarsPay", jsonCarAdd.Print(false));
		
		// Trailer list with five entries; only trailer "0" is bought, and TrailerID starts at 0.
		if(!PlayerPrefs.HasKey("Trailers")) {
			string trailers_def = "{\"trailers\":{";
			trailers_def += "\"0\":{\"code_name\":\"TRAILER0\",\"lang_name\":\"trailer0\",\"buy\":\"true\"}";
			trailers_def += ",\"1\":{\"code_name\":\"TRAILER1\",\"lang_name\":\"trailer1\",\"buy\":\"false\"}";
			trailers_def += ",\"2\":{\"code_name\":\"TRAILER2\",\"lang_name\":\"trailer2\",\"buy\":\"false\"}";
			trailers_def += ",\"3\":{\"code_name\":\"TRAILER3\",\"lang_name\":\"trailer3\",\"buy\":\"false\"}";
			trailers_def += ",\"4\":{\"code_name\":\"TRAILER4\",\"lang_name\":\"trailer4\",\"buy\":\"false\"}";
			trailers_def += "}}";
			PlayerPrefs.SetString("Trailers", trailers_def);
			PlayerPrefs.SetInt("TrailerID", 0);
		}

		// Second pass adding beep to cars 0 to 13 where it is still missing.
		for(int i=0; i< 14; i++) {
			if(!jsonCarAdd["cars"]["" + i].HasField("beep")) {
				jsonCarAdd["cars"]["" + i].AddField("beep", "0");
			}
		}
		
		PlayerPrefs.SetString("Cars", jsonCarAdd.Print(false));
	}

	/// <summary>
	/// Update
	/// </summary>
	void Update() {
		// Escape, the Android back key, quits the app from the menu.
		if (Input.GetKey(KeyCode.Escape)) {
			Application.Quit();
		}
		
		// The news text replaces the panel text once, on the first frame the download finished
		// without error.
		if(www_getenewsblock.isDone && !getnewsblock && www_getenewsblock.error == null) {
			getnewsblock = true;
			TextView[1].text = "" + www_getenewsblock.text;
		}
		
		// Stores the downloaded multiplayer version text under mp_ver, which page("network")
		// compares with versionName.
		if(www_getmpver.isDone && !getmpver_bool && www_getmpver.error == null) {
			PlayerPrefs.SetString("mp_ver", "" + www_getmpver.text);
		}
		
		// Handled once: getversion_bool is set before parsing.
		if(www_getversion.isDone && !getversion_bool && www_getversion.error == null) {
			getversion_bool = true;
			
			// Cleans the text before parsing: tabs and double spaces are removed and the
			// two-character sequence backslash-n becomes a real newline.
			string temp = www_getversion.text.Replace("\t", "");
			temp = temp.Replace("\\n", "\n");
			temp = temp.Replace("  ", "");
			
			jsonVersions = new JSONObject(temp, -2, false, false);
			
			// Compares integer version codes; a higher downloaded code shows the red update button
			// and builds the dialog, otherwise the green button is shown.
			if(int.Parse("" + jsonVersions["curr"]["version_code"].ToString().Replace("\"", "")) > int.Parse(versionCode)) {
				UpdateButton[1].SetActive(true);

				// Marked critical when the installed code equals one of the listed entries whose
				// critical field is "true".
				bool critical = false;
				string ListUpdate = "";
				
				if(int.Parse("" + jsonVersions["curr"]["version_code"].ToString().Replace("\"", "")) == int.Parse(versionCode) && "" + jsonVersions["curr"]["critical"] == "true") {
					critical = true;
				}
				if(int.Parse("" + jsonVersions["previous1"]["version_code"].ToString().Replace("\"", "")) == int.Parse(versionCode) && "" + jsonVersions["previous1"]["critical"] == "true") {
					critical = true;
				}
				if(int.Parse("" + jsonVersions["previous2"]["version_code"].ToString().Replace("\"", "")) == int.Parse(versionCode) && "" + jsonVersions["previous2"]["critical"] == "true") {
					critical = true;
				}

				// Collects change notes for each of the three entries newer than the installed
				// code, newest first. Example: installed 10 with entries 12, 11 and 10 lists the
				// notes of 12 and 11.
				if(int.Parse("" + jsonVersions["curr"]["version_code"].ToString().Replace("\"", "")) > int.Parse(versionCode)) {
					ListUpdate = "\n[" + Lang.mess["version"] + ": " + jsonVersions["curr"]["version_app"].ToString().Replace("\"", "") + "]\n" +  jsonVersions["curr"]["text_update"].ToString().Replace("\"", "");
				}
				if(int.Parse("" + jsonVersions["previous1"]["version_code"].ToString().Replace("\"", "")) > int.Parse(versionCode)) {
					ListUpdate = ListUpdate + "\n\n[" + Lang.mess["version"] + ": " + jsonVersions["previous1"]["version_app"].ToString().Replace("\"", "") + "]\n" + jsonVersions["previous1"]["text_update"].ToString().Replace("\"", "");
				}
				if(int.Parse("" + jsonVersions["previous2"]["version_code"].ToString().Replace("\"", "")) > int.Parse(versionCode)) {
					ListUpdate = ListUpdate + "\n\n[" + Lang.mess["version"] + ": " + jsonVersions["previous2"]["version_app"].ToString().Replace("\"", "") + "]\n" +  jsonVersions["previous2"]["text_update"].ToString().Replace("\"", "");
				}

				string DialogTitle;
				string DialogContext;
				
				// Critical updates swap the title and body for their own localized texts; the
				// change list is appended either way.
				if(critical) {
					DialogTitle = "" + Lang.mess["critical_update"] + "!";
					DialogContext = "" + Lang.mess["critical_update_text"];
				} else {
					DialogTitle = "" + Lang.mess["title_update"] + "!";
					DialogContext = "" + Lang.mess["context_update"];
				}
				
				// The dialog is skipped once the player declined it for this installed code, since
				// onDialogClose stores curr_version on NO.
				if(!PlayerPrefs.HasKey("curr_version") || PlayerPrefs.GetString("curr_version") != versionCode) {
					DialogContext = DialogContext + "\n\n" + Lang.mess["list_update"] + ":" + ListUpdate;
					AndroidDialog Dialog = AndroidDialog.Create("" + DialogTitle, "" + DialogContext, "" + Lang.mess["download_update"], "" + Lang.mess["refuse"]);
					Dialog.ActionComplete += onDialogClose;
				}
			} else {
				// Reached when the downloaded code is not higher than the installed code.
				UpdateButton[0].SetActive(true);
			}
		}
	}
		
	/// <summary>
	/// YES opens the store page; NO remembers the installed code so Update stops offering the
	/// dialog until the code changes.
	/// </summary>
	private void onDialogClose(AndroidDialogResult result) {
		if(result == AndroidDialogResult.YES) {
			OpenUrl("googleplay");
		} else if(result == AndroidDialogResult.NO) {
			PlayerPrefs.SetString("curr_version", versionCode);
		}
	}

	/// <summary>
	/// Url Page
	/// </summary>
	/// <param name="action">Action</param>
	public void OpenUrl(string action) {
		// Unknown actions fall back to this default link.
		string url = "http://links.example/offroad4_group";

		switch(action) {
			case "vk":
				url = "http://links.example/offroad4_group";
				break;
			case "googleplay":
				url = "http://links.example/offroad_store";
				break;
		}

		Application.OpenURL(url);
	}

	/// <summary>
	/// Change menu page
	/// </summary>
	/// <param name="page_name">Page name</param>
	public void page(string page_name) {
		// Every panel is hidden first, so each case lists all panels it needs, most pairing a page
		// with index 4.
		for(int i=0; i < Pages.Length; i++) {
			Pages[i].SetActive(false);
		}
		
		switch(page_name) {
			// Leaves the target scene name in loadlevel and loads the LoadLevel scene; StartGame
			// uses the same pair for maps.
			case "garage":
				PlayerPrefs.SetString("loadlevel", "Garage");
				Application.LoadLevel("LoadLevel");
				break;
			case "main":
				Pages[0].SetActive(true);
				Pages[4].SetActive(true);
				break;
			// The general tab is opened by default, which also repaints its option buttons.
			case "settings":
				Pages[4].SetActive(true);
				Pages[2].SetActive(true);
				Settings_SubMenu("general");
				break;
			// Opens the spec category, which counts and caches that category's sub pages.
			case "shop":
				Pages[1].SetActive(true);
				ChangePageShop("spec");
				break;
			// menu_page records single player mode, which StartGame and OpenOptionsMap check
			// later.
			case "selectmap":
				PlayerPrefs.SetString("menu_page", "selectmap");
				GameObject.Find("AdMobFullscreen").GetComponent<AndroidAdMobBannerInterstitial>().ShowBanner();
				Pages[3].SetActive(true);
				Pages[4].SetActive(true);
				ChangePreviewMap();
				break;
			// Like selectmap but keeps the current menu_page value.
			case "selectmap_back":
				Pages[3].SetActive(true);
				Pages[4].SetActive(true);
				ChangePreviewMap();
				GameObject.Find("AdMobFullscreen").GetComponent<AndroidAdMobBannerInterstitial>().ShowBanner();
				break;
			case "network":
					// Both strings are parsed as floats with the invariant culture, so a dot
					// decimal works on any device locale. Example: versionName "1.5" against
					// mp_ver "1.4" opens the network map list.
					if(float.Parse(PlayerPrefs.GetString("versionName"), CultureInfo.InvariantCulture) >= float.Parse(PlayerPrefs.GetString("mp_ver"), CultureInfo.InvariantCulture)) {
					PlayerPrefs.DeleteKey("Car2");
					PlayerPrefs.SetString("menu_page", "network");
					GameObject.Find("AdMobFullscreen").GetComponent<AndroidAdMobBannerInterstitial>().ShowBanner();
					Pages[3].SetActive(true);
					Pages[4].SetActive(true);
					ChangePreviewMap();
				} else {
					// An older client gets a message and the main page instead.
					AndroidMessage.Create("" + Lang.mess["attention"], "" + Lang.mess["curr_ver"] + ": " + PlayerPrefs.GetString("versionName") + "\n" + Lang.mess["not_access_mp"]);
					if(Settings.log) Debug.Log("У вас старая версия игры, доступ в мультиплеер запрещен (Обновите игру на Google Play)");
					page("main");
				}
			break;
			// Sets the static start_connect flag before asking MenuConnect to reconnect.
			case "connect":
				MenuConnect.start_connect = true;
				GameObject.Find("MAIN").GetComponent<MenuConnect>().ReconnectPhoton();
				Pages[8].SetActive(true);
				Pages[4].SetActive(true);
				break;
			// The map panels stay active behind the car picker.
			case "select_car_start":
				Pages[3].SetActive(true);
				Pages[4].SetActive(true);

				bool access = false;
				int count_car = 0;
				// Maps 1 and 2 need at least two bought cars in jsonCars; the other maps are open
				// to anyone. Example: only car 2 bought leaves access false and shows a message.
				if(map_id == 1 || map_id == 2) {
					for(int i=0; i < jsonCars["cars"].list.Count; i++) {
						if(bool.Parse(jsonCars["cars"]["" + i]["buy"].ToString().Replace("\"", ""))) {
							count_car++;
						}
						if(count_car >= 2) access = true;
					}
				} else {
					access = true;
				}

				// Clears any earlier first-car choice and opens the picker for slot 1.
				if(access) {
					PlayerPrefs.DeleteKey("Car1");
					Pages[6].SetActive(true);
					SelectCar(1);
				} else {
					AndroidMessage.Create("" + Lang.mess["attention"], "" + Lang.mess["none_access_map"]);
				}
				break;
			case "optionsmap":
				Pages[5].SetActive(true);
				Pages[4].SetActive(true);
				OpenOptionsMap();
				break;
			case "selectcar":
				Pages[6].SetActive(true);
				break;
			case "bonus":
				Pages[7].SetActive(true);
				Pages[4].SetActive(true);
				break;

			case "changenick":
				Pages[9].SetActive(true);
				break;

			case "savedata":
				Pages[10].SetActive(true);
				break;
			case "daybonus":
				Pages[4].SetActive(true);
				Pages[11].SetActive(true);
				break;
		}

		// Runs after every page change; a custom nickname in change_name wins over the saved name,
		// and only if the nick panel is active.
		if(GameObject.Find("PanelNick/Text")) {
			if(PlayerPrefs.HasKey("change_name")) {
				GameObject.Find("PanelNick/Text").GetComponent<Text>().text = PlayerPrefs.GetString("change_name");
			} else {
				GameObject.Find("PanelNick/Text").GetComponent<Text>().text = jsonSettings["settings"]["save"]["name"].ToString().Replace("\"", "");
			}
		}
	}

	/// <summary>
	/// Change Nick
	/// </summary>
	/// <param name="action">Action</param>
	public void ChangeNick(string action = "show") {
		// show sets the toggle from whether a custom nick exists, edit saves or clears it, and
		// toggle switches the input field between the saved name and the custom one.
		switch(action) {
			case "show":
				if(PlayerPrefs.HasKey("change_name")) {
					GameObject.Find("ToggleChangeNick").GetComponent<Toggle>().isOn = false;
				} else {
					GameObject.Find("ToggleChangeNick").GetComponent<Toggle>().isOn = true;
				}
				break;
			case "edit":
				// Toggle on means keep the saved name, so the custom nick is deleted.
				if(GameObject.Find("ToggleChangeNick").GetComponent<Toggle>().isOn) {
					PlayerPrefs.DeleteKey("change_name");
					page("main");
				} else {
					string in_text = GameObject.Find("InputFieldChangeNick/Text").GetComponent<Text>().text;
					// A custom nick must be 3 to 18 characters inclusive; anything else only shows
					// a message and stays on this page.
					if(in_text.Length >= 3 && in_text.Length <= 18) {
						PlayerPrefs.SetString("change_name", in_text);
						page("main");
					} else {
						AndroidMessage.Create("" + Lang.mess["attention"], "" + Lang.mess["nick_lenght"]);
						if(Settings.log) Debug.Log("Длинна ника должна быть больше 3 символов и не меньше 18 символов");
					}
				}
				break;
			case "toggle":
				// Toggle on disables typing and shows the saved name as the placeholder.
				if(GameObject.Find("ToggleChangeNick").GetComponent<Toggle>().isOn) {
					GameObject.Find("InputFieldChangeNick").GetComponent<InputField>().interactable = false;
					GameObject.Find("PlaceholderChangeNick").GetComponent<Text>().text = jsonSettings["settings"]["save"]["name"].ToString().Replace("\"", "");
				} else {
					GameObject.Find("InputFieldChangeNick").GetComponent<InputField>().interactable = true;
					GameObject.Find("PlaceholderChangeNick").GetComponent<Text>().text = PlayerPrefs.GetString("change_name");
				}
				break;
		}
	}

	/// <summary>
	/// Подготовка карт
	/// </summary>
	public void FirstStartForMap() {
		// Four maps, ids 0 to 3, with difficulty 0, 2, 3 and 5.
		string map_definition = "{\"maps\":{";
		map_definition += "\"0\":{\"diff\":\"0\"}";
		map_definition += ",\"1\":{\"diff\":\"2\"}";
		map_definition += ",\"2\":{\"diff\":\"3\"}";
		map_definition += ",\"3\":{\"diff\":\"5\"}";
		map_definition += "}}";
		
		map_data = new JSONObject(map_definition, -2, false, false);
	}

	/// <summary>
	/// Смена карты вперед
	/// </summary>
	public void NextMap() {
		// No bounds check here; ChangePreviewMap hides the arrow at each end so the id stays
		// within 0 to 3.
		map_id++;
		ChangePreviewMap();
	}

	/// <summary>
	/// Смена карты назад
	/// </summary>
	public void BackMap() {
		// Relies on the hidden left arrow at map 0 in the same way.
		map_id--;
		ChangePreviewMap();
	}

	/// <summary>
	/// Смена информации о карте
	/// </summary>
	public void ChangePreviewMap() {
		// Both arrows are shown first, then one is hidden at each end of the list.
		GameObject.Find("RightArrow").GetComponent<Image>().enabled = true;
		GameObject.Find("LeftArrow").GetComponent<Image>().enabled = true;
		// With four maps, Count-2 is 2, so the right arrow hides at map 3; the left arrow hides at
		// map 0.
		if(map_id > map_data["maps"].list.Count-2) GameObject.Find("RightArrow").GetComponent<Image>().enabled = false;
		if(map_id < 1) GameObject.Find("LeftArrow").GetComponent<Image>().enabled = false;
		
		// The preview sprite and localized name key both come from map_id, for example map1_name
		// for map 1.
		PreviewButton.image.sprite = PreviewMap[map_id];
		PreviewText.text = Lang.mess["map" + map_id + "_name"].ToString().ToUpper();
		
		// Example: map 1 has diff 2, so icons 0, 1 and 2 are on and 3 and 4 off; diff 0 still
		// shows icon 0.
		for(int i=0; i< 5; i++) {
			if(int.Parse(map_data["maps"]["" + map_id]["diff"].ToString().Replace("\"", "")) >= i) {
				diffFullSprite[i].SetActive(true);
			} else {
				diffFullSprite[i].SetActive(false);
			}
		}
	}

	/// <summary>
	/// Старт игры
	/// </summary>
	public void StartGame() {
		// At least one slot must be chosen; in network mode the connect page opens, otherwise the
		// map scene name map_<id> is queued for the loading scene.
		if(PlayerPrefs.HasKey("Car1") || PlayerPrefs.HasKey("Car2")) {
			if(PlayerPrefs.GetString("menu_page") == "network") {
				page("connect");
			} else {
				PlayerPrefs.SetString("loadlevel", "map_" + map_id);
				Application.LoadLevel("LoadLevel");
			}
		} else {
			AndroidMessage.Create("" + Lang.mess["attention"], "" + Lang.mess["error_select_none"]);
		}
	}
	
	/// <summary>
	/// Настройки подготовка
	/// </summary>
	/// <param name="action">Action</param>
	public void Settings_SubMenu(string action) {
		// Resets every tab panel and tab button before activating the chosen one.
		for(int i=0; i < SettingsSubMenu.Length; i++) {
			SettingsSubMenu[i].SetActive(false);
			SettingsSubMenuButton[i].GetComponent<Button>().image.sprite = ButtonCatOff;
		}
		switch(action) {
			case "general":
				curr_open_page = "general";
				SettingsSubMenu[0].SetActive(true);
				SettingsSubMenuButton[0].GetComponent<Button>().image.sprite = ButtonCatOn;
				break;
			case "game":
				curr_open_page = "game";
				SettingsSubMenu[1].SetActive(true);
				SettingsSubMenuButton[1].GetComponent<Button>().image.sprite = ButtonCatOn;
				break;
			case "graphics":
				curr_open_page = "graphics";
				SettingsSubMenu[2].SetActive(true);
				SettingsSubMenuButton[2].GetComponent<Button>().image.sprite = ButtonCatOn;
				break;
		}
		
		// Repaints the option buttons of the tab just opened; this must come after the tab is
		// active so GameObject.Find can reach them.
		CheckOptionsButton(action);
	}

	/// <summary>
	/// Проверка кнопок опции
	/// </summary>
	/// <param name="action">Action</param>
	public void CheckOptionsButton(string action) {
		// Reloads Settings, then marks the stored choice for each option on the given tab; the
		// general tab also reapplies the stored option_pack preset, which rewrites several
		// settings and the resolution.
		jsonSettings = new JSONObject(PlayerPrefs.GetString("Settings"), -2, false, false);

		switch(action) {
			case "general":
				// Volume
				if(jsonSettings["settings"]["game"]["volume"].ToString().Replace("\"", "") == "true") {
					GameObject.Find("VolumeOnButton").GetComponent<Button>().image.sprite = SettingsButtonOn[1];
					GameObject.Find("VolumeOffButton").GetComponent<Button>().image.sprite = SettingsButtonOn[0];
				} else {
					GameObject.Find("VolumeOnButton").GetComponent<Button>().image.sprite = SettingsButtonOn[0];
					GameObject.Find("VolumeOffButton").GetComponent<Button>().image.sprite = SettingsButtonOn[1];
				}

				// Vibrate
				if(jsonSettings["settings"]["game"]["vibrate"].ToString().Replace("\"", "") == "true") {
					GameObject.Find("VibrateOnButton").GetComponent<Button>().image.sprite = SettingsButtonOn[1];
					GameObject.Find("VibrateOffButton").GetComponent<Button>().image.sprite = SettingsButtonOn[0];
				} else {
					GameObject.Find("VibrateOnButton").GetComponent<Button>().image.sprite = SettingsButtonOn[0];
					GameObject.Find("VibrateOffButton").GetComponent<Button>().image.sprite = SettingsButtonOn[1];
				}

				// Select Language
				SelectLanguageText.text = lang_name[PlayerPrefs.GetInt("Lang")];

				// OptionPack
				ChangeOptionPack("" + PlayerPrefs.GetString("option_pack"));
				break;
			case "game":
				// CountGrass
				GameObject.Find("CountGrassLowButton").GetComponent<Button>().image.sprite = SettingsButtonOn[0];
				GameObject.Find("CountGrassMediumButton").GetComponent<Button>().image.sprite = SettingsButtonOn[0];
				GameObject.Find("CountGrassHighButton").GetComponent<Button>().image.sprite = SettingsButtonOn[0];
				switch(jsonSettings["settings"]["game"]["count_grass"].ToString().Replace("\"", "")) {
					case "low":
						GameObject.Find("CountGrassLowButton").GetComponent<Button>().image.sprite = SettingsButtonOn[1];
						break;
					case "medium":
						GameObject.Find("CountGrassMediumButton").GetComponent<Button>().image.sprite = SettingsButtonOn[1];
						break;
					case "high":
						GameObject.Find("CountGrassHighButton").GetComponent<Button>().image.sprite = SettingsButtonOn[1];
						break;
				}

				// CountAnimals
				GameObject.Find("CountAnimalsLowButton").GetComponent<Button>().image.sprite = SettingsButtonOn[0];
				GameObject.Find("CountAnimalsMediumButton").GetComponent<Button>().image.sprite = SettingsButtonOn[0];
				GameObject.Find("CountAnimalsHighButton").GetComponent<Button>().image.sprite = SettingsButtonOn[0];
				switch(jsonSettings["settings"]["game"]["count_animals"].ToString().Replace("\"", "")) {
					case "low":
						GameObject.Find("CountAnimalsLowButton").GetComponent<Button>().image.sprite = SettingsButtonOn[1];
						break;
					case "medium":
						GameObject.Find("CountAnimalsMediumButton").GetComponent<Button>().image.sprite = SettingsButtonOn[1];
						break;
					case "high":
						GameObject.Find("CountAnimalsHighButton").GetComponent<Button>().image.sprite = SettingsButtonOn[1];
						break;
				}
				break;
			case "graphics":
				// FPS
				GameObject.Find("FPSLowButton").GetComponent<Button>().image.sprite = SettingsButtonOn[0];
				GameObject.Find("FPSMediumButton").GetComponent<Button>().image.sprite = SettingsButtonOn[0];
				GameObject.Find("FPSHighButton").GetComponent<Button>().image.sprite = SettingsButtonOn[0];
				switch(jsonSettings["settings"]["game"]["fps"].ToString().Replace("\"", "")) {
					case "low":
						GameObject.Find("FPSLowButton").GetComponent<Button>().image.sprite = SettingsButtonOn[1];
						break;
					case "medium":
						GameObject.Find("FPSMediumButton").GetComponent<Button>().image.sprite = SettingsButtonOn[1];
						break;
					case "high":
						GameObject.Find("FPSHighButton").GetComponent<Button>().image.sprite = SettingsButtonOn[1];
						break;
				}
				
				// QualityTexture
				for(int i=1; i <= 6; i++) {
					GameObject.Find("QualityTexture" + i + "Button").GetComponent<Button>().image.sprite = SettingsButtonOn[0];
				}
				// The stored quality value, for example "4", selects the button named
				// QualityTexture4Button.
				GameObject.Find("QualityTexture" + jsonSettings["settings"]["game"]["quality_texture"].ToString().Replace("\"", "") + "Button").GetComponent<Button>().image.sprite = SettingsButtonOn[1];
				
				// Definition
				definition_i = int.Parse(jsonSettings["settings"]["game"]["definition"].ToString().Replace("\"", ""));
				// The stored definition index selects its label from definition_string.
				DefinitionText.text = definition_string[definition_i];
				break;
		}
	}
	
	/// <summary>
	/// Volume
	/// </summary>
	/// <param name="action">Action</param>
	public void Volume(bool action) {
		// Repaints both buttons, pauses or resumes all audio and saves the setting.
		if(action) {
			GameObject.Find("VolumeOnButton").GetComponent<Button>().image.sprite = SettingsButtonOn[1];
			GameObject.Find("VolumeOffButton").GetComponent<Button>().image.sprite = SettingsButtonOn[0];
		} else {
			GameObject.Find("VolumeOnButton").GetComponent<Button>().image.sprite = SettingsButtonOn[0];
			GameObject.Find("VolumeOffButton").GetComponent<Button>().image.sprite = SettingsButtonOn[1];
		}
		
		// Audio is paused when volume is turned off.
		AudioListener.pause = !action;
		// Reparsed before the edit so changes written by other setters are not lost.
		jsonSettings = new JSONObject(PlayerPrefs.GetString("Settings"), -2, false, false);
		jsonSettings["settings"]["game"].SetField("volume", ("" + action).ToLower());
		PlayerPrefs.SetString("Settings", jsonSettings.Print(false));
	}
	
	/// <summary>
	/// Vibrate
	/// </summary>
	/// <param name="action">Action</param>
	public void Vibrate(bool action) {
		// Only repaints the buttons and saves "true" or "false"; nothing here vibrates.
		if(action) {
			GameObject.Find("VibrateOnButton").GetComponent<Button>().image.sprite = SettingsButtonOn[1];
			GameObject.Find("VibrateOffButton").GetComponent<Button>().image.sprite = SettingsButtonOn[0];
		} else {
			GameObject.Find("VibrateOnButton").GetComponent<Button>().image.sprite = SettingsButtonOn[0];
			GameObject.Find("VibrateOffButton").GetComponent<Button>().image.sprite = SettingsButtonOn[1];
		}
		
		jsonSettings = new JSONObject(PlayerPrefs.GetString("Settings"), -2, false, false);
		jsonSettings["settings"]["game"].SetField("vibrate", ("" + action).ToLower());
		PlayerPrefs.SetString("Settings", jsonSettings.Print(false));
	}
	
	/// <summary>
	/// Change Language
	/// </summary>
	/// <param name="action">Action</param>
	public void ChangeLanguage(string action) {
		// Starts from the stored index rather than select_lang_i's earlier value.
		select_lang_i = PlayerPrefs.GetInt("Lang");

		switch(action) {
			case "prev":
				if(select_lang_i > 0) {
					select_lang_i -= 1;
				} else {
					// prev from the first language wraps to the last, and next from the last wraps
					// to 0.
					select_lang_i = lang_name.Length-1;
				}
				break;
			case "next":
				if(select_lang_i < lang_name.Length-1) {
					select_lang_i += 1;
				} else {
					select_lang_i = 0;
				}
				break;
		}
		
		SelectLanguageText.text = lang_name[select_lang_i];
		
		// The new index is stored before Lang.SelectLang, then Localization relabels the menu in
		// that language.
		PlayerPrefs.SetInt("Lang", select_lang_i);
		
		Lang.SelectLang();
		Localization();
	}
	
	/// <summary>
	/// Change OptionPack
	/// </summary>
	/// <param name="action">Action</param>
	public void ChangeOptionPack(string action) {
		// OptionPack stores any action, but option_pack only one of the three preset names.
		PlayerPrefs.SetString("OptionPack", action);
		GameObject.Find("AutoLowButton").GetComponent<Button>().image.sprite = SettingsButtonOn[0];
		GameObject.Find("AutoMediumButton").GetComponent<Button>().image.sprite = SettingsButtonOn[0];
		GameObject.Find("AutoHighButton").GetComponent<Button>().image.sprite = SettingsButtonOn[0];
		
		switch(action) {
			case "low":
				// Each preset sets headlights, grass, animals, fps, texture quality (2, 4 or 6)
				// and resolution step in one go; unknown names only reset the three buttons.
				PlayerPrefs.SetString("option_pack", "" + action);
				ChangeHeadlight(false);
				ChangeCountGrass("low");
				ChangeCountAnimals("low");
				ChangeFPS("low");
				ChangeQualityTexture(2);
				ChangeDefinition("low");
				
				GameObject.Find("AutoLowButton").GetComponent<Button>().image.sprite = SettingsButtonOn[1];
				break;
				
			case "medium":
				PlayerPrefs.SetString("option_pack", "" + action);
				ChangeHeadlight(false);
				ChangeCountGrass("medium");
				ChangeCountAnimals("medium");
				ChangeFPS("medium");
				ChangeQualityTexture(4);
				ChangeDefinition("medium");
				
				GameObject.Find("AutoMediumButton").GetComponent<Button>().image.sprite = SettingsButtonOn[1];
				break;
				
			case "high":
				PlayerPrefs.SetString("option_pack", "" + action);
				ChangeHeadlight(true);
				ChangeCountGrass("high");
				ChangeCountAnimals("high");
				ChangeFPS("high");
				ChangeQualityTexture(6);
				ChangeDefinition("high");
				
				GameObject.Find("AutoHighButton").GetComponent<Button>().image.sprite = SettingsButtonOn[1];
				break;
		}
	}
	
	/// <summary>
	/// Change Headlight
	/// </summary>
	/// <param name="action">Action</param>
	public void ChangeHeadlight(bool action) {
		// Buttons are repainted only when the game tab is open; the value is saved either way.
		if(curr_open_page == "game") {
			GameObject.Find("HeadlightOnButton").GetComponent<Button>().image.sprite = SettingsButtonOn[0];
			GameObject.Find("HeadlightOffButton").GetComponent<Button>().image.sprite = SettingsButtonOn[0];
			
			if(action == false) {
				GameObject.Find("HeadlightOffButton").GetComponent<Button>().image.sprite = SettingsButtonOn[1];
			} else if(action == true) {
				GameObject.Find("HeadlightOnButton").GetComponent<Button>().image.sprite = SettingsButtonOn[1];
			}
		}
			
		// Booleans are saved as lower-case "true" or "false".
		jsonSettings = new JSONObject(PlayerPrefs.GetString("Settings"), -2, false, false);
		jsonSettings["settings"]["game"].SetField("headlight", ("" + action).ToLower());
		PlayerPrefs.SetString("Settings", jsonSettings.Print(false));
	}
	
	/// <summary>
	/// Change Count Grass
	/// </summary>
	/// <param name="action">Action</param>
	public void ChangeCountGrass(string action) {
		// Same pattern as headlights: repaint only on the game tab, always save.
		if(curr_open_page == "game") {
			GameObject.Find("CountGrassLowButton").GetComponent<Button>().image.sprite = SettingsButtonOn[0];
			GameObject.Find("CountGrassMediumButton").GetComponent<Button>().image.sprite = SettingsButtonOn[0];
			GameObject.Find("CountGrassHighButton").GetComponent<Button>().image.sprite = SettingsButtonOn[0];
			
			switch(action) {
				case "low":
					GameObject.Find("CountGrassLowButton").GetComponent<Button>().image.sprite = SettingsButtonOn[1];
					break;
				case "medium":
					GameObject.Find("CountGrassMediumButton").GetComponent<Button>().image.sprite = SettingsButtonOn[1];
					break;
				case "high":
					GameObject.Find("CountGrassHighButton").GetComponent<Button>().image.sprite = SettingsButtonOn[1];
					break;
			}
		}
		
		jsonSettings = new JSONObject(PlayerPrefs.GetString("Settings"), -2, false, false);
		jsonSettings["settings"]["game"].SetField("count_grass", ("" + action).ToLower());
		PlayerPrefs.SetString("Settings", jsonSettings.Print(false));
	}
	
	/// <summary>
	/// Change Count Animals
	/// </summary>
	/// <param name="action">Action</param>
	public void ChangeCountAnimals(string action) {
		// Same pattern for the animal count, repainted only on the game tab.
		if(curr_open_page == "game") {
			GameObject.Find("CountAnimalsLowButton").GetComponent<Button>().image.sprite = SettingsButtonOn[0];
			GameObject.Find("CountAnimalsMediumButton").GetComponent<Button>().image.sprite = SettingsButtonOn[0];
			GameObject.Find("CountAnimalsHighButton").GetComponent<Button>().image.sprite = SettingsButtonOn[0];

			switch(action) {
				case "low":
					GameObject.Find("CountAnimalsLowButton").GetComponent<Button>().image.sprite = SettingsButtonOn[1];
					break;
				case "medium":
					GameObject.Find("CountAnimalsMediumButton").GetComponent<Button>().image.sprite = SettingsButtonOn[1];
					break;
				case "high":
					GameObject.Find("CountAnimalsHighButton").GetComponent<Button>().image.sprite = SettingsButtonOn[1];
					break;
			}
		}
		
		jsonSettings = new JSONObject(PlayerPrefs.GetString("Settings"), -2, false, false);
		jsonSettings["settings"]["game"].SetField("count_animals", ("" + action).ToLower());
		PlayerPrefs.SetString("Settings", jsonSettings.Print(false));
	}
	
	/// <summary>
	/// Change FPS
	/// </summary>
	/// <param name="action">Action</param>
	public void ChangeFPS(string action) {
		// The fps buttons live on the graphics tab, so that is the tab checked.
		if(curr_open_page == "graphics") {
			GameObject.Find("FPSLowButton").GetComponent<Button>().image.sprite = SettingsButtonOn[0];
			GameObject.Find("FPSMediumButton").GetComponent<Button>().image.sprite = SettingsButtonOn[0];
			GameObject.Find("FPSHighButton").GetComponent<Button>().image.sprite = SettingsButtonOn[0];
			
			switch(action) {
				case "low":
					GameObject.Find("FPSLowButton").GetComponent<Button>().image.sprite = SettingsButtonOn[1];
					break;
				case "medium":
					GameObject.Find("FPSMediumButton").GetComponent<Button>().image.sprite = SettingsButtonOn[1];
					break;
				case "high":
					GameObject.Find("FPSHighButton").GetComponent<Button>().image.sprite = SettingsButtonOn[1];
					break;
			}
		}
		
		jsonSettings = new JSONObject(PlayerPrefs.GetString("Settings"), -2, false, false);
		jsonSettings["settings"]["game"].SetField("fps", ("" + action).ToLower());
		PlayerPrefs.SetString("Settings", jsonSettings.Print(false));
	}
	
	/// <summary>
	/// Change QualityTexture
	/// </summary>
	/// <param name="action">Action</param>
	public void ChangeQualityTexture(int action) {
		// Texture quality runs from 1 to 6; the value also selects the button name.
		if(curr_open_page == "graphics") {
			for(int i=1; i<= 6; i++) {
				GameObject.Find("QualityTexture" + i + "Button").GetComponent<Button>().image.sprite = SettingsButtonOn[0];
			}
			
			GameObject.Find("QualityTexture" + action + "Button").GetComponent<Button>().image.sprite = SettingsButtonOn[1];
		}
		
		jsonSettings = new JSONObject(PlayerPrefs.GetString("Settings"), -2, false, false);
		jsonSettings["settings"]["game"].SetField("quality_texture", ("" + action).ToLower());
		PlayerPrefs.SetString("Settings", jsonSettings.Print(false));
	}
	
	/// <summary>
	/// High Definition
	/// </summary>
	/// <param name="action">Action</param>
	public void ChangeDefinition(string action) {
		// Changes the ladder index, updates the label, applies the resolution and saves the index.
		switch(action) {
			case "prev":
				// prev moves toward larger sizes and wraps to 0 after the top step.
				if(definition_i < definition_width.Length-1) {
					definition_i++;
				} else {
					definition_i = 0;
				}
				break;
			case "next":
				// next moves toward smaller sizes and wraps to the top step below 0.
				if(definition_i > 0) {
					definition_i--;
				} else {
					definition_i = definition_width.Length-1;
				}
				break;
			case "high":
				definition_i = definition_height.Length-1;
				break;
			case "medium":
				// Integer division happens before rounding. Example: a four-step ladder gives 2,
				// three gives 1, one gives 0.
				definition_i = Mathf.RoundToInt(definition_height.Length/2);
				break;
			case "low":
				definition_i = 0;
				break;
		}

		DefinitionText.text = definition_string[definition_i];
		// Resolution is always applied windowed.
		Screen.SetResolution(definition_width[definition_i], definition_height[definition_i], false);

		jsonSettings = new JSONObject(PlayerPrefs.GetString("Settings"), -2, false, false);
		jsonSettings["settings"]["game"].SetField("definition", ("" + definition_i).ToLower());
		PlayerPrefs.SetString("Settings", jsonSettings.Print(false));
	}

	/// <summary>
	/// Change Page in shop
	/// </summary>
	/// <param name="action">Action</param>
	public void ChangePageShop(string action) {
		// Buttons are looked up on each call, so the shop panel must be active first.
		ShopButton[0] = GameObject.Find("SpecButtonShop");
		ShopButton[1] = GameObject.Find("OtherButtonShop");
		ShopButton[2] = GameObject.Find("PackButtonShop");

		// ShopPage length must not exceed the three entries of ShopButton.
		for(int i=0; i < ShopPage.Length; i++) {
			ShopPage[i].SetActive(false);
			ShopButton[i].GetComponent<Button>().image.sprite = ButtonCatOff;
		}

		switch(action) {
			case "spec":
				ShopPage[0].SetActive(true);
				ShopButton[0].GetComponent<Button>().image.sprite = ButtonCatOn;
				break;
			case "other":
				ShopPage[1].SetActive(true);
				ShopButton[1].GetComponent<Button>().image.sprite = ButtonCatOn;
				break;
			case "pack":
				ShopPage[2].SetActive(true);
				ShopButton[2].GetComponent<Button>().image.sprite = ButtonCatOn;
				break;
		}

		// Cached sub pages of every category are reactivated; only those under the now active
		// category can be seen by GameObject.Find below.
		if(SpecPage.Length > 0) {
			for(int i=0; i < SpecPage.Length; i++) {
				SpecPage[i].SetActive(true);
			}
		}

		if(OtherPage.Length > 0) {
			for(int i=0; i < OtherPage.Length; i++) {
				OtherPage[i].SetActive(true);
			}
		}

		if(PackPage.Length > 0) {
			for(int i=0; i < PackPage.Length; i++) {
				PackPage[i].SetActive(true);
			}
		}
		
		// Recounted only when the category changes; reopening the same category keeps the old
		// count.
		if(curr_page_string != action) {
			count_page = 0;
			// Counts active objects named subpage1 to subpage6 under the visible category.
			// Example: subpage1 to subpage3 found gives count_page 3.
			for(int i=1; i <= 6; i++) {
				if(GameObject.Find("subpage" + i)) count_page++;
			}
			
			// Each cache is filled once, the first time its category is opened.
			if(SpecPage.Length < 1 && action == "spec") {
				SpecPage = new GameObject[count_page];
				for(int i=1; i <= count_page; i++) {
					SpecPage[i-1] = GameObject.Find("subpage" + i);
				}
			}
			if(OtherPage.Length < 1 && action == "other") {
				OtherPage = new GameObject[count_page];
				for(int i=1; i <= count_page; i++) {
					OtherPage[i-1] = GameObject.Find("subpage" + i);
				}		
			}
			if(PackPage.Length < 1 && action == "pack") {
				PackPage = new GameObject[count_page];
				for(int i=1; i <= count_page; i++) {
					PackPage[i-1] = GameObject.Find("subpage" + i);
				}		
			}
		}
		
		curr_page_string = action;
		// Every category switch starts at sub page 1.
		curr_page_id = 1;
		
		GameObject.Find("PageTextShop").GetComponent<Text>().text = curr_page_id + "/" + count_page;
		
		// "none" keeps the page number and only hides all sub pages except the current one.
		ChangeSubPagesShop("none");
	}
	
	/// <summary>
	/// Change Sub Page in Shop
	/// </summary>
	/// <param name="action">Action</param>
	public void ChangeSubPagesShop(string action) {
		// Wraps within 1 to count_page. Example: with 3 pages, prev from 1 gives 3 and next from 3
		// gives 1.
		switch(action) {
			case "prev":
				curr_page_id--;
				if(curr_page_id < 1) {
					curr_page_id = count_page;
				}
				break;
			case "next":
				curr_page_id++;
				if(curr_page_id > count_page) {
					curr_page_id = 1;
				}
				break;
		}
		
		// Hides every sub page of the current category, then shows only the selected one.
		for(int i=1; i <= count_page; i++) {
			if(curr_page_string == "spec") SpecPage[i-1].SetActive(false);
			if(curr_page_string == "other") OtherPage[i-1].SetActive(false);
			if(curr_page_string == "pack") PackPage[i-1].SetActive(false);
		}
		
		if(curr_page_string == "spec") SpecPage[curr_page_id-1].SetActive(true);
		if(curr_page_string == "other") OtherPage[curr_page_id-1].SetActive(true);
		if(curr_page_string == "pack") PackPage[curr_page_id-1].SetActive(true);
		
		GameObject.Find("PageTextShop").GetComponent<Text>().text = curr_page_id + "/" + count_page;
	}

	/// <summary>
	/// Open Options Map
	/// </summary>
	public void OpenOptionsMap() {
		// In network mode the second car slot is hidden and disabled, since only one car is chosen
		// there.
		if(PlayerPrefs.GetString("menu_page") == "network") {
			GameObject.Find("SelectCar2Button").GetComponent<Image>().enabled = false;
			GameObject.Find("SelectCar2Button").GetComponent<Button>().enabled = false;
		} else {
			GameObject.Find("SelectCar2Button").GetComponent<Image>().enabled = true;
			GameObject.Find("SelectCar2Button").GetComponent<Button>().enabled = true;
		}
		
		// The large map image follows the current map_id.
		GameObject.Find("ViewMap").GetComponent<Image>().sprite = ViewMap[map_id];
		
		// Time Map
		if(!PlayerPrefs.HasKey("time_map")) {
			// Defaults apply only when the key is missing.
			ChangeTimeMap("day");
		}
		
		// Weather Map
		if(!PlayerPrefs.HasKey("weather_map")) {
			ChangeWeatherMap("auto");
		}
		
		// Clears the old preview icons in both slots before adding the current ones.
		if(GameObject.Find("SelectCar1Button/SelectPreviewCar").transform.childCount > 0) {
			foreach(Transform icon in GameObject.Find("SelectCar1Button/SelectPreviewCar").transform) Destroy(icon.gameObject);
			// Destroy takes effect at the end of the frame, so the children are detached now to
			// leave the slot empty at once.
			GameObject.Find("SelectCar1Button/SelectPreviewCar").transform.DetachChildren();
		}
		if(GameObject.Find("SelectCar2Button/SelectPreviewCar").transform.childCount > 0) {
			foreach(Transform icon in GameObject.Find("SelectCar2Button/SelectPreviewCar").transform) Destroy(icon.gameObject);
			GameObject.Find("SelectCar2Button/SelectPreviewCar").transform.DetachChildren();
		}
		
		if(PlayerPrefs.HasKey("Car1")) {
			// Clones the icon named after the stored car id from the AllCarsIcons container.
			Object CarIconX = Instantiate(GameObject.Find("AllCarsIcons/" + PlayerPrefs.GetInt("Car1")));
			// Setting transform.parent keeps the world transform, so the local scale is saved and
			// restored afterward.
			Vector3 scale = ((GameObject) CarIconX).transform.localScale;
			((GameObject) CarIconX).transform.parent = GameObject.Find("SelectCar1Button/SelectPreviewCar").transform;
			((GameObject) CarIconX).transform.localPosition = new Vector3(0, 0, 0);
			((GameObject) CarIconX).transform.localRotation = new Quaternion(0, 0, 0, 0);
			((GameObject) CarIconX).transform.localScale = scale;
		}
		
		if(PlayerPrefs.HasKey("Car2")) {
			Object CarIconX = Instantiate(GameObject.Find("AllCarsIcons/" + PlayerPrefs.GetInt("Car2")));
			Vector3 scale = ((GameObject) CarIconX).transform.localScale;
			((GameObject) CarIconX).transform.parent = GameObject.Find("SelectCar2Button/SelectPreviewCar").transform;
			((GameObject) CarIconX).transform.localPosition = new Vector3(0, 0, 0);
			((GameObject) CarIconX).transform.localRotation = new Quaternion(0, 0, 0, 0);
			((GameObject) CarIconX).transform.localScale = scale;
		}
	}

	/// <summary>
	/// Change Time Map
	/// </summary>
	/// <param name="action">Action</param>
	public void ChangeTimeMap(string action) {
		// Shows the option_none_ver message each time this is called, then still applies the
		// chosen value.
		AndroidMessage.Create("" + Lang.mess["information"], "" + Lang.mess["option_none_ver"]);

		GameObject.Find("day").GetComponent<Button>().image.sprite = SettingsButtonOn[0];
		GameObject.Find("evening").GetComponent<Button>().image.sprite = SettingsButtonOn[0];
		GameObject.Find("auto_time").GetComponent<Button>().image.sprite = SettingsButtonOn[0];

		switch(action) {
			case "day":
				PlayerPrefs.SetString("time_map", "day");
				GameObject.Find("day").GetComponent<Button>().image.sprite = SettingsButtonOn[1];
				break;
			case "evening":
				PlayerPrefs.SetString("time_map", "evening");
				GameObject.Find("evening").GetComponent<Button>().image.sprite = SettingsButtonOn[1];
				break;
			case "auto":
				PlayerPrefs.SetString("time_map", "auto");
				GameObject.Find("auto_time").GetComponent<Button>().image.sprite = SettingsButtonOn[1];
				break;
			// Any unknown action is treated as auto.
			default:
				PlayerPrefs.SetString("time_map", "auto");
				GameObject.Find("auto_time").GetComponent<Button>().image.sprite = SettingsButtonOn[1];
				break;
		}
	}

	/// <summary>
	/// Change Weather Map
	/// </summary>
	/// <param name="action">Action</param>
	public void ChangeWeatherMap(string action) {
		// Same pattern as time of day: reset the three buttons, mark one, store the value.
		GameObject.Find("downfall").GetComponent<Button>().image.sprite = SettingsButtonOn[0];
		GameObject.Find("sun").GetComponent<Button>().image.sprite = SettingsButtonOn[0];
		GameObject.Find("auto_weater").GetComponent<Button>().image.sprite = SettingsButtonOn[0];
		
		switch(action) {
			case "downfall":
				PlayerPrefs.SetString("weather_map", "downfall");
				GameObject.Find("downfall").GetComponent<Button>().image.sprite = SettingsButtonOn[1];
				break;
			case "sun":
				PlayerPrefs.SetString("weather_map", "sun");
				GameObject.Find("sun").GetComponent<Button>().image.sprite = SettingsButtonOn[1];
				break;
			case "auto":
				PlayerPrefs.SetString("weather_map", "auto");
				GameObject.Find("auto_weater").GetComponent<Button>().image.sprite = SettingsButtonOn[1];
				break;
			// Unknown weather names fall back to auto as well.
			default:
				PlayerPrefs.SetString("weather_map", "auto");
				GameObject.Find("auto_weater").GetComponent<Button>().image.sprite = SettingsButtonOn[1];
				break;
		}
	}
	
	/// <summary>
	/// Page In Select Car
	/// </summary>
	/// <param name="num_id">Num identify</param>
	public void SelectCar(int num_id) {
		// Remembers the target slot, fills the platforms on first use, then shows the current car
		// page.
		num_select_car_id = num_id;
		SortingShowCar();
		
		ChangeSubPagesListCar("none");
	}

	/// <summary>
	/// Sorting
	/// </summary>
	private void SortingShowCar() {
		// Runs once per component life, so cars bought later in this session do not appear until
		// the scene reloads.
		if(first_sort_list) {
			jsonCars = new JSONObject(PlayerPrefs.GetString("Cars"), -2, false, false);
			jsonCarsPay = new JSONObject(PlayerPrefs.GetString("CarsPay"), -2, false, false);
		
			// One entry per car; it doubles as the platform count, which needs matching
			// platform_car0 to platform_carN objects.
			BuyCars = new int[jsonCars["cars"].list.Count];

			first_sort_list = false;
			
			buy_cars_i = 0;
			for(int i=0; i < jsonCars["cars"].list.Count; i++) {
				bool sort;
				
				// A car counts as owned if it is bought in CarsPay, or else bought in Cars.
				if(bool.Parse(jsonCarsPay["cars"]["" + i]["buy"].ToString().Replace("\"", ""))) {
					sort = bool.Parse(jsonCarsPay["cars"]["" + i]["buy"].ToString().Replace("\"", ""));
				} else {
					sort = bool.Parse(jsonCars["cars"]["" + i]["buy"].ToString().Replace("\"", ""));
				}
				
				if(sort) {
					// Owned cars fill platforms in id order. Example: owning cars 2 and 5 gives
					// BuyCars 2, 5, then 2 for every later platform.
					BuyCars[buy_cars_i] = i;
					Object CarIconX = Instantiate(GameObject.Find("AllCarsIcons/" + i));
					Vector3 scale = ((GameObject) CarIconX).transform.localScale;
					((GameObject) CarIconX).transform.parent = GameObject.Find("platform_car" + buy_cars_i + "/car_icon_point").transform;
					((GameObject) CarIconX).transform.localPosition = new Vector3(0, 0, 0);
					((GameObject) CarIconX).transform.localRotation = new Quaternion(0, 0, 0, 0);
					((GameObject) CarIconX).transform.localScale = scale;
					buy_cars_i++;
				}
			}
			
			// Platforms after the last owned car get the none icon and the value 2 in BuyCars.
			for(int i=buy_cars_i; i < jsonCars["cars"].list.Count; i++) {
				BuyCars[i] = 2;
				Object CarIconX = Instantiate(GameObject.Find("AllCarsIcons/none"));
				Vector3 scale = ((GameObject) CarIconX).transform.localScale;
				((GameObject) CarIconX).transform.parent = GameObject.Find("platform_car" + i + "/car_icon_point").transform;
				((GameObject) CarIconX).transform.localPosition = new Vector3(0, 0, 0);
				((GameObject) CarIconX).transform.localRotation = new Quaternion(0, 0, 0, 0);
				((GameObject) CarIconX).transform.localScale = scale;
			}
		}
	}

	/// <summary>
	/// Select Car on platform
	/// </summary>
	/// <param name="platform_id">Platform identificate</param>
	public void SelectCarPlatform(int platform_id) {
		// Refuses a car already held by either slot.
		bool access = true;
		
		// GetInt returns 0 for a missing key, so HasKey is checked too; otherwise car 0 would look
		// taken.
		if(PlayerPrefs.GetInt("Car1") == BuyCars[platform_id] && PlayerPrefs.HasKey("Car1")) access = false;
		if(PlayerPrefs.GetInt("Car2") == BuyCars[platform_id] && PlayerPrefs.HasKey("Car2")) access = false;
		
		if(access) {
			PlayerPrefs.SetInt("Car" + num_select_car_id, BuyCars[platform_id]);
			if(Settings.log) Debug.Log("Выбрана машина №" + BuyCars[platform_id]);
			// If only slot 2 holds a car, it is moved to slot 1, so Car1 is always filled before
			// Car2.
			if(PlayerPrefs.HasKey("Car2") && !PlayerPrefs.HasKey("Car1")) {
				PlayerPrefs.SetInt("Car1", PlayerPrefs.GetInt("Car2"));
				PlayerPrefs.DeleteKey("Car2");
			}
		} else {
			AndroidMessage.Create("" + Lang.mess["attention"], "" + Lang.mess["reselect_car"]);
			if(Settings.log) Debug.Log("" + Lang.mess["reselect_car"]);
		}
	}
	
	/// <summary>
	/// Change sub page
	/// </summary>
	/// <param name="action">Action</param>
	public void ChangeSubPagesListCar(string action) {
		// Zero-based and wraps across the three pages. Example: prev from 0 gives 2.
		switch(action) {
			case "prev":
				curr_page_id_listcar--;
				if(curr_page_id_listcar < 0) {
					curr_page_id_listcar = ListCarPage.Length-1;
				}
				break;
				
			case "next":
				curr_page_id_listcar++;
				if(curr_page_id_listcar > ListCarPage.Length-1) {
					curr_page_id_listcar = 0;
				}
				break;
		}
		
		// Pages are found by name once; they must be active on that first call for GameObject.Find
		// to return them.
		if(first_start_listcar) {
			for(int i=0; i < ListCarPage.Length; i++) {
				ListCarPage[i] = GameObject.Find("subpage" + (i+1));
			}
			first_start_listcar = false;
		}
		
		for(int i=0; i < ListCarPage.Length; i++) {
			ListCarPage[i].SetActive(false);
		}
		
		ListCarPage[curr_page_id_listcar].SetActive(true);
		
		// Shown one-based, for example 1/3 for the first page.
		GameObject.Find("PageTextCarList").GetComponent<Text>().text = (curr_page_id_listcar+1) + "/" + ListCarPage.Length;
	}
	
	/// <summary>
	/// Networking
	/// </summary>
	/// <param name="random">Random</param>
	public void ChangeNetworkSubWindow(bool random) {
		// Both network buttons and both windows are reset, then one of each is selected.
		GameObject.Find("RandomButton").GetComponent<Button>().image.sprite = SettingsButton2On[0];
		GameObject.Find("FriendsButton").GetComponent<Button>().image.sprite = SettingsButton2On[0];
		
		NetworkSubWindow[0].SetActive(false);
		NetworkSubWindow[1].SetActive(false);
		
		// The parameter hides the random field of the same name.
		if(random) {
			GameObject.Find("RandomButton").GetComponent<Button>().image.sprite = SettingsButton2On[1];
			NetworkSubWindow[0].SetActive(true);
		} else {
			GameObject.Find("FriendsButton").GetComponent<Button>().image.sprite = SettingsButton2On[1];
			NetworkSubWindow[1].SetActive(true);
			
			// Premium
			if(PlayerPrefs.HasKey("premium_7day")) {
				// The private toggle works only while premium_7day exists, and Start removes that
				// key once its hash no longer matches.
				GameObject.Find("PrivateToggle").GetComponent<Toggle>().interactable = true;
			} else {
				GameObject.Find("PrivateToggle").GetComponent<Toggle>().interactable = false;
			}
		}
	}

	/// <summary>
	/// ugui localizaion
	/// </summary>
	public void Localization() {
		// Label order matches the ladder, so index 0 is the smallest size.
		definition_string[3] = "" + Lang.mess["high_2"];
		definition_string[2] = "" + Lang.mess["normally"];
		definition_string[1] = "" + Lang.mess["medium_2"];
		definition_string[0] = "" + Lang.mess["low_2"];
		
		// Fixed label slots, so the LocalizText order in the scene must match these indexes.
		LocalizText[0].text = "" + Lang.mess["shop"];
		LocalizText[1].text = "" + Lang.mess["play"];
		LocalizText[2].text = "" + Lang.mess["garage"];
		LocalizText[3].text = "" + Lang.mess["update"];
		LocalizText[4].text = "" + Lang.mess["start"].ToString().ToUpper();
		LocalizText[5].text = "" + Lang.mess["back"];
		LocalizText[6].text = "" + Lang.mess["garage"];
		LocalizText[7].text = "" + Lang.mess["difficulty"] + ":";
		LocalizText[8].text = "" + Lang.mess["ver_actual"];
		LocalizText[9].text = "" + Lang.mess["back"];
		LocalizText[10].text = "" + Lang.mess["general"];
		LocalizText[11].text = "" + Lang.mess["game"];
		LocalizText[12].text = "" + Lang.mess["graphics"];
		LocalizText[13].text = "" + Lang.mess["volume_in_game"];
		LocalizText[14].text = "" + Lang.mess["vibrate_in_game"];
		LocalizText[15].text = "" + Lang.mess["language_in_game"];
		LocalizText[16].text = "" + Lang.mess["options_in_game"];
		LocalizText[17].text = "" + Lang.mess["on"];
		LocalizText[18].text = "" + Lang.mess["off"];
		LocalizText[19].text = "" + Lang.mess["on"];
		LocalizText[20].text = "" + Lang.mess["off"];
		LocalizText[21].text = "" + Lang.mess["low"];
		LocalizText[22].text = "" + Lang.mess["medium"];
		LocalizText[23].text = "" + Lang.mess["high"];
		LocalizText[24].text = "" + Lang.mess["headlight"];
		LocalizText[25].text = "" + Lang.mess["count_grass"];
		LocalizText[26].text = "" + Lang.mess["count_animals"];
		LocalizText[27].text = "" + Lang.mess["on"];
		LocalizText[28].text = "" + Lang.mess["off"];
		LocalizText[29].text = "" + Lang.mess["low"];
		LocalizText[30].text = "" + Lang.mess["medium"];
		LocalizText[31].text = "" + Lang.mess["high"];
		LocalizText[32].text = "" + Lang.mess["low"];
		LocalizText[33].text = "" + Lang.mess["medium"];
		LocalizText[34].text = "" + Lang.mess["high"];
		LocalizText[35].text = "" + Lang.mess["count_fps"];
		LocalizText[36].text = "" + Lang.mess["quality_texture"];
		LocalizText[37].text = "" + Lang.mess["definition"];
	}

	/// <summary>
	/// Show Save Window
	/// </summary>
	public void ShowSaveWindow() {
		// Opens the save page only with a connected Google Play session and a loaded player,
		// storing the player id under GoogleID.
		bool google_play_connect_access = false;

		// A connected state without a player object counts as failure too.
		if(GooglePlayConnection.State == GPConnectionState.STATE_CONNECTED) {
			GooglePlayerTemplate player = SA_Singleton<GooglePlayManager>.instance.player;
			if(player != null) {
				google_play_connect_access = true;
				page("savedata");
				PlayerPrefs.SetString("GoogleID", player.playerId);
			} else {
				google_play_connect_access = false;
			}
		} else {
			google_play_connect_access = false;
		}

		// The first two failures retry the connection; later ones only show the no-account
		// message.
		if(!google_play_connect_access) {
			count_enter++;
			// count_enter is raised before this check, so the first and second failures retry.
			if(count_enter <= 2) {
				if(GooglePlayConnection.State == GPConnectionState.STATE_CONNECTED) {
					// Disconnects first when connected but without a player, then reconnects with
					// the one-shot result handler.
					SA_Singleton<GooglePlayConnection>.Instance.Disconnect();
					GooglePlayConnection.ActionConnectionResultReceived        += ActionConnectionResultReceived;
					SA_Singleton<GooglePlayConnection>.Instance.Connect();
				} else {
					GooglePlayConnection.ActionConnectionResultReceived        += ActionConnectionResultReceived;
					SA_Singleton<GooglePlayConnection>.Instance.Connect();
				}
			} else {
				// Reached on the third and later failed attempts in this component's life.
				AndroidMessage.Create("" + Lang.mess["error3_no_account_title"], "" + Lang.mess["error3_no_account_text"], "" + Lang.mess["i_understand"]);
			}
		}
	}
	/// <summary>
	/// Handles the result of a connect started by ShowSaveWindow.
	/// </summary>
	private void ActionConnectionResultReceived(GooglePlayConnectionResult result) {
		// Unsubscribes at once so each subscription handles a single result and retries do not
		// stack handlers.
		GooglePlayConnection.ActionConnectionResultReceived -= ActionConnectionResultReceived; 
		
		if(result.IsSuccess) {
			GooglePlayerTemplate player = SA_Singleton<GooglePlayManager>.instance.player;
			if(player != null) {
				page("savedata");
				PlayerPrefs.SetString("GoogleID", player.playerId);
			}
		}
	}

}
