/*
 * Plays a billboard explosion: the object faces the camera every frame, and Boom_Plane grows from
 * zero toward 30 times its original scale. Once b passes 0.4, which takes about 0.13 s at Speed 3,
 * its alpha drops by 2 per second. The object destroys itself when alpha goes below zero.
 */
using UnityEngine;

public class scr_boom : MonoBehaviour {
	private float Speed = 3;
	private float Timer = 5.7f;
	private float Boost = 0.02f;
	private float a;
	private float b;
	private GameObject boom;
	private Vector3 newvector;
	private Vector3 oldvector;
	private Color col;

	public AudioClip sound;
	
	// Use this for initialization
	void Start () {
		boom = transform.FindChild("Boom_Plane").gameObject;

		oldvector = boom.transform.localScale*30;

		col = boom.GetComponent<Renderer> ().material.color;
	}
	
	// Update is called once per frame
	void Update () {
		gameObject.transform.LookAt (Camera.main.transform.position);

		b += Time.deltaTime*Speed;
		// newvector starts as a zero vector, so the plane grows out of nothing and slows as it
		// nears the target scale.
		newvector = Vector3.Lerp (newvector, oldvector, Time.deltaTime * Speed);
		boom.transform.localScale = newvector;

		if (b > 0.4f) {
			col.a -= Time.deltaTime*2;
			boom.GetComponent<Renderer>().material.color = col;
		}

		if (col.a < 0) {
			Destroy (gameObject);
		}
	}
}
