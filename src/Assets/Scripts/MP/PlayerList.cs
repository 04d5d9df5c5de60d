/*
 * Shows an in-room player list built from Photon data. Window toggles the panel and, when opening
 * it, fills in ping, player count and room name, then rebuilds one FieldPlayerInfo row per player.
 * CheckAchievements is a static check of every player's money property.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class PlayerList : MonoBehaviour
{
	public GameObject PlayerListWindow, PrefabPlayerInfo;
	GameObject player_info_time;
	bool list_show;
	// Use this for initialization
	void Start ()
	{
	}
	/// <summary>
	/// Each opening rebuilds the list, so it shows the players at that moment and does not update
	/// for later joins.
	/// </summary>
	public void Window(){
		list_show = !list_show;
		PlayerListWindow.SetActive (list_show);
		if (list_show) {
			GameObject.Find ("StatsPing").GetComponent<Text> ().text = string.Empty + Lang.mess ["ping"] + ": " + PhotonNetwork.GetPing ();
			GameObject.Find ("StatsCountPlayer").GetComponent<Text> ().text = string.Empty + Lang.mess ["count_players"] + ": " + PhotonNetwork.playerList.Length + "/6";
			GameObject.Find ("ServerName").GetComponent<Text> ().text = string.Empty + Lang.mess ["server"] + " \"" + PhotonNetwork.room.name + "\"";


			GameObject temp = GameObject.Find ("ContentPlayerList");
			// Destroy is deferred to the end of the frame, so childCount stays fixed while this
			// loop walks the children by index.
			if (temp.transform.childCount > 0) {
				for (int i = 0; i < temp.transform.childCount; i++) {
					Destroy (temp.transform.GetChild (i).gameObject);
				}
			}

			for (int i = 0; i < PhotonNetwork.playerList.Length; i++) {
				player_info_time = Instantiate (PrefabPlayerInfo);
				player_info_time.GetComponent<RectTransform> ().SetParent (GameObject.Find ("ContentPlayerList").transform);
				// SetParent keeps world scale by default, which can change localScale under the
				// canvas, so localScale is reset to 1.
				player_info_time.GetComponent<RectTransform> ().localScale = new Vector3 (1f, 1f, 1f);
				player_info_time.GetComponent<FieldPlayerInfo> ().name = "PlayerInfo-" + PhotonNetwork.playerList [i].ID;
				player_info_time.GetComponent<FieldPlayerInfo> ().ID = PhotonNetwork.playerList [i].ID;
			
				player_info_time.GetComponent<FieldPlayerInfo> ().NickName.text = string.Empty + PhotonNetwork.playerList [i].name;
				// A player with no money property is shown as having earned 0.
				if (PhotonNetwork.playerList [i].customProperties ["money"] != null) {
					player_info_time.GetComponent<FieldPlayerInfo> ().Money.text = "" + Lang.mess ["earned"] + ": " + (int)PhotonNetwork.playerList [i].customProperties ["money"] + " " + Lang.mess ["coin"].ToString().ToLower() + ".";
				} else {
					player_info_time.GetComponent<FieldPlayerInfo> ().Money.text = "" + Lang.mess ["earned"] + ": 0 " + Lang.mess ["coin"].ToString().ToLower() + ".";
				}
			}
		}

	}
	//Список пользователей с достижениями 0
	public static bool CheckAchievements(){
		// Returns true when offline or when no player has money above 0; a single positive value,
		// e.g. 50, makes it false.
		bool UnlockedAchievements = true;
		if (PhotonNetwork.connected) {
			for (int i = 0; i < PhotonNetwork.playerList.Length; i++) {
				if (PhotonNetwork.playerList [i].customProperties ["money"] != null && (int)PhotonNetwork.playerList [i].customProperties ["money"] > 0) {
					UnlockedAchievements = false;
				}

			}
		}
		return UnlockedAchievements;
	}

	// Update is called once per frame
	void Update ()
	{
		
	}
}
