/*
 * Puts the current car back at a start point. Restart picks a mission start, a random multiplayer
 * spawn or the car's own spawn, zeroes velocity and makes the body kinematic, then re-enables
 * driving, smoke and mission UI. Update turns physics back on 0.2 s later.
 */
using UnityEngine;
using System;

public class RestartSpawn : MonoBehaviour
{
	float Timer = 0;
	bool start = false;

	// Use this for initialization
	void Start ()
	{	

	}

	/// <summary>
	/// Only the default pause value pauses the game; any other string, such as null, skips the
	/// pause.
	/// </summary>
	public void Restart (string action = "pause")
	{
		if (action == "pause") {
			GameObject.Find ("MAIN").GetComponent<ControlMobileUI> ().Pause ();
		}

		if (Missions.mission_start[MainScript.curr_car_id]) {
			MainScript.curr_car.transform.position = Missions.start_Transform[MainScript.curr_car_id].position;
			// The mission start rotation is used without its x angle, so the car starts level in
			// pitch.
			Vector3 curr_vector = Missions.start_Transform [MainScript.curr_car_id].transform.localEulerAngles;
			curr_vector.x = 0;
			MainScript.curr_car.transform.localEulerAngles = curr_vector;
		} else {
			if (PlayerPrefs.HasKey ("multiplayer")) {
				// Range(0, 4) gives Spawn0 to Spawn3; one id is used for both position and
				// rotation so they come from the same spawn.
				int spawn_id = UnityEngine.Random.Range (0, 4);
				MainScript.curr_car.transform.position = GameObject.Find ("Spawns/Spawn" + spawn_id).transform.position;
				MainScript.curr_car.transform.rotation = GameObject.Find ("Spawns/Spawn" + spawn_id).transform.rotation;
			} else {
				MainScript.curr_car.transform.position = GameObject.Find ("Spawns/Spawn" + MainScript.curr_car_id).transform.position;
				MainScript.curr_car.transform.rotation = GameObject.Find ("Spawns/Spawn" + MainScript.curr_car_id).transform.rotation;
			}
			MainScript.curr_car.GetComponent<Rigidbody> ().velocity = Vector3.zero;
		}


		MainScript.curr_car.gameObject.GetComponent<Rigidbody>().velocity=new Vector3(0,0,0);

		// Stays kinematic for a short time so physics does not act on the teleported car; start
		// tells Update to undo this.
		MainScript.curr_car.GetComponent<Rigidbody> ().isKinematic = true;

		start = true;

		if (MainScript.curr_car.GetComponent<InfoCar> ()._TypeCar == TypeCar.Car) {
			MainScript.curr_car.GetComponent<EVP.VehicleAudio> ().enabled = true;
			MainScript.curr_car.GetComponent<EVP.VehicleStandardInput> ().enabled = true;
		} else {
			MainScript.curr_car.gameObject.GetComponent<RTCTankController> ().enabled = true;
		}
		MainScript.curr_car.GetComponent<InfoCar> ().water_car = false;
	
		GameObject.Find ("" + MainScript.curr_car.name + "/body/Others/Smoke").GetComponent<Smoke> ().EnableAll (true);

		GameObject.Find("MAIN").GetComponent<DownfallController>().Enable(false, (int)GameObject.Find("MAIN").GetComponent<DownfallController>()._StateDefault);
		MainScript.curr_car.transform.Find("body/Others").GetComponent<GryazCar>().Disable();

		GameObject.Find("MAIN").GetComponent<Missions>().SelectMissionButton.SetActive(false);
		GameObject.Find("MAIN").GetComponent<Missions>().SelectMissionButtonTrailer.SetActive(false);
		Achievements.UnlockSteps("YOUR_ACHIEVEMENT_ID");
	}

	// Update is called once per frame
	void Update ()
	{
		if (start) {
			Timer += Time.deltaTime;

			// At 60 fps this takes about 12 frames; Timer is reset for the next Restart.
			if (Timer >= 0.2f) {
				Timer = 0;
				MainScript.curr_car.GetComponent<Rigidbody> ().isKinematic = false;
				start = false;
			}
		}





	}
}
