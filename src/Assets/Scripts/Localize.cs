/*
 * Fills this object's Text on start with a localized string from Lang.mess, or with the player's
 * saved name from the Settings JSON preference, optionally upper-cased. It then appends a second
 * localized string between two separator strings.
 */
using UnityEngine;
using UnityEngine.UI;

public class Localize : MonoBehaviour {

	public string LocalizeText;
	public string BetweenText;
	public string LocalizeText2;
	public string BetweenText2;
	public bool ToUpper = false;

	private JSONObject jsonSettings;
	private string end_text = string.Empty;

	void Start () {

		switch (LocalizeText) 
		{
		case "nick_realtime":
				jsonSettings = new JSONObject (PlayerPrefs.GetString("Settings"));
				if (Application.loadedLevel == 2)
					end_text = "" + jsonSettings["settings"]["save"]["name"].ToString().Replace("\"", string.Empty);
				else
					end_text = "" + jsonSettings["settings"]["save"]["name"].ToString().Replace("\"", string.Empty);
				if (ToUpper)
					end_text = end_text.ToUpper ();
				gameObject.GetComponent<Text>().text = "" + end_text;
			break;
		default:
				end_text = "" + Lang.mess [LocalizeText];
				if (ToUpper)
					end_text = end_text.ToUpper ();
				gameObject.GetComponent<Text>().text = "" + end_text;
			break;
		}

		// An empty LocalizeText2 skips the suffix, and the appended text builds on the value set
		// above.
		if (LocalizeText2.Length > 0) 
		{
			Text currTxt = gameObject.GetComponent<Text>();
			string currVal = currTxt.text;
			currTxt.text = "" + currVal + BetweenText + Lang.mess[LocalizeText2] + BetweenText2;
		}
	}
	
	void Update () {
	}
}
