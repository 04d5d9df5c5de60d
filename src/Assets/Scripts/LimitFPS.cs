/*
 * Caps rendering at 30 frames per second when this component starts.
 */
using UnityEngine;

public class LimitFPS : MonoBehaviour {

	void Start () {
		Application.targetFrameRate = 30;
	}

	void Update () {
		
	}
}
