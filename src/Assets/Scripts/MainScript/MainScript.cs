/*
 * Sets up the driving scene: it picks one or two cars from saved preferences, spawns them, fits
 * wheels, tuning, ride height and engine power from the parsed car JSON, and switches control
 * between them. Awake resets the shared static state, reads the settings and the car list, and in
 * single-player spawns at once. In multiplayer, FirstSpawnCar("mp") is called from outside.
 * FirstSpawnCar runs each car through SettingWheels, SetTuning, ChangeHeight and ChangePowerCar,
 * then calls ChangeCar. ChangeCar hands input, cameras, fuel and UI from one car to the other
 * through DisableCar and EnableCar, and other scripts read the static curr_car and curr_car_id.
 */
using System.IO;
using System.Linq;
using EVP;
using UnityEngine;
using UnityEngine.UI;

/* MainScript */
public class MainScript : MonoBehaviour
{
	/// <summary>
	/// Index into Cars of the car being driven, 0 or 1. Awake sets it to 1 so that the first
	/// ChangeCar call turns it to 0.
	/// </summary>
	public static int curr_car_id = 1;
	/// <summary>
	/// Car ids from the saved selection, one or two entries, used as keys into jsonCars and as
	/// indexes into CarsPrefab.
	/// </summary>
	public int[] SelectCars;
	
	public Camera MainCamera;
	/// <summary>
	/// Spawned car objects, at the same indexes as SelectCars. ChangeCar wraps at 2, so it never
	/// uses more than two.
	/// </summary>
	public GameObject[] Cars = new GameObject[2];
    public GameObject[] Trailers = new GameObject[1];
	public GameObject[] Trailers_truck = new GameObject[0];
	public GameObject MainOther;
	public GameObject CanvasControl;
    public GameObject Explosion;
    public GameObject[] DownfallGameObject;
    public AudioClip[] CarsBeep;

    [System.Serializable]
    public class CarsAll
    {
		public GameObject car;
		public GameObject tank;
    }
    /// <summary>
    /// Indexed by car id. Each entry holds the ordinary prefab and the tank prefab for that id.
    /// </summary>
    public CarsAll[] CarsPrefab;
    public GameObject[] Wheels;
    public GameObject[] WheelsTruck;
	private Vector3 save_scale_wheel;
	/// <summary>
	/// Parsed car data. Numeric fields are stored as quoted strings, so every read strips the
	/// quotes before int.Parse.
	/// </summary>
	public static JSONObject jsonCars;
    public static JSONObject jsonCarsPay;
    public static JSONObject jsonSettings;
    public static JSONObject jsonTrailers;
	/// <summary>
	/// Number of spawned cars, 1 or 2. ChangeCar cycles only when it is above 1.
	/// </summary>
	public static int curr_count_car;
	public static GameObject curr_car;
	/// <summary>
	/// Stops FirstSpawnCar from spawning a second time. Awake resets it because statics live on
	/// across scene loads.
	/// </summary>
	public static bool spawn_car;
	public GameObject FuelButtonPublic;
	public static GameObject FuelButton;
	
	private LineRenderer[] MostCars = new LineRenderer[8];
	public GameObject[] DisableButtonTank;
    public Sprite[] ChangeCarSprite = new Sprite[2];
	public static bool multiplayer;

	private bool testdrive;

	// mp
	private GameObject NewPrefabCar;
	private bool first_car;
	private int time_car_id;
	private int car_height_level;
	// mp

    // Запуск
    void Start()
    {
		// Counts scene starts under the "help" key, so the help window appears on the first four
		// starts only.
		if (!PlayerPrefs.HasKey("help")) 
		{
			PlayerPrefs.SetInt("help", 1);
		}
		else 
		{
			PlayerPrefs.SetInt("help", PlayerPrefs.GetInt("help") + 1);
		}

		if (PlayerPrefs.GetInt("help") <= 4) AndroidMessage.Create(""+Lang.mess["attention"], ""+Lang.mess["help_window_map"]);

		Achievements.UnlockSteps("ACHIEVEMENT_ID_STEPS");
    }

    // Установка колес
	private void SettingWheels(string car_name, int curr_id_car)
    {
		// Car id 16 gets no wheel replacement at all, and no spare wheels either.
		if(curr_id_car != 16) 
		{
			bool truck = false;
			// Wheel style index into Wheels. Car 14 is forced to style 19, the same value
			// FirstSpawnCar uses to pick the tank prefab.
			int wheels_id = int.Parse(jsonCars["cars"]["" + curr_id_car]["wheel"].ToString().Replace("\"", ""));
			if(curr_id_car == 14)
			{
				wheels_id = 19;
			}
			int count_wheels = GameObject.Find(car_name + "/Wheels").transform.childCount; // кол-во колес
			
			// Only a Truck-class car with wheel style 0 uses the WheelsTruck prefabs. Any other
			// style uses Wheels even on a truck.
			if (GameObject.Find(car_name).GetComponent<InfoCar>()._ClassCar == ClassCar.Truck && wheels_id == 0)
			{ // если класс - грузовик, то выбираем колеса от грузовика
				truck = true;
			}

			Object ob = null; // новое колесо, которое заменит ту, что стоит в префабе

			bool truck2;
			// установка колес
			for (int i = 0; i < count_wheels; i++)
			{
				if (truck)
				{
					truck2 = true;
					// Car 13 puts the front truck wheel on every axle. Other trucks use
					// WheelsTruck[0] for children 0 and 1 and WheelsTruck[1] for the rest.
					if(curr_id_car == 13)
					{
						ob = Instantiate(WheelsTruck[0]);
						truck2 = false;
					}

					if(truck2)
					{
						if (i <= 1)
						{ // для передних колес
							ob = Instantiate(WheelsTruck[0]);
						}
						else
						{ // для задних колес
							ob = Instantiate(WheelsTruck[1]);
						}
					}
				}
				else
				{ // не грузовое авто
					ob = Instantiate(Wheels[wheels_id]);
				}

				GameObject temporary = (GameObject) ob;
				// The prefab scale is saved because reparenting changes the local scale. It is put
				// back after the new parent is set.
				save_scale_wheel = temporary.transform.localScale;
				// Each wheel goes under the "mirror" child of the matching Wheels child, so the
				// WheelCollider sits on that child's parent.
				temporary.transform.parent = GameObject.Find(car_name + "/Wheels/" + GameObject.Find(car_name + "/Wheels").transform.GetChild(i).name + "/mirror").transform;
				temporary.transform.localPosition = new Vector3(0,0,0);

				// Even-index wheels get a half-turn about Y, and odd-index wheels keep the
				// identity rotation.
				if (i % 2 == 0) temporary.transform.localRotation = new Quaternion(0, 180, 0, 0);
                else temporary.transform.localRotation = Quaternion.identity;

				temporary.transform.localScale = save_scale_wheel;
				// The collider radius grows with the wheel scale: a radius of 0.4 with x-scale 1.2
				// becomes 0.48. ChangeHeight later reads this scaled radius.
				temporary.transform.parent.parent.GetComponent<WheelCollider>().radius *= save_scale_wheel.x;
			}

			// Запаска
			if (GameObject.Find(car_name + "/body/tuning/tuning5/zapaska1") != null)
			{
				// The spare under tuning5 is checked first. The plain tuning path is used only
				// when no tuning5 spare exists.
				Zapaska(car_name, curr_id_car, "tuning5/zapaska1");
			}
            else if(GameObject.Find(car_name + "/body/tuning/zapaska1") != null)
            {
                Zapaska(car_name, curr_id_car, "zapaska1");
            }		

			if (GameObject.Find(car_name + "/body/tuning/tuning5/zapaska2") != null)
			{
				Zapaska(car_name, curr_id_car, "tuning5/zapaska2");
			}
            else if (GameObject.Find(car_name + "/body/tuning/zapaska2") != null)
            {
                Zapaska(car_name, curr_id_car, "zapaska2");
            }
		}
	}

	// Установка запаски
	private void Zapaska(string car_name, int curr_id_car, string dir)
	{
		// Spares always use the car's own Wheels style from JSON, without the truck or car-14
		// overrides used for the road wheels.
		Object ob = Instantiate(Wheels[int.Parse(jsonCars["cars"]["" + curr_id_car]["wheel"].ToString().Replace("\"", ""))]);
		GameObject temporary = (GameObject) ob;
		save_scale_wheel = temporary.transform.localScale;
		// dir is relative to body/tuning, for example "tuning5/zapaska1".
		temporary.transform.parent = GameObject.Find(car_name + "/body/tuning/"+dir).transform;
		temporary.transform.localPosition = new Vector3(0,0,0);
					
		temporary.transform.localRotation = Quaternion.identity;
		temporary.transform.localScale = save_scale_wheel;
	}

	// Установка тюнинга
	private void SetTuning(string car_name, int curr_id_car)
	{
		bool without_recavery = false;
		// Car 3 keeps only the single tuning set matching its level. Other cars keep every set
		// from 1 up to the level.
		if(curr_id_car == 3) without_recavery = true;

		// Tuning level, expected from 1 to 5. With level 2, most cars keep tuning1 and tuning2 and
		// lose 3 to 5, while car 3 keeps only tuning2.
		int tuns = int.Parse(jsonCars["cars"]["" + curr_id_car]["tuning"].ToString().Replace("\"", ""));

		for (int i = 0; i < 5; i++) 
		{
			if(without_recavery)
			{
				for(int j = 1; j <= 5; j++)
				{
					if(j == tuns) 
					{
						GameObject.Find(car_name + "/body/tuning/tuning"+ tuns).SetActive(true);
					} 
					else 
					{
						Destroy(GameObject.Find(car_name + "/body/tuning/tuning"+j));
					}
				}
			}
			else
			{
				for (int j = 1; j <= 5; j++)
				{
					if (j <= tuns) GameObject.Find(car_name + "/body/tuning/tuning" + j).SetActive(true);
					else Destroy(GameObject.Find(car_name + "/body/tuning/tuning" + j));
				}
			}
		}
	}

    // Скрипт перед запуском
    void Awake()
    {
		// Statics are reset on each scene load so values from an earlier session do not carry
		// over.
		spawn_car = false;
		curr_car_id = 1;
		curr_count_car = 0;
		curr_car = null;

		// The mere presence of the "multiplayer" key picks the mode. The control canvas stays
		// hidden until a car is spawned.
		if(PlayerPrefs.HasKey("multiplayer"))
		{
			multiplayer = true;
			GameObject.Find("CanvasControl").GetComponent<Canvas>().enabled = false;
			GameObject.Find("ConnectManager").GetComponent<ConnectInGame>().enabled = true;
			GameObject.Find("ChangeCarButton").GetComponent<Button>().image.sprite = ChangeCarSprite[0];

			Achievements.Unlock("ACHIEVEMENT_ID_MULTIPLAYER");
		}
		else
		{
			multiplayer = false;
			GameObject.Find("ChangeCarButton").GetComponent<Button>().image.sprite = ChangeCarSprite[1];
			// Single-player has no network manager, so it is removed from the scene.
			Destroy( GameObject.Find("ConnectManager") );
		}
		// The inspector reference is copied into a static so other scripts can reach the button
		// without an instance.
		FuelButton = FuelButtonPublic;

        // Загрузка настроек
        jsonSettings = new JSONObject(PlayerPrefs.GetString("Settings"));
        jsonTrailers = new JSONObject(PlayerPrefs.GetString("Trailers"));

        // Загрузка машин
        if (!PlayerPrefs.HasKey("Car2")) {
			// A missing second slot counts as empty, so a single selected car takes the one-car
			// branch below.
			PlayerPrefs.SetInt("Car2", -1);
		}

		// -1 marks an empty slot. If only one slot is filled, that car is used. If both are -1,
		// SelectCars[0] stays 0.
		if (PlayerPrefs.GetInt("Car1") == -1 || PlayerPrefs.GetInt("Car2") == -1) {
			SelectCars = new int[1];

			if (PlayerPrefs.GetInt("Car1") > -1) {
				SelectCars[0] = PlayerPrefs.GetInt("Car1");
			}
			if (PlayerPrefs.GetInt("Car2") > -1) {
				SelectCars[0] = PlayerPrefs.GetInt("Car2");
			}

			curr_count_car = 1;
        }
		else {
			SelectCars = new int[2];
			SelectCars[0] = PlayerPrefs.GetInt("Car1");
			SelectCars[1] = PlayerPrefs.GetInt("Car2");
			curr_count_car = 2;
        }

        // тест-драйв
        if (PlayerPrefs.HasKey("TestDrive"))
        {
            // массив машин
            SelectCars = new int[1];
            // A test drive replaces the normal selection with one car and removes the mission
            // entry points.
            SelectCars[0] = PlayerPrefs.GetInt("CarTestDriveID");
            curr_count_car = 1;
            Destroy(GameObject.Find("MissionsEnterExit"));
			testdrive = true;

			// The flag is deleted so that the next scene load goes back to the normal selection.
			PlayerPrefs.DeleteKey("TestDrive");
        }
        // тест-драйв

		// Парсинг
        jsonCars = new JSONObject(PlayerPrefs.GetString("Cars"));
        jsonCarsPay = new JSONObject(PlayerPrefs.GetString("CarsPay"));

        if (Settings.log && (jsonCars + "").Length > 0) print("PlayerPrefs -> Cars, успешно пропарсен. Кол-во машин: " + jsonCars["cars"].list.Count);

		// Multiplayer skips this and spawns later through FirstSpawnCar("mp").
		if(!PlayerPrefs.HasKey("multiplayer")) FirstSpawnCar();
	}

	// Спавн машин в одиночной игре
	public void FirstSpawnCar(string action = "single")
	{
		// Спавн машин город
		if (!spawn_car)
		{
			for (int i = 0; i < SelectCars.Length; i++)
			{
				// Wheel style 19 marks a car that spawns from its tank prefab.
				if (int.Parse(jsonCars["cars"]["" + SelectCars[i]]["wheel"].ToString().Replace("\"", "")) == 19) NewPrefabCar = this.CarsPrefab[SelectCars[i]].tank;
				else NewPrefabCar = this.CarsPrefab[SelectCars[i]].car;

				GameObject newcar;
				if(action == "mp")
				{
					// In "mp" mode the car is created over the network by prefab name, which is
					// why newcar's name is reset to the prefab name below.
					newcar = PhotonNetwork.Instantiate(NewPrefabCar.name, transform.position, transform.rotation, 0);
					ConnectInGame.connected = true;
				}
				else
				{
					newcar = (GameObject) Instantiate(NewPrefabCar);
				}

				// The first car this component spawns is tagged "Car" and every later one "CarMP".
				// EnableCar and DisableCar move the tag as control changes.
				if(!first_car)
				{
					first_car = true;
					newcar.tag = "Car";
				}
				else
				{
					newcar.tag = "CarMP";
				}

				GameObject.Find("CanvasControl").GetComponent<Canvas>().enabled = true;
				newcar.transform.name = NewPrefabCar.name;
				Cars[i] = newcar;
				TypeCar type = Cars[i].GetComponent<InfoCar>()._TypeCar;

				// Single-player puts car i at Spawn i. Multiplayer picks a random point from
				// Spawn0 to Spawn3.
				if(!PlayerPrefs.HasKey("multiplayer"))
				{
					Cars[i].gameObject.transform.position = GameObject.Find("Spawns/Spawn" + i).transform.position;
					Cars[i].gameObject.transform.rotation = GameObject.Find("Spawns/Spawn" + i).transform.rotation;
				}
				else
				{
					int spawn_id = Random.Range(0,4);
					Cars[i].gameObject.transform.position = GameObject.Find("Spawns/Spawn" + spawn_id).transform.position;
					Cars[i].gameObject.transform.rotation = GameObject.Find("Spawns/Spawn" + spawn_id).transform.rotation;
				}

				if (type == TypeCar.Car)
				{
					// SettingWheels must run before ChangeHeight, because the height step reads
					// the collider radius that wheel fitting has just scaled.
					SettingWheels(Cars[i].gameObject.name, SelectCars[i]); // установка колес
					SetTuning(Cars[i].gameObject.name, SelectCars[i]); // установка тюнинга
					ChangeHeight(Cars[i].gameObject.name, SelectCars[i]); // установка высоты
                    ChangePowerCar(Cars[i].gameObject.name, SelectCars[i]); // установка мощности

					// блоки для глушей и ящики для инструментов легковых
					GameObject.Find("MAIN").GetComponent<Smokes>().Set(Cars[i].gameObject.name, i);
					// A rope value of 0 removes the rope objects. Non-Car types always lose them
					// in the else branch.
					if (int.Parse(jsonCars["cars"]["" + SelectCars[i]]["rope"].ToString().Replace("\"", "")) == 0)
					{ // если нету троса
						Destroy(GameObject.Find(Cars[i].name + "/body/Others/RopeObjs"));
					}
				}
				else
				{
					SetTuning(Cars[i].gameObject.name, SelectCars[i]); // установка тюнинга
					ChangeHeight(Cars[i].gameObject.name, SelectCars[i]); // установка высоты

					// блоки для глушей и ящики для инструментов легковых
					GameObject.Find("MAIN").GetComponent<Smokes>().Set(Cars[i].gameObject.name, i);
					// нету троса у грузовиков
					Destroy(GameObject.Find(Cars[i].name + "/body/Others/RopeObjs"));
				}

				GameObject.Find("MAIN/minimap").GetComponent<ls_minimap>().LoadIcons(i, Cars[i]);
			}

            // Загрузка наземки (врубается control в UI камере)
            MainOther.SetActive(true);
			// "none" skips the dirt reset and the button reload. With two cars, curr_car_id goes
			// from 1 to 0, so the first car gets control.
			ChangeCar("none");

			GetComponent<ControlMobileUI>().enabled = true;
			CanvasControl.SetActive(true);

			spawn_car = true;
		}
	}

    // Изменение мощности машины
    public void ChangePowerCar(string name, int car_id)
    {
        // Power level 1 to 5 maps to a 10 to 40 percent boost. Any other value gives 0.
        int power = int.Parse(jsonCars["cars"]["" + car_id]["power"].ToString().Replace("\"", "")); // мощность
        int power_new = 0; // фактическая мощность (по сравнению в легковой)
        switch (power)
        {
            case 1:
                power_new = 10;
                break;
            case 2:
                power_new = 15;
                break;
            case 3:
                power_new = 20;
                break;
            case 4:
                power_new = 30;
                break;
            case 5:
                power_new = 40;
                break;
            default:
                power_new = 0;
                break;
        }

        float save = 0; // сохраняем новое значение драйва
        // With maxDriveForce 1000 and level 3, the boost is 1000/100*20 = 200, so the force
        // becomes 1200.
        save = GameObject.Find("" + name).GetComponent<VehicleController>().maxDriveForce / 100 * power_new;
        GameObject.Find("" + name).GetComponent<VehicleController>().maxDriveForce += save; // присваиваем указанную власть

        // The slip threshold is half of the boosted force, 600 in the example above.
        save = GameObject.Find("" + name).GetComponent<VehicleController>().maxDriveForce / 2;
        GameObject.Find("" + name).GetComponent<VehicleController>().driveForceToMaxSlip = save;
    }

	// Менять машину
	public void ChangeCarOrPlayerList() {
		if(PlayerPrefs.HasKey("multiplayer")) GameObject.Find("ConnectManager").GetComponent<PlayerList>().Window();
		else ChangeCar("load");
	}

	/// <summary>
	/// Cycles between the two spawned cars, or stays on index 0 when there is only one.
	/// </summary>
	public void ChangeCar(string action = "load") {
		// список машин
		if (curr_count_car > 1) {
			// The car losing control is disabled before the index moves on.
			DisableCar(Cars[curr_car_id]);
			
			curr_car_id++;
			if (curr_car_id >= 2) curr_car_id = 0;
		} else {
			curr_car_id = 0;
		}

		// грязь
		if(action == "load") GameObject.Find("" + curr_car.name + "/Wheels").GetComponent<DirtOnWheel>().DisableAllDirt(true);

		// Включение машины
		EnableCar(Cars[curr_car_id]);

        // дождь
        if (Settings.weater != "sun") gameObject.GetComponent<DownfallController>().ChangeCar();

        // обновление кнопок
        if (action == "load") GameObject.Find("MAIN").GetComponent<ControlMobileUI>().LoadWD("load");

		// Загрузка камер
		Camera.main.GetComponent<CarCamerasController>().LoadCamera(Cars[curr_car_id].transform);

		// Загрузка стрелки заданий
		if (GameObject.Find("" + curr_car.name + "/body/missions-objects"))
		{
			// The mission arrow is shown only when the new car carries a mission with a non-zero
			// id.
			if (GameObject.Find("" + curr_car.name + "/body/missions-objects").GetComponent<MissionCar>().mission_id != 0)
			{
				GameObject.Find("Arrow").GetComponent<Arrow>().ArrowEnable(true);
			}
			else
			{
				GameObject.Find("Arrow").GetComponent<Arrow>().ArrowEnable(false);
			}
		}

		// Выход из машины если была
		GameObject.Find("MAIN").GetComponent<Missions>().EnableButton(false, false, false);
	}


	//
	//  Смена высоты машины
	//
	private void ChangeHeight(string name, int select_car_id)
	{
		// multiplayer
		if(Cars[0] && Cars[0].name == name) time_car_id = 0;
		// Records which spawned index this car name belongs to.
		if(Cars[1] && Cars[1].name == name) time_car_id = 1;
		//

		Vector3 position;
		float height = 0;

		if (GameObject.Find("" + name).GetComponent<InfoCar>()._TypeCar == TypeCar.Car) {
			// Only Car types get extra lift of one fifth of the front-left wheel radius: a 0.5
			// radius adds 0.1.
			height = GameObject.Find("" + name + "/Wheels/WheelFL-0").GetComponent<WheelCollider>().radius / 5;
		}
		position = GameObject.Find("" + name + "/body").transform.localPosition;
		// Each height level raises the body by 0.02, so level 3 adds 0.06 on top of the wheel
		// lift.
		position.y += 0.02f * int.Parse(jsonCars["cars"][""+select_car_id]["height"].ToString().Replace("\"", ""));
		position.y += height;
		GameObject.Find("" + name + "/body").transform.localPosition = position;
	}

	/// <summary>
	/// Turns off input for the given car by type, marks it as not driven for fuel, and switches off
	/// its portable fuel can if it has one.
	/// </summary>
	private void DisableCar(GameObject car) {
		TypeCar type = car.GetComponent<InfoCar>()._TypeCar;

		if (type == TypeCar.Car) {
            ControlMobileUI.ResetVars(TypeCar.Car);
			car.GetComponent<VehicleStandardInput>().enabled = false;
		} else {
			car.GetComponent<RTCTankController>().enabled = false;
		}

		car.tag = "CarMP";

		car.GetComponent<FuelTank>().disable_car = true;

        if (car.transform.Find("FuelBankPortable"))
        {
            (car.transform.Find("FuelBankPortable")).GetComponent<FuelBankPortable>().Check(false);
        }
	}

	/// <summary>
	/// Sets curr_car first, because the later steps and other scripts read it.
	/// </summary>
	private void EnableCar(GameObject car) {
		curr_car = car;
		TypeCar type = car.GetComponent<InfoCar>()._TypeCar;

		if(!car.activeInHierarchy) 
		{
			car.SetActive(true);
		}

		GameObject.Find("MAIN").GetComponent<ControlMobileUI>().LoadHandbrake();

		if (type == TypeCar.Car) {
			// Tank-only buttons are shown for cars and hidden for tanks.
			for (int i = 0; i < DisableButtonTank.Length; i++) DisableButtonTank[i].SetActive(true);
            
			// Water cars do not get their input component enabled here.
			if(!car.GetComponent<InfoCar>().water_car) car.GetComponent<VehicleStandardInput>().enabled = true;
		} else {
			for (int i = 0; i < DisableButtonTank.Length; i++) DisableButtonTank[i].SetActive(false);

			if(!car.GetComponent<InfoCar>().water_car) car.GetComponent<RTCTankController>().enabled = true;
		}

		// автомобильная
		if (Camera.main.GetComponent<CarCameras>().target == null)
		{
			// The camera is bound to this car only when it has no target yet. ChangeCar then
			// reloads the cameras for the new car.
			Camera.main.GetComponent<CarCamerasController>().SetCamera(0, car.transform, true);
		}

		// обход вылетающих машин
		if (!MainCamera.isActiveAndEnabled)
		{
			MainCamera.gameObject.SetActive(true);
		}

		// проверка троса
		GameObject.Find("Ropes").GetComponent<Ropes>().CheckRope();

		// подсветка фар
		if (GameObject.Find("MAIN/Other/Headlights")) GameObject.Find("MAIN/Other/Headlights").GetComponent<Headlights>().EnableHeadlights();

		// подсветка глуша
		GameObject.Find("MAIN").GetComponent<Smokes>().EnableSmoke(curr_car_id);

		// стрелка вождения
		GameObject.Find("RotateArrow2").GetComponent<FuelArrow>().SetArrow();

		car.tag = "Car";

		car.GetComponent<FuelTank>().disable_car = false;

		// The tuning level indexes InfoCar.fuel_tuns to decide whether the portable fuel can is
		// active for this car.
		int tuns = int.Parse(jsonCars["cars"]["" + SelectCars[curr_car_id]]["tuning"].ToString().Replace("\"", ""));

        if (curr_car.GetComponent<InfoCar>().fuel_tuns[tuns] == true && car.transform.Find("FuelBankPortable"))
        {
            car.transform.Find("FuelBankPortable").GetComponent<FuelBankPortable>().Check(true);
        }
    }

	// параметры машины
	public static void CheckParamsCar()
	{
		// Needs curr_car to be set. For Car types, negative speed and steering limits are raised
		// to 0.2, and negative force and slip values to 0. Tanks are left unchanged.
		TypeCar type = curr_car.GetComponent<InfoCar>()._TypeCar;
		if (type == TypeCar.Car) {
			if (curr_car.GetComponent<VehicleController>().maxSpeedForward < 0) {
				curr_car.GetComponent<VehicleController>().maxSpeedForward = 0.2f;
			}

			if (curr_car.GetComponent<VehicleController>().maxSpeedReverse < 0) {
				curr_car.GetComponent<VehicleController>().maxSpeedReverse = 0.2f;
			}

			if (curr_car.GetComponent<VehicleController>().maxSteerAngle < 0) {
				curr_car.GetComponent<VehicleController>().maxSteerAngle = 0.2f;
			}

			if (curr_car.GetComponent<VehicleController>().maxDriveForce < 0) {
				curr_car.GetComponent<VehicleController>().maxDriveForce = 0;
			}

			if (curr_car.GetComponent<VehicleController>().maxDriveSlip < 0) {
				curr_car.GetComponent<VehicleController>().maxDriveSlip = 0;
			}

			if (curr_car.GetComponent<VehicleController>().driveForceToMaxSlip < 0) {
				curr_car.GetComponent<VehicleController>().driveForceToMaxSlip = 0;
			}
		}
	}

    void Update() {
        
    }
}
