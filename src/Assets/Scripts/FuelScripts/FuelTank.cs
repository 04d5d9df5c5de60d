/*
 * Holds a car's fuel level and burns it on each physics step. The default rate of 10 burns 0.1 per
 * second, and premium halves that.
 */
using UnityEngine;
using EVP;

public class FuelTank : MonoBehaviour
{
	public float tankCapacity = 100;
	public float currentFuel = 100;

	public GameObject FuelBackCollider;

	bool premium;
	public float CarConsumption = 10;
	float CarConsumption_add = 1f;
	TypeCar type_car;
	VehicleController ThisCarController;
	float default_speed;
	public bool disable_car;
	bool disable_control;

	void Start()
	{
		if (PlayerPrefs.HasKey("premium_7day")) premium = true;
		else premium = false;
		if (premium) CarConsumption /= 2;

		type_car = GetComponent<InfoCar>()._TypeCar;
		if(type_car == TypeCar.Car)
		{
			ThisCarController = GetComponent<VehicleController>();
			// The top speed is read once here, so later changes to maxSpeedForward don't move the
			// 1.3x threshold.
			default_speed = ThisCarController.maxSpeedForward;
		}
	}

	void FixedUpdate()
	{
		// Fuel may drop to -0.6. disable_control is set on every burning step, so ThrottleDisable
		// runs once after burning stops and again only after burning has resumed.
		if (currentFuel > -0.6f && !disable_car)
		{
			disable_control = true;
			if(type_car == TypeCar.Car)
			{
				// At half the default top speed or more, consumption rises by 30 percent.
				if (ThisCarController.speed >= default_speed / 2) CarConsumption_add = 1.3f;
				else CarConsumption_add = 1f;
			}
			else
			{
				
			}
			currentFuel -= Time.deltaTime * CarConsumption / 100 * CarConsumption_add;
		}
		else if (disable_control)
		{
			disable_control = false;
			GameObject.Find("MAIN").GetComponent<ControlMobileUI>().ThrottleDisable();
		}
	}
}
