/*
 * Redraws the minimap once a second, but only while ControlMobileUI.pause_bool is true. Each
 * redraw first sets which cargo and delivery icons are visible for the current car. It then
 * replaces every player marker under pl_map with a new one placed by world position. LoadIcons
 * stores which cargo kinds a car's tuning level allows, and ChangeIcons marks the current car as
 * free or busy. LoadPlayers reads both.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class ls_minimap : MonoBehaviour
{	
	public static bool Map = true;
	
	public GameObject pl_map;
	public GameObject[] icons;
	
	/// <summary>
	/// Holds cars tagged "Car" first and then "CarMP", and room is made for six.
	/// </summary>
	GameObject[] players = new GameObject[6];
	private bool first_start = true;
	
	int PlCount;
	public float x1, y1;
	
	float a;

	
	public void Start()
	{
	}
	
	public void Update()
	{
		a += Time.deltaTime;
		// The timer resets to zero instead of subtracting one second, so leftover time is dropped.
		if (a > 1f) {
			a = 0.0f;
			if (ControlMobileUI.pause_bool) {
				LoadPlayers ();
			}
		}
	}
	
	/// <summary>
	/// Both arrays are indexed by car id, so MainScript.curr_car_id and car_id must be 0 or 1.
	/// PlayerData holds 1 when the car is busy. PlayerDataCarStatic holds six 0/1 flags in the
	/// order barrels, ices, lesopovals, coals, rocket, chem.
	/// </summary>
	int[] PlayerData = new int[2];
	int[][] PlayerDataCarStatic = new int[2][];
	public void LoadPlayers()
	{
		// Icon visibility is left unchanged while a "TestDrive" object exists, but the markers are
		// still redrawn.
		if (GameObject.Find ("TestDrive") == null) {
			for (int i = 0; i < 5; i++) {
				if (GameObject.Find ("minimap/icons/barrels" + i))
					GameObject.Find ("minimap/icons/barrels" + i).GetComponent<Image> ().enabled = false;
				if (GameObject.Find ("minimap/icons/ices" + i))
					GameObject.Find ("minimap/icons/ices" + i).GetComponent<Image> ().enabled = false;
				if (GameObject.Find ("minimap/icons/lesopovals" + i))
					GameObject.Find ("minimap/icons/lesopovals" + i).GetComponent<Image> ().enabled = false;
				if (GameObject.Find ("minimap/icons/coals" + i))
					GameObject.Find ("minimap/icons/coals" + i).GetComponent<Image> ().enabled = false;
				if (GameObject.Find ("minimap/icons/rocket" + i))
					GameObject.Find ("minimap/icons/rocket" + i).GetComponent<Image> ().enabled = false;
				if (GameObject.Find ("minimap/icons/chem" + i))
					GameObject.Find ("minimap/icons/chem" + i).GetComponent<Image> ().enabled = false;
			}
			
			// A busy car shows only its delivery icon, numbered by privoz_id, and falls back to
			// the unnumbered icon if no icon has that number.
			if (PlayerData [MainScript.curr_car_id] == 1) {
				if (GameObject.Find ("minimap/icons/privoz" + privoz_id)) {
					GameObject.Find ("minimap/icons/privoz" + privoz_id).GetComponent<Image> ().enabled = true;
				} else {
					GameObject.Find ("minimap/icons/privoz").GetComponent<Image> ().enabled = true;
				}
			} else {
				// The loop runs over the six flag slots, so an enabled cargo kind shows its icons
				// numbered 0 to 5.
				for (int i = 0; i < PlayerDataCarStatic [MainScript.curr_car_id].Length; i++) {
					if (PlayerDataCarStatic [MainScript.curr_car_id] [0] == 1 && GameObject.Find ("minimap/icons/barrels" + i))
						GameObject.Find ("minimap/icons/barrels" + i).GetComponent<Image> ().enabled = true;
					if (PlayerDataCarStatic [MainScript.curr_car_id] [1] == 1 && GameObject.Find ("minimap/icons/ices" + i))
						GameObject.Find ("minimap/icons/ices" + i).GetComponent<Image> ().enabled = true;
					if (PlayerDataCarStatic [MainScript.curr_car_id] [2] == 1 && GameObject.Find ("minimap/icons/lesopovals" + i))
						GameObject.Find ("minimap/icons/lesopovals" + i).GetComponent<Image> ().enabled = true;
					if (PlayerDataCarStatic [MainScript.curr_car_id] [3] == 1 && GameObject.Find ("minimap/icons/coals" + i))
						GameObject.Find ("minimap/icons/coals" + i).GetComponent<Image> ().enabled = true;
					if (PlayerDataCarStatic [MainScript.curr_car_id] [4] == 1 && GameObject.Find ("minimap/icons/rocket" + i))
						GameObject.Find ("minimap/icons/rocket" + i).GetComponent<Image> ().enabled = true;
					if (PlayerDataCarStatic [MainScript.curr_car_id] [5] == 1 && GameObject.Find ("minimap/icons/chem" + i))
						GameObject.Find ("minimap/icons/chem" + i).GetComponent<Image> ().enabled = true;
					
					// Hiding the delivery icons sits inside the loop, so it repeats for each cargo
					// slot.
					for (int j = 0; j < 15; j++) {
						if (GameObject.Find ("minimap/icons/privoz" + j))
							GameObject.Find ("minimap/icons/privoz" + j).GetComponent<Image> ().enabled = false;
					}
					if (GameObject.Find ("minimap/icons/privoz"))
						GameObject.Find ("minimap/icons/privoz").GetComponent<Image> ().enabled = false;
				}
			}
		}
		Transform _dummy = GameObject.Find("minimap_dummy").transform;
		
		GameObject[] coord = GameObject.FindGameObjectsWithTag ("Car");
		GameObject[] coord2 = GameObject.FindGameObjectsWithTag ("CarMP");
		
		PlCount = 0;
		foreach (GameObject PlayerCoord in coord) {
			players [PlCount] = PlayerCoord;
			PlCount++;
		}
		foreach (GameObject PlayerCoord2 in coord2) {
			players [PlCount] = PlayerCoord2;
			PlCount++;
		}
		
		for (int i = 0; i < pl_map.transform.childCount; i++) {
			// Destroy takes effect only after the current frame's updates, so childCount and the
			// indices stay stable while this loop runs.
			Destroy (pl_map.transform.GetChild (i).gameObject);
		}
		
		// Each marker uses the prefab in icons with the same index as its player, so icons needs
		// at least PlCount entries.
		for (int i = 0; i < PlCount; i++) {
			x1 = players [i].transform.position.x - _dummy.position.x;
			y1 = players [i].transform.position.z - _dummy.position.z;
			// Turns the world offset from minimap_dummy into map units: a car 100 units east of
			// the dummy lands 88.64 units right on the map, and world z becomes map y.
			float s = 0.8864f;
			
			float x2 = x1 * s;
			float y2 = y1 * s;
			
			GameObject go = (GameObject)Instantiate (icons [i]);
			go.transform.SetParent (pl_map.transform);
			go.transform.localPosition = new Vector3 (x2, y2, 0);
			go.transform.localScale = Vector3.one;
			// Negating the car's yaw around the map's z axis makes the marker turn with the car's
			// heading.
			go.transform.rotation = Quaternion.Euler (0, 0, -players [i].transform.rotation.eulerAngles.y);
		}
	}
	
	public void LoadIcons(int car_id, GameObject Car)
	{
		// The flag arrays are created only on the first call, so LoadIcons must run before
		// LoadPlayers takes the free branch.
		if (first_start) {
			first_start = false;
			PlayerData [0] = 0;
			PlayerData [1] = 0;
			PlayerDataCarStatic [0] = new int[6];
			PlayerDataCarStatic [1] = new int[6];
		}
		
		// Gets this car's saved tuning level from MainScript.jsonCars, using the car entry that
		// SelectCars gives for car_id, strips the quotes and parses it as an index. For example,
		// tuning "2" with barrels_tuns[2] true sets the barrels flag to 1. Each of the five checks
		// below repeats this lookup for a different cargo kind.
		if (Car.GetComponent<InfoCar> ().barrels_tuns [int.Parse (MainScript.jsonCars ["cars"] [string.Empty + GameObject.Find ("MAIN").GetComponent<MainScript> ().SelectCars [car_id]] ["tuning"].ToString ().Replace ("\"", string.Empty))]) {
			PlayerDataCarStatic [car_id][0] = 1;
		} else {
			PlayerDataCarStatic [car_id][0] = 0;
		}
		if (Car.GetComponent<InfoCar> ().icebox_tuns [int.Parse (MainScript.jsonCars ["cars"] [string.Empty + GameObject.Find ("MAIN").GetComponent<MainScript> ().SelectCars [car_id]] ["tuning"].ToString ().Replace ("\"", string.Empty))]) {
			PlayerDataCarStatic [car_id][1] = 1;
		} else {
			PlayerDataCarStatic [car_id][1] = 0;
		}
		if (Car.GetComponent<InfoCar> ().lesopoval_tuns [int.Parse (MainScript.jsonCars ["cars"] [string.Empty + GameObject.Find ("MAIN").GetComponent<MainScript> ().SelectCars [car_id]] ["tuning"].ToString ().Replace ("\"", string.Empty))]) {
			PlayerDataCarStatic [car_id][2] = 1;
		} else {
			PlayerDataCarStatic [car_id][2] = 0;
		}
		if (Car.GetComponent<InfoCar> ().coal_tuns [int.Parse (MainScript.jsonCars ["cars"] [string.Empty + GameObject.Find ("MAIN").GetComponent<MainScript> ().SelectCars [car_id]] ["tuning"].ToString ().Replace ("\"", string.Empty))]) {
			PlayerDataCarStatic [car_id][3] = 1;
		} else {
			PlayerDataCarStatic [car_id][3] = 0;
		}
		if (Car.GetComponent<InfoCar> ().rocket_tuns [int.Parse (MainScript.jsonCars ["cars"] [string.Empty + GameObject.Find ("MAIN").GetComponent<MainScript> ().SelectCars [car_id]] ["tuning"].ToString ().Replace ("\"", string.Empty))]) {
			PlayerDataCarStatic [car_id][4] = 1;
		} else {
			PlayerDataCarStatic [car_id][4] = 0;
		}
		if (Car.GetComponent<InfoCar> ().chem_tuns [int.Parse (MainScript.jsonCars ["cars"] [string.Empty + GameObject.Find ("MAIN").GetComponent<MainScript> ().SelectCars [car_id]] ["tuning"].ToString ().Replace ("\"", string.Empty))]) {
			PlayerDataCarStatic [car_id][5] = 1;
		} else {
			PlayerDataCarStatic [car_id][5] = 0;
		}
	}
	
	public void ChangeIcons(string action)
	{
		// Only "busy" marks the car busy, and any other action, including "free", clears it.
		switch (action) {
		case "free":
			PlayerData [MainScript.curr_car_id] = 0;
			break;
		case "busy":
			PlayerData [MainScript.curr_car_id] = 1;
			break;
		default:
			PlayerData [MainScript.curr_car_id] = 0;
			break;	
		}
	}

	/// <summary>
	/// Read by LoadPlayers to choose which numbered delivery icon to show while the car is busy.
	/// </summary>
	public static int privoz_id;
}
