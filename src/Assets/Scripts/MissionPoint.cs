/*
 * Marks a mission start point. Start maps the inspector TypeGryz to a type_gryz of 0 to 5. When
 * the current car enters, the trigger checks whether the car's current tuning allows that type. If
 * no mission is running for the car, it writes the mission into the per-car static arrays of
 * Missions and shows the selection buttons; leaving the trigger hides them.
 */
using UnityEngine;

//Класс начальная точка миссий Аватар!
public class MissionPoint : MonoBehaviour {
	[Header("ID миссии:")]
	public int mission_id;
	[Header("Укажите конечную точку:")]
	public Transform EndPointTransform;
	[Header("Укажите цену:")]
	public int prize;
	[Header("Тип груза:")]
	public TypeGryz _TypeGryz;
	private int type_gryz;

	private bool next;

	void Start () {
		// Enum values not listed leave type_gryz at 0.
		switch (_TypeGryz) {
		case TypeGryz.Lesopoval:
			type_gryz = 0;
			break;
		case TypeGryz.Fuel:
			type_gryz = 1;
			break;
		case TypeGryz.IceBox:
			type_gryz = 2;
			break;
		case TypeGryz.Coal:
			type_gryz = 3;
			break;
		case TypeGryz.Rocket:
			type_gryz = 4;
			break;
		case TypeGryz.Chemical_box:
			type_gryz = 5;
			break;
		}
	}

	void Update () {
	
	}

	void OnTriggerExit(Collider coll) {
		if (coll.name == "Collider" && coll.transform.parent.parent.name == MainScript.curr_car.name) {
			// Leaving the trigger hides every mission button.
			GameObject.Find ("MAIN").GetComponent<Missions> ().EnableButton (false, false, false);
		}
	}

	void OnTriggerEnter(Collider coll){
		if (coll.name == "Collider" && coll.transform.parent.parent.name == MainScript.curr_car.name) {
			// Reset on every entry, so a previous car's result is not carried over.
			next = false;
			switch (type_gryz){
				case 0:
				// The tuning id is read from jsonCars["cars"][SelectCars[curr_car_id]]["tuning"]
				// with quotes stripped and used as an index into the InfoCar array for this type.
				// Example: with tuning "2", next becomes true if lesopoval_tuns[2] tests true.
				int tuning_lesopoval_id = int.Parse (MainScript.jsonCars ["cars"] [""+GameObject.Find ("MAIN").GetComponent<MainScript> ().SelectCars [MainScript.curr_car_id]]["tuning"].ToString().Replace ("\"", string.Empty));
					if (MainScript.curr_car.GetComponent<InfoCar> ().lesopoval_tuns [tuning_lesopoval_id]) {
						next = true;
					}
					break;
				case 1:
					int tuning_barrels_id = int.Parse (MainScript.jsonCars ["cars"] [""+GameObject.Find ("MAIN").GetComponent<MainScript> ().SelectCars [MainScript.curr_car_id]]["tuning"].ToString().Replace ("\"", string.Empty));
					if (MainScript.curr_car.GetComponent<InfoCar> ().barrels_tuns [tuning_barrels_id]) {
						next = true;
					}
					break;
				case 2:
					int tuning_ice_id = int.Parse (MainScript.jsonCars ["cars"] [""+GameObject.Find ("MAIN").GetComponent<MainScript> ().SelectCars [MainScript.curr_car_id]]["tuning"].ToString().Replace ("\"", string.Empty));
					if (MainScript.curr_car.GetComponent<InfoCar> ().icebox_tuns [tuning_ice_id]) {
						next = true;
					}
					break;
				case 3:
					int tuning_coal_id = int.Parse (MainScript.jsonCars ["cars"] [""+GameObject.Find ("MAIN").GetComponent<MainScript> ().SelectCars [MainScript.curr_car_id]]["tuning"].ToString().Replace ("\"", string.Empty));
					if (MainScript.curr_car.GetComponent<InfoCar> ().coal_tuns [tuning_coal_id]) {
						next = true;
					}
					break;
				case 4:
					int tuning_rocket_id = int.Parse (MainScript.jsonCars ["cars"] [""+GameObject.Find ("MAIN").GetComponent<MainScript> ().SelectCars [MainScript.curr_car_id]]["tuning"].ToString().Replace ("\"", string.Empty));
					if (MainScript.curr_car.GetComponent<InfoCar> ().rocket_tuns [tuning_rocket_id]) {
						next = true;
					}
					break;
				case 5:
					int tuning_chem_id = int.Parse (MainScript.jsonCars ["cars"] [""+GameObject.Find ("MAIN").GetComponent<MainScript> ().SelectCars [MainScript.curr_car_id]]["tuning"].ToString().Replace ("\"", string.Empty));
					if (MainScript.curr_car.GetComponent<InfoCar> ().chem_tuns [tuning_chem_id]) {
						next = true;
					}
					break;
			}

			// Mission data is stored only when the current car has no running mission.
			if (Missions.mission_start[MainScript.curr_car_id] == false) {
				Missions.mission_id [MainScript.curr_car_id] = mission_id;
				Missions.prize [MainScript.curr_car_id] = prize;
				Missions.type_gryz [MainScript.curr_car_id] = type_gryz;
				Missions.start_Transform [MainScript.curr_car_id] = gameObject.transform;
				Missions.end_Transform [MainScript.curr_car_id] = EndPointTransform;

				// When allowed, the default button is shown; otherwise the "None" button is shown.
				// The first argument controls the trailer button.
				GameObject.Find ("MAIN").GetComponent<Missions> ().EnableButton (true, next, (!next));
			}else{
				// A mission is already running, so all buttons are hidden.
				GameObject.Find ("MAIN").GetComponent<Missions> ().EnableButton (false, false, false);
			}
		}
	}
}
