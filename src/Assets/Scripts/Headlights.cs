/*
 * Controls the headlight halos of one or two cars from MAIN's Cars list. Start turns off both
 * rear-light Halo components on each car. It then either destroys the headlight objects on low
 * settings (id_stage 1) or shows only the current car's HaloLight group (id_stage 2).
 * EnableHeadlights selects the current car's halo again only in stage 2, and Bake switches the
 * current car's rear-light halos.
 */
using UnityEngine;

public class Headlights : MonoBehaviour
{
	GameObject car1_obj;
	GameObject car2_obj;
	GameObject car1_halo;
	GameObject car2_halo;
	GameObject car1_spot;
	GameObject car2_spot;
	Behaviour halo1;
	Behaviour halo2;
	int id_stage;

	void Start()
	{
		car1_obj = GameObject.Find("MAIN").GetComponent<MainScript>().Cars[0];
		if (MainScript.curr_count_car == 2) car2_obj = GameObject.Find("MAIN").GetComponent<MainScript>().Cars[1];

		// The built-in Halo component is fetched by type name and cast to Behaviour to switch
		// enabled.
		halo1 = (Behaviour)GameObject.Find(car1_obj.name + "/body/Others/Headlights/HaloLight/RearLight/RearLight1").GetComponent("Halo");
		halo1.enabled = false;
		halo1 = (Behaviour)GameObject.Find(car1_obj.name + "/body/Others/Headlights/HaloLight/RearLight/RearLight2").GetComponent("Halo");
		halo1.enabled = false;
		// The second car is checked only for RearLight1 before both rear lights are used.
		if (MainScript.curr_count_car == 2 && GameObject.Find(car2_obj.name + "/body/Others/Headlights/HaloLight/RearLight/RearLight1"))
		{
			halo2 = (Behaviour)GameObject.Find(car2_obj.name + "/body/Others/Headlights/HaloLight/RearLight/RearLight1").GetComponent("Halo");
			halo2.enabled = false;
			halo2 = (Behaviour)GameObject.Find(car2_obj.name + "/body/Others/Headlights/HaloLight/RearLight/RearLight2").GetComponent("Halo");
			halo2.enabled = false;
		}

		car1_halo = GameObject.Find(car1_obj.name + "/body/Others/Headlights/HaloLight");
		if (MainScript.curr_count_car == 2) car2_halo = GameObject.Find(car2_obj.name + "/body/Others/Headlights/HaloLight");

		if (PlayerPrefs.GetString("OptionPack") == "low")
		{
			Destroy(GameObject.Find(car1_obj.name + "/body/Others/Headlights"));
			if (MainScript.curr_count_car == 2) Destroy(GameObject.Find(car2_obj.name + "/body/Others/Headlights"));
			// Destroy takes effect after the current frame, so the rest of Start still runs.
			Destroy(gameObject);
			id_stage = 1;
		}
		else
		{
			car1_halo.SetActive(false);
			if (MainScript.curr_count_car == 2) car2_halo.SetActive(false);
			// Any car id other than 0 selects car2_halo, which needs a second car.
			if (MainScript.curr_car_id == 0) car1_halo.SetActive(true);
			else car2_halo.SetActive(true);
			id_stage = 2;
		}
	}

	public void EnableHeadlights()
	{
		if (id_stage == 2)
		{
			car1_halo.SetActive(false);
			if (MainScript.curr_count_car == 2) car2_halo.SetActive(false);
			if (MainScript.curr_car_id == 0) car1_halo.SetActive(true);
			else car2_halo.SetActive(true);
		}
		
	}

	/// <summary>
	/// Looks up the rear-light halos on each call and sets both to active for the current car.
	/// </summary>
	public void Bake(bool active)
	{
		if (MainScript.curr_car_id == 0)
		{
			halo1 = (Behaviour)GameObject.Find(car1_obj.name + "/body/Others/Headlights/HaloLight/RearLight/RearLight1").GetComponent("Halo");
			halo1.enabled = active;
			halo1 = (Behaviour)GameObject.Find(car1_obj.name + "/body/Others/Headlights/HaloLight/RearLight/RearLight2").GetComponent("Halo");
			halo1.enabled = active;
		}
		else
		{
			halo2 = (Behaviour)GameObject.Find(car2_obj.name + "/body/Others/Headlights/HaloLight/RearLight/RearLight1").GetComponent("Halo");
			halo2.enabled = active;
			halo2 = (Behaviour)GameObject.Find(car2_obj.name + "/body/Others/Headlights/HaloLight/RearLight/RearLight2").GetComponent("Halo");
			halo2.enabled = active;
		}
	}
	
	void Update()
	{
		
	}
}
