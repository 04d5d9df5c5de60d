/*
 * Holds two inspector references, Lesopoval and Barrels, with no behaviour.
 */
using UnityEngine;

public class MissionsObjects : MonoBehaviour {

	public GameObject Lesopoval;
	public GameObject Barrels;

	void Start () {
	
	}

	void Update () {
	
	}
}
