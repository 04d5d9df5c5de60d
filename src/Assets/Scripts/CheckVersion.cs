/*
 * Blocks multiplayer when the stored "versionName" is lower than a multiplayer version fetched
 * from a server. Start compares against the cached "mp_ver" and starts a request, and FixedUpdate
 * polls it, stores the reply as "mp_ver" and compares again. A lower version shows a message and
 * loads "LoadLevel" with "loadlevel" set to "MainMenu"; otherwise the component removes itself.
 */
using UnityEngine;
using System.Globalization;

public class CheckVersion : MonoBehaviour {

	bool getmpver_bool;
	WWW www_getversion;
	WWW www_getmpver;
	string url_git_server = "http://updates.example/config/offroad4/";
	float timer;
	bool ok;

	void Start () {
		if (float.Parse (PlayerPrefs.GetString ("versionName"), CultureInfo.InvariantCulture) < float.Parse(PlayerPrefs.GetString("mp_ver"), CultureInfo.InvariantCulture)) {
			AndroidMessage.Create (""+Lang.mess["attention"], ""+Lang.mess["not_access_mp"]);
			PlayerPrefs.SetString ("loadlevel", "MainMenu");
			Application.LoadLevel ("LoadLevel");
		}

		www_getmpver = new WWW (url_git_server+"multiplayer_ver.html");
	}

	void  FixedUpdate ()
	{
		if (ok == false) {
			timer += Time.deltaTime;
			// The timer sums deltaTime each fixed step, so after 100 seconds without success the
			// request is replaced, even if the old one is still pending.
			if (timer >= 100f) {
				timer = 0f;
				getmpver_bool = false;
				www_getmpver = new WWW (url_git_server+"multiplayer_ver.html");
			}

			if (www_getmpver.isDone && getmpver_bool == false && www_getmpver.error == null) {
				ok = true;
				getmpver_bool = true;
				PlayerPrefs.SetString ("mp_ver", "" + www_getmpver.text);

				//Проверка версии
				if (float.Parse (PlayerPrefs.GetString ("versionName"), CultureInfo.InvariantCulture) < float.Parse(PlayerPrefs.GetString ("mp_ver"), CultureInfo.InvariantCulture)) {
					AndroidMessage.Create (""+Lang.mess["attention"], ""+Lang.mess["not_access_mp"]);
					PlayerPrefs.SetString ("loadlevel", "MainMenu");
					Application.LoadLevel ("LoadLevel");
				} else {
					// Removing the component stops FixedUpdate, so no further requests are made.
					Destroy (gameObject.GetComponent<CheckVersion> ());
				}
			}
		}
	}
}
