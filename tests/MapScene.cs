// Test scene builder for a map (scenes are not written): the objects a map scene holds and the map scripts look up.
using System;
using System.Globalization;
using EVP;
using UnityEngine;
using UnityEngine.UI;

public static class MapScene
{
	/// <summary>
	/// Scene key shared by Register and Load; the two must match, or Load asks for a scene that
	/// nothing registered.
	/// </summary>
	public const string Name = "map_1";
	/// <summary>
	/// The index is the car id used by the Car1, Car2 and CarTestDriveID prefs and by SetCar.
	/// MakeCar names each car after its entry (id 3 gives "GAZ66"), and Build sizes the prefab
	/// table by this length, so an id of 18 or more would index past it.
	/// </summary>
	public static readonly string[] CarNames = { "UAZ469", "NIVA", "UAZ452d", "GAZ66", "ZIL", "ZIL130", "KAMAZ", "TIGER", "PAZ", "URAL", "MAZ509", "KAMAZ6520", "ZIL4545", "TATRA813", "DT75", "KRAZ255", "MTZ80", "ZIS5" };

	/// <summary>
	/// Looked up by name on every access, so it reads the MAIN of whichever scene is loaded now,
	/// not a cached one from an earlier test.
	/// </summary>
	public static MainScript Main { get { return GameObject.Find("MAIN").GetComponent<MainScript>(); } }
	/// <summary>
	/// Slot 0 holds the first spawned car and slot 1 the second; the tests expect slot 1 to be null
	/// when only one car spawned.
	/// </summary>
	public static GameObject Car(int i) { return Main.Cars[i]; }
	/// <summary>
	/// There is no null check: if nothing is found at path, the GetComponent call throws.
	/// </summary>
	public static T Get<T>(string path) { return GameObject.Find(path).GetComponent<T>(); }

	// Reset, the game's statics, then the main menu once (its default Settings/Cars/Trailers data, premium check, weather "auto"), then the cars chosen.
	// beforeMenu: sets prefs the menu should see
	public static void Prepare(int car1 = 0, int car2 = -1, Action beforeMenu = null)
	{
		// The host is reset before any static below is touched, so nothing from an earlier test is
		// still loaded when they are replaced.
		EngineHost.Reset();
		// Invariant culture on the current and on new threads, so numbers parsed from or printed
		// into the JSON prefs, such as "1.2", read the same on any machine locale.
		CultureInfo.DefaultThreadCurrentCulture = CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		// Game statics outlive a scene load. Each test gets fresh two-slot arrays, one slot per
		// car, and the "null" text that the tests treat as no pending mission error.
		Missions.mission_id = new int[2]; Missions.prize = new int[2]; Missions.type_gryz = new int[2]; Missions.mission_start = new bool[2];
		Missions.start_Transform = new Transform[2]; Missions.end_Transform = new Transform[2]; Missions.error_message = "null";
		Ropes.activate_one_mission = false; Rope.ls_throt = 0; ls_minimap.privoz_id = 0; HandsGroup.Character3D = new GameObject[2];
		// Runs after the statics are reset but before the menu loads, so prefs set here are what
		// the menu's checks see.
		beforeMenu?.Invoke();
		Scenes.Register();
		EngineHost.LoadScene("MainMenu");
		EngineHost.Frame();
		// Written after the menu frame so the menu cannot overwrite them; -1 means no car, and
		// Build skips it.
		PlayerPrefs.SetInt("Car1", car1);
		PlayerPrefs.SetInt("Car2", car2);
	}

	// one field of a car in the Cars data (wheel, tuning, height, power, rope, beep)
	public static void SetCar(int id, string field, int value)
	{
		// Needs Prepare first, since the Cars JSON comes from the menu's defaults. The value is
		// stored as a string under the car's id key: SetCar(0, "wheel", 3) sets cars."0".wheel to
		// "3". Call it before Load, because MakeCar and the spawn read Cars while the scene is
		// built.
		var j = new JSONObject(PlayerPrefs.GetString("Cars"));
		j["cars"]["" + id].SetField(field, "" + value);
		PlayerPrefs.SetString("Cars", j.Print());
	}

	// car: called on each car template before it becomes a prefab; extra: adds objects while the scene is built
	public static void Register(Action<GameObject> car = null, Action extra = null) { EngineHost.RegisterScene(Name, () => Build(car, extra)); }

	// register, load the map (MainScript spawns the cars) and run one frame (Start, deferred Destroy)
	public static void Load(Action<GameObject> car = null, Action extra = null)
	{
		Register(car, extra);
		EngineHost.LoadScene(Name);
		EngineHost.Frame();
	}

	public static GameObject Obj(string name, GameObject parent = null, bool active = true)
	{
		return Scenes.Obj(name, parent, active);
	}
	/// <summary>
	/// Returns the new component; callers use .gameObject when they need the object itself.
	/// </summary>
	public static T Obj<T>(string name, GameObject parent = null, bool active = true) where T : Component { return Obj(name, parent, active).AddComponent<T>(); }

	// a trigger zone (made after the scene is loaded: Awake now, Start on the next frame)
	public static T Zone<T>(string name, Vector3 pos, bool active = true) where T : Component
	{
		// Created without a parent, so pos is a world position.
		var z = Obj(name, null, active);
		z.transform.position = pos;
		// A trigger collider; tests drive it through Enter and Exit messages rather than physics.
		z.AddComponent<BoxCollider>().isTrigger = true;
		return z.AddComponent<T>();
	}
	// a mission start point with its end point (inactive until a mission starts)
	public static MissionPoint Mission(int id, TypeGryz cargo, int prize)
	{
		// The end is built first, inactive and away from the point, so its transform can be handed
		// to the point below.
		var end = Zone<MissionEnd>("End" + id, new Vector3(100, 0, 100), false);
		end.mission_id = id;
		var p = Zone<MissionPoint>("Point" + id, new Vector3(20, 0, 20));
		p.mission_id = id; p._TypeGryz = cargo; p.prize = prize; p.EndPointTransform = end.transform;
		// One frame lets both zones run Start before a test enters them.
		EngineHost.Frame();
		return p;
	}
	// a fuel station holding size litres
	public static FuelBankCollider Station(float size)
	{
		var s = Zone<FuelBankCollider>("FuelStation", new Vector3(-20, 0, 0));
		// Capacity and current amount are both set to size, so the station starts full.
		s.SizeBank = s.curr_SizeBank = size;
		// The text sits under an inactive "Stats" object; the tests read that parent's active
		// state to see whether the station shows its stats.
		s.FuelStatsText = Obj<TextMesh>("Text", Obj("Stats", s.gameObject, false)).gameObject;
		EngineHost.Frame();
		return s;
	}

	/// <summary>
	/// Follows the body/Collider path that MakeCar builds; any object without it throws here.
	/// </summary>
	public static Collider Coll(GameObject car) { return car.transform.Find("body/Collider").GetComponent<Collider>(); }
	// what the engine sends when the car's "Collider" enters or leaves a zone
	public static void Enter(Component zone, GameObject car) { zone.SendMessage("OnTriggerEnter", Coll(car), SendMessageOptions.DontRequireReceiver); }
	/// <summary>
	/// Same message as Enter; DontRequireReceiver keeps a zone with no exit handler from raising an
	/// error.
	/// </summary>
	public static void Exit(Component zone, GameObject car) { zone.SendMessage("OnTriggerExit", Coll(car), SendMessageOptions.DontRequireReceiver); }

	static GameObject Button(string name, GameObject parent, bool active = true)
	{
		var b = Obj(name, parent, active);
		// Each button gets an Image, since the tests read and swap its sprite (benz0/benz1 on
		// FuelOpenButton).
		b.AddComponent<Image>(); b.AddComponent<Button>();
		return b;
	}
	static GameObject Prefab(string name, float scale = 1)
	{
		var g = Obj(name);
		// The scale is set on the prefab source, so every clone carries it; wheel3 is made at 1.3.
		g.transform.localScale = Vector3.one * scale;
		return EngineHost.MakePrefab(g);
	}
	static MissionCar Cargo(GameObject body)
	{
		// Six cargo slots, all hidden; the tests expect the cargo type to pick which one shows,
		// Gryz1 for fuel and Gryz4 for rockets.
		var mc = Obj<MissionCar>("missions-objects", body);
		mc.GryzObjs = new GameObject[6];
		for (int i = 0; i < 6; i++) mc.GryzObjs[i] = Obj("Gryz" + i, mc.gameObject, false);
		return mc;
	}

	// a car prefab with the children the scripts find (a tank: tracks, RTCTankController)
	static GameObject MakeCar(int id, bool tank, Action<GameObject> setup)
	{
		// Both variants share the id's name, the tank one with "Tank" appended, so the prefab
		// table keeps one of each per id.
		var car = Obj(CarNames[id] + (tank ? "Tank" : ""));
		var info = car.AddComponent<InfoCar>();
		info._TypeCar = tank ? TypeCar.Tank : TypeCar.Car;
		// Ids 3 and up are trucks except 16; the rest are light cars. Id 1 (NIVA) and id 16
		// (MTZ80) give Lender, and id 3 (GAZ66) gives Truck.
		info._ClassCar = id >= 3 && id != 16 ? ClassCar.Truck : ClassCar.Lender;
		info.fuel_tuns[5] = true;
		car.AddComponent<FuelTank>();
		if (tank) car.AddComponent<RTCTankController>();
		else
		{
			var vc = car.AddComponent<VehicleController>();
			// Base values the tests measure against: a drive force of 1000 becomes 1200 at power
			// 3, and half of that is the 600 expected for force to max slip. A speed of 15 counts
			// as above half of the top speed of 20.
			vc.maxSpeedForward = 20; vc.maxSpeedReverse = 8; vc.maxSteerAngle = 35; vc.maxDriveForce = 1000; vc.maxDriveSlip = 2; vc.driveForceToMaxSlip = 500; vc.tireFriction = 1;
			car.AddComponent<VehicleStandardInput>(); car.AddComponent<VehicleAudio>();
		}
		car.AddComponent<Rigidbody>(); car.AddComponent<AudioSource>();
		var wheels = Obj<DirtOnWheel>("Wheels", car).gameObject;
		// Each wheel name ends in its index. Even indexes sit on the left (x -1) and the first two
		// at the front (z 1.5), so i = 3, WheelRR-3, lands at (1, 0, -1.5).
		string[] wn = { "WheelFL-0", "WheelFR-1", "WheelRL-2", "WheelRR-3" };
		for (int i = 0; i < 4; i++)
		{
			var w = Obj(wn[i], wheels);
			w.transform.localPosition = new Vector3(i % 2 == 0 ? -1 : 1, 0, i < 2 ? 1.5f : -1.5f);
			w.AddComponent<WheelCollider>();
			// The wheel model chosen at spawn goes under "mirror"; the tests read it as that
			// child's first child.
			Obj("mirror", w);
		}
		var body = Obj("body", car);
		var tun = Obj("tuning", body);
		// Five tuning parts; the tests expect the parts a car has not bought to be removed at
		// spawn.
		for (int i = 1; i <= 5; i++) Obj("tuning" + i, tun);
		var others = Obj<GryazCar>("Others", body).gameObject;
		var smoke = Obj<Smoke>("Smoke", others);
		// Each of the two Normal and two Heavy slots gets its own emitter on the Smoke object.
		for (int i = 0; i < 2; i++) { smoke.Normal[i] = smoke.gameObject.AddComponent<ParticleEmitter>(); smoke.Heavy[i] = smoke.gameObject.AddComponent<ParticleEmitter>(); }
		Obj("RopeObjs", others);
		var rp = Obj("RopePoints", others);
		// Front and rear rope points sit 2.5 from the centre. The rear one matches "joint" below,
		// which the trailer test expects as the joint anchor.
		Obj("RopeFront", rp).transform.localPosition = new Vector3(0, 0, 2.5f);
		Obj("RopeRear", rp).transform.localPosition = new Vector3(0, 0, -2.5f);
		var rl = Obj("RearLight", Obj("HaloLight", Obj("Headlights", others)));
		Obj<Halo>("RearLight1", rl); Obj<Halo>("RearLight2", rl);
		Cargo(body);
		Obj("joint", body).transform.localPosition = new Vector3(0, 0, -2.5f);
		// Named "Collider", this is the one Coll finds and sends with the Enter and Exit messages.
		Obj<BoxCollider>("Collider", body).size = new Vector3(2, 2, 4);
		var cams = Obj("Cameras", body);
		Obj("Cam1", cams); Obj("Cam2", cams);
		Obj<Animation>("MainBone", body);
		// portable fuel tank: shown by the tanker body (tuning 5, on cars bought at that level)
		var fb = Obj("FuelBankPortable", car, false);
		fb.AddComponent<FuelBankPortable>().FuelCollider = Obj("ZoneCharge", fb, false);
		// transform.Find also reaches the inactive ZoneCharge made on the line above.
		var zc = fb.transform.Find("ZoneCharge").gameObject.AddComponent<FuelBankCollider>();
		zc.gameObject.AddComponent<BoxCollider>().isTrigger = true;
		// Its own bank of 100 starts empty, so it fills only from a station.
		zc.SizeBank = 100; zc.curr_SizeBank = 0;
		zc.FuelStatsText = Obj<TextMesh>("Text", Obj("FuelStats", fb, false)).gameObject;
		// The tuning value is read from Cars as this car is built, so SetCar(id, "tuning", 5) must
		// come before Load. Only then does tuning5 get the link to the portable tank, on both
		// variants.
		if (new JSONObject(PlayerPrefs.GetString("Cars"))["cars"]["" + id]["tuning"].ToString().Contains("5"))
			tun.transform.Find("tuning5").gameObject.AddComponent<ForTuningScript>().PortableFuelBank = fb;
		// Runs after every child exists, so a test's callback can alter any of them, and before
		// MakePrefab, so clones carry the change.
		setup?.Invoke(car);
		return EngineHost.MakePrefab(car);
	}

	static void Build(Action<GameObject> carSetup, Action extra)
	{
		var main = Obj("MAIN");
		main.AddComponent<Settings>().game = true;
		var ms = main.AddComponent<MainScript>();
		// prefabs
		int[] ids = { PlayerPrefs.GetInt("Car1", -1), PlayerPrefs.GetInt("Car2", -1), PlayerPrefs.HasKey("TestDrive") ? PlayerPrefs.GetInt("CarTestDriveID") : -1 };
		ms.CarsPrefab = new MainScript.CarsAll[CarNames.Length];
		// Every id gets an empty entry, so a lookup of an unspawned car finds a slot, not null.
		for (int i = 0; i < ms.CarsPrefab.Length; i++) ms.CarsPrefab[i] = new MainScript.CarsAll();
		foreach (int id in ids)
			if (id >= 0 && !ms.CarsPrefab[id].car) { ms.CarsPrefab[id].car = MakeCar(id, false, carSetup); ms.CarsPrefab[id].tank = MakeCar(id, true, carSetup); }
		ms.Wheels = new GameObject[6];
		// Wheel i is scaled 1 + 0.1·i, so wheel0 is 1 and wheel3 is 1.3.
		for (int i = 0; i < 6; i++) ms.Wheels[i] = Prefab("wheel" + i, 1 + i * 0.1f);
		// The truck test expects truckwheel0 on the front wheels and truckwheel1 on the rear.
		ms.WheelsTruck = new[] { Prefab("truckwheel0", 1.2f), Prefab("truckwheel1", 1.3f) };
		ms.Explosion = Prefab("Explosion");
		var tr = Obj("Trailer0");
		tr.AddComponent<Rigidbody>();
		var t = tr.AddComponent<Trailer>();
		for (int i = 0; i < 2; i++) { t.Wheels[i] = Obj<WheelCollider>("W" + i, tr); t.WheelsObj[i] = Obj("M" + i, tr); }
		Cargo(Obj("body", tr));
		// The same trailer prefab serves both the light-car and the truck lists.
		ms.Trailers = ms.Trailers_truck = new[] { EngineHost.MakePrefab(tr) };
		ms.CarsBeep = new[] { new AudioClip { name = "beep0" }, new AudioClip { name = "beep1" } };
		ms.ChangeCarSprite = new[] { new Sprite { name = "players" }, new Sprite { name = "change" } };
		// MAIN
		foreach (Type c in new[] { typeof(Smokes), typeof(Missions), typeof(ControlMobileUI), typeof(DownfallController), typeof(TimerMisssion), typeof(ProfilePlayer), typeof(RestartSpawn), typeof(FuelMain), typeof(Screenshot), typeof(PhotonView) })
			main.AddComponent(c);
		// Disabled here; the spawn test expects it enabled once the cars are spawned.
		main.GetComponent<ControlMobileUI>().enabled = false;
		ms.DownfallGameObject = new GameObject[3];
		for (int i = 0; i < 3; i++) ms.DownfallGameObject[i] = Obj<ParticleSystem>("Downfall" + i).gameObject;
		// All three start with emission off.
		foreach (var d in ms.DownfallGameObject) d.GetComponent<ParticleSystem>().enableEmission = false;
		var mm = Obj<ls_minimap>("minimap", main);
		mm.pl_map = Obj("players", mm.gameObject);
		mm.icons = new GameObject[6];
		for (int i = 0; i < 6; i++) { mm.icons[i] = Obj<Image>("icon" + i).gameObject; EngineHost.MakePrefab(mm.icons[i]); }
		Obj<Image>("privoz", Obj("icons", mm.gameObject));
		Obj("minimap_dummy");
		ms.MainOther = Obj("Other", main, false);
		Obj<Headlights>("Headlights", ms.MainOther);
		// controls
		var cc = Obj<Canvas>("CanvasControl").gameObject;
		ms.CanvasControl = cc;
		// Starts hidden; the tests expect it shown only when the driven car has a portable tank.
		ms.FuelButtonPublic = Button("FuelOpenButton", cc, false);
		main.GetComponent<FuelMain>().Benz = new[] { new Sprite { name = "benz0" }, new Sprite { name = "benz1" } };
		Button("ChangeCarButton", cc);
		var ui = main.GetComponent<ControlMobileUI>();
		ui.PauseWindow = Obj("PauseWindow", cc, false);
		ui.WDText = Obj<Text>("Text", Button("WDButton", cc));
		// The WD button is reached through its text's parent; together with the handbrake it forms
		// the pair of buttons for tanks.
		ms.DisableButtonTank = new[] { ui.WDText.transform.parent.gameObject, Button("HandbrakeButton", cc) };
		var mi = main.GetComponent<Missions>();
		// All three mission buttons start hidden; the tests expect entering a mission point to
		// show one of them.
		mi.SelectMissionButton = Button("SelectMissionButton", cc, false);
		mi.SelectMissionButtonNone = Button("SelectMissionButtonNone", cc, false);
		mi.SelectMissionButtonTrailer = Button("SelectMissionButtonTrailer", cc, false);
		var tm = main.GetComponent<TimerMisssion>();
		tm.TimerObj = Obj("Timer", cc, false);
		tm.TimerText = Obj<Text>("Text", tm.TimerObj);
		var sc = main.GetComponent<Screenshot>();
		sc.ScreenshotBtn = Button("ScreenshotButton", cc);
		sc.CanvasControlObj = cc;
		sc.CanvasScreenshot = Obj("CanvasScreenshot", null, false);
		sc.ScreenShotImg = Obj<Image>("Image", sc.CanvasScreenshot);
		sc.RandomTextScr = Obj<Text>("Text", sc.CanvasScreenshot);
		sc.Watermark = Obj("Watermark", null, false);
		// world
		var cam = Obj<Camera>("Main Camera");
		// The tag lets Camera.main find this camera, as the car-change test does.
		cam.tag = "MainCamera";
		cam.gameObject.AddComponent<CarCameras>(); cam.gameObject.AddComponent<CarCamerasController>();
		ms.MainCamera = cam;
		var ropes = Obj<Ropes>("Ropes");
		ropes.ButtonRope = Button("RopeButton", cc);
		Obj<Text>("Text", ropes.ButtonRope);
		ropes.Rope = new[] { new Sprite { name = "rope0" }, new Sprite { name = "rope1" } };
		// Two rope slots, each with its own LineRenderer.
		for (int i = 0; i < 2; i++) { ropes.RopesObjs[i] = Obj<Rope>("" + i, ropes.gameObject).gameObject; ropes.RopesObjs[i].AddComponent<LineRenderer>(); }
		Obj<FuelArrow>("RotateArrow2");
		// The mission arrow's mesh starts hidden; the tests expect it shown while the driven car
		// has a mission.
		Obj("ArrowMesh", Obj<Arrow>("Arrow").gameObject, false);
		Obj<Light>("Directional");
		var spawns = Obj("Spawns");
		for (int i = 0; i < 4; i++)
		{
			var s = Obj("Spawn" + i, spawns);
			// Spawn i sits at (10i, 1, -5i), turned 90i degrees, so Spawn1 is at (10, 1, -5)
			// facing 90; the tests expect the cars on these points.
			s.transform.position = new Vector3(i * 10, 1, -i * 5);
			s.transform.rotation = Quaternion.Euler(0, i * 90, 0);
		}
		var cm = Obj<ConnectInGame>("ConnectManager");
		cm.enabled = false;
		cm.ConnectionText = Obj<Text>("Text", cm.gameObject);
		cm.ReconectWindows = Obj("ReconectWindows", cm.gameObject, false);
		Obj<AndroidAdMobBannerInterstitial>("AdMobFullscreen");
		// Runs last, so the callback can find or extend everything built above.
		extra?.Invoke();
	}
}
