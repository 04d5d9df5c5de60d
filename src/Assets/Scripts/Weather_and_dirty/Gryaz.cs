/*
 * Marks a zone with a surface type and optional rain or snow. When a car's collider enters, it
 * starts downfall unless the weather is "sun" and applies its TypeGryaz through the car's
 * GryazCar. On exit it returns downfall to the controller's default state and disables the surface
 * effect.
 */
using UnityEngine;

public class Gryaz : MonoBehaviour
{
	public enum StateDownfall
	{
		None,
		Rain,
		Snow,
	}

	public StateDownfall _StateDownfall;
	public TypeGryaz _StateTypeGryaz;

	void Start()
	{
		
	}

	void Update()
	{
		
	}

	void OnTriggerEnter(Collider coll)
	{		
		if (coll.transform.name == "Collider" && coll.transform.parent.parent.tag == "Car")
		{
			// The enum value is passed as a number: Rain is 1 and Snow is 2.
			if(_StateDownfall != StateDownfall.None && Settings.weater != "sun")GameObject.Find("MAIN").GetComponent<DownfallController> ().Enable (true, (int)_StateDownfall);
			GameObject.Find(string.Empty+ coll.transform.parent.parent.name + "/body/Others").GetComponent<GryazCar>().Enable(_StateTypeGryaz);
		}
	}

	void OnTriggerExit(Collider coll)
	{
		if (coll.transform.name == "Collider" && coll.transform.parent.parent.tag == "Car")
		{
			if(_StateDownfall != StateDownfall.None && Settings.weater != "sun")GameObject.Find("MAIN").GetComponent<DownfallController> ().Enable (false, (int)GameObject.Find("MAIN").GetComponent<DownfallController> ()._StateDefault);
			GameObject.Find(string.Empty+ coll.transform.parent.parent.name+ "/body/Others").GetComponent<GryazCar>().Disable();
		}
	}
}
