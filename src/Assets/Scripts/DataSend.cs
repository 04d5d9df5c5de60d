/*
 * Receives Photon RPCs that replay another player's vehicle actions locally: attaching or
 * detaching a trailer, horn beeps, animations and cargo state. Each handler finds that player's
 * car by the object name "Player#" followed by the id, and does nothing if no such object exists.
 */
using UnityEngine;

public class DataSend : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	// Update is called once per frame
	void Update () {
	
	}
	[PunRPC]
	public void Trailer(int player_id, int _trailer_id, int _type_gryz){
		// A negative trailer id means detach. Zero or above indexes MainScript's Trailers prefab
		// array and is ignored when it is past the end.
		if (_trailer_id >= 0) {
			GameObject[] Trailers = GameObject.Find ("MAIN").GetComponent<MainScript> ().Trailers;
			if (_trailer_id < Trailers.Length && GameObject.Find ("Player#" + player_id)) {
				GameObject Trailer_copy = (GameObject)Instantiate (Trailers [_trailer_id], transform.position, transform.rotation);
				Trailer_copy.GetComponent<Trailer>().ConnnectTrailerMP ("Player#" + player_id,_type_gryz);
				// This name is what the detach branch searches for, so changing it breaks
				// detaching.
				Trailer_copy.name = "Trailer_Player#" + player_id;
			}
		} else {
			if(GameObject.Find ("Player#"+player_id) && GameObject.Find ("Trailer_Player#" + player_id)){
				GameObject.Find ("Trailer_Player#" + player_id).GetComponent<Trailer>().DisconnectTrailer("Player#" + player_id);
			}
		}
	}

	[PunRPC]
	void StartBeep(int id, int player_id){
		if (GameObject.Find ("Player#" + player_id)) {
			GameObject.Find ("Player#" + player_id).GetComponent<InfoCar> ().PlayBeep (id);
		}
	}

	[PunRPC]
	void StartAnim(int pos, int player_id){
		if (GameObject.Find ("Player#" + player_id)) {
			GameObject.Find ("Player#" + player_id).GetComponent<InfoCar> ().PlayAnim (pos);
		}
	}

	[PunRPC]
	void SendGryzAction(int type, int status, int player_id){
		if (GameObject.Find ("Player#" + player_id)) {
			GameObject.Find ("Player#" + player_id + "/body/missions-objects").GetComponent<MissionCar> ().type_gryz = type;
			// Status 0 deactivates the cargo. Any other value activates it.
			if (status == 0) {
				GameObject.Find ("Player#" + player_id + "/body/missions-objects").GetComponent<MissionCar> ().GryzActiveCarMP(false);
			} else {
				GameObject.Find ("Player#" + player_id + "/body/missions-objects").GetComponent<MissionCar> ().GryzActiveCarMP(true);
			}
		}
	}

}
