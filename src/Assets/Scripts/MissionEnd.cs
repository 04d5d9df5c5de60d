/*
 * Marks a mission end point. When the current car's "Collider" enters while its mission is
 * running, this ends that mission, frees the minimap icon, decrements count_mission and disables
 * the timer.
 */
using UnityEngine;

//Класс конечная точка миссий Аватар!
public class MissionEnd : MonoBehaviour {
	[Header("ID миссии:")]
	public int mission_id;
	[HideInInspector]
	public int count_mission;

	void Start () {
	
	}

	void Update () {
	
	}

	void OnTriggerEnter(Collider coll) {
		if (coll.name == "Collider" && coll.transform.parent.parent.name == MainScript.curr_car.name) {
			// A mission_id of 0 accepts any mission.
			if (mission_id == GameObject.Find ("" + MainScript.curr_car.name + "/body/missions-objects").GetComponent<MissionCar> ().mission_id || mission_id == 0) {
				if (Missions.mission_start[MainScript.curr_car_id] == true) {
					GameObject.Find ("" + MainScript.curr_car.name + "/body/missions-objects").GetComponent<MissionCar> ().EndMission ();
					GameObject.Find ("MAIN/minimap").GetComponent<ls_minimap> ().ChangeIcons ("free");
					count_mission--;

					// The point hides itself once no started mission targets it.
					if (count_mission == 0) {
						gameObject.SetActive (false);
					}

					GameObject.Find ("MAIN").GetComponent<TimerMisssion> ().DisableTimer (false);
				}
			}
		}
	}

}
