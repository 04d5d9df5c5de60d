/*
 * Places the first-person hand models and switches the 3D driver model for up to two cars from
 * MAIN's Cars list. Start attaches each car's hands to its body and steering wheel, or destroys
 * them on low settings. LoadHand runs for each camera choice. Character3D is static, so the driver
 * lookups are kept and shared.
 */
using UnityEngine;

public class HandsGroup : MonoBehaviour
{
	public GameObject[] Hands = new GameObject[2];
	public GameObject[] HandsPoints = new GameObject[2];
	public static GameObject[] Character3D = new GameObject[2];
	string[] car_name = new string[2];
	Vector3 save_scale;

	public void LoadHand(int camera_i)
	{
		// The driver models are looked up only the first time. Later calls reuse the static array.
		if (Character3D[0] == null)
		{
			car_name[0] = string.Empty+GameObject.Find("MAIN").GetComponent<MainScript>().Cars[0].name;
			Character3D[0] = GameObject.Find(string.Empty+ car_name[0] + "/body/Others/Drivers");
			if (MainScript.curr_count_car == 2)
			{
				car_name[1] = string.Empty+GameObject.Find("MAIN").GetComponent<MainScript>().Cars[1].name;
				Character3D[1] = GameObject.Find(string.Empty+ car_name[1] + "/body/Others/Drivers");
			}
		}

		// On low settings this is skipped, because Start has destroyed the current car's hand
		// objects.
		if (PlayerPrefs.GetString("OptionPack") != "low")
		{
			for (int i = 0; i < 2; i++)
			{
				Hands[i].SetActive(false);
				HandsPoints[i].SetActive(false);
			}
		}

		// Camera indices 1 and 2 hide the current driver model and show its hands. Any other index
		// shows the driver.
		if (camera_i == 1 || camera_i == 2)
		{
			if (Character3D[MainScript.curr_car_id])
			{
				Character3D[MainScript.curr_car_id].SetActive(false);
			}
			if (PlayerPrefs.GetString("OptionPack") != "low")
			{
				Hands[MainScript.curr_car_id].SetActive(true);
				HandsPoints[MainScript.curr_car_id].SetActive(true);
			}
		}
		else
		{
			if (Character3D[MainScript.curr_car_id])
			{
				Character3D[MainScript.curr_car_id].SetActive(true);
			}
			if (MainScript.curr_count_car == 2)
			{
				// With two cars, the other car's driver model is hidden.
				if (MainScript.curr_car_id == 0) Character3D[1].SetActive(false);
				else Character3D[0].SetActive(false);
			}
		}
	}

	void Awake()
	{

	}

	void Start()
	{
		if (PlayerPrefs.GetString("OptionPack") == "low")
		{
			Destroy(Hands[MainScript.curr_car_id]);
			Destroy(HandsPoints[MainScript.curr_car_id]);
		}
		else
		{
			car_name[0] = string.Empty+GameObject.Find("MAIN").GetComponent<MainScript>().Cars[0].name;
			if (GameObject.Find(string.Empty+ car_name[0] + "/body/HandsPoints"))
			{
				// Assigning a parent keeps world scale and changes localScale, so the old local
				// scale is saved and restored after reparenting.
				save_scale = Hands[0].transform.localScale;
				Hands[0].transform.parent = GameObject.Find(string.Empty+ car_name[0] + "/body/HandsPoints").transform;
				Hands[0].transform.localPosition = new Vector3(0, 0, 0);
				Hands[0].transform.localRotation = new Quaternion(0, 0, 0, 0);
				Hands[0].transform.localScale = save_scale;
				save_scale = HandsPoints[0].transform.localScale;
				HandsPoints[0].transform.parent = GameObject.Find(string.Empty+ car_name[0] + "/body/SteeringWheelParent/child").transform;
				HandsPoints[0].transform.localPosition = new Vector3(0, 0, 0);
				HandsPoints[0].transform.localRotation = new Quaternion(0, 0, 0, 0);
				HandsPoints[0].transform.localScale = save_scale;
			}
			// The second car's name is read only when two cars are present. The condition below
			// checks both that and that the body path exists.
			if (MainScript.curr_count_car == 2) car_name[1] = string.Empty+ GameObject.Find("MAIN").GetComponent<MainScript>().Cars[1].name;
			if (MainScript.curr_count_car == 2 && GameObject.Find(string.Empty+ car_name[1] + "/body/HandsPoints"))
			{
				save_scale = Hands[1].transform.localScale;
				Hands[1].transform.parent = GameObject.Find(string.Empty+ car_name[1] + "/body/HandsPoints").transform;
				Hands[1].transform.localPosition = new Vector3(0, 0, 0);
				Hands[1].transform.localRotation = new Quaternion(0, 0, 0, 0);
				Hands[1].transform.localScale = save_scale;
				save_scale = HandsPoints[1].transform.localScale;
				HandsPoints[1].transform.parent = GameObject.Find(string.Empty+ car_name[1] + "/body/SteeringWheelParent/child").transform;
				HandsPoints[1].transform.localPosition = new Vector3(0, 0, 0);
				HandsPoints[1].transform.localRotation = new Quaternion(0, 0, 0, 0);
				HandsPoints[1].transform.localScale = save_scale;
			}
		}
	}

	public static void Set(string action)
	{
		switch (action)
		{
			case "character":
				break;
			case "hands":
				break;
		}
	}

	void Update()
	{
		
	}
}
