/*
 * Backs up and restores game progress on a remote server through HTTP form posts. CheckAccount
 * makes sure a Google Play player is connected, connecting first if needed, and then calls
 * SaveData or LoadData according to the stored action. SaveData packs several PlayerPrefs strings
 * into one marker-delimited payload, and LoadData asks for it back. Both only start requests:
 * Update polls the pending WWW objects each frame and handles each finished reply once, showing
 * messages, updating the last-save label and, on load, writing the unpacked values back into
 * PlayerPrefs. CheckClick limits how often requests can be sent.
 */
using UnityEngine;
using UnityEngine.UI;

public class SaveScript : MonoBehaviour {

	public Text LastSaveTime;
	string url_server = "https://api.games.example/index.php/saves/";
	
	/// <summary>
	/// Pending save request; Update checks it every frame, and getdata_bool marks whether its reply
	/// has already been handled.
	/// </summary>
	WWW www_senddata;
	/// <summary>
	/// Pending load request, polled the same way, with loaddata_bool as its handled flag.
	/// </summary>
	WWW www_getdata;
	JSONObject jsonGet;
	bool getdata_bool;
	bool loaddata_bool;
	string send_data_final;
	string message;
	string nickname = "";
	
	/// <summary>
	/// count_click counts save and load presses in the current one-minute window, and
	/// count_click_send counts non-empty server replies in that window; CheckClick resets both.
	/// </summary>
	int count_click;
	int count_click_send;
	/// <summary>
	/// Time at which the current window started. It begins at 0, so the first reset happens only on
	/// a press after Time.time passes 60 seconds.
	/// </summary>
	float click_time;
	/// <summary>
	/// Holds "save" or "load" for ActionConnectionResultReceived, which runs later after an
	/// asynchronous connect.
	/// </summary>
	string action;
	
	// Use this for initialization
	void  Start (){
		// Shows the date stored from the last successful save reply, or nothing after the label if
		// none has been stored.
		LastSaveTime.text = "" + Lang.mess["last_saved"] + ": " + PlayerPrefs.GetString("last_save_time");
		
		//Обнуление WWW
		www_senddata = new WWW("");
		www_getdata = new WWW("");
	}
	
	// Update is called once per frame
	void  Update (){
		// The flag is set before processing, so a finished reply is handled in one frame only;
		// SaveData clears it when it starts a new request.
		if(www_senddata.isDone && getdata_bool == false && www_senddata.error == null){
			getdata_bool = true;
			
			// Replies of three characters or fewer are ignored and do not count toward the rate
			// limit.
			if(www_senddata.text.Length > 3){
				count_click_send ++;
				jsonGet = new JSONObject("" + www_senddata.text, -2, false, false);
				if(jsonGet["error"] != null){
					// ToString keeps the JSON quotes, so they are stripped before the numeric code
					// is parsed.
					int error = int.Parse(jsonGet["error"].ToString().Replace("\"",""));
					switch (error){
						case 1:message = "" + Lang.mess["error_send_save_data"];break;
						default:message = "" + Lang.mess["unknown_error"];break;
					}
					
					AndroidMessage.Create( "" + Lang.mess["attention"], "" + message);
				}
				if(jsonGet["message"] != null){
					AndroidMessage.Create( "" + Lang.mess["attention"], "" + jsonGet["message"].ToString().Replace("\"",""));
				}
				if(jsonGet["date"] != null){
					LastSaveTime.text = "" + Lang.mess["last_saved"] + ": " + jsonGet["date"].ToString().Replace("\"","");
					AndroidMessage.Create( "" + Lang.mess["attention"], "" + Lang.mess["save_complete_data"]);
				}
			}
			
			// Keeps the server's date for the label that Start builds on the next run.
			if(jsonGet != null && jsonGet["date"] != null){
				PlayerPrefs.SetString("last_save_time", jsonGet["date"].ToString().Replace("\"",""));
			}
		}
		
		if(www_getdata.isDone && loaddata_bool == false && www_getdata.error == null){
			loaddata_bool = true;
			
			if(www_getdata.text.Length > 3){
				count_click_send ++;
				jsonGet = new JSONObject("" + www_getdata.text, -2, false, false);
				if(jsonGet["error"] != null){
					int error = int.Parse(jsonGet["error"].ToString().Replace("\"",""));
					switch (error){
					case 1:message = "" + Lang.mess["error_send_load_data"];break;
					// Code 2 on load means the server has no save for this account.
					case 2:message = "" + Lang.mess["no_save"];break;						
					default:message = "" + Lang.mess["unknown_error"];break;
					}

					AndroidMessage.Create( "" + Lang.mess["attention"], "" + message);
				}
				
				if(jsonGet["message"] != null){
					AndroidMessage.Create( "" + Lang.mess["attention"], "" + jsonGet["message"].ToString().Replace("\"",""));
				}
				
				if(jsonGet["date"] != null){
					LastSaveTime.text = "" + Lang.mess["last_saved"] + ": " + jsonGet["date"].ToString().Replace("\"","");
				}
				
				if(jsonGet["save_data"] != null){
					// Backslashes left by JSON escaping are removed, then each section is cut out
					// between its markers: with "=CARS=abc=CARS=|=TRAILERS=..." a split on
					// "=CARS=" gives "", "abc" and the rest, so index 1 is the cars value.
					string saveCars = jsonGet["save_data"].ToString().Replace("\\","").Split (new string[] {"=CARS="}, System.StringSplitOptions.None) [1];
					string saveTrailers = jsonGet["save_data"].ToString().Replace("\\","").Split (new string[] {"=TRAILERS="}, System.StringSplitOptions.None) [1];
					string saveSettings = jsonGet["save_data"].ToString().Replace("\\","").Split (new string[] {"=SETTINGS="}, System.StringSplitOptions.None) [1];
					string ls_whsbuy = jsonGet["save_data"].ToString().Replace("\\","").Split (new string[] {"=WHBUY="}, System.StringSplitOptions.None) [1];
					string ls_bodybuy = jsonGet["save_data"].ToString().Replace("\\","").Split (new string[] {"=BDBUY="}, System.StringSplitOptions.None) [1];
					PlayerPrefs.SetString("Cars", saveCars);
					PlayerPrefs.SetString("Trailers", saveTrailers);
					PlayerPrefs.SetString("Settings", saveSettings);
					PlayerPrefs.SetString ("ls_whsbuy", ls_whsbuy);
					PlayerPrefs.SetString ("ls_bodybuy", ls_bodybuy);
					// The restored settings bring their own nickname, so a pending local rename is
					// dropped.
					PlayerPrefs.DeleteKey("change_name");
					// MainMenu.Start runs again after PlayerPrefs are rewritten, and then the
					// savedata page is opened.
					GameObject.Find("MAIN").GetComponent<MainMenu>().Start();
					GameObject.Find("MAIN").GetComponent<MainMenu>().page("savedata");
					AndroidMessage.Create( "" + Lang.mess["attention"], "" + Lang.mess["load_complete"]);
				}
			}

		}
	}
	
	// Проверяем подлинность аккаунта
	public void CheckAccount (string _action){
		// Stored in a field because, when no player is connected, the save or load runs later from
		// the connection callback.
		action = _action;
		bool check_account = false;
		
		if(GooglePlayConnection.State == GPConnectionState.STATE_CONNECTED) {
			GooglePlayerTemplate  p = GooglePlayManager.instance.player;
			if(p != null){
				PlayerPrefs.SetString("GoogleID", p.playerId);
				check_account = true;
				if(action == "save"){
					SaveData();
				}else if(action == "load"){
					LoadData();
				}
			}else{
				check_account = false;
			}
		}
		
		// With no usable player, a live session is disconnected and reconnected. In both branches
		// the handler is subscribed before Connect is called.
		if (check_account == false){
			if(GooglePlayConnection.State == GPConnectionState.STATE_CONNECTED) {

				GooglePlayConnection.Instance.Disconnect();
				GooglePlayConnection.ActionConnectionResultReceived += ActionConnectionResultReceived;
				GooglePlayConnection.Instance.Connect();

				
			}else{
				GooglePlayConnection.ActionConnectionResultReceived += ActionConnectionResultReceived;
				GooglePlayConnection.Instance.Connect();	
			}
		}
	}
	
	void ActionConnectionResultReceived (GooglePlayConnectionResult result) {
		// Unsubscribes first, so one subscription handles only one connection result.
		GooglePlayConnection.ActionConnectionResultReceived -= ActionConnectionResultReceived;
		if(result.IsSuccess) {
			GooglePlayerTemplate  p = GooglePlayManager.instance.player;
			if(p != null){
				PlayerPrefs.SetString("GoogleID", p.playerId);
				if(action == "save"){
					SaveData();
				}else if(action == "load"){
					LoadData();
				}
			}
		}	
	}
	
	// Сохраняем данные на сервер
	public void SaveData (){
		// The achievement unlock and the click count happen on every press, even one that
		// CheckClick then refuses.
		Achievements.Unlock("ACHIEVEMENT_ID_PLACEHOLDER");
		count_click ++;
		if(CheckClick()){
			send_data_final = GenerateData(); 	// Генерируем данные
			getdata_bool = false;
			
			WWWForm form = new WWWForm();
			
			// A rename stored under change_name takes priority over the name in the settings JSON.
			if(PlayerPrefs.HasKey("change_name")){
				nickname = PlayerPrefs.GetString("change_name");
			}else{
				nickname = "" + MainMenu.jsonSettings["settings"]["save"]["name"].ToString().Replace("\"","");
			}
			
			form.AddField( "imei", PlayerPrefs.GetString("IMEI"));
			form.AddField( "gid", PlayerPrefs.GetString("GoogleID"));
			form.AddField( "uid", SystemInfo.deviceUniqueIdentifier);	
			form.AddField( "name", nickname);
			form.AddField( "game_id", PlayerPrefs.GetInt("GameID"));
			form.AddField( "ver_game", PlayerPrefs.GetString("versionName"));
			form.AddField( "save_data", send_data_final);
			
			// Only starts the request; the reply is handled in Update.
			www_senddata = new WWW(url_server + "save", form);
			if(Settings.log) Debug.Log ("Отправлено");
		}
	}

	// Загружаем данные с сервера
	public void LoadData (){
		count_click ++;
		if(CheckClick()){
			loaddata_bool = false;
			
			WWWForm form = new WWWForm();
			form.AddField( "imei", PlayerPrefs.GetString("IMEI"));
			form.AddField( "gid", PlayerPrefs.GetString("GoogleID"));
			form.AddField( "uid", SystemInfo.deviceUniqueIdentifier);	
			
			www_getdata = new WWW(url_server + "load", form);
			if(Settings.log) Debug.Log ("Отправлено");
		}
	}
	
	
	
	
	
	/// <summary>
	/// Allows a request unless, within the current window, this is at least the third press and at
	/// least two replies have come back. Example: press 1 is allowed and its reply makes send 1;
	/// press 2 is allowed and makes send 2; press 3 is refused until a press comes more than 60
	/// seconds after the window began.
	/// </summary>
	bool CheckClick(){
		bool check = false;
		//Через минуту снова можно
		if(Time.time - click_time > 60f){
			click_time = Time.time;
			count_click = 1;
			count_click_send = 0;
		}
		//Слишком часто жмут кнопку
		if(count_click >= 3 && count_click_send >= 2){
			AndroidMessage.Create( "" + Lang.mess["attention"], "" + Lang.mess["dont_press_fast"]);	
			if(Settings.log) Debug.Log ("Не нажимайте слишком часто!");
		}else{
			check = true;
		}
		return check;
	}
	
	/// <summary>
	/// Wraps each PlayerPrefs value between a pair of identical markers and joins the sections with
	/// "|". The load path in Update finds each value by these same markers, so the marker names
	/// must match there.
	/// </summary>
	string GenerateData (){		// Генерируем массив данных в строку
		string data = "";
		data = "=CARS=" + PlayerPrefs.GetString("Cars") + "=CARS=";
		data += "|=TRAILERS=" + PlayerPrefs.GetString("Trailers") + "=TRAILERS=";
		data += "|=SETTINGS=" + PlayerPrefs.GetString("Settings") + "=SETTINGS=";
		data += "|=WHBUY=" + PlayerPrefs.GetString("ls_whsbuy") + "=WHBUY=";
		data += "|=BDBUY=" + PlayerPrefs.GetString("ls_bodybuy") + "=BDBUY=";
		return data;
	}
		


}
