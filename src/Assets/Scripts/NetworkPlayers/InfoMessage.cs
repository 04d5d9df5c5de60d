using UnityEngine;
using UnityEngine.UI;

public class InfoMessage : MonoBehaviour {

	/// <summary>
	/// Filled by ChatRoom with the sender's nick and message.
	/// </summary>
	public Text message;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
