// Map: car spawn, car switch, cargo missions, timed missions, trailers, fuel.
using System.Linq;
using EVP;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MapTests
{
	/// <summary>
	/// Fails if the host recorded any exception, with the whole log as the message so the failure
	/// shows what ran.
	/// </summary>
	static void NoErrors() { Assert.True(EngineHost.Exceptions.Count == 0, string.Join("\n", EngineHost.Log)); }
	/// <summary>
	/// GameObject.Find returns only active objects, so null here means missing or inactive.
	/// </summary>
	static GameObject F(string path) { return GameObject.Find(path); }
	/// <summary>
	/// Unlike F, transform.Find also returns inactive children, so null here means the child was
	/// removed; the tuning and winch checks rely on that.
	/// </summary>
	static GameObject Child(GameObject g, string path) { Transform t = g.transform.Find(path); return t ? t.gameObject : null; }
	/// <summary>
	/// Values in the saved settings are JSON strings, so the quotes are stripped before parsing; a
	/// missing field throws.
	/// </summary>
	static int Save(string field) { return int.Parse(new JSONObject(PlayerPrefs.GetString("Settings"))["settings"]["save"][field].ToString().Replace("\"", "")); }
	static Missions Missions { get { return MapScene.Get<Missions>("MAIN"); } }

	// a mission taken by car 0 that can carry the cargo (size factor 1.2)
	static MissionPoint Take(TypeGryz cargo, bool trailer)
	{
		MapScene.Prepare(0);
		MapScene.Load();
		InfoCar info = MapScene.Car(0).GetComponent<InfoCar>();
		info.barrels_tuns[0] = info.rocket_tuns[0] = true;
		info.size_factor = 1.2f;
		// Prize 100 with size factor 1.2 is the base the trailer test multiplies: 100 × 1.5 × 1.2
		// = 180.
		MissionPoint p = MapScene.Mission(5, cargo, 100);
		MapScene.Enter(p, MapScene.Car(0));
		Missions.SelectionMission(trailer);
		return p;
	}

	[Fact]
	public void Spawn_TwoCars_WheelsTuningHeightPowerWinchFromCarsData()
	{
		MapScene.Prepare(0, 1);
		// SetCar must come before Load, because the prefabs and the spawn read Cars while the
		// scene builds.
		MapScene.SetCar(0, "wheel", 3); MapScene.SetCar(0, "tuning", 2); MapScene.SetCar(0, "height", 2); MapScene.SetCar(0, "power", 3); MapScene.SetCar(0, "rope", 1);
		MapScene.SetCar(1, "power", 5);
		MapScene.Load();
		NoErrors();
		GameObject a = MapScene.Car(0), b = MapScene.Car(1);
		Assert.Equal("UAZ469", a.name); Assert.Equal("NIVA", b.name);
		Assert.Equal(F("Spawns/Spawn0").transform.position, a.transform.position);
		Assert.Equal(F("Spawns/Spawn1").transform.position, b.transform.position);
		Assert.Equal(F("Spawns/Spawn1").transform.rotation, b.transform.rotation);
		// the bought wheel (model scaled 1.3) under every mirror, the collider radius scaled with it
		foreach (Transform w in a.transform.Find("Wheels"))
		{
			// wheel3 is the model made at scale 1.3, which pairs with the 0.65 radius.
			Assert.Equal("wheel3(Clone)", w.Find("mirror").GetChild(0).name);
			Assert.Equal(0.65f, w.GetComponent<WheelCollider>().radius, 3);
		}
		Assert.Equal("wheel0(Clone)", b.transform.Find("Wheels/WheelRR-3/mirror").GetChild(0).name);
		// tuning parts up to the level, the others removed
		Assert.NotNull(Child(a, "body/tuning/tuning1")); Assert.NotNull(Child(a, "body/tuning/tuning2"));
		Assert.Null(Child(a, "body/tuning/tuning3")); Assert.Null(Child(b, "body/tuning/tuning1"));
		// height: 0.02 a level plus a fifth of the wheel radius
		Assert.Equal(0.04f + 0.13f, a.transform.Find("body").localPosition.y, 3);
		Assert.Equal(0.1f, b.transform.Find("body").localPosition.y, 3);
		// power: level 3 +20 %, level 5 +40 %; force to max slip is half of it
		Assert.Equal(1200f, a.GetComponent<VehicleController>().maxDriveForce, 1);
		Assert.Equal(600f, a.GetComponent<VehicleController>().driveForceToMaxSlip, 1);
		Assert.Equal(1400f, b.GetComponent<VehicleController>().maxDriveForce, 1);
		// winch objects only with a winch
		Assert.NotNull(Child(a, "body/Others/RopeObjs")); Assert.Null(Child(b, "body/Others/RopeObjs"));
		// the first car is driven, the second waits
		Assert.Same(a, MainScript.curr_car);
		Assert.Equal("Car", a.tag); Assert.Equal("CarMP", b.tag);
		Assert.True(a.GetComponent<VehicleStandardInput>().enabled); Assert.False(b.GetComponent<VehicleStandardInput>().enabled);
		Assert.True(MapScene.Get<ControlMobileUI>("MAIN").enabled);
	}

	[Fact]
	public void Spawn_TestDrive_OneTruckWithTruckWheelsAndOnlyItsBody()
	{
		MapScene.Prepare(0, 1);
		// Set after Prepare, so the menu never sees them and Build reads them at load.
		PlayerPrefs.SetInt("TestDrive", 1); PlayerPrefs.SetInt("CarTestDriveID", 3);
		MapScene.SetCar(3, "tuning", 2);
		// Adds a MissionsEnterExit object so the test can check that a test drive removes it.
		MapScene.Load(extra: () => MapScene.Obj("MissionsEnterExit"));
		NoErrors();
		GameObject car = MapScene.Car(0);
		Assert.Equal("GAZ66", car.name);
		Assert.Null(MapScene.Car(1)); Assert.Equal(1, MainScript.curr_count_car);
		Assert.False(PlayerPrefs.HasKey("TestDrive"));
		Assert.Null(F("MissionsEnterExit"));
		// GAZ66 wears only the body of its level
		Assert.Null(Child(car, "body/tuning/tuning1")); Assert.NotNull(Child(car, "body/tuning/tuning2")); Assert.Null(Child(car, "body/tuning/tuning3"));
		// a truck on stock wheels: truck wheels, front and rear models
		Assert.Equal("truckwheel0(Clone)", car.transform.Find("Wheels/WheelFR-1/mirror").GetChild(0).name);
		Assert.Equal("truckwheel1(Clone)", car.transform.Find("Wheels/WheelRL-2/mirror").GetChild(0).name);
	}

	[Fact]
	public void Spawn_OneCarFromCar2_HelpOnlyFirstFourTimes_SettingsApplied()
	{
		// With Car1 at -1, the NIVA from Car2 spawns alone and takes slot 0.
		MapScene.Prepare(-1, 1);
		// Edited after the menu wrote its default Settings. Volume "false" is expected to pause
		// audio, and texture quality "2" to give a limit of 3.
		var j = new JSONObject(PlayerPrefs.GetString("Settings"));
		j["settings"]["game"].SetField("volume", "false");
		j["settings"]["game"].SetField("quality_texture", "2");
		PlayerPrefs.SetString("Settings", j.Print());
		// Five loads in one test; the help window is expected on the first four only.
		for (int i = 0; i < 5; i++) MapScene.Load();
		NoErrors();
		Assert.Equal("NIVA", MapScene.Car(0).name);
		Assert.Equal(1, MainScript.curr_count_car);
		string help = Lang.mess["attention"] + ": " + Lang.mess["help_window_map"];
		Assert.Equal(4, AndroidMessage.shown.Count(m => m == help));
		Assert.True(AudioListener.pause);
		Assert.Equal(3, QualitySettings.masterTextureLimit);
	}

	[Fact]
	public void ChangeCar_HandsEverythingToTheOtherCar()
	{
		MapScene.Prepare(0, 1);
		// Winch level 2 on car a is expected to read "6 m."; tuning 5 on car b makes it a tanker.
		MapScene.SetCar(0, "rope", 2); MapScene.SetCar(1, "tuning", 5);
		MapScene.Load();
		GameObject a = MapScene.Car(0), b = MapScene.Car(1);
		Assert.Equal("6 m.", F("RopeButton/Text").GetComponent<Text>().text);
		Assert.Null(F("FuelOpenButton"));
		// Set on b so the mission arrow appears once b is driven.
		Child(b, "body/missions-objects").GetComponent<MissionCar>().mission_id = 4; // the other car is on a mission
		MapScene.Main.ChangeCarOrPlayerList();
		// One frame follows this switch; the switch back at the end is checked without one.
		EngineHost.Frame();
		NoErrors();
		Assert.Same(b, MainScript.curr_car); Assert.Equal(1, MainScript.curr_car_id);
		Assert.Equal("CarMP", a.tag); Assert.Equal("Car", b.tag);
		Assert.False(a.GetComponent<VehicleStandardInput>().enabled); Assert.True(b.GetComponent<VehicleStandardInput>().enabled);
		Assert.True(a.GetComponent<FuelTank>().disable_car); Assert.False(b.GetComponent<FuelTank>().disable_car);
		Assert.Same(b.transform, Camera.main.GetComponent<CarCameras>().target);
		Assert.False(Child(a, "body/Others/Headlights/HaloLight").activeSelf); Assert.True(Child(b, "body/Others/Headlights/HaloLight").activeSelf);
		Assert.False(Child(a, "body/Others/Smoke").activeSelf); Assert.True(Child(b, "body/Others/Smoke").activeSelf);
		Assert.Same(b.GetComponent<FuelTank>(), FuelArrow.FuelTankScript);
		Assert.Null(F("RopeButton"));          // no winch
		Assert.NotNull(F("Arrow/ArrowMesh"));  // its mission arrow
		Assert.NotNull(F("FuelOpenButton"));   // a tanker: its portable tank
		Assert.Equal("RWD/AWD", MapScene.Get<ControlMobileUI>("MAIN").WDText.text);
		MapScene.Main.ChangeCarOrPlayerList();
		NoErrors();
		Assert.Same(a, MainScript.curr_car); Assert.Equal("CarMP", b.tag);
		Assert.NotNull(F("RopeButton")); Assert.Null(F("Arrow/ArrowMesh")); Assert.Null(F("FuelOpenButton"));
		Assert.True(Child(a, "body/Others/Headlights/HaloLight").activeSelf); Assert.False(Child(b, "body/Others/Headlights/HaloLight").activeSelf);
	}

	[Fact]
	public void Mission_StartAndEnd_PaysPrizeBySizeFactor()
	{
		MapScene.Prepare(0);
		MapScene.Load();
		GameObject a = MapScene.Car(0);
		InfoCar info = a.GetComponent<InfoCar>();
		// Barrel slot 0 lets the car carry fuel, and size factor 1.2 scales the prize.
		info.barrels_tuns[0] = true; info.size_factor = 1.2f;
		MissionPoint p = MapScene.Mission(7, TypeGryz.Fuel, 100);
		MapScene.Enter(p, a);
		Assert.NotNull(F("SelectMissionButton")); Assert.Null(F("SelectMissionButtonNone"));
		Assert.NotNull(F("SelectMissionButtonTrailer")); // a light car may take a trailer
		Missions.SelectionMission(false);
		EngineHost.Frame();
		GameObject end = p.EndPointTransform.gameObject;
		Assert.True(end.activeSelf); Assert.True(Missions.mission_start[0]);
		Assert.NotNull(F("Arrow/ArrowMesh"));
		Assert.True(Child(a, "body/missions-objects/Gryz1").activeSelf);
		Assert.Null(F("SelectMissionButton"));
		// Balances are read before delivery so the 100 × 1.2 = 120 credit can be checked on both.
		int coins = Save("money"), all = Save("global_money");
		MapScene.Enter(end.GetComponent<MissionEnd>(), a);
		EngineHost.Frame();
		NoErrors();
		Assert.Equal(coins + 120, Save("money")); Assert.Equal(all + 120, Save("global_money"));
		Assert.Equal(1, Save("count_missions"));
		Assert.Contains(Lang.mess["credited_with"] + ": 120 " + Lang.mess["monet"], AndroidToast.shown);
		Assert.False(end.activeSelf); Assert.False(Missions.mission_start[0]);
		Assert.Null(F("Arrow/ArrowMesh"));
		Assert.False(Child(a, "body/missions-objects/Gryz1").activeSelf);
		Assert.Equal(0, Child(a, "body/missions-objects").GetComponent<MissionCar>().mission_id);
	}

	[Fact]
	public void Mission_NoneButton_ErrorBlocks_OtherPointsAndEndsIgnoredDuringMission()
	{
		MapScene.Prepare(0);
		MapScene.Load();
		GameObject a = MapScene.Car(0);
		// With no coal slot the car cannot carry this cargo, so only the None button appears.
		MissionPoint p = MapScene.Mission(1, TypeGryz.Coal, 50);
		MapScene.Enter(p, a);
		Assert.Null(F("SelectMissionButton")); Assert.NotNull(F("SelectMissionButtonNone"));
		MapScene.Exit(p, a);
		Assert.Null(F("SelectMissionButtonNone"));
		a.GetComponent<InfoCar>().coal_tuns[0] = true;
		MapScene.Enter(p, a);
		// An error message other than "null" blocks the start and is shown; putting "null" back
		// lets the next try start.
		Missions.error_message = "late";
		Missions.SelectionMission(false);
		Assert.Contains(Lang.mess["attention"] + ": late", AndroidMessage.shown);
		Assert.False(Missions.mission_start[0]); Assert.False(p.EndPointTransform.gameObject.activeSelf);
		Assert.Null(F("SelectMissionButton"));
		Missions.error_message = "null";
		MapScene.Enter(p, a);
		Missions.SelectionMission(false);
		Assert.True(Missions.mission_start[0]);
		// A second point entered while a mission runs offers no button, and reaching its end
		// neither closes mission 1 nor counts a mission.
		MissionPoint q = MapScene.Mission(2, TypeGryz.Coal, 80);
		MapScene.Enter(q, a);
		Assert.Null(F("SelectMissionButton")); Assert.Null(F("SelectMissionButtonNone"));
		Assert.Same(p.EndPointTransform, Missions.end_Transform[0]);
		// q's end is switched on by hand, since no mission activated it.
		q.EndPointTransform.gameObject.SetActive(true);
		MapScene.Enter(q.EndPointTransform.GetComponent<MissionEnd>(), a);
		EngineHost.Frame();
		NoErrors();
		Assert.True(Missions.mission_start[0]);
		Assert.Equal(0, Save("count_missions"));
	}

	[Fact]
	public void Timer_RocketCountsDown_AtZeroFailsAndExplodes()
	{
		MissionPoint p = Take(TypeGryz.Rocket, false);
		GameObject a = MapScene.Car(0);
		TimerMisssion timer = MapScene.Get<TimerMisssion>("MAIN");
		Assert.True(timer.TimerObj.activeSelf);
		// One one-second frame turns the six minutes into "05:59".
		EngineHost.Frame(1f);
		Assert.Equal("05:59", timer.TimerText.text);
		EngineHost.Frame(1f);
		Assert.Equal("05:58", timer.TimerText.text);
		int coins = Save("money");
		// 2 + 358 = 360 one-second frames run the six minutes down to zero.
		EngineHost.RunFrames(358, 1f);
		NoErrors();
		Assert.Equal("00:00", timer.TimerText.text);
		Assert.False(timer.TimerObj.activeSelf);
		Assert.False(Missions.mission_start[0]);
		Assert.False(Child(a, "body/missions-objects/Gryz4").activeSelf);
		Assert.False(p.EndPointTransform.gameObject.activeSelf);
		Assert.Null(F("Arrow/ArrowMesh"));
		// F finds only active objects, so the clone is live; it must sit at the car, and no money
		// is paid.
		GameObject boom = F("Explosion(Clone)");
		Assert.NotNull(boom);
		Assert.Equal(a.transform.position, boom.transform.position);
		Assert.Equal(coins, Save("money"));
	}

	[Fact]
	public void Trailer_JoinedToCar_PaysHalfMore_RemovedAtEnd()
	{
		MissionPoint p = Take(TypeGryz.Rocket, true);
		GameObject a = MapScene.Car(0);
		// The trailer is expected one frame after the selection.
		EngineHost.Frame();
		GameObject tr = F("Trailer0(Clone)");
		Assert.NotNull(tr);
		CharacterJoint joint = a.GetComponent<CharacterJoint>();
		Assert.Same(tr.GetComponent<Rigidbody>(), joint.connectedBody);
		// The anchor equals body/joint's local position (0, 0, -2.5), and the trailer is placed on
		// that point.
		Assert.Equal(new Vector3(0, 0, -2.5f), joint.anchor);
		Assert.Equal(a.transform.Find("body/joint").position, tr.transform.position);
		Assert.True(Child(tr, "body/missions-objects/Gryz4").activeSelf);
		int coins = Save("money");
		MapScene.Enter(p.EndPointTransform.GetComponent<MissionEnd>(), a);
		EngineHost.Frame();
		Assert.Equal(coins + 180, Save("money")); // 100 x 1.5 (trailer) x 1.2 (size)
		Assert.Null(a.GetComponent<CharacterJoint>());
		Assert.Null(F("Trailer0(Clone)"));
		// 400 seconds outlast the 360-second rocket timer.
		EngineHost.RunFrames(400, 1f); // the rocket's timer was stopped
		NoErrors();
		Assert.Null(F("Explosion(Clone)"));
	}

	[Fact]
	public void Fuel_UseBySpeed_InvalidPremiumIgnored_EmptyReleasesThrottleOnce_Gauge()
	{
		// beforeMenu sets the key before the menu runs, so the menu's check sees it.
		MapScene.Prepare(0, -1, () => PlayerPrefs.SetString("premium_7day", "not-a-key"));
		Assert.False(PlayerPrefs.HasKey("premium_7day")); // the menu's check removed it
		MapScene.Load();
		GameObject a = MapScene.Car(0);
		FuelTank tank = a.GetComponent<FuelTank>();
		VehicleController vc = a.GetComponent<VehicleController>();
		float f = tank.currentFuel;
		// 50 default frames with the car at rest burn 0.1.
		EngineHost.RunFrames(50);
		Assert.Equal(0.1f, f - tank.currentFuel, 3); // full rate: 10 % a second of a litre
		// 15 is above 10, half the top speed of 20 set in MakeCar; the same 50 frames then burn
		// 0.13, 1.3 times as much.
		a.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 15); // above half the top speed
		f = tank.currentFuel;
		EngineHost.RunFrames(50);
		Assert.Equal(0.13f, f - tank.currentFuel, 3);
		a.GetComponent<Rigidbody>().velocity = Vector3.zero;
		// At 50 litres the gauge target is 270 - 50 × 0.9 = 225 degrees; the 400 frames give the
		// arrow time to reach it.
		tank.currentFuel = 50;
		EngineHost.RunFrames(400);
		Assert.Equal(270 - (100 - tank.currentFuel) * 0.9f, F("RotateArrow2").transform.localEulerAngles.z, 0);
		// Below empty, the throttle is expected to be forced to 0 once. Set to 1 again it stays 1,
		// so the release does not repeat.
		tank.currentFuel = -0.59f;
		vc.throttleInput = 1;
		EngineHost.RunFrames(10);
		Assert.Equal(0, vc.throttleInput);
		vc.throttleInput = 1;
		EngineHost.RunFrames(10);
		Assert.Equal(1, vc.throttleInput);
		NoErrors();
	}

	[Fact]
	public void Fuel_StationFillsInSteps_RefusesSecondCar_Full_FillsPortableTank()
	{
		MapScene.Prepare(0, 1);
		MapScene.SetCar(1, "tuning", 5);
		MapScene.Load();
		GameObject a = MapScene.Car(0), b = MapScene.Car(1);
		// A 30-litre station, and car a at 90 with room for 10.
		FuelBankCollider st = MapScene.Station(30);
		a.GetComponent<FuelTank>().currentFuel = 90;
		MapScene.Enter(st, a);
		Assert.Contains(Lang.mess["fueltank_progress"], AndroidToast.shown);
		// 25 frames move 1 litre: the bank drops from 30 to 29, shown as "29/30".
		EngineHost.RunFrames(25);
		Assert.Equal(29, st.curr_SizeBank, 3);
		Assert.Equal("29/30", st.FuelStatsText.GetComponent<TextMesh>().text);
		// Switching to b and entering while a is still filling: b is refused.
		MapScene.Main.ChangeCarOrPlayerList();
		MapScene.Enter(st, b);
		Assert.Contains(Lang.mess["fueltank_error1"], AndroidToast.shown);
		// 300 more frames fill a to 100. The station then hides its stats, and exactly one
		// full-screen ad is logged.
		EngineHost.RunFrames(300);
		Assert.Equal(100, a.GetComponent<FuelTank>().currentFuel);
		Assert.Contains(Lang.mess["fueltank_full"], AndroidToast.shown);
		Assert.False(st.FuelStatsText.transform.parent.gameObject.activeSelf);
		Assert.Single(EngineHost.Log, l => l.Contains("full-screen ad"));
		// the tanker at the free station: its portable tank opens and fills with it
		b.GetComponent<FuelTank>().currentFuel = 50;
		// In 50 frames the station loses 2.1: 0.1 goes into the portable tank and the other 2.0
		// into b's tank.
		float left = st.curr_SizeBank;
		MapScene.Enter(st, b);
		Image button = F("FuelOpenButton").GetComponent<Image>();
		Assert.Equal("benz1", button.sprite.name);
		EngineHost.RunFrames(50);
		FuelBankCollider portable = F("NIVA/FuelBankPortable/ZoneCharge").GetComponent<FuelBankCollider>();
		Assert.Equal(0.1f, portable.curr_SizeBank, 3);
		Assert.Equal(left - 2.1f, st.curr_SizeBank, 3);
		Assert.NotNull(F("NIVA/FuelBankPortable/FuelStats"));
		// Leaving closes the portable tank, so ZoneCharge and FuelStats are inactive again and F
		// finds neither.
		MapScene.Exit(st, b);
		Assert.Equal("benz0", button.sprite.name);
		Assert.Null(F("NIVA/FuelBankPortable/FuelStats")); Assert.Null(F("NIVA/FuelBankPortable/ZoneCharge"));
		// FuelMain's button toggles the portable tank
		FuelMain main = MapScene.Get<FuelMain>("MAIN");
		// Each Open call flips the portable tank, shown by ZoneCharge being found and then not.
		main.Open();
		Assert.NotNull(F("NIVA/FuelBankPortable/ZoneCharge"));
		main.Open();
		Assert.Null(F("NIVA/FuelBankPortable/ZoneCharge"));
		// the tank full while the portable tank fills: the station lets go of both
		b.GetComponent<FuelTank>().currentFuel = 99.5f;
		MapScene.Enter(st, b);
		EngineHost.RunFrames(50);
		Assert.Equal("benz0", button.sprite.name);
		// a nearly empty station does not go below empty
		b.GetComponent<FuelTank>().currentFuel = 50;
		// 0.12 left is less than 50 frames would take; after 100 frames the bank is exactly 0, not
		// negative.
		st.curr_SizeBank = 0.12f;
		MapScene.Enter(st, b);
		EngineHost.RunFrames(100);
		Assert.Equal(0, st.curr_SizeBank);
		NoErrors();
	}
}
