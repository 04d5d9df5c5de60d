/*
 * Signs in to Google Play Games, records the player's identity and some run bookkeeping in
 * PlayerPrefs, sends one stats request and then moves to the loading scene. ConnectGooglePlayGames
 * subscribes the result handler before calling Connect. The handler unsubscribes itself first, so
 * it runs once for each Connect call. A success with a player stores the Google id and name. Any
 * failure stores a guest name and shows a localized dialog, then continues the same way.
 */
using System;
using System.IO;
using System.Net.NetworkInformation;
using System.Text;
using UnityEngine;

public class Stats : MonoBehaviour {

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

	void Start () 
	{
		
	}

	public void ConnectGooglePlayGames()
	{
		GooglePlayConnection.ActionConnectionResultReceived += ActionConnectionResultReceived;		
		SA_Singleton<GooglePlayConnection>.Instance.Connect();
	}

	void Update () 
	{

	}

	void ActionConnectionResultReceived(GooglePlayConnectionResult result) {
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
				// The name goes into the saved Settings JSON only when no change_name key exists,
				// so a name the player changed is kept; without Settings it goes to the plain name
				// key.
				if (PlayerPrefs.HasKey ("Settings")) {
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
				// Random.Range with int arguments excludes the maximum, so guest numbers run from
				// 300 to 799.
				PlayerPrefs.SetString ("name", "" + Lang.mess["guest"] + " №" + UnityEngine.Random.Range (300, 800));
				
				AndroidMessage.Create (""+Lang.mess["error3_no_account_title"], ""+Lang.mess["error3_no_account_text"], ""+Lang.mess["i_understand"]);
			}
		} else {
			
			PlayerPrefs.SetString ("is_internet", "false");
			PlayerPrefs.SetString ("name", "" + Lang.mess["guest"] + " №" + UnityEngine.Random.Range (300, 800));
			
			AndroidMessage.Create (""+Lang.mess["error1_no_internet"], ""+Lang.mess["error1_no_internet_text"], ""+Lang.mess["i_understand"]);
		}
		
		// Reading the device id through TelephonyManager can throw; the catch sends the same
		// request without the imei parameter.
		try {
			AndroidJavaObject handle = new AndroidJavaObject ("android.telephony.TelephonyManager");
			string imei = handle.Call<string> ("getDeviceId");

			www_sendstats = new WWW(url_server+"/stats/send?imei="+imei+"&identifier="+identifier+"&unique_id="+SystemInfo.deviceUniqueIdentifier+"&name="+WWW.EscapeURL(name)+"&game_id="+PlayerPrefs.GetInt("GameID"));
			PlayerPrefs.SetString ("IMEI", ""+imei);
		} catch(Exception) {
			www_sendstats = new WWW(url_server+"/stats/send?identifier="+identifier+"&unique_id="+SystemInfo.deviceUniqueIdentifier+"&name="+WWW.EscapeURL(name)+"&game_id="+PlayerPrefs.GetInt("GameID"));
		}
		
		PlayerPrefs.SetInt ("start_game_load", 1);
		PlayerPrefs.SetString ("versionName", "0.896");
		PlayerPrefs.SetString ("versionCode", "31");
		PlayerPrefs.DeleteKey ("none_show_gamesave_time");
		// count_run cycles 1, 2, 3: a stored 3 becomes 4 and wraps to 1, and a missing key starts
		// at 1.
		if (PlayerPrefs.HasKey ("count_run")) {
			int num = PlayerPrefs.GetInt ("count_run");
			num ++;
			if (num >= 4) {
				num = 1;
			}
			PlayerPrefs.SetInt ("count_run", num);
			
		} else {
			PlayerPrefs.SetInt ("count_run", 1);
		}
		
		// The target scene name is stored under loadlevel before the LoadLevel scene is loaded.
		PlayerPrefs.SetString ("loadlevel", "MainMenu");
		Application.LoadLevel("LoadLevel");
	}

}
