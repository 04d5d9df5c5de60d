/*
 * Credits coins to the player's profile, which is kept as JSON in PlayerPrefs under "Settings".
 * AddCoins reloads that JSON through the ProfilePlayer on the "MAIN" object and raises the current
 * and lifetime totals. It then saves the JSON, shows a toast and unlocks coin achievements. In
 * multiplayer it also raises the Photon "money" property.
 */
using System;
using System.Text;
using System.Collections;
using System.Xml.Serialization;
using UnityEngine;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;

public class ProfilePlayer : MonoBehaviour {

    /// <summary>
    /// Parsed settings tree, reloaded from PlayerPrefs on Start and at each AddCoins call.
    /// </summary>
    JSONObject jsonSettings;

    // Start is called before the first frame update
    void Start() {
        loadSettingsPrefs();
    }

    void loadSettingsPrefs() {
        jsonSettings = new JSONObject(PlayerPrefs.GetString("Settings"));
    }

    // Update is called once per frame
    void Update() {}

    ///////////////
    // Параметры //
    ///////////////
    
    // Монеты
    public static void AddCoins(int count) {
        // Reloading first means the tree saved below starts from what is stored now, not from the
        // copy taken at Start.
        GameObject.Find("MAIN").GetComponent<ProfilePlayer>().loadSettingsPrefs();
        // Money is stored as a quoted string, so the quotes are stripped before int.Parse; a
        // missing or non-numeric value throws here.
        ObscuredInt monet = int.Parse(GameObject.Find("MAIN").GetComponent<ProfilePlayer>().jsonSettings["settings"]["save"]["money"].ToString().Replace("\"", String.Empty));

        monet += count;
        GameObject.Find("MAIN").GetComponent<ProfilePlayer>().jsonSettings["settings"]["save"].SetField("money", "" + monet);

        int global_money = int.Parse(GameObject.Find("MAIN").GetComponent<ProfilePlayer>().jsonSettings["settings"]["save"]["global_money"].ToString().Replace("\"", String.Empty));
        global_money += count;
        GameObject.Find("MAIN").GetComponent<ProfilePlayer>().jsonSettings["settings"]["save"].SetField("global_money", "" + global_money);
        PlayerPrefs.SetString("Settings", GameObject.Find("MAIN").GetComponent<ProfilePlayer>().jsonSettings.Print());

        AndroidToast.ShowToastNotification(string.Empty + Lang.mess["credited_with"] + ": " + count + " " + Lang.mess["monet"]);

        if (Settings.log) print("Начислено: " + count + " монет.");

        // Достижения
        if (monet >= 10000)     Achievements.Unlock("ACHIEVEMENT_ID_COINS_10000");
        // Each threshold is checked separately: a balance of 60000 unlocks both the 10000 and
        // 50000 achievements.
        if (monet >= 50000)     Achievements.Unlock("ACHIEVEMENT_ID_COINS_50000");
        if (monet >= 150000)    Achievements.Unlock("ACHIEVEMENT_ID_COINS_150000");
        if (monet >= 500000)    Achievements.Unlock("ACHIEVEMENT_ID_COINS_500000");
        if (monet >= 1000000)   Achievements.Unlock("ACHIEVEMENT_ID_COINS_1000000");


        // Если вы в мультиплеере - передать инфо
        if (PlayerPrefs.HasKey("multiplayer")) {
            PhotonPlayer myPlayer = PhotonNetwork.player;
            ExitGames.Client.Photon.Hashtable hash = new ExitGames.Client.Photon.Hashtable();
            // Adds count to the network value rather than sending the saved balance; the cast
            // expects "money" to already hold an int.
            hash.Add("money", ((int)PhotonNetwork.player.customProperties["money"] + count));
            myPlayer.SetCustomProperties(hash);
        }
    }
}
