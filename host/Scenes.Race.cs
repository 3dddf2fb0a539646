// The race's common parts, shared by every race scene, the car prefab, and the career scenes
// pist_01..pist_25.
using System.Collections.Generic;
using UnityEngine;

public static partial class Host
{
	/// <summary>The parts that every race scene holds; the caller adds its mode.</summary>
	static GameManager Race(carView.ViewTyp view)
	{
		Go("Directional light").AddComponent<Light>();
		GameObject cam = Go("MainCamera").At(0, 3, -10);
		// The main camera's mask is every layer except the UI layer, and the UI camera below sees
		// only that layer, so each layer is drawn by exactly one of them.
		cam.AddComponent<Camera>().cullingMask = ~(1 << UILayer);
		cam.AddComponent<AmplifyColorEffect>();
		On<setqualitymode>(cam);
		GameObject effectCam = Go("camEfectTestCode");
		effectCam.AddComponent<AmplifyColorEffect>();
		On<camEfectTestCode>(effectCam);

		// The race screen.
		carView ui = Make<carView>(null, "uiPanel");
		ui.viewTyp = view;
		ui.driftLB.text = "0";
		ui.crashCount.text = "0";
		ui.restartButton.SetActive(false);
		ui.tutorialPanel.SetActive(false);
		TutorialView tutorial = Make<TutorialView>(ui.tutorialPanel);
		tutorial.frameRate = 100;
		// Three blank 1x1 frames, frame0 to frame2, played at frame rate 100.
		for (int i = 0; i < 3; i++) tutorial.frames.Add(new Texture2D(1, 1) { name = "frame" + i });
		fpsRead fps = Make<fpsRead>(ui.gameObject);
		Link(ref fps.fpsLabel, fps.gameObject.AddComponent<UILabel>());
		Make<speedView>(ui.gameObject);
		GameObject buttons = Go("buttons");

		// The touch controls on the UI layer, seen by the UI camera.
		GameObject controls = Go("controls");
		controls.layer = UILayer;
		GameObject uiCam = Go("UICamera", controls).At(0, 0, -10);
		uiCam.AddComponent<Camera>().cullingMask = 1 << UILayer;
		controls.AddComponent<UIPanel>();
		direksiyon_v1 steer = On<direksiyon_v1>(controls);
		GameObject gazItem = Go("editableGuiItem1", controls, "gaz_item").At(700, 100);
		GameObject frenItem = Go("editableGuiItem2", controls, "fren_item").At(600, 100);
		// gaz and fren are the first children of their items; the editableGuiItem loop below
		// reaches them through GetChild(0), so no child may be added to an item before them.
		GameObject gaz = Go("gaz", gazItem, "gaz"), fren = Go("fren", frenItem, "fren");
		GameObject hand = Go("handbrake", controls, "handbrake").At(500, 100);
		GameObject back = Go("back", controls, "back").At(400, 100);
		GameObject left = Go("left", controls, "left").At(100, 100);
		GameObject right = Go("right", controls, "right").At(250, 100);
		GameObject wheelObj = Go("steeringWheel", controls, "steeringwheel").At(200, 300);
		// Buttons get boxes of size 100 and the steering wheel one of 200.
		foreach (GameObject b in new[] { gaz, fren, hand, back, left, right }) Box(b, 100);
		Box(wheelObj, 200);
		foreach (GameObject item in new[] { gazItem, frenItem })
		{
			editableGuiItem edit = item.AddComponent<editableGuiItem>();
			edit.blockCollider = true;
			edit.coll = item.transform.GetChild(0).gameObject;
			// The item's own box is turned off; its child button keeps an enabled one.
			Box(item, 100).enabled = false;
			item.AddComponent<UISprite>();
			item.AddComponent<UIDragObject>();
		}
		steeringWheel wheel = steer.SWheel = On<steeringWheel>(wheelObj);
		controlSettingManager settings = On<controlSettingManager>(controls);
		Link(ref settings.GAZ, gaz);
		Link(ref settings.FREN, fren);
		Link(ref settings.CLEFT, left);
		Link(ref settings.CRIGHT, right);
		Link(ref settings.STEERINGWHEEL, wheelObj);
		Link(ref settings.CHANDBRAKE, hand);
		settings._SWheel = wheel;
		settings.SensSlider.onChange.Add(Handler(settings, "ChangeSlideVal"));
		int style = 0;
		// The pre-increment numbers the buttons SetControlStyleButton1 to 3, for touch, gyro and
		// steering wheel in that order.
		foreach (SetControlStyleButton.CONTROLTYPE type in new[] { SetControlStyleButton.CONTROLTYPE.TOUCH_C, SetControlStyleButton.CONTROLTYPE.GYRO_C, SetControlStyleButton.CONTROLTYPE.STEERING_WHEEL_C })
		{
			SetControlStyleButton button = Make<SetControlStyleButton>(controls, "SetControlStyleButton" + ++style);
			button.CType = type;
			button.CSM = settings;
		}
		slideWheel slide = Make<slideWheel>(controls);
		slide.slider.onChange.Add(Handler(slide, "changeSlide"));
		Make<controlSetting>(controls);
		ControlEdit edits = Make<ControlEdit>(controls);
		edits.ClosePanels.Add(buttons);
		GameObject editPanel = Go("editPanel", controls, null, false);
		edits.OpenPanels.Add(editPanel);
		On<redWindowPos>(editPanel);
		editPanel.AddComponent<UIDragObject>();

		// The game manager, the cameras and the car.
		GameObject manager = Go("GAME_MANAGER");
		GameManager gm = On<GameManager>(manager);
		Link(ref gm.tempCar, null);
		// One car prefab, bmw, built by CarPrefab below.
		gm.carPrefabs.Add(CarPrefab("bmw"));
		On<RecordReplaySystem>(manager);
		PlayReplaySystem replay = On<PlayReplaySystem>(manager);
		// The replay drives its own rigidbody object, not the player's car.
		GameObject replayCar = Go("replayCar");
		replayCar.AddComponent<Rigidbody>();
		replay.target = replayCar.transform;

		camKit kit = Make<camKit>(null, "CAMKIT");
		kit.EnSmartCam = true;
		kit.mainCam = Make<SmoothFollow>(kit.gameObject, "mainCam");
		kit.mainCam.gameObject.AddComponent<Camera>().cullingMask = ~(1 << UILayer);
		On<PinchZoom>(kit.mainCam.gameObject);
		GameObject rig = Go("autoCam", kit.gameObject);
		GameObject pivot = Go("pivot", rig);
		// The follow camera and the auto rig's camera also leave out the UI layer; the auto rig
		// starts disabled.
		Go("camera", pivot).AddComponent<Camera>().cullingMask = ~(1 << UILayer);
		kit.autoCam = rig.AddComponent<UnityStandardAssets.Cameras.AutoCam>();
		kit.autoCam.enabled = false;
		Make<AccelCamRotate>(kit.gameObject);

		camSettingPanel camPanel = Make<camSettingPanel>();
		// Three styles, with Follow as the starting value.
		camPanel.styleSelect.items.AddRange(new[] { "Follow", "Drift", "Inside" });
		camPanel.styleSelect.value = "Follow";
		camPanel.styleSelect.onChange.Add(Handler(camPanel, "ComboChange"));
		camPanel.zoomSlider.onChange.Add(Handler(camPanel, "ZoomChange"));
		camPanel.angleSlider.onChange.Add(Handler(camPanel, "AngleChange"));
		camPanel.panel.SetActive(false);
		Link(ref camPanel.controlPanel, controls);
		Link(ref camPanel.viewPanel, ui.gameObject);

		pausePanel pause = Make<pausePanel>();
		pause.PausePanel.SetActive(false);
		RacePanels(ref pause.ControlPanel, ref pause.ViewPanel, ref pause.buttonsPanel);

		LoadingScript loading = Make<LoadingScript>(null, "Panel_Loading");
		loading.panel.SetActive(false);
		// The loading screen closes the controls, the race screen and the buttons.
		loading.closeList.AddRange(new[] { controls, ui.gameObject, buttons });

		// The track.
		Make<scrollMatTest>(null, "arrow");
		Make<batchingUtl>(null, "track").gameObject.layer = GroundLayer;
		Link(ref gm.createPoint, Go("createPoint"));
		Box(Go("startLine", null, "start").At(0, 0, 10));
		Box(Go("finishLine", null, "finish").At(0, 0, 200));
		Box(Go("wall", null, "probe").At(5, 0, 50));
		boomBox boom = Make<boomBox>();
		boom.tag = "500";
		Box(boom.gameObject);
		GameObject effect = Go("boomEffect");
		effect.AddComponent<ParticleSystem>();
		Link(ref boom.boomEffect, Prefab(effect));
		// The caller adds its mode to this manager's object.
		return gm;
	}

	/// <summary>Points a result or pause screen at the race panels that it hides and shows.</summary>
	static void RacePanels(ref GameObject controls, ref GameObject view, ref GameObject buttons)
	{
		// The panels are looked up by name, so this is valid only after Race has created them.
		Link(ref controls, Find("controls"));
		Link(ref view, Find("uiPanel"));
		Link(ref buttons, Find("buttons"));
	}

	/// <summary>A drift zone: it counts down while the car drifts inside it and sends onOpen to its door.</summary>
	static driftProbe Probe(int number, GameObject door)
	{
		// Named driftProbe plus its number, drawn with the probe's norm material, with a box of
		// size 20 and the given door.
		driftProbe probe = Make<driftProbe>(null, "driftProbe" + number);
		probe.gameObject.AddComponent<MeshRenderer>().material = probe.norm;
		Box(probe.gameObject, 20);
		Link(ref probe.door, door);
		return probe;
	}

	/// <summary>The car, tag car: BaseCarV2 with its gears, physics and four wheels.</summary>
	static GameObject CarPrefab(string id)
	{
		GameObject car = Go(id, null, "car");
		car.AddComponent<Rigidbody>();
		Box(car, 2);
		driftCount drift = On<driftCount>(car);
		BaseCarV2 baseCar = On<BaseCarV2>(car);
		baseCar.PREFAB_ID = id;
		baseCar.brakeTorque = 3000;
		baseCar.massGearUp = new Vector3(0, 0.2f, -0.5f);
		baseCar.COM = Go("COM", car).At(0, 0.3f, 0.1f).transform;
		baseCar.inCamera.SetActive(false);
		baseCar._driftCount = drift;
		baseCar.GearSystem = new BaseCarV2.gearSystem { gearUpDelay = 0.3f, gearEffect = new List<GameObject>(), _gearData = new List<BaseCarV2.gearSystem.gearData>() };
		baseCar.GearSystem.gearUpSound = Go("gearUpSound", car).AddComponent<AudioSource>();
		GameObject gearEffect = Go("gearEffect", car);
		gearEffect.AddComponent<ParticleSystem>();
		baseCar.GearSystem.gearEffect.Add(gearEffect);
		// Each row holds a gear's speed limit and torque: gear 1 is up to 20 with 1500, and gear 4
		// up to 90 with 800, so torque falls as the gears rise.
		float[,] gears = { { 20, 1500 }, { 40, 1200 }, { 60, 1000 }, { 90, 800 } };
		for (int i = 0; i < 4; i++) baseCar.GearSystem._gearData.Add(new BaseCarV2.gearSystem.gearData { speedLimit = gears[i, 0], tourq = gears[i, 1] });

		WheelV2[] wheels = new WheelV2[4];
		string[] names = { "FL", "FR", "RL", "RR" };
		for (int i = 0; i < 4; i++)
		{
			// Even indexes sit left at x −0.8 and odd ones right at 0.8; the first two are front
			// at z 1.3 and the rest rear at −1.3, so FL is at (−0.8, 0.3, 1.3) and RR at (0.8,
			// 0.3, −1.3).
			GameObject w = Go(names[i], car).At(i % 2 == 0 ? -0.8f : 0.8f, 0.3f, i < 2 ? 1.3f : -1.3f);
			WheelV2 wheel = wheels[i] = On<WheelV2>(w);
			// The name order must match WheelV2.WheelType; a name with no member makes Enum.Parse
			// throw.
			wheel.wheelType = (WheelV2.WheelType)System.Enum.Parse(typeof(WheelV2.WheelType), names[i]);
			Link(ref wheel._wheelCollider, w.AddComponent<WheelCollider>());
			StiffnessControl stiffness = On<StiffnessControl>(w);
			stiffness.StiffMin = 0.2f; stiffness.StiffMax = 1f; stiffness.StiffFactor = 1f;
			stiffness.AsymMin = 0.5f; stiffness.AsymMax = 1f; stiffness.AsymFactor = 1f;
			WheelRimControl rim = wheel.rW = Make<WheelRimControl>(w, "rim");
			Link(ref wheel.WHEELBODY, rim.gameObject);
			rim.inWheel = Go("inWheel", rim.gameObject).transform;
			rim.balata = Go("disk", rim.gameObject).transform;
			rim.rimObj.AddComponent<MeshRenderer>().material = rim.spinOff;
			rim.wheelBody.AddComponent<MeshRenderer>().material = rim.spinOff;
		}
		// The array follows the names order, so index 0 is FL and index 3 is RR.
		baseCar.FL = wheels[0]; baseCar.FR = wheels[1]; baseCar.RL = wheels[2]; baseCar.RR = wheels[3];
		// The same four colliders serve drift counting and, below, the engine sound.
		drift.wheels = new[] { wheels[0]._wheelCollider, wheels[1]._wheelCollider, wheels[2]._wheelCollider, wheels[3]._wheelCollider };

		On<Car_Play>(car);
		On<boomDedect>(car);
		carSoundV2 sound = On<carSoundV2>(car);
		// The Fabric event is "engine_bmw" for this car, the key that show lists.
		sound.eventName = "engine_" + id;
		sound.simpleEngineModel = true;
		sound.rpm_color = 10;
		sound.drift_color = 100;
		sound.min_rpm = 800;
		sound.WW.AddRange(drift.wheels);
		// Four values, one for each of the four gears.
		sound.gearSoundColors.AddRange(new[] { 0, 200, 400, 600 });
		On<WheelErrorDedect>(car);
		return Prefab(car);
	}

	// ---------- pist_01..pist_25 ----------

	static void Career()
	{
		Race(carView.ViewTyp.carrier);
		// The single drift probe opens an openDoor object.
		Probe(1, Make<openDoor>(null, "door").gameObject);
		finish result = Make<finish>();
		result.ParentPanel.SetActive(false);
		RacePanels(ref result.ControlPanel, ref result.ViewPanel, ref result.buttonsPanel);
		result.ok_sprite = "ok";
		result.err_sprite = "err";
		result.garageDP.AddComponent<UILabel>();
		// Three inactive stars, star1 to star3, each with scale and position tweens, are added to
		// starList in order.
		for (int i = 0; i < 3; i++)
		{
			GameObject star = Go("star" + (i + 1), result.ParentPanel, null, false);
			star.AddComponent<TweenScale>();
			star.AddComponent<TweenPosition>();
			result.starList.Add(star);
		}
		Make<NorreNex.IKDriver.IKD_DrawGizmos>(null, "IKD_DrawGizmos");
	}
}
