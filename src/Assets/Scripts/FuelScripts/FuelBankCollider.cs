/*
 * Moves fuel from this station's reserve into the current car's FuelTank while the car's collider
 * is inside the trigger. OnTriggerEnter starts a session: it stores the car in FuelTankObj and
 * sets start_timer. FixedUpdate then moves fuel every half second and ends the session when the
 * tank is full, or OnTriggerExit ends it early. If the car carries a FuelBankPortable, the same
 * session also fills that portable bank's ZoneCharge station and opens its panel through
 * FuelMain.Open. A non-null FuelTankObj marks the station as busy.
 */
using UnityEngine;

public class FuelBankCollider : MonoBehaviour
{
	[Header("Ёмкость цистерны")]
	public float SizeBank = 1f;

	/// <summary>
	/// Reserve left in the station, shown as curr_SizeBank/SizeBank on FuelStatsText.
	/// </summary>
	public float curr_SizeBank = 1f;

	public GameObject FuelStatsText;

	GameObject FuelStatsParent;
	GameObject FuelTankObj;
	string name_car;

	[HideInInspector]
	public bool fueltank_full;

	bool start_timer;
	float timer;
	float coef;

	bool start_timer_fuelbank;
	float timer_fuelbank;
	float coef_fuelbank;
	float curr_fuelbank;
	float size_fuelbank;

	float fuel_show_ads;
	bool show_ads;

	void Start()
	{
		FuelStatsText.GetComponent<TextMesh>().text = Mathf.RoundToInt(curr_SizeBank) + "/" + Mathf.RoundToInt(SizeBank);
		FuelStatsParent = FuelStatsText.transform.parent.gameObject;
	}

	void FixedUpdate()
	{
		if (start_timer)
		{
			// Наряд бак
			if (curr_SizeBank > 0 && FuelTankObj.GetComponent<FuelTank>().currentFuel < FuelTankObj.GetComponent<FuelTank>().tankCapacity)
			{
				// show_ads is set only on entry and cleared here, so the banner shows at most once
				// per session.
				if (FuelTankObj.GetComponent<FuelTank>().currentFuel >= fuel_show_ads && show_ads)
				{
					show_ads = false;
					GameObject.Find("AdMobFullscreen").GetComponent<AndroidAdMobBannerInterstitial>().ShowBanner();
					if(Settings.log)Debug.Log("Показываем рекламу");
				}

				timer += Time.deltaTime;
				if (timer >= 0.5f)
				{
					timer = 0;
					// Each half-second step moves one hundredth of tank capacity, capped by the
					// reserve. With capacity 60 and 0.4 left, it moves 0.4, so the reserve never
					// goes below zero.
					coef = Mathf.Min(FuelTankObj.GetComponent<FuelTank>().tankCapacity / 100, curr_SizeBank);
					FuelTankObj.GetComponent<FuelTank>().currentFuel += coef;
					curr_SizeBank -= coef;
					FuelStatsText.GetComponent<TextMesh>().text = Mathf.RoundToInt(curr_SizeBank) + "/" + Mathf.RoundToInt(SizeBank);
				}
			}

			// The step is not capped by the space left in the tank, so fuel can overshoot. For
			// example, 99.5 + 1 = 100.5 is caught here and clamped to capacity below.
			if((FuelTankObj.GetComponent<FuelTank>().currentFuel - FuelTankObj.GetComponent<FuelTank>().tankCapacity) >= 0)
			{ 
				fueltank_full = true;
			}

			if (fueltank_full)
			{
				FuelTankObj.GetComponent<FuelTank>().currentFuel = FuelTankObj.GetComponent<FuelTank>().tankCapacity;
				start_timer = false;
				FuelTankObj = null;
				fueltank_full = false;
				// Clearing name_car stops the later OnTriggerExit from matching this car.
				name_car = string.Empty;
				FuelStatsText.GetComponent<TextMesh>().text = string.Empty;
				FuelStatsParent.SetActive(false);
				if (start_timer_fuelbank)
				{
					start_timer_fuelbank = false;
					GameObject.Find("MAIN").GetComponent<FuelMain>().Open(0);
				}
				AndroidToast.ShowToastNotification(string.Empty + Lang.mess["fueltank_full"]);
				if (Settings.log)Debug.Log(string.Empty + Lang.mess["fueltank_full"]);
			}

			// Портативный бак
			if (start_timer_fuelbank)
			{
				// The portable bank's station is found by path on the current car on every step.
				curr_fuelbank = GameObject.Find(string.Empty +MainScript.curr_car.name + "/FuelBankPortable/ZoneCharge").GetComponent<FuelBankCollider>().curr_SizeBank;
				size_fuelbank = GameObject.Find(string.Empty +MainScript.curr_car.name + "/FuelBankPortable/ZoneCharge").GetComponent<FuelBankCollider>().SizeBank;
				if (curr_fuelbank < size_fuelbank)
				{
					timer_fuelbank += Time.deltaTime;
					if (timer_fuelbank >= 0.5f)
					{
						timer_fuelbank = 0;
						// The portable bank gets 0.05 per half second, capped by this station's
						// reserve.
						coef_fuelbank = Mathf.Min(0.05f, curr_SizeBank);
						GameObject.Find(string.Empty +MainScript.curr_car.name + "/FuelBankPortable/ZoneCharge").GetComponent<FuelBankCollider>().curr_SizeBank += coef_fuelbank;
						curr_SizeBank -= coef_fuelbank;
						FuelStatsText.GetComponent<TextMesh>().text = Mathf.RoundToInt(curr_SizeBank) + "/" + Mathf.RoundToInt(SizeBank);
						GameObject.Find(string.Empty +MainScript.curr_car.name + "/FuelBankPortable/FuelStats/Text").GetComponent<TextMesh>().text = Mathf.RoundToInt(curr_fuelbank) + "/" + Mathf.RoundToInt(size_fuelbank);
					}
					
				}
				else
				{
					start_timer_fuelbank = false;
					GameObject.Find("MAIN").GetComponent<FuelMain>().Open(0);
					AndroidToast.ShowToastNotification(string.Empty + Lang.mess["fuelbank_full"]);
				}
			}
		}
	}

	void OnTriggerEnter(Collider coll)
	{
		// Only a collider named "Collider" counts, and only when its grandparent is tagged Car and
		// is the current car.
		if (coll.name == "Collider" && coll.transform.parent.parent.tag == "Car" && coll.transform.parent.parent.name == MainScript.curr_car.name)
		{
			if (FuelTankObj == null)
			{
				show_ads = true;
				FuelStatsParent.SetActive(true);
				timer = 0;
				start_timer = true;
				name_car = MainScript.curr_car.name;
				FuelTankObj = MainScript.curr_car;
				// Registers this station on the car's FuelTank.
				FuelTankObj.GetComponent<FuelTank>().FuelBackCollider = gameObject;
				// GameObject.Find returns null when the car has no portable bank, so this tests
				// whether one is present.
				if (GameObject.Find(string.Empty+MainScript.curr_car.name + "/FuelBankPortable"))
				{
					start_timer_fuelbank = true;
					GameObject.Find("MAIN").GetComponent<FuelMain>().Open(1);
				}
				AndroidToast.ShowToastNotification(string.Empty + Lang.mess["fueltank_progress"]);
				if (Settings.log)Debug.Log(string.Empty + Lang.mess["fueltank_progress"]);
				// The ad point is halfway between current fuel and capacity. For example, capacity
				// 100 and fuel 20 give 80 / 2 + 20 = 60.
				fuel_show_ads = (FuelTankObj.GetComponent<FuelTank>().tankCapacity - FuelTankObj.GetComponent<FuelTank>().currentFuel) / 2;
				fuel_show_ads += FuelTankObj.GetComponent<FuelTank>().currentFuel;
			}
			else
			{
				// Another entry while a session is running only shows an error toast.
				AndroidToast.ShowToastNotification(string.Empty + Lang.mess["fueltank_error1"]);
				if (Settings.log)Debug.Log(string.Empty + Lang.mess["fueltank_error1"]);
			}
		}
	}

	void OnTriggerExit(Collider coll)
	{
		// Matches the car stored at entry, not the current car, so switching cars mid-session does
		// not end the session here.
		if (coll.name == "Collider" && coll.transform.parent.parent.tag == "Car" && coll.transform.parent.parent.name == name_car)
		{
			show_ads = false;
			if (GameObject.Find(string.Empty+MainScript.curr_car.name + "/FuelBankPortable"))
			{
				start_timer_fuelbank = false;
				GameObject.Find("MAIN").GetComponent<FuelMain>().Open(0);
			}
			FuelStatsText.GetComponent<TextMesh>().text = string.Empty;
			start_timer = false;
			FuelTankObj = null;
			FuelStatsParent.SetActive(false);
		}
	}
}
