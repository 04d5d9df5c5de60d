/*
 * Scrolls the main texture of each material in mats diagonally, at one twentieth of a texture per
 * second of game time.
 */
using UnityEngine;

public class ls_watermove : MonoBehaviour {
	float a;
	
	public Material[] mats = new Material[2];

	// Use this for initialization
	void Start () {
	}
	
	void FixedUpdate ()
	{
		
		a += Time.deltaTime / 20.0f;
		for (int i = 0; i < mats.Length; i++) {
			mats [i].SetTextureOffset ("_MainTex", new Vector2 (a, a));
		}
	}
}
