/*
 * Turns the current car's fuel gauge needle toward its fuel level on each physics step. SetArrow
 * must run first. The needle's FuelTank is fetched again whenever MainScript.curr_car changes
 * name.
 */
using UnityEngine;

public class FuelArrow : MonoBehaviour
{
	string curr_name_car;
	public static FuelTank FuelTankScript;
	bool start_script;
	TypeCar type_car;
	bool none_fuel = false;
	float fuel_par;
	float lerp_time;

	void Start()
	{
		
	}

	public void SetArrow()
	{
		curr_name_car = MainScript.curr_car.name;
		FuelTankScript = MainScript.curr_car.GetComponent<FuelTank>();
		start_script = true;
	}

	void Update()
	{
		
	}

	void FixedUpdate()
	{
		if (start_script)
		{
			if (curr_name_car == MainScript.curr_car.name)
			{
				// The target angle goes from 180 (empty) to 270 (full). For example, 50 of 100
				// gives 270 - 50 * 0.9 = 225. Lerp with Time.deltaTime moves the needle only part
				// of the way each step.
				fuel_par = 270 - (FuelTankScript.tankCapacity - FuelTankScript.currentFuel) * (90f / FuelTankScript.tankCapacity);
				lerp_time = Mathf.Lerp(transform.localEulerAngles.z, fuel_par, Time.deltaTime);
				// A tankCapacity of zero can make the angle NaN. That frame is skipped.
				if (!float.IsNaN(lerp_time)) transform.localEulerAngles = new Vector3(0, 0, lerp_time);
			}
			else
			{
				curr_name_car = MainScript.curr_car.name;
				FuelTankScript = GameObject.Find(string.Empty+ MainScript.curr_car.name + "/FuelTank").GetComponent<FuelTank>();
			}
		}
	}
}
