/*
 * Startup scene script that stores game identity and a run counter in PlayerPrefs, sends a stats
 * request with device identifiers, and then switches to the LoadLevel scene. Start goes straight
 * to LoadScene with an empty identity. The Google Play result handler first fills in identity and
 * display name, then calls the same LoadScene. ContinueWait marks the session offline before
 * loading.
 */
using System;
using System.IO;
using System.Net.NetworkInformation;
using System.Text;
using UnityEngine;

public class StartFirstScene : MonoBehaviour {

	WWW www_sendstats;
	string url_server = "http://api.gamestats.example/index.php/";
	string url_git_server = "http://settings.gamestats.example/settingsgames/offroad4/";

	string identifier;
	string name;
	JSONObject jsonSettings;
	bool connect_account = true;
	bool info_app = true;

	Exception e;

	float timer;
	public GameObject ObjShowWaitWindow;
	float timer_go;
	bool button_show;

	void Awake()
	{
		
	}

	void Start () 
	{
		// An empty identifier and name mean the stats request carries no account data.
		LoadScene (string.Empty, string.Empty);
	}

	void Update () 
	{

	}

	/// <summary>
	/// Disconnects from Google Play, records that there is no internet and shows the offline notice
	/// before loading continues.
	/// </summary>
	public void ContinueWait()
	{
		SA_Singleton<GooglePlayConnection>.Instance.Disconnect();
		PlayerPrefs.SetString ("is_internet", "false");
		
		AndroidMessage.Create (""+Lang.mess["error1_no_internet"], ""+Lang.mess["error1_no_internet_text"], ""+Lang.mess["i_understand"]);
		
		LoadScene (string.Empty, string.Empty);
	}

	/// <summary>
	/// These parameters shadow the identifier and name fields, so the fields reach this method only
	/// by being passed in.
	/// </summary>
	void LoadScene(string identifier, string name)
	{
		PlayerPrefs.SetInt ("GameID", 1);
		PlayerPrefs.SetString ("GameName", "Dirt On Tires");
		PlayerPrefs.SetString ("versionName", "0.933");
		PlayerPrefs.SetString ("versionCode", "62");
		// If the telephony lookup throws, the catch sends the same request without the imei
		// parameter.
		try {
			AndroidJavaObject handle = new AndroidJavaObject ("android.telephony.TelephonyManager");
			string imei = handle.Call<string> ("getDeviceId");

			// WWW starts the request when it is constructed; its result is not read here.
			www_sendstats = new WWW(url_server+"/stats/send?imei="+imei+"&identifier="+identifier+"&unique_id="+SystemInfo.deviceUniqueIdentifier+"&name="+WWW.EscapeURL(name)+"&game_id="+PlayerPrefs.GetInt("GameID")+"&game_ver="+PlayerPrefs.GetString("versionName"));
			PlayerPrefs.SetString ("IMEI", ""+imei);
		} catch(Exception) {
			www_sendstats = new WWW(url_server+"/stats/send?identifier="+identifier+"&unique_id="+SystemInfo.deviceUniqueIdentifier+"&name="+WWW.EscapeURL(name)+"&game_id="+PlayerPrefs.GetInt("GameID")+"&game_ver="+PlayerPrefs.GetString("versionName"));
		}
		// Set only once, so mp_ver keeps the version from the first run.
		if (!PlayerPrefs.HasKey ("mp_ver")) {
			PlayerPrefs.SetString ("mp_ver", PlayerPrefs.GetString ("versionName"));
		}

		PlayerPrefs.SetInt ("start_game_load", 1);
		PlayerPrefs.DeleteKey ("none_show_gamesave_time");
		if (PlayerPrefs.HasKey ("count_run")) {
			int num = PlayerPrefs.GetInt ("count_run");
			num ++;
			// Cycles 1, 2, 3, 1: a stored 3 becomes 4 and wraps to 1.
			if (num >= 4) {
				num = 1;
			}
			PlayerPrefs.SetInt ("count_run", num);

		} else {
			PlayerPrefs.SetInt ("count_run", 1);
		}

		// Records MainMenu under loadlevel before switching to the LoadLevel scene.
		PlayerPrefs.SetString ("loadlevel", "MainMenu");
		Application.LoadLevel("LoadLevel");
	}

	void ActionConnectionResultReceived(GooglePlayConnectionResult result) {
		// Unsubscribes itself, so it runs once per subscription.
		GooglePlayConnection.ActionConnectionResultReceived -= ActionConnectionResultReceived;
		if(result.IsSuccess == true) {
			GooglePlayerTemplate player = GooglePlayManager.instance.player;
			if (player != null)
			{
				PlayerPrefs.SetString ("is_internet", "true");
				identifier = player.playerId;
				name = player.name;
				PlayerPrefs.SetString ("GoogleID", ""+identifier);
				PlayerPrefs.SetString ("GoogleName", ""+name);
				if (PlayerPrefs.HasKey ("Settings")) {
					// A name the player has changed (change_name key present) is not overwritten
					// by the account name.
					if (!PlayerPrefs.HasKey ("change_name")) {
						jsonSettings = new JSONObject (PlayerPrefs.GetString ("Settings"));
						jsonSettings ["settings"] ["save"].SetField ("name", "" + name);
						PlayerPrefs.SetString ("Settings", jsonSettings.Print ());
					}
				} else {
					PlayerPrefs.SetString ("name", "" + name);
				}
			} else {
				PlayerPrefs.SetString ("is_internet", "false");
				
				AndroidMessage.Create (""+Lang.mess["error3_no_account_title"], ""+Lang.mess["error3_no_account_text"], ""+Lang.mess["i_understand"]);
			}
		} else {
			
			PlayerPrefs.SetString ("is_internet", "false");
			// The guest number runs from 300 to 799 because the integer upper bound is exclusive.
			PlayerPrefs.SetString ("name", "" + Lang.mess["guest"] + " №" + UnityEngine.Random.Range (300, 800));
			
			AndroidMessage.Create (""+Lang.mess["error1_no_internet"], ""+Lang.mess["error1_no_internet_text"], ""+Lang.mess["i_understand"]);
		}
		
		// When player is null, the identifier and name fields keep their previous values.
		LoadScene (identifier, name);
	}

}
