/*
 * Turns a label toward the camera tagged MainCamera on each physics step. ChangeNick sets its
 * child TextMesh text.
 */
using UnityEngine;

public class FuelStats : MonoBehaviour
{
	GameObject Camera3D;

	void Start()
	{
		Camera3D = GameObject.FindWithTag("MainCamera");
	}

	public void ChangeNick(string nickname)
	{
		gameObject.GetComponentInChildren<TextMesh>().text = string.Empty+ nickname;
	}
	
	void FixedUpdate()
	{
		gameObject.transform.LookAt(Camera3D.transform);
	}
}
