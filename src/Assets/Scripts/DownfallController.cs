/*
 * Drives rain or snow particle emitters that hover over the player's car. It keeps one emitter
 * slot per car id (0 or 1), plus parallel flags for whether that slot emits and whether it belongs
 * to the current car. Start reads the weather setting, and the public Enable and ChangeCar switch
 * the effect or the car. Update runs the random "auto" weather cycle and moves the active emitter
 * to 8 units above the car.
 */
using UnityEngine;

public class DownfallController : MonoBehaviour {

	public enum StateDefault
	{
		None,
		Rain,
		Snow,
	}
	/// <summary>
	/// Set in the Inspector; its numeric value (None 0, Rain 1, Snow 2) is used directly as an
	/// index into MainScript.DownfallGameObject.
	/// </summary>
	public StateDefault _StateDefault;
	/// <summary>
	/// Seconds since the last 50-second check in auto mode; it does not advance while a downfall is
	/// running.
	/// </summary>
	float timer;
	/// <summary>
	/// Length in seconds of the current auto downfall, drawn from 70 to 299.
	/// </summary>
	float time_lenght;
	float timer_lenght;
	/// <summary>
	/// True while an auto downfall is running, which switches Update from waiting to counting down.
	/// </summary>
	bool timer_lenght_bool;

	GameObject Car;
	/// <summary>
	/// Indexed by MainScript.curr_car_id, so that id must be 0 or 1.
	/// </summary>
	GameObject[] obj_Downfall = new GameObject[2];
	bool[] active = new bool[2];
	bool[] curr_car = new bool[2];

	void Start () 
	{
		active [0] = false;
		active [1] = false;
		if (Settings.weater == "sun") {
			// Destroy is deferred to the end of the frame, so the rest of Start still runs once in
			// sun mode.
			Destroy (GetComponent<DownfallController> ());
		}
		
		obj_Downfall[0] = GetComponent<MainScript>().DownfallGameObject[(int)_StateDefault];
		obj_Downfall[1] = GetComponent<MainScript>().DownfallGameObject[(int)_StateDefault];

		if (Settings.weater == "downfall") {
			active[0] = true;
			active[1] = true;
			Car = MainScript.curr_car;
			curr_car [MainScript.curr_car_id] = true;
			obj_Downfall [MainScript.curr_car_id].GetComponent<ParticleSystem> ().enableEmission = true;
		}

	}
		
	/// <summary>
	/// Silences the emitters from index 1 onward, then points the current car's slot at
	/// DownfallGameObject[_StateDownfall_int]. In downfall mode that slot always emits, falling
	/// back to the default effect when activate is false. Otherwise emission follows activate, and
	/// deactivating resets both slots to the default effect, which is then turned on.
	/// </summary>
	public void Enable(bool activate, int _StateDownfall_int)
	{
		for (int i = 1; i < GameObject.Find ("MAIN").GetComponent<MainScript> ().DownfallGameObject.Length; i++) {
			GameObject.Find ("MAIN").GetComponent<MainScript> ().DownfallGameObject [i].GetComponent<ParticleSystem> ().enableEmission = false;
		}
		obj_Downfall [MainScript.curr_car_id] = GameObject.Find ("MAIN").GetComponent<MainScript> ().DownfallGameObject [_StateDownfall_int];

		if (Settings.weater == "downfall") {
			Car = MainScript.curr_car;
			if (!activate) {
				obj_Downfall [MainScript.curr_car_id] = GameObject.Find ("MAIN").GetComponent<MainScript> ().DownfallGameObject [(int)_StateDefault];
			}

			obj_Downfall [MainScript.curr_car_id].GetComponent<ParticleSystem> ().enableEmission = true;
		} else {

			// Same state as before, so the emitter is only switched on, not toggled.
			if (active [MainScript.curr_car_id] == activate) {
				obj_Downfall [MainScript.curr_car_id].GetComponent<ParticleSystem> ().enableEmission = true;
			} else {
				active[MainScript.curr_car_id] = activate;	
				obj_Downfall [MainScript.curr_car_id].GetComponent<ParticleSystem> ().enableEmission = activate;
			}

			Car = MainScript.curr_car;
			if (!activate) {
				obj_Downfall [0] = GameObject.Find ("MAIN").GetComponent<MainScript> ().DownfallGameObject [(int)_StateDefault];
				obj_Downfall [1] = GameObject.Find ("MAIN").GetComponent<MainScript> ().DownfallGameObject [(int)_StateDefault];
				obj_Downfall [MainScript.curr_car_id].GetComponent<ParticleSystem> ().enableEmission = true;
			}
		}
	}

	public void ChangeCar()
	{
		Car = MainScript.curr_car;
		curr_car [0] = false;
		curr_car [1] = false;
		curr_car [MainScript.curr_car_id] = true;

		// Cancels any running auto downfall so the new car starts in the waiting phase.
		timer_lenght_bool = false;

		// Unity's bool conversion skips slots that are null or destroyed.
		if (obj_Downfall [0]) {
			obj_Downfall [0].GetComponent<ParticleSystem> ().enableEmission = false;
			active [0] = false;
		}
		if (obj_Downfall [1]) {
			obj_Downfall [1].GetComponent<ParticleSystem> ().enableEmission = false;
			active [1] = false;
		}
		if (Settings.weater == "downfall" && obj_Downfall [MainScript.curr_car_id]) {
			obj_Downfall [MainScript.curr_car_id].GetComponent<ParticleSystem> ().enableEmission = true;
			active [MainScript.curr_car_id] = true;
		}
	}

	void Update () 
	{
		if (Settings.weater == "auto") {
			if (!timer_lenght_bool) {
			
				timer += Time.deltaTime;
				// Every 50 seconds, Random.Range(0, 3) returns 0, 1 or 2, and only 1 starts a
				// downfall, a one-in-three chance.
				if (timer >= 50.0f) {
					timer = 0.0f;
					if (Random.Range (0, 3) == 1) {
						timer_lenght_bool = true;
						timer_lenght = 0.0f;
						// The integer overload excludes its upper bound, giving 70 to 299 seconds.
						time_lenght = Random.Range (70, 300);

						obj_Downfall [MainScript.curr_car_id].GetComponent<ParticleSystem> ().enableEmission = true;
						active[MainScript.curr_car_id] = true;
					}
				}
			} else {
				timer_lenght += Time.deltaTime;
				if (timer_lenght >= time_lenght) {
					timer_lenght_bool = false;

					obj_Downfall [MainScript.curr_car_id].GetComponent<ParticleSystem> ().enableEmission = false;
					active[MainScript.curr_car_id] = false;
				}
			}
		}

		// The emitter follows only while the slot both emits and belongs to the current car; for
		// example, a car at (10, 2, 5) puts it at (10, 10, 5).
		if (active [MainScript.curr_car_id] && curr_car [MainScript.curr_car_id]) {
			obj_Downfall [MainScript.curr_car_id].transform.position = new Vector3 (Car.transform.position.x, Car.transform.position.y + 8.0f, Car.transform.position.z);
		}
	}
}
