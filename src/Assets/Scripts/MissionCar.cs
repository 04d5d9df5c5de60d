/*
 * Tracks one mission on the local player's car. StartMission stores the mission's values, shows
 * the end point and arrow, sets Missions.mission_start for the current car and shows the matching
 * GryzObjs entry. EndMission (pays out and updates stats) and DisableMission (pays nothing and may
 * spawn an explosion) undo that, and both finish with CleanVars. In multiplayer, GryzActiveCar
 * sends the state to all clients by RPC, and GryzActiveCarMP sets the object on a remote player's
 * car. The component must sit two levels below the car root, because it reads the car's name,
 * InfoCar and ControllerMP through transform.parent.parent.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
using System;

//Класс для груза для миссий АВАТАР!
public class MissionCar : MonoBehaviour {

	/// <summary>
	/// Indexed directly by type_gryz; GryzActiveCar skips entries that are left empty.
	/// </summary>
	public GameObject[] GryzObjs = new GameObject[4];

	private JSONObject jsonSettings;

	/// <summary>
	/// Payout and size factor computed in EndMission, held in anti-cheat obscured types.
	/// </summary>
	private ObscuredInt money_add = 0;
	private ObscuredFloat factor = 0;

	/// <summary>
	/// Set in StartMission, already multiplied by 1.5 for trailer missions.
	/// </summary>
	private int prize;
	public int mission_id;
	public int type_gryz;

	private bool trailer;

	public Transform EndPointTransform;

	//Для миссий
	PhotonView photonView;
	/// <summary>
	/// 1 when the object was last shown and 0 when hidden; sent with the RPC.
	/// </summary>
	int status;

	void Start(){
		// RPCs from this class go through the PhotonView on the "MAIN" object, so Start must run
		// before GryzActiveCar or EndMission in multiplayer.
		photonView = PhotonView.Get (GameObject.Find("MAIN"));
	}

	//Запускаем миссии!
	public void StartMission(int mission_id_par, int prize_par, int type_gryz_par, Transform end_Transform_par, bool _trailer){
		mission_id = mission_id_par;
		prize = prize_par;
		if (_trailer) {
			// Trailer bonus, e.g. prize 100 becomes RoundToInt(150) = 150.
			prize = Mathf.RoundToInt (prize * 1.5f);
		}
		trailer = _trailer;
		type_gryz = type_gryz_par;
		EndPointTransform = end_Transform_par;
		EndPointTransform.gameObject.SetActive (true);
		GameObject.Find ("Arrow").GetComponent<Arrow> ().ArrowEnable (true);

		Missions.mission_start [MainScript.curr_car_id] = true;
		// The end point counts the missions heading to it; MissionEnd decrements this on arrival
		// and hides itself at zero.
		EndPointTransform.gameObject.GetComponent<MissionEnd> ().count_mission++;
		GryzActiveCar (true, trailer);

		// Type 4 starts a 360-second timer on MAIN's TimerMisssion.
		if (type_gryz == 4) {
			GameObject.Find ("MAIN").GetComponent<TimerMisssion> ().StartTimer (360f);
		}
	}

	//Включаем или выключаем груз на машине (У локального пользователя)
	public void GryzActiveCar(bool active, bool trailer = false){
		switch (type_gryz) {
		case 1:
			// On a GAZ66 where tuning4 or tuning5 is found in the scene, the type 1 object is left
			// as it is.
			if (transform.parent.parent.name == "GAZ66" && (GameObject.Find("GAZ66/body/tuning/tuning4") || GameObject.Find("GAZ66/body/tuning/tuning5"))){}
			else if (GryzObjs [type_gryz]) {
				GryzObjs [type_gryz].SetActive (active);
			}
			break;
		default:
			if (GryzObjs [type_gryz]) {
				GryzObjs [type_gryz].SetActive (active);
			}
			break;
		}

		if (active) {
			status = 1;
		} else {
			status = 0;
		}

		//Multiplayer
		if (MainScript.multiplayer) {
			if (Settings.log) {
				Debug.Log ("Отправляем груз другим");
			}
			// PhotonTargets.All includes this client; player_id from the car root's ControllerMP
			// tells receivers whose car it is.
			photonView.RPC ("SendGryzAction", PhotonTargets.All, type_gryz, status, gameObject.transform.parent.parent.GetComponent<ControllerMP> ().player_id);
		}
		//Multiplayer

		//Trailer
		if (trailer) {
			if (MainScript.multiplayer) {
				if (MainScript.curr_car.name == "DT75Tank") {
					PhotonNetwork.Instantiate (GameObject.Find ("MAIN").GetComponent<MainScript> ().Trailers_truck [PlayerPrefs.GetInt ("TrailerID")].name, transform.position, transform.rotation, 0);
				} else {
					PhotonNetwork.Instantiate (GameObject.Find ("MAIN").GetComponent<MainScript> ().Trailers [PlayerPrefs.GetInt ("TrailerID")].name, transform.position, transform.rotation, 0);
				}
			} else {
				if(MainScript.curr_car.name == "DT75Tank"){
					GameObject _Trailer = (GameObject)Instantiate (GameObject.Find ("MAIN").GetComponent<MainScript> ().Trailers_truck [PlayerPrefs.GetInt ("TrailerID")]); //Создаем прицеп
				}else{
					GameObject _Trailer = (GameObject)Instantiate (GameObject.Find ("MAIN").GetComponent<MainScript> ().Trailers [PlayerPrefs.GetInt ("TrailerID")]); //Создаем прицеп
				}
			}
		}
		//Trailer
	}

	//Код для груза (НЕ У ХОЗЯИНА МАШИНЫ)
	public void GryzActiveCarMP(bool active){
		switch (type_gryz) {
		case 1:
			if (transform.parent.parent.name == "GAZ66" && (GameObject.Find("GAZ66/body/tuning/tuning4") || GameObject.Find("GAZ66/body/tuning/tuning5"))){}
			else {
				GryzObjs [type_gryz].SetActive (active);
			}
			break;
		default:
			GryzObjs [type_gryz].SetActive (active);
			break;
		}
	}

	//Очищаем переменные для конца миссии
	private void CleanVars(){
		// EndPointTransform and status are not reset here.
		mission_id = 0;
		prize = 0;
		type_gryz = 0;
		money_add = 0;
		trailer = false;
	}

	//Завершаем миссии!
	public void EndMission(){
		GameObject.Find ("Arrow").GetComponent<Arrow> ().ArrowEnable (false);
		Missions.mission_start[MainScript.curr_car_id] = false;
		// Hiding runs before the payout; prize is still valid because CleanVars runs last.
		GryzActiveCar (false);

		factor = (ObscuredFloat)transform.parent.parent.GetComponent<InfoCar>().size_factor;
		// Example: prize 150 and size_factor 1.2 give 180 coins.
		money_add = Mathf.RoundToInt(prize * factor);
		ProfilePlayer.AddCoins ((int) money_add);

		Achievements.Unlock ("ACHIEVEMENT_ID_MISSION_DONE");

		jsonSettings = new JSONObject (PlayerPrefs.GetString ("Settings"));
		// The counter is stored as a string under settings/save/count_missions in the "Settings"
		// pref JSON. Quotes are stripped before parsing, and it is written back as a string.
		ObscuredInt count_missions = int.Parse (jsonSettings ["settings"] ["save"] ["count_missions"].ToString().Replace ("\"", string.Empty));
		count_missions++;
		jsonSettings ["settings"] ["save"].SetField ("count_missions", string.Empty + count_missions);
		PlayerPrefs.SetString("Settings", jsonSettings.Print());

		// Past 200, every completed mission calls UnlockSteps again.
		if (count_missions > 200) {
			Achievements.UnlockSteps ("ACHIEVEMENT_ID_MISSIONS_200");
		}


		if (PlayerList.CheckAchievements ()) {
			Achievements.Unlock ("ACHIEVEMENT_ID_PLAYER_LIST");
		}

		// The no-ropes achievement unlocks only if the rope flag stayed false during the mission;
		// otherwise the flag is reset for the next one.
		if (!Ropes.activate_one_mission){
			Achievements.Unlock ("ACHIEVEMENT_ID_NO_ROPES");
		}else{
			Ropes.activate_one_mission = false;
		}

		if (MainScript.multiplayer) {
			// The RPC goes to the other clients and the local car plays the animation directly, so
			// animation 0 plays once on each client.
			photonView.RPC ("StartAnim", PhotonTargets.Others, 0, gameObject.transform.parent.parent.GetComponent<ControllerMP> ().player_id);
			gameObject.transform.parent.parent.GetComponent<InfoCar>().PlayAnim(0);
		} else {
			gameObject.transform.parent.parent.GetComponent<InfoCar>().PlayAnim(0);
		}

		if (trailer) {
			if (MainScript.curr_car.GetComponent<CharacterJoint> ()) {
				// The trailer is found as the connected body of the car's CharacterJoint and
				// released by its Trailer component.
				MainScript.curr_car.GetComponent<CharacterJoint> ().connectedBody.gameObject.GetComponent<Trailer> ().DisconnectTrailer("" + MainScript.curr_car.name);
			}
		}

		CleanVars ();
	}

	//Выключение миссии, чтобы груз не вывалился (По таймеру или если сброс)
	public void DisableMission(){
		GameObject.Find ("Arrow").GetComponent<Arrow> ().ArrowEnable (false);
		Missions.mission_start[MainScript.curr_car_id] = false;
		GryzActiveCar (false);

		if (trailer) {
			if (MainScript.curr_car.GetComponent<CharacterJoint> ()) {
				MainScript.curr_car.GetComponent<CharacterJoint> ().connectedBody.gameObject.GetComponent<Trailer> ().DisconnectTrailer("" + MainScript.curr_car.name);
			}

			//Если это тайм, то вызываем взрыв прицепа
			if (type_gryz == 4) {
				// The explosion is placed at the type 4 object held by the trailer's own
				// MissionCar under "body/missions-objects".
				Vector3 explosion_pos = MainScript.curr_car.GetComponent<CharacterJoint> ().connectedBody.gameObject.transform.Find ("body/missions-objects").GetComponent<MissionCar> ().GryzObjs [type_gryz].transform.position;
				Instantiate (GameObject.Find ("MAIN").GetComponent<MainScript> ().Explosion, explosion_pos, MainScript.curr_car.GetComponent<CharacterJoint> ().connectedBody.gameObject.transform.rotation);
			}
		} else {
			//Если это тайм, то вызываем взрыв
			if (type_gryz == 4) {
				Instantiate (GameObject.Find ("MAIN").GetComponent<MainScript> ().Explosion, MainScript.curr_car.transform.position, MainScript.curr_car.transform.rotation);
			}
		}

		CleanVars ();
	}

	void Update () {
	
	}
}
