using UnityEngine;

public class ResetSpawn : MonoBehaviour {


	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    void OnTriggerEnter(Collider coll){
		// Reacts only to a child named Collider whose grandparent is the current car.
		if (coll.name == "Collider" && coll.transform.parent.parent.name == MainScript.curr_car.name) {
			GameObject.Find("" + MainScript.curr_car.name + "/body/Others/Smoke").GetComponent<Smoke>().EnableAll(true);

			GameObject.Find ("MAIN").GetComponent<RestartSpawn> ().Restart ("null");
		}
    }
}
