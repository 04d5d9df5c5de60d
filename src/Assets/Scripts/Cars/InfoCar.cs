/*
 * Holds per-car settings and answers which cargo the car may carry at its current tuning level.
 * Start reads that level for the selected car from saved JSON, and CheckGryz uses it as an index
 * into the per-cargo flag arrays. The beep and animation methods act on this object's own
 * AudioSource and child bone.
 */
using UnityEngine;
using System.Collections.Generic;

public class InfoCar : MonoBehaviour {
	[Header("Класс машины")]//Легкая, грузовая, внедорожник, водительские характеристики
	public ClassCar _ClassCar;
	[Header("Тип машины")]
	public TypeCar _TypeCar = TypeCar.Car;
	[Header("Грузоподьемность машины")]
	public float size_factor = 1f;

	[Header("Тюнинг с которым можно возить Barrels (Топливо)")]
	public bool[] barrels_tuns = new bool[6];

	[Header("Тюнинг с которым можно возить Lesopoval (Лесоповал)")]
	public bool[] lesopoval_tuns = new bool[6];

	[Header("Тюнинг с которым можно возить IceBox (Лёд)")]
	public bool[] icebox_tuns = new bool[6];

	[Header("Тюнинг с которым можно возить Coal (Уголь)")]
	public bool[] coal_tuns = new bool[6];

	[Header("Тюнинг с которым можно возить Rocket (Боеголовки)")]
	public bool[] rocket_tuns = new bool[6];

	[Header("Тюнинг с которым можно возить Chemical_box (Химические коробки)")]
	public bool[] chem_tuns = new bool[6];

	[Header("Тюнинг с которым он может заправлять других")]
	public bool[] fuel_tuns = new bool[6];
	private JSONObject jsonCars;
	/// <summary>
	/// Set in Start; it indexes the six-slot arrays above, so it must be 0 to 5 or CheckGryz
	/// throws.
	/// </summary>
	private int curr_tuning;
	public bool water_car;
	private PhotonView photonView;
	void Start(){
		photonView = PhotonView.Get(GameObject.Find("MAIN"));
		jsonCars = new JSONObject(PlayerPrefs.GetString("Cars"));
		// Quotes are stripped before int.Parse, so a stored "3" becomes 3.
		curr_tuning = int.Parse(jsonCars["cars"][""+GameObject.Find("MAIN").GetComponent<MainScript>().SelectCars[MainScript.curr_car_id]]["tuning"].ToString().Replace("\"", ""));
	}
	/// <summary>
	/// Returns the cargo's flag for the current tuning; unknown names give false.
	/// </summary>
	public bool CheckGryz(string action){
		switch(action){
			case "barrels":
				return barrels_tuns[curr_tuning];
			case "lesopoval":
				return lesopoval_tuns[curr_tuning];
			case "icebox":
				return icebox_tuns[curr_tuning];
			case "coal":
				return coal_tuns[curr_tuning];
			case "rocket":
				return rocket_tuns[curr_tuning];
			case "chem":
				return chem_tuns[curr_tuning];
			default:
				return false;
		}
	}
	public void PlayBeep(int id){
		// The id indexes MainScript's CarsBeep.
		GetComponent<AudioSource>().clip = GameObject.Find("MAIN").GetComponent<MainScript>().CarsBeep[id];
		GetComponent<AudioSource>().Play();
	}
	public void PlayAnim(int pos){
		// Plays only if the car has this bone.
		if(gameObject.transform.FindChild("body/MainBone")){
			gameObject.transform.FindChild("body/MainBone").GetComponent<Animation>().Play();
		}
	}
	
	void Update(){
	}
}
