/*
 * Applies and reverts surface handling on the VehicleController two levels above this object, for
 * Car types only. Start stores the default values. Enable changes them by percentages of those
 * defaults, and Disable reverses the same amounts. The enable flag lets only the first Enable take
 * effect until Disable runs, so overlapping zones don't stack and any zone's exit ends the effect.
 */
using UnityEngine;
using EVP;

public class GryazCar : MonoBehaviour
{
	float default_steer;
	float default_speed_forward;
	float default_speed_reverse;
    float default_power;
	float default_slip;
	float default_force_slip_limit;
	float default_friction;

	TypeCar type_car;

	bool enable;
	/// <summary>
	/// The applied type is kept so Disable can undo it.
	/// </summary>
	TypeGryaz _type_gryaz;

	void Start()
	{
		// If the car type is not Car, no defaults are read and later calls only flip enable.
		type_car = gameObject.transform.parent.parent.GetComponent<InfoCar>()._TypeCar;
		if(type_car == TypeCar.Car)
		{
			default_steer = gameObject.transform.parent.parent.GetComponent<VehicleController>().maxSteerAngle;
			default_speed_forward = gameObject.transform.parent.parent.GetComponent<VehicleController>().maxSpeedForward;
			default_speed_reverse = gameObject.transform.parent.parent.GetComponent<VehicleController>().maxSpeedReverse;
			default_power = gameObject.transform.parent.parent.GetComponent<VehicleController>().maxDriveForce;
			default_slip = gameObject.transform.parent.parent.GetComponent<VehicleController>().maxDriveSlip;
			default_force_slip_limit = gameObject.transform.parent.parent.GetComponent<VehicleController>().driveForceToMaxSlip;
			default_friction = gameObject.transform.parent.parent.GetComponent<VehicleController>().tireFriction;
		}
	}

	public void Enable(TypeGryaz type_gryaz)
	{
		if (!enable)
		{
			enable = true;
			_type_gryaz = type_gryaz;
			if (_type_gryaz == TypeGryaz.Gryaz)
			{
				if(type_car == TypeCar.Car)
				{
					// Mud cuts forward speed by 40 percent, reverse speed by 30, steering by 32
					// and drive force by 60. It raises drive slip by 10 and driveForceToMaxSlip by
					// 50. For example, a forward speed of 50 becomes 50 - 20 = 30.
					gameObject.transform.parent.parent.GetComponent<VehicleController>().maxSpeedForward -= default_speed_forward / 100 * 40;
					gameObject.transform.parent.parent.GetComponent<VehicleController>().maxSpeedReverse -= default_speed_reverse / 100 * 30;
					gameObject.transform.parent.parent.GetComponent<VehicleController>().maxSteerAngle -= default_steer / 100 * 32;
					gameObject.transform.parent.parent.GetComponent<VehicleController>().maxDriveForce -= default_power / 100 * 60;
					gameObject.transform.parent.parent.GetComponent<VehicleController>().maxDriveSlip += default_slip / 100 * 10;
					gameObject.transform.parent.parent.GetComponent<VehicleController>().driveForceToMaxSlip += default_force_slip_limit / 100 * 50;
					MainScript.CheckParamsCar();
				}
			}
			else if (_type_gryaz == TypeGryaz.Ice)
			{
				if(type_car == TypeCar.Car)
				{
					// Ice sets a fixed friction instead of a relative change.
					gameObject.transform.parent.parent.GetComponent<VehicleController>().tireFriction = 0.15f;
				}
			}
		}
	}

	public void Disable()
	{
		if (enable)
		{
			enable = false;
			if (_type_gryaz == TypeGryaz.Gryaz)
			{
				if(type_car == TypeCar.Car)
				{
					// The same amounts are added back, so any other change to these values made
					// while in mud is kept.
					gameObject.transform.parent.parent.GetComponent<VehicleController>().maxSpeedForward += default_speed_forward / 100 * 40;
					gameObject.transform.parent.parent.GetComponent<VehicleController>().maxSpeedReverse += default_speed_reverse / 100 * 30;
					gameObject.transform.parent.parent.GetComponent<VehicleController>().maxSteerAngle += default_steer / 100 * 32;
					gameObject.transform.parent.parent.GetComponent<VehicleController>().maxDriveForce += default_power / 100 * 60;
					gameObject.transform.parent.parent.GetComponent<VehicleController>().maxDriveSlip -= default_slip / 100 * 10;
					gameObject.transform.parent.parent.GetComponent<VehicleController>().driveForceToMaxSlip -= default_force_slip_limit / 100 * 50;
					MainScript.CheckParamsCar();
				}
			}
			else if (_type_gryaz == TypeGryaz.Ice)
			{
				if(type_car == TypeCar.Car)
				{
					// Ice returns friction to the value read in Start.
					gameObject.transform.parent.parent.GetComponent<VehicleController>().tireFriction = default_friction;
				}
			}
		}
	}

	void Update()
	{
		
	}
}
