/*
 * A trigger volume that disables a vehicle entering water and restores it on leaving. Only a
 * collider named Collider whose grandparent is tagged Car counts. Cars lose input and audio, other
 * vehicle types lose the tank controller, and InfoCar.water_car marks the state.
 */
using UnityEngine;
using EVP;

public class Water : MonoBehaviour {

	void Start () 
	{

	}


	void Update () 
	{

	}

	void OnTriggerEnter(Collider coll)
	{
		if (coll.transform.name == "Collider" && coll.transform.parent.parent.tag=="Car") {
			if (coll.transform.parent.parent.GetComponent<InfoCar> ()._TypeCar == TypeCar.Car) {
				// Input parameters are reset before the input component is disabled.
				coll.transform.parent.parent.GetComponent<VehicleStandardInput> ().ResetParamsInput ();
				coll.transform.parent.parent.GetComponent<VehicleAudio> ().enabled = false;
				coll.transform.parent.parent.GetComponent<VehicleStandardInput> ().enabled = false;
			} else {
				coll.transform.parent.parent.GetComponent<RTCTankController> ().enabled = false;
			}

			coll.transform.parent.parent.GetComponent<InfoCar> ().water_car = true;

			// Smoke and throttle are found through MainScript.curr_car and the MAIN object, not
			// through the collider that entered.
			GameObject.Find(""+MainScript.curr_car.name+"/body/Others/Smoke").GetComponent<Smoke>().EnableAll(false);
			GameObject.Find("MAIN").GetComponent<ControlMobileUI>().ThrottleDisable();

			Achievements.Unlock("ACHIEVEMENT_ID_WATER_ENTER");
		}
	}

	void OnTriggerExit(Collider coll)
	{
		if (coll.transform.name == "Collider" && coll.transform.parent.parent.tag=="Car") {
			if (coll.transform.parent.parent.GetComponent<InfoCar> ()._TypeCar == TypeCar.Car) {
				coll.transform.parent.parent.GetComponent<VehicleAudio> ().enabled = true;
				coll.transform.parent.parent.GetComponent<VehicleStandardInput> ().enabled = true;
			} else {
				coll.transform.parent.parent.GetComponent<RTCTankController> ().enabled = true;
			}

			coll.transform.parent.parent.GetComponent<InfoCar> ().water_car = false;

			GameObject.Find(""+MainScript.curr_car.name+"/body/Others/Smoke").GetComponent<Smoke>().EnableAll(true);

			// The exit achievement advances by steps, while entering unlocks its achievement
			// outright.
			Achievements.UnlockSteps("ACHIEVEMENT_ID_WATER_EXIT");
		}
	}
}
