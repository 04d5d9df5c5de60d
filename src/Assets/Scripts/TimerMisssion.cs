/*
 * Counts a mission down in whole seconds and shows the time left as mm:ss. StartTimer arms it,
 * Update ticks it, and DisableTimer stops it; when fire is true, DisableTimer also closes out the
 * current car's mission.
 */
using UnityEngine;
using UnityEngine.UI;
using EVP;

public class TimerMisssion : MonoBehaviour {

	float timer;

	float end_timer;
	bool start_timer;
	public Text TimerText;
	public GameObject TimerObj;

	void Start()
	{
		

	}

	public void StartTimer(float time)
	{
		end_timer = time;
		start_timer = true;
		TimerObj.SetActive (true);
	}
	
	void Update()
	{
		if (start_timer) {

			timer += Time.deltaTime;
			// Each full accumulated second removes one from end_timer, and the reset to zero drops
			// any overshoot. With 75 left, one tick gives 74, minutes 1 and seconds 14, shown as
			// "01:14".
			if (timer >= 1.0f) {
				timer = 0.0f;
				end_timer -= 1.0f;

				int minutes = (int)(end_timer / 60.0f);
				int seconds = (int)(end_timer - (60 * minutes));
				string zvminutes = "";
				string zvseconds = "";

				if (minutes <= 9) {
					zvminutes = "0";
				}

				if (seconds <= 9) {
					zvseconds = "0";
				}

				TimerText.text = ""+zvminutes+""+minutes+":"+zvseconds+""+seconds;

				if (end_timer <= 0.0f) {
					DisableTimer (true);
				}
			}
		}
	}

	public void DisableTimer(bool fire)
	{
		start_timer = false;
		timer = 0.0f;
		end_timer = 0.0f;
		TimerObj.SetActive (false);
		// The end marker is hidden only when count_mission reaches zero, and the car's mission
		// objects and minimap icons are then reset.
		if (fire) {
			Missions.end_Transform [MainScript.curr_car_id].GetComponent<MissionEnd> ().count_mission--;
			if (Missions.end_Transform [MainScript.curr_car_id].GetComponent<MissionEnd> ().count_mission == 0) {
				Missions.end_Transform [MainScript.curr_car_id].gameObject.SetActive (false);
			}

			GameObject.Find (""+MainScript.curr_car.name + "/body/missions-objects").GetComponent<MissionCar> ().DisableMission ();

			GameObject.Find("MAIN/minimap").GetComponent<ls_minimap>().ChangeIcons("free");
		}
	}
}
