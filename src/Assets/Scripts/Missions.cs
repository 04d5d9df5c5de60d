/*
 * Holds mission state for the session in static two-slot arrays indexed by MainScript.curr_car_id.
 * MissionPoint fills them, and SelectionMission passes them to the current car's MissionCar to
 * start the mission. EnableButton picks which selection buttons show for the current car.
 */
using UnityEngine;

//Класс заданий
public class Missions : MonoBehaviour {

	/// <summary>
	/// The string "null" means no error; any other text blocks SelectionMission and is shown in a
	/// dialog.
	/// </summary>
	public static string error_message = "null"; //Для ошибок передачи, если не успевает за задание
	public static bool[] mission_start = new bool[2]; //Запущена ли миссия!
	public static int[] mission_id = new int[2];
	public static int[] prize = new int[2];
	public static int[] type_gryz = new int[2];
	public static Transform[] start_Transform = new Transform[2];
	public static Transform[] end_Transform = new Transform[2];

	public GameObject SelectMissionButton;
	public GameObject SelectMissionButtonNone;
	public GameObject SelectMissionButtonTrailer;

	// Use this for initialization
	void Start () {
		error_message = "null";
		mission_start [0] = false;
		mission_start [1] = false;
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	//Выключение кнопки
	public void EnableButton(bool active, bool default_btn, bool none = false){
		// Later car checks can override this for the default button.
		SelectMissionButton.SetActive (default_btn);
		SelectMissionButtonNone.SetActive (none);

		if (MainScript.curr_car.GetComponent<InfoCar> ()._ClassCar == ClassCar.Lender && SelectMissionButtonTrailer) {
			SelectMissionButtonTrailer.SetActive (active);
		}

		// DT75Tank and MTZ80 never get the default button, only the trailer button.
		if (MainScript.curr_car.GetComponent<InfoCar> ()._ClassCar == ClassCar.Truck && MainScript.curr_car.name == "DT75Tank") {
			SelectMissionButton.SetActive (false);
			if (SelectMissionButtonTrailer) {
				SelectMissionButtonTrailer.SetActive (active);
			}
		}

		if (MainScript.curr_car.name == "MTZ80") {
			SelectMissionButton.SetActive (false);
			if (SelectMissionButtonTrailer) {
				SelectMissionButtonTrailer.SetActive (active);
			}
		}
	}

	//Выбрать миссию!
	public void SelectionMission(bool trailer){
		if (Missions.error_message == "null") {
			GameObject.Find("" + MainScript.curr_car.name + "/body/missions-objects").GetComponent<MissionCar>().StartMission(mission_id[MainScript.curr_car_id], prize[MainScript.curr_car_id], type_gryz[MainScript.curr_car_id], end_Transform[MainScript.curr_car_id], trailer);
			GameObject.Find ("MAIN/minimap").GetComponent<ls_minimap> ().ChangeIcons ("busy");
			// The buttons are hidden whether or not the mission started.
			EnableButton (false, false, false);
		} else {
			AndroidMessage.Create (""+Lang.mess["attention"], ""+Missions.error_message);
			EnableButton(false, false, false);
		}
	}
}
