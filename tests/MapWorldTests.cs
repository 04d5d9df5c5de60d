/*
 * Runs the map and world scripts inside EngineHost and checks what they leave behind: transforms,
 * component flags, PlayerPrefs, toasts and log lines. Small tests build bare objects with the
 * Scenes helpers (Obj, Add). Map tests go through MapScene in a fixed order: Prepare, optional
 * SetCar, then Load with per-car and after-load callbacks, and only then MapScene.Car, Get and
 * Zone. Time moves only through Frame and RunFrames. Triggers are raised directly, by SendMessage
 * or by MapScene.Enter and Exit, not by physics. Every test ends by asserting
 * EngineHost.Exceptions is empty, so an exception thrown inside any script fails it.
 */
using System;
using System.Linq;
using EVP;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Scenes;

// Map: winch, weather and ground, respawn, minimap, day and night, details, screenshot
public class MapWorldTests
{
	/// <summary>
	/// SendMessage runs OnTriggerEnter on every component of the zone's object that has one, so a
	/// test can fire an entry at any moment without moving a rigidbody into the trigger.
	/// </summary>
	static void Enter(Component zone, Collider c) { zone.gameObject.SendMessage("OnTriggerEnter", c); }
	// a car as the zones see it: Name/body/Collider
	static Collider Car(string name, out GameObject car)
	{
		// The root gets the caller's name and is handed back through the out parameter, so one
		// call yields both the car root and the collider a zone will receive.
		car = Obj(name);
		// The collider is two levels under the root, on a child named Collider under body, so a
		// zone has to climb the hierarchy to reach the car's name.
		return Add<BoxCollider>("Collider", Obj("body", car));
	}

	// ls_daynight: light and sky tint move to the next period after timerday seconds, and wrap round
	[Fact]
	public void DayNight_MovesToNextPeriod()
	{
		// Each frame below is 0.5 s with timerday 10, so a period lasts 20 frames; the three
		// colour arrays are indexed together, one entry per period.
		EngineHost.Reset();
		Light light = Add<Light>("Directional");
		var dn = Add<ls_daynight>("DayNight");
		dn.timerday = 10;
		dn.colorset = new[] { Color.red, Color.green, Color.blue };
		dn.colorsky = new[] { Color.white, Color.black, Color.gray };
		Func<Color> sky = () => RenderSettings.skybox.GetColor("_Tint");
		// After 19 frames, 9.5 s have passed, which is still inside the first period, so the light
		// is red and the tint white.
		EngineHost.RunFrames(19, 0.5f);
		Assert.True(light.color == Color.red && sky() == Color.white);
		// The skybox rotation grows with elapsed time, independently of the period switch; after
		// 9.5 s it must be above 9.
		Assert.True(RenderSettings.skybox.GetFloat("_Rotation") > 9);
		// A total of 38 frames, 19 s, falls in the second period (10 to 20 s), which gives green
		// and black.
		EngineHost.RunFrames(19, 0.5f);
		Assert.True(light.color == Color.green && sky() == Color.black);
		// A total of 78 frames, 39 s: the third period (blue) runs from 20 to 30 s and the index
		// wraps at 30 s, so the first colours are back.
		EngineHost.RunFrames(40, 0.5f);
		Assert.True(light.color == Color.red && sky() == Color.white);
		Assert.Empty(EngineHost.Exceptions);
	}

	// small world scripts: ls_shlagbaum, scr_boom, ls_giftanimate, Mosts, Smoke/Smokes
	[Fact]
	public void Barrier_OpensForCarAndClosesAfterItsTime()
	{
		EngineHost.Reset();
		var bar = Add<ls_shlagbaum>("Barrier");
		// With TIMERs 6 and 0.1 s frames, the gate is raised for about 5.5 s, lowered over about 6
		// s, and then shut.
		bar.TIMERs = 6;
		Transform gate = Obj("gate", bar.gameObject).transform;
		// The wheel collider sits on a plain root with no body parent, unlike the car from Car, so
		// the barrier should ignore it.
		Collider car = Car("Car", out _), wheel = Add<BoxCollider>("Wheel");
		// One frame runs first so the barrier has been updated once before any trigger arrives.
		EngineHost.Frame();
		Enter(bar, wheel);
		EngineHost.RunFrames(10, 0.1f);
		// Ten frames after the wheel entered, the gate angle is still 0: the wheel did not open
		// it.
		Assert.Equal(0, gate.localEulerAngles.z, 2);
		Enter(bar, car);
		// 5.5 s after the car entered, the gate stands near 95 to 97 degrees.
		EngineHost.RunFrames(55, 0.1f);
		Assert.InRange(gate.localEulerAngles.z, 94.9f, 97);
		EngineHost.RunFrames(30, 0.1f);
		// Three seconds later the gate is halfway down, between 40 and 50 degrees.
		Assert.InRange(gate.localEulerAngles.z, 40, 50);
		EngineHost.RunFrames(30, 0.1f);
		// localEulerAngles reports 0 to 360, so a gate resting slightly below zero reads just
		// under 360; both ends count as closed.
		Assert.True(gate.localEulerAngles.z < 1 || gate.localEulerAngles.z > 357.9f);
		// A second entry reopens a closed gate; after 1 s it is at 17 to 21 degrees, about the
		// same rate of rise as the first opening.
		Enter(bar, car);
		EngineHost.RunFrames(10, 0.1f);
		Assert.InRange(gate.localEulerAngles.z, 17, 21);
		Assert.Empty(EngineHost.Exceptions);
	}

	/// <summary>
	/// The MainCamera tag is what Camera.main looks up; the camera sits 10 units behind the boom on
	/// z so the boom has something to turn toward. After 20 frames the boom must still exist, with
	/// its plane scaled up past 1, half faded and facing back toward the camera; after 40 frames
	/// the object must be destroyed, and Unity's bool conversion of a destroyed object returns
	/// false.
	/// </summary>
	[Fact]
	public void Boom_GrowsFadesAndDestroysItself()
	{
		EngineHost.Reset();
		var cam = Add<Camera>("Camera");
		cam.tag = "MainCamera";
		cam.transform.position = new Vector3(0, 0, -10);
		var boom = Add<scr_boom>("Boom");
		var plane = Add<Renderer>("Boom_Plane", boom.gameObject);
		EngineHost.RunFrames(20);
		Assert.True(boom && plane.transform.localScale.x > 1);
		Assert.InRange(plane.material.color.a, 0.01f, 0.99f);
		Assert.True(boom.transform.forward == Vector3.back);
		EngineHost.RunFrames(20);
		Assert.False(boom);
		Assert.Empty(EngineHost.Exceptions);
	}

	/// <summary>
	/// Connecting to Google Play first lets the achievement step be recorded. The found-gift string
	/// has five characters, one per gift sort; finding the gift with sort 3 sets the third
	/// character, giving "00100". Another car touching the gift changes nothing; only
	/// MainScript.curr_car, filled here through Car's out parameter, collects it. Gifts created
	/// later with sort 3 and 1 check the stored string at startup: the one already found destroys
	/// itself and the new one stays.
	/// </summary>
	[Fact]
	public void Gift_FoundByCurrentCarIsStoredAndNotShownAgain()
	{
		EngineHost.Reset();
		// The achievement step asserted later is recorded only after this connection.
		SA_Singleton<GooglePlayConnection>.Instance.Connect();
		Collider mine = Car("Niva", out MainScript.curr_car), other = Car("Uaz", out _);
		var gift = Add<ls_giftanimate>("Gift");
		gift.sort = 3;
		Animation anim = Add<Animation>("elka_gift", gift.gameObject);
		EngineHost.Frame();
		Assert.True(anim.isPlaying);
		Assert.Equal("00000", PlayerPrefs.GetString("ls_gift"));
		Enter(gift, other);
		EngineHost.Frame();
		Assert.True(gift && PlayerPrefs.GetString("ls_gift") == "00000");
		Enter(gift, mine);
		EngineHost.Frame();
		Assert.False(gift);
		Assert.Equal("00100", PlayerPrefs.GetString("ls_gift"));
		// One collected gift adds exactly one step to the gifts achievement.
		Assert.Equal(1, SA_Singleton<GooglePlayManager>.instance.achievementSteps["ACHIEVEMENT_ID_GIFTS"]);
		// Each new gift gets its own elka_gift Animation child, as the first one did, before the
		// frame that runs its startup.
		ls_giftanimate[] g = new[] { 3, 1 }.Select(n => { var x = Add<ls_giftanimate>("Gift" + n); x.sort = n; Add<Animation>("elka_gift", x.gameObject); return x; }).ToArray();
		EngineHost.Frame();
		Assert.True(!g[0] && g[1]);
		Assert.Empty(EngineHost.Exceptions);
	}

	/// <summary>
	/// The test builds the wheel layout the bridges expect: Car/Wheels, holding four wheels named
	/// with their index, each with a mirror child.
	/// </summary>
	[Fact]
	public void MostsAndSmoke_FollowTheirCar()
	{
		EngineHost.Reset();
		GameObject wheels = Obj("Wheels", Obj("Car"));
		// Index i gives x = i % 2 * 2 - 1, so left wheels are at -1 and right wheels at 1, and z
		// is 2 for the front pair and -2 for the rear; for example WheelFR-1 is at (1, 0, 2).
		Transform[] mirrors = new[] { "WheelFL-0", "WheelFR-1", "WheelRL-2", "WheelRR-3" }.Select((n, i) =>
		{
			GameObject w = Obj(n, wheels);
			w.transform.localPosition = new Vector3(i % 2 * 2 - 1, 0, i < 2 ? 2 : -2);
			return Obj("mirror", w).transform;
		}).ToArray();
		// One line hangs on the front-left wheel and one on the rear-left wheel; each Mosts is
		// expected to join its wheel's mirror to the mirror of the wheel beside it.
		LineRenderer f = Add<LineRenderer>("most", mirrors[0].parent.gameObject), r = Add<LineRenderer>("most", mirrors[2].parent.gameObject);
		f.gameObject.AddComponent<Mosts>();
		r.gameObject.AddComponent<Mosts>();
		// A first frame lets the lines be drawn once, so the check after the wheel moves shows
		// they are redrawn every frame, not only at startup.
		EngineHost.Frame();
		mirrors[1].parent.localPosition += Vector3.up;
		EngineHost.Frame();
		// (1, 1, 2) is the front-right mirror after its wheel was raised one unit from (1, 0, 2).
		Assert.True(f.GetPosition(0) == mirrors[0].position && f.GetPosition(1) == new Vector3(1, 1, 2));
		Assert.True(r.GetPosition(0) == mirrors[2].position && r.GetPosition(1) == mirrors[3].position);

		// Smoke: normal exhaust, heavy when drifting, none when switched off (water); Smokes: only the current car's
		var smokes = Add<Smokes>("MAIN");
		Smoke[] sm = new Smoke[2];
		for (int i = 0; i < 2; i++)
		{
			// Each Smoke sits on CarN/body/Others, the path a car uses, with two normal and two
			// heavy emitters.
			sm[i] = Add<Smoke>("Smoke", Obj("Others", Obj("body", Obj("Car" + i))));
			sm[i].Normal = new[] { Add<ParticleEmitter>("n", sm[i].gameObject), Add<ParticleEmitter>("n", sm[i].gameObject) };
			sm[i].Heavy = new[] { Add<ParticleEmitter>("h", sm[i].gameObject), Add<ParticleEmitter>("h", sm[i].gameObject) };
		}
		EngineHost.Frame();
		Assert.True(sm[0].Normal.All(e => e.emit) && sm[0].Heavy.All(e => !e.emit));
		// Enable(true) switches from normal to heavy emission; Enable(false) restores normal
		// emission.
		sm[0].Enable(true);
		Assert.True(sm[0].Normal.All(e => !e.emit) && sm[0].Heavy.All(e => e.emit));
		// EnableAll(false) turns everything off, and a later Enable(true) keeps everything off, so
		// switching smoke off wins over the drift flag.
		sm[0].EnableAll(false);
		sm[0].Enable(true);
		Assert.True(sm[0].Normal.Concat(sm[0].Heavy).All(e => !e.emit));
		// After Set registers each car's smoke by car name and index, both smoke objects are
		// inactive until EnableSmoke picks one.
		smokes.Set("Car0", 0);
		smokes.Set("Car1", 1);
		Assert.False(sm[0].gameObject.activeSelf || sm[1].gameObject.activeSelf);
		// EnableSmoke activates only the smoke at the given index and deactivates the other.
		smokes.EnableSmoke(1);
		Assert.True(!sm[0].gameObject.activeSelf && sm[1].gameObject.activeSelf);
		smokes.EnableSmoke(0);
		Assert.True(sm[0].gameObject.activeSelf && !sm[1].gameObject.activeSelf);
		Assert.Empty(EngineHost.Exceptions);
	}

	// Screenshot: controls hidden, picture saved to the gallery, shown with a caption, controls back, input reset
	[Fact]
	public void Screenshot_SavedAndShownWithCaption()
	{
		// SelectLang loads Lang.mess, which the caption check reads; curr_car is cleared so the
		// screenshot does not depend on a car.
		EngineHost.Reset();
		Lang.SelectLang();
		MainScript.curr_car = null;
		Add<ControlMobileUI>("MAIN");
		// The resolution is set to 8 by 6 and one red pixel is placed at (3, 4), so the saved
		// picture can be compared pixel by pixel.
		Screenshot s = Shot(out GameObject wheel);
		Screen.SetResolution(8, 6, true);
		EngineHost.ScreenColor(3, 4, Color.red);
		EngineHost.Frame();
		// The shot hides the controls and the touch wheel and shows the watermark at once; saving
		// finishes over the next two frames.
		s.ScreenShot();
		Assert.False(s.CanvasControlObj.activeSelf || wheel.activeSelf);
		Assert.True(s.Watermark.activeSelf);
		EngineHost.RunFrames(2);
		Assert.Contains("AndroidCamera: image Screenshot saved to the gallery", EngineHost.Log);
		Texture2D pic = s.ScreenShotImg.sprite.texture;
		// A red pixel at (3, 4) next to a black one at (2, 4) shows the picture was read from the
		// screen without offset.
		Assert.True(pic.width == 8 && pic.GetPixel(3, 4) == Color.red && pic.GetPixel(2, 4) == Color.black);
		// The caption must be one of the six rnd_scr_0 to rnd_scr_5 texts.
		Assert.Contains(s.RandomTextScr.text, Enumerable.Range(0, 6).Select(i => (string)Lang.mess["rnd_scr_" + i]));
		Assert.True(s.CanvasScreenshot.activeSelf && s.CanvasControlObj.activeSelf && wheel.activeSelf);
		Assert.False(s.Watermark.activeSelf);
		// Once the shot is done, the handbrake UI input is set back to true and the controls
		// reappear.
		Assert.True(ControlMobileUI.handbrakeInputUI);
		Assert.Empty(AndroidMessage.shown);
		Assert.Empty(EngineHost.Exceptions);
	}

	/// <summary>
	/// The UI fields Screenshot uses are filled with fresh objects. The screenshot canvas and the
	/// watermark start hidden, as they are outside screenshot mode. The touch wheel is given to the
	/// caller only and is assigned to no field, so assertions on it pass only if Screenshot finds
	/// the object by its name.
	/// </summary>
	static Screenshot Shot(out GameObject wheel)
	{
		var s = Add<Screenshot>("Screenshot");
		s.CanvasControlObj = Obj("CanvasControl");
		s.CanvasScreenshot = Obj("CanvasScreenshot");
		s.Watermark = Obj("Watermark");
		s.CanvasScreenshot.SetActive(false);
		s.Watermark.SetActive(false);
		s.ScreenshotBtn = Obj("ScreenshotBtn");
		s.ScreenShotImg = Add<Image>("Img");
		s.RandomTextScr = Add<Text>("Caption");
		wheel = Obj("_RGKTouchDriveManager");
		return s;
	}

	[Fact]
	public void Screenshot_ModeButtonsAndShare()
	{
		EngineHost.Reset();
		Lang.SelectLang();
		Screenshot s = Shot(out GameObject wheel);
		// timeScale starts at 0 to show that entering screenshot mode sets it back to 1.
		Time.timeScale = 0;
		s.ObjButton(true);
		Assert.True(s.CanvasScreenshot.activeSelf && s.Watermark.activeSelf && Time.timeScale == 1);
		Assert.False(s.CanvasControlObj.activeSelf || wheel.activeSelf);
		s.ObjButton(false);
		Assert.False(s.CanvasScreenshot.activeSelf || s.Watermark.activeSelf);
		Assert.True(s.CanvasControlObj.activeSelf && wheel.activeSelf);
		// ScreenshotMod only shows or hides the screenshot button; the canvases stay as they are.
		s.ScreenshotMod(false);
		Assert.False(s.ScreenshotBtn.activeSelf);
		s.ScreenshotMod(true);
		Assert.True(s.ScreenshotBtn.activeSelf);
		s.Share("vk");
		s.Share("com.vkontakte");
		// "download" has eight letters, so the substring is whatever the share log line adds after
		// that word: nothing for "vk", and " to com.vkontakte" when given the full package name.
		Assert.Equal(new[] { "", " to com.vkontakte" }, EngineHost.Log.Where(l => l.StartsWith("AndroidSocialGate")).Select(l => l.Substring(l.IndexOf("download") + 8)));
		Assert.Empty(EngineHost.Exceptions);
	}

	// ---- on the map (MapScene)
	static GameObject Ch(GameObject car, string path) { return car.transform.Find(path).gameObject; }
	/// <summary>
	/// Only the first want.Length entries are compared, to three decimal places, so got may be
	/// longer.
	/// </summary>
	static void Near(float[] want, float[] got) { for (int i = 0; i < want.Length; i++) Assert.Equal(want[i], got[i], 3); }
	// a tap where the main camera sees a world point (the stand-in's pinhole camera)
	static void Tap(Vector3 w)
	{
		// The world point is moved into camera space, then projected with a perspective divide by
		// depth. th is the tangent of half the vertical field of view, and x is also divided by
		// the aspect ratio, which maps the view to -1 to 1 before scaling to pixels. A point
		// straight ahead (l.x = l.y = 0) lands at the screen centre.
		Camera cam = Camera.main;
		Vector3 l = cam.transform.InverseTransformPoint(w);
		float th = (float)Math.Tan(cam.fieldOfView * Mathf.Deg2Rad / 2), asp = (float)Screen.width / Screen.height;
		// A single touch in phase Ended is what counts as a tap; the frame after it lets scripts
		// read it.
		Input.SetTouches(new Touch { phase = TouchPhase.Ended, position = new Vector2((l.x / l.z / (th * asp) + 1) / 2 * Screen.width, (l.y / l.z / th + 1) / 2 * Screen.height) });
		EngineHost.Frame();
	}
	static Transform Tree(Vector3 p)
	{
		// Each tree has a BoxCollider, the Tree tag, and a world position p.
		var t = MapScene.Obj<BoxCollider>("Tree");
		t.tag = "Tree";
		t.transform.position = p;
		return t.transform;
	}

	// Winch: a tap on a tree in reach attaches the rope and pulls the car; too far: message; stretched: breaks
	[Fact]
	public void Winch_TreeInReachPullsCar_FarTreeRefused_StretchedRopeBreaks()
	{
		MapScene.Prepare(0);
		// Winch level 1 on car 0 shows the "3 m." label read below.
		MapScene.SetCar(0, "rope", 1);
		MapScene.Load();
		GameObject car = MapScene.Car(0);
		Assert.Equal("3 m.", MapScene.Get<Text>("RopeButton/Text").text);
		var ropes = MapScene.Get<Ropes>("Ropes");
		Button btn = ropes.ButtonRope.GetComponent<Button>();
		Transform near = Tree(new Vector3(3, 1, 6)), far = Tree(new Vector3(-15, 1, 30));
		EngineHost.Frame();
		// Activating the winch asks for a tree with a toast and swaps the button sprite to Rope[1]
		// while a target is awaited.
		ropes.ActivateRope();
		Assert.Equal(Lang.mess["select_tree"], AndroidToast.shown.Last());
		Assert.Same(ropes.Rope[1], btn.image.sprite);
		Tap(far.position);
		Assert.Equal(Lang.mess["none_lenght"], AndroidToast.shown.Last());
		// The distance before the pull is recorded, so the check after 50 frames shows the car
		// moved more than 1 m toward the tree.
		float d0 = Vector3.Distance(car.transform.position, near.position);
		Tap(near.position);
		EngineHost.RunFrames(50);
		LineRenderer line = ropes.RopesObjs[0].GetComponent<LineRenderer>();
		// After the pull, the rope runs from the car's RopeFront point, within 0.15 m, to the tree
		// itself, and the car drives with throttle 0.125.
		Assert.True(Vector3.Distance(line.GetPosition(0), Ch(car, "body/Others/RopePoints/RopeFront").transform.position) < 0.15f);
		Assert.True(line.GetPosition(1) == near.position);
		Assert.True(Vector3.Distance(car.transform.position, near.position) < d0 - 1);
		Assert.Equal(0.125f, car.GetComponent<VehicleController>().throttleInput);
		// Moving the tree 20 m further on z stretches the rope past its limit. Within 10 frames
		// the rope breaks: a toast, both line points zeroed, the winch throttle cleared, and the
		// button back to Rope[0].
		near.position += new Vector3(0, 0, 20);
		EngineHost.RunFrames(10);
		Assert.Equal(Lang.mess["none_lenght2"], AndroidToast.shown.Last());
		Assert.True(line.GetPosition(0) == Vector3.zero && line.GetPosition(1) == Vector3.zero && Rope.ls_throt == 0);
		Assert.Same(ropes.Rope[0], btn.image.sprite);
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void Winch_LabelByLevel_HiddenWithoutWinchOrOnTank()
	{
		MapScene.Prepare(0);
		MapScene.Load();
		var ropes = MapScene.Get<Ropes>("Ropes");
		// With no rope level set on the car, the winch button stays hidden.
		Assert.False(ropes.ButtonRope.activeSelf);
		string[] labels = { "3 m.", "6 m.", "15 m.", "20 m.", "40 m." };
		for (int i = 1; i <= 5; i++)
		{
			// Levels 1 to 5 map to 3, 6, 15, 20 and 40 m; CheckRope re-reads the car data each
			// time.
			MainScript.jsonCars["cars"]["0"].SetField("rope", "" + i);
			ropes.CheckRope();
			Assert.True(ropes.ButtonRope.activeSelf);
			Assert.Equal(labels[i - 1], MapScene.Get<Text>("RopeButton/Text").text);
		}
		Assert.Empty(EngineHost.Exceptions);
		MapScene.Prepare(0);
		// Wheel 19 turns car 0 into UAZ469Tank, and even with winch level 3 that car gets no winch
		// button.
		MapScene.SetCar(0, "wheel", 19);
		MapScene.SetCar(0, "rope", 3);
		MapScene.Load();
		Assert.Equal("UAZ469Tank", MainScript.curr_car.name);
		Assert.False(MapScene.Get<Ropes>("Ropes").ButtonRope.activeSelf);
		Assert.Empty(EngineHost.Exceptions);
	}

	// Weather and ground: a rain zone turns the rain on and the default back; mud cuts, ice slips, both restored;
	// a car change keeps the downfall; in auto weather a rain zone brings its rain too
	static float[] Params(VehicleController v) { return new[] { v.maxSpeedForward, v.maxSpeedReverse, v.maxSteerAngle, v.maxDriveForce, v.maxDriveSlip, v.driveForceToMaxSlip }; }
	[Fact]
	public void Weather_RainMudAndIceZones_RestoredOnExit()
	{
		// Two cars are prepared; the after-load callback sets snow as the default downfall before
		// the checks run.
		MapScene.Prepare(0, 1);
		PlayerPrefs.SetString("weather_map", "downfall");
		MapScene.Load(null, () => GameObject.Find("MAIN").GetComponent<DownfallController>()._StateDefault = DownfallController.StateDefault.Snow);
		GameObject car = MapScene.Car(0);
		ParticleSystem[] fall = MapScene.Main.DownfallGameObject.Select(g => g.GetComponent<ParticleSystem>()).ToArray();
		// The lambda captures the variable fall, so it reads whatever array fall holds when
		// called, including the one reassigned for the second scene. Each character is one
		// downfall system's emission, in DownfallGameObject order; "001" means only the third
		// emits.
		Func<string> on = () => string.Concat(fall.Select(f => f.enableEmission ? "1" : "0"));
		Assert.Equal("001", on());
		var mud = MapScene.Zone<Gryaz>("Mud", new Vector3(0, 0, 30));
		mud._StateDownfall = Gryaz.StateDownfall.Rain;
		mud._StateTypeGryaz = TypeGryaz.Gryaz;
		var ice = MapScene.Zone<Gryaz>("Ice", new Vector3(0, 0, 60));
		ice._StateTypeGryaz = TypeGryaz.Ice;
		EngineHost.Frame();
		var vc = car.GetComponent<VehicleController>();
		float[] before = Params(vc);
		// These are the base values, in Params order: forward and reverse speed, steer angle,
		// drive force, drive slip, force to max slip.
		Near(new[] { 20f, 8, 35, 1000, 2, 500 }, before);
		MapScene.Enter(mud, car);
		Assert.Equal("010", on());
		// Mud scales the values: 20 × 0.6 = 12, 8 × 0.7 = 5.6, 35 × 0.68 = 23.8, 1000 × 0.4 = 400,
		// 2 × 1.1 = 2.2, 500 × 1.5 = 750.
		Near(new[] { 12f, 5.6f, 23.8f, 400, 2.2f, 750 }, Params(vc));
		// A second entry without an exit leaves the values as they were, not scaled twice.
		MapScene.Enter(mud, car);
		Near(new[] { 12f, 5.6f, 23.8f, 400, 2.2f, 750 }, Params(vc));
		// Leaving mud restores the saved values and switches back from the zone's rain to the
		// default snow.
		MapScene.Exit(mud, car);
		Assert.Equal("001", on());
		Near(before, Params(vc));
		// Ice changes only tire friction, to 0.15, and does not change the weather.
		MapScene.Enter(ice, car);
		Assert.Equal(0.15f, vc.tireFriction);
		Assert.Equal("001", on());
		Near(before, Params(vc));
		MapScene.Exit(ice, car);
		Assert.Equal(1f, vc.tireFriction);
		MapScene.Main.ChangeCar();
		Assert.Equal("001", on());
		Assert.Empty(EngineHost.Exceptions);
		MapScene.Prepare(0);
		MapScene.Load();
		// The second scene keeps the default weather_map. fall is replaced here so on() reads the
		// new scene's systems, and a rain zone still switches on rain.
		fall = MapScene.Main.DownfallGameObject.Select(g => g.GetComponent<ParticleSystem>()).ToArray();
		mud = MapScene.Zone<Gryaz>("Mud", new Vector3(0, 0, 30));
		mud._StateDownfall = Gryaz.StateDownfall.Rain;
		EngineHost.Frame();
		MapScene.Enter(mud, MapScene.Car(0));
		Assert.Equal("010", on());
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void Water_StallsCarAndExitRestoresIt()
	{
		MapScene.Prepare(0);
		MapScene.Load();
		GameObject car = MapScene.Car(0);
		var vc = car.GetComponent<VehicleController>();
		var input = car.GetComponent<VehicleStandardInput>();
		var audio = car.GetComponent<VehicleAudio>();
		Smoke smoke = Ch(car, "body/Others/Smoke").GetComponent<Smoke>();
		var water = MapScene.Zone<Water>("Water", new Vector3(0, 0, 40));
		EngineHost.Frame();
		// Throttle is set on both the controller and the input so the test can show water zeroes
		// both.
		vc.throttleInput = input.throttleInput = 1;
		MapScene.Enter(water, car);
		Assert.True(vc.throttleInput == 0 && input.throttleInput == 0);
		Assert.False(input.enabled || audio.enabled);
		Assert.True(car.GetComponent<InfoCar>().water_car);
		// While the car is in water, Enable(false) leaves the normal exhaust off; after the exit,
		// the same call turns it back on.
		smoke.Enable(false);
		Assert.True(smoke.Normal.All(e => !e.emit));
		MapScene.Exit(water, car);
		Assert.True(input.enabled && audio.enabled);
		Assert.False(car.GetComponent<InfoCar>().water_car);
		smoke.Enable(false);
		Assert.True(smoke.Normal.All(e => e.emit));
		Assert.Empty(EngineHost.Exceptions);
	}

	// Respawn: from the pause to the spawn point; in a mission (ResetSpawn zone) to the mission start; kinematic for 0.2 s
	[Fact]
	public void Respawn_ToSpawnPointOrMissionStart()
	{
		MapScene.Prepare(0);
		// The per-car callback unlocks the logging cargo so car 0 can start the Lesopoval mission
		// later.
		MapScene.Load(c => c.GetComponent<InfoCar>().lesopoval_tuns[0] = true);
		GameObject car = MapScene.Car(0);
		var rb = car.GetComponent<Rigidbody>();
		car.transform.position = new Vector3(50, 5, 50);
		car.transform.rotation = Quaternion.Euler(30, 45, 0);
		rb.velocity = new Vector3(3, 0, 0);
		// Restart is called from the pause; it also clears the pause.
		MapScene.Get<ControlMobileUI>("MAIN").Pause();
		MapScene.Get<RestartSpawn>("MAIN").Restart();
		Assert.False(ControlMobileUI.pause_bool);
		// The spawn point is (0, 1, 0) with no rotation; velocity is zeroed and the body held
		// kinematic.
		Assert.True(car.transform.position == new Vector3(0, 1, 0) && car.transform.rotation == Quaternion.identity);
		Assert.True(rb.velocity == Vector3.zero && rb.isKinematic);
		// The body is still kinematic after five more frames and released by twelve.
		EngineHost.RunFrames(5);
		Assert.True(rb.isKinematic);
		EngineHost.RunFrames(7);
		Assert.False(rb.isKinematic);
		MissionPoint p = MapScene.Mission(1, TypeGryz.Lesopoval, 100);
		// The mission point gets a yaw of 90 and a pitch of 20 so the respawn can be seen to take
		// only the yaw.
		p.transform.rotation = Quaternion.Euler(20, 90, 0);
		MapScene.Enter(p, car);
		MapScene.Get<Missions>("MAIN").SelectionMission(false);
		Assert.True(Missions.mission_start[0]);
		car.transform.position = new Vector3(70, 0, 5);
		var reset = MapScene.Zone<ResetSpawn>("ResetZone", new Vector3(70, 0, 5));
		EngineHost.Frame();
		// Inside a started mission, the ResetSpawn zone moves the car to the mission start instead
		// of the spawn point, unpaused and kinematic.
		MapScene.Enter(reset, car);
		Assert.True(car.transform.position == p.transform.position && rb.isKinematic && !ControlMobileUI.pause_bool);
		Assert.Equal(90, car.transform.eulerAngles.y, 2);
		Assert.Equal(0, car.transform.eulerAngles.x, 2);
		Assert.Empty(EngineHost.Exceptions);
	}

	// Minimap: in pause the icons follow the cars; cargo icons by each car's own tuning and the mission state
	[Fact]
	public void Minimap_IconsFollowCars_CargoIconsByCarTuningAndMission()
	{
		MapScene.Prepare(0, 1);
		MapScene.SetCar(1, "tuning", 2);
		// The per-car callback gives every car the logging flag and barrels flag 2; only car 1 has
		// tuning 2. The after-load callback adds the two cargo icons the minimap expects under
		// MAIN/minimap/icons.
		MapScene.Load(c => { var i = c.GetComponent<InfoCar>(); i.lesopoval_tuns[0] = true; i.barrels_tuns[2] = true; }, () =>
		{
			GameObject icons = GameObject.Find("MAIN/minimap/icons");
			MapScene.Obj<Image>("barrels0", icons);
			MapScene.Obj<Image>("lesopovals0", icons);
		});
		Transform players = MapScene.Get<ls_minimap>("MAIN/minimap").pl_map.transform;
		var ui = MapScene.Get<ControlMobileUI>("MAIN");
		Image barrels = MapScene.Get<Image>("MAIN/minimap/icons/barrels0"), wood = MapScene.Get<Image>("MAIN/minimap/icons/lesopovals0"), privoz = MapScene.Get<Image>("MAIN/minimap/icons/privoz");
		// Icon positions are the car's offset from minimap_dummy, with world x and z becoming icon
		// x and y, scaled by 0.8864 per unit; car 0 at the origin gives (-5, -5) × 0.8864.
		GameObject.Find("minimap_dummy").transform.position = new Vector3(5, 0, 5);
		// The test calls pause() in pairs: the odd calls open the pause, where the checks run, and
		// the next call closes it.
		Action pause = () => { ui.Pause(); EngineHost.Frame(); };
		pause();
		Assert.Equal(2, players.childCount);
		Assert.True(players.GetChild(0).localPosition == new Vector3(-5, -5, 0) * 0.8864f && players.GetChild(1).localPosition == new Vector3(5, -10, 0) * 0.8864f);
		Assert.Equal(270, players.GetChild(1).eulerAngles.z, 2);
		// Car 0 is current and has logging cargo, so only the wood icon shows.
		Assert.True(wood.enabled && !barrels.enabled && !privoz.enabled);
		pause();
		MapScene.Car(0).transform.position = new Vector3(25, 1, 15);
		// After the car change, car 1 is current and its icon comes first; car 0 at (25, 1, 15) is
		// at (20, 10) from the dummy.
		MapScene.Main.ChangeCarOrPlayerList();
		pause();
		Assert.Equal(2, players.childCount);
		Assert.True(players.GetChild(0).localPosition == new Vector3(5, -10, 0) * 0.8864f && players.GetChild(1).localPosition == new Vector3(20, 10, 0) * 0.8864f);
		// Car 1's tuning 2 with barrels flag 2 shows the barrels icon instead of wood.
		Assert.True(barrels.enabled && !wood.enabled && !privoz.enabled);
		pause();
		MissionPoint p = MapScene.Mission(1, TypeGryz.Fuel, 100);
		MapScene.Enter(p, MapScene.Car(1));
		MapScene.Get<Missions>("MAIN").SelectionMission(false);
		pause();
		// While a fuel mission runs, the delivery icon replaces the barrels icon; reaching its
		// MissionEnd brings the barrels back.
		Assert.True(privoz.enabled && !barrels.enabled);
		pause();
		MapScene.Enter(p.EndPointTransform.GetComponent<MissionEnd>(), MapScene.Car(1));
		pause();
		Assert.True(barrels.enabled && !privoz.enabled);
		Assert.Empty(EngineHost.Exceptions);
	}

	// Headlights and hands follow the current car and camera view; Bake; InfoCar beep, animation, cargo check
	static void Hands(out HandsGroup hands)
	{
		// Two hand objects and two hand points, one of each per car index.
		var h = hands = MapScene.Obj<HandsGroup>("HandsGroup");
		for (int i = 0; i < 2; i++) { h.Hands[i] = MapScene.Obj("Hands" + i); h.HandsPoints[i] = MapScene.Obj("HandsPoints" + i); }
	}
	/// <summary>
	/// Drivers is added under body/Others, the path the driver check reads.
	/// </summary>
	static void Drivers(GameObject car) { MapScene.Obj("Drivers", Ch(car, "body/Others")); }

	[Fact]
	public void Details_HeadlightsBakeHandsAndInfoCar()
	{
		MapScene.Prepare(0, 1);
		MapScene.SetCar(0, "tuning", 2);
		HandsGroup hands = null;
		// The per-car callback adds drivers, barrels flag 2, a HandsPoints object and a
		// SteeringWheelParent/child object; the after-load callback builds the hands group.
		MapScene.Load(c => { Drivers(c); c.GetComponent<InfoCar>().barrels_tuns[2] = true; MapScene.Obj("HandsPoints", Ch(c, "body")); MapScene.Obj("child", MapScene.Obj("SteeringWheelParent", Ch(c, "body"))); }, () => Hands(out hands));
		GameObject[] cars = { MapScene.Car(0), MapScene.Car(1) };
		// After loading, each car's Hands object is parented to that car's body/HandsPoints and
		// its HandsPoints object to SteeringWheelParent/child.
		for (int i = 0; i < 2; i++) Assert.True(hands.Hands[i].transform.parent == Ch(cars[i], "body/HandsPoints").transform && hands.HandsPoints[i].transform.parent == Ch(cars[i], "body/SteeringWheelParent/child").transform);
		Func<int, bool> halo = i => Ch(cars[i], "body/Others/Headlights/HaloLight").activeSelf;
		Func<int, string, bool> rear = (i, n) => Ch(cars[i], "body/Others/Headlights/HaloLight/RearLight/RearLight" + n).GetComponent<Halo>().enabled;
		Func<int, bool> baked = i => rear(i, "1") && rear(i, "2");
		Func<int, bool> driver = i => Ch(cars[i], "body/Others/Drivers").activeSelf;
		// Only the current car, car 0, has its halo on; no rear light is on before Bake.
		Assert.True(halo(0) && !halo(1) && !rear(0, "1") && !rear(0, "2") && !rear(1, "1") && !rear(1, "2"));
		var hl = MapScene.Get<Headlights>("MAIN/Other/Headlights");
		// Bake switches both rear lights on the current car only, and Bake(false) switches them
		// off again.
		hl.Bake(true);
		Assert.True(baked(0) && !rear(1, "1"));
		hl.Bake(false);
		Assert.False(rear(0, "1") || rear(0, "2"));
		MapScene.Main.ChangeCar();
		Assert.True(!halo(0) && halo(1));
		hl.Bake(true);
		Assert.True(baked(1) && !rear(0, "1"));
		var cc = Camera.main.GetComponent<CarCamerasController>();
		// Camera 1 shows car 1's hands and hides its driver; camera 0 does the reverse.
		cc.SetCamera(1, cars[1].transform, true);
		Assert.True(hands.Hands[1].activeSelf && hands.HandsPoints[1].activeSelf && !hands.Hands[0].activeSelf && !driver(1));
		cc.SetCamera(0, cars[1].transform, true);
		Assert.True(driver(1) && !driver(0) && !hands.Hands[1].activeSelf && !hands.HandsPoints[1].activeSelf);
		InfoCar info = cars[0].GetComponent<InfoCar>();
		info.PlayBeep(1);
		AudioSource a = cars[0].GetComponent<AudioSource>();
		// PlayBeep plays the chosen beep clip from the main object's CarsBeep on the car's
		// AudioSource.
		Assert.True(a.isPlaying && a.clip == MapScene.Main.CarsBeep[1]);
		info.PlayAnim(0);
		Assert.True(Ch(cars[0], "body/MainBone").GetComponent<Animation>().isPlaying);
		// CheckGryz is true for barrels because car 0 has tuning 2 and barrels flag 2; it is false
		// for coal and for an unknown name.
		Assert.True(info.CheckGryz("barrels"));
		Assert.False(info.CheckGryz("coal") || info.CheckGryz("other"));
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void Details_LowOptionPackRemovesHeadlightsAndHands()
	{
		MapScene.Prepare(0, 1);
		// The low option pack is stored before loading, so headlights and hands are removed during
		// load.
		PlayerPrefs.SetString("OptionPack", "low");
		HandsGroup hands = null;
		MapScene.Load(Drivers, () => Hands(out hands));
		GameObject car = MapScene.Car(0);
		Assert.Null(GameObject.Find(car.name + "/body/Others/Headlights"));
		Assert.Null(GameObject.Find(MapScene.Car(1).name + "/body/Others/Headlights"));
		Assert.Null(GameObject.Find("MAIN/Other/Headlights"));
		// Unity's bool conversion is false for a destroyed object, so both hands parts are gone.
		Assert.False(hands.Hands[0] || hands.HandsPoints[0]);
		Camera.main.GetComponent<CarCamerasController>().SetCamera(1, car.transform, true);
		Assert.False(Ch(car, "body/Others/Drivers").activeSelf);
		MapScene.Main.ChangeCar();
		// After a car change without headlights, car 1 still carries the Car tag.
		Assert.Equal("Car", MapScene.Car(1).tag);
		Assert.Empty(EngineHost.Exceptions);
	}
}
