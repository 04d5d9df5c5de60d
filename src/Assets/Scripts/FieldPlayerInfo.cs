using UnityEngine;
using UnityEngine.UI;

public class FieldPlayerInfo : MonoBehaviour {
	public Text NickName, Money;
	public int ID;
	// Use this for initialization
	void Start () {
	}
	// Update is called once per frame
	void Update () {
	}
}
