/*
 * Checks the single-player race scenes through the same command host: controls, the spawned car
 * and its cameras, driving physics, touch and tilt input, drift scoring, the career finish, pause,
 * camera options, layout editing, the restart button and screen effects. Saved settings are read
 * back through MyPrefab or PlayerPrefs, often by reloading pist_01 and checking that the scene
 * picked them up. A few tests reach past the commands. One subscribes to a static GameManager
 * event, one invokes a private method by reflection, and two redirect the console error stream to
 * read logged text.
 */
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

public class RaceTests : HostTest
{
	[Fact]
	public void Job06_ControlSettingsShowAndSaveTheChosenControl()
	{
		// By default the touch layout is active, with a sensitivity of 0.55.
		Do("load pist_01", "run 0.05");
		controlSettingManager settings = Get<controlSettingManager>("controls");
		Assert.Equal(1f, settings.ControlTOUCHS.alpha);
		Assert.True(settings.CLEFT.activeSelf);
		Assert.False(settings.STEERINGWHEEL.activeSelf);
		Assert.Equal(0.55f, settings.SensSlider.value);

		// Button 3 selects control index 2, the steering wheel, whose slider fills right to left;
		// moving the slider stores the value as wheel sensitivity.
		Do("send SetControlStyleButton3 OnClick");
		Assert.Equal(2, MyPrefab.getControlSelect());
		Assert.Equal(1f, settings.ControlSTEERINGW.alpha);
		Assert.True(settings.STEERINGWHEEL.activeSelf);
		Assert.False(settings.CLEFT.activeSelf);
		Assert.Equal(UIProgressBar.FillDirection.RightToLeft, settings.SensSlider.fillDirection);
		Do("set controls/SensSlider 0.8");
		Assert.Equal(0.8f, MyPrefab.getSWeelSens(0));

		// Sensitivity is stored per control: saving 0.3 as gyro sensitivity leaves the wheel value
		// of 0.8 unchanged.
		Do("send SetControlStyleButton2 OnClick", "set controls/SensSlider 0.3");
		Assert.Equal(0.3f, MyPrefab.getGyroSens(0));
		Assert.Equal(0.8f, MyPrefab.getSWeelSens(0));

		// After a reload with style 1 and select 0, only the right-hand touch layout is expected.
		Do("call MyPrefab.setControlStyle 1", "call MyPrefab.setControlSelect 0", "load pist_01", "run 0.05");
		Assert.True(Active("controlSetting/touch_right"));
		Assert.False(Active("controlSetting/touch_left"));
		Assert.False(Active("controlSetting/gyro_right"));
	}

	[Fact]
	public void Job13_GameManagerSpawnsTheSavedCarAndHandsItToTheCameras()
	{
		// The listener is attached before the scene loads so that it sees the creation event. It
		// is removed in finally because a static event keeps its handlers across tests.
		GameObject created = null;
		GameManager.OnCreate_Car listener = car => created = car;
		GameManager._OnCreate_Car += listener;
		try
		{
			// With RTS set to 1 beforehand, the directional light is expected to load without
			// shadows.
			Do("call MyPrefab.setRTS 1", "load pist_01", "run 0.05");
			GameObject car = Host.Car;
			Assert.Equal("bmw(Clone)", car.name);
			Assert.Same(car, created);
			Assert.Equal(LightShadows.None, Get<Light>("Directional light").shadows);
			Assert.Equal(Obj("createPoint").transform.position, car.transform.position);
			// At speed, the follow camera trails 4 to 8 units behind the car. After switching to
			// Drift, the auto camera sits between z 5 and the car.
			Do("car velocity 10", "run 1");
			Assert.InRange(Obj("CAMKIT/mainCam").transform.position.z, car.transform.position.z - 8, car.transform.position.z - 4);
			Do("send camSettingPanel ComboChange Drift", "run 1");
			Assert.InRange(Obj("CAMKIT/autoCam").transform.position.z, 5f, car.transform.position.z);
		}
		finally { GameManager._OnCreate_Car -= listener; }
	}

	[Fact]
	public void Job14_KeyboardDrivesGearsBrakesSteeringAndSound()
	{
		// Full throttle on the Vertical axis gives 1500 motor torque in the starting gear, with
		// the stop object hidden.
		Do("load pist_01", "run 0.05", "axis Vertical 1", "run 0.1");
		BaseCarV2 car = Host.Car.GetComponent<BaseCarV2>();
		Assert.Equal(1500f, car.FL._wheelCollider.motorTorque);
		Assert.False(car.stop.activeSelf);

		// A velocity of 10 shows as 030, a three-digit zero-padded label at three times the
		// velocity. The upshift needs about 0.35 seconds more.
		Do("car velocity 10", "run 0.1");
		Assert.Equal("030", Text("uiPanel/speedLB"));
		Assert.Equal(0, car.gearIndex);
		Do("run 0.35");
		// The gear label counts from 1 while gearIndex counts from 0. Second gear lowers torque to
		// 1200, and slowing to 5 shifts back down to 1500.
		Assert.Equal("2", Text("uiPanel/gearLB"));
		Assert.Equal(1200f, car.Torque);
		Assert.True(car.GearSystem.gearEffect[0].GetComponent<ParticleSystem>().isPlaying);
		Assert.True(car.GearSystem.gearUpSound.isPlaying);
		Do("car velocity 5", "run 0.1");
		Assert.Equal("1", Text("uiPanel/gearLB"));
		Assert.Equal(1500f, car.Torque);

		Do("axis Horizontal 0.5", "run 0.1");
		Assert.Equal(27.5f, car.FL._wheelCollider.steerAngle);
		Assert.Equal(222.5f, car.steringWheelObj.transform.localEulerAngles.z, 2);

		// With the throttle released and low rpm, X brakes: 3000 brake torque, no motor torque,
		// and the stop object shown.
		Do("axis Vertical 0", "car rpm 500", "key X down", "run 0.1");
		Assert.Equal(3000f, car.FR._wheelCollider.brakeTorque);
		Assert.Equal(0f, car.RR._wheelCollider.motorTorque);
		Assert.True(car.stop.activeSelf);

		// Z is the hard brake, which also drops rear sideways stiffness to 0.01.
		Do("key X up", "key Z down", "run 0.2");
		Assert.True(car.RL._wheelCollider.brakeTorque > 500);
		Assert.True(car.RL.GetComponent<StiffnessControl>().hardBreak);
		Assert.Equal(0.01f, car.RL._wheelCollider.sidewaysFriction.stiffness);

		// A slip of 1 swaps the rear rim to its spinning material, and the engine sound event
		// receives a positive rpm.
		Do("key Z up", "car slip 1", "run 0.1");
		Assert.Same(car.RL.rW.spinOn, car.RL.rW.rimObj.renderer.material);
		Assert.True(Fabric.Engine.events["engine_bmw"].rpm > 0);
	}

	[Fact]
	public void Job14_GearsStayBetweenTheirLimits()
	{
		// At velocity 40 the gearbox climbs one gear at a time, reaching index 3 within about 1.3
		// seconds and staying there. At that point the motor torque is 0.
		Do("load pist_01", "run 0.05", "axis Vertical 1", "car velocity 40", "run 0.2");
		BaseCarV2 car = Host.Car.GetComponent<BaseCarV2>();
		Assert.Equal(0, car.gearIndex);
		Do("run 1.3");
		Assert.Equal(3, car.gearIndex);
		Do("run 0.4");
		Assert.Equal(3, car.gearIndex);
		Assert.Equal("4", Text("uiPanel/gearLB"));
		Assert.Equal(0f, car.FL._wheelCollider.motorTorque);
	}

	[Fact]
	public void Job15_TouchGyroAndWheelSteerOnAndroid()
	{
		// The screen position picks the control. A touch at x 700 is throttle, at x 100 it steers,
		// with a negative value copied to the steer angle, and at x 500 it is the hard brake.
		Do("platform android", "load pist_01", "run 0.05", "touch 1 700 100 Began", "run 0.05");
		direksiyon_v1 controls = Get<direksiyon_v1>("controls");
		BaseCarV2 car = Host.Car.GetComponent<BaseCarV2>();
		Assert.True(controls.gazStatus);
		Assert.Equal(1500f, car.FL._wheelCollider.motorTorque);
		Do("touch 1 700 100 Ended", "touch 2 100 100 Began", "run 0.2");
		Assert.False(controls.gazStatus);
		Assert.True(controls.acceleration < 0);
		Assert.Equal(controls.acceleration, car.FL._wheelCollider.steerAngle);
		Do("touch 2 100 100 Ended", "touch 3 500 100 Began", "run 0.05");
		Assert.True(controls.hardBreakStatus);
		Do("touch 3 500 100 Ended", "run 0.05");

		// In tilt mode the expected steer value is 0.2 × (0.5 × 110 + 10) = 0.2 × 65 = 13.
		Do("send SetControlStyleButton2 OnClick", "tilt 0.2", "run 0.05");
		Assert.Equal(0.2f * (0.5f * 110 + 10), controls.acceleration, 3);

		// In wheel mode, a drag across and then along the screen turns the virtual wheel, and its
		// angle difference becomes the steer value.
		Do("send SetControlStyleButton3 OnClick", "run 0.05", "touch 4 200 300 Began", "run 0.05", "touch 4 250 300 Moved", "run 0.05", "touch 4 250 310 Moved", "run 0.05", "touch 4 250 320 Moved", "run 0.05");
		Assert.NotEqual(0f, controls.SWheel.difAngle);
		Assert.Equal(controls.SWheel.difAngle, controls.acceleration);
		Do("touch 4 250 310 Ended", "run 0.05");

		slideWheel slide = Get<slideWheel>("slideWheel");
		// Releasing the slide wheel re-centres steering to 0.
		Do("set slideWheel/slider 0.75");
		Assert.Equal(0.5f, slide.steeringVal);
		Do("send slideWheel OnPress false");
		Assert.Equal(0f, slide.steeringVal);

		// In edit mode, a touch on the throttle area no longer accelerates.
		Do("send ControlEdit clickEditMode", "touch 5 700 100 Began", "run 0.05");
		Assert.False(controls.gazStatus);
	}

	[Fact]
	public void Job16_DriftPointsCombosProbesAndBoxes()
	{
		// Slipping for 1.3 seconds after the start line builds at least 50 drift points and a X2
		// combo. The "#" format prints nothing for zero.
		Do("load pist_01", "run 0.05", "enter car startLine", "car slip 5", "run 1.3");
		driftCount drift = Host.Car.GetComponent<driftCount>();
		Assert.True(drift.driftPoint_DP >= 50);
		Assert.Equal(drift.driftPoint_DP.ToString("#"), Text("uiPanel/driftLB"));
		Assert.Equal("COMBO X2", Text("uiPanel/comboLB"));
		Assert.True(Get<UIProgressBar>("uiPanel/comboBar").value > 0);

		// Without slip for 1.2 seconds, the combo lapses: the label is cleared and the bar is at
		// zero.
		Do("car slip 0", "run 1.2");
		Assert.Equal("", Text("uiPanel/comboLB"));
		Assert.Equal(0f, Get<UIProgressBar>("uiPanel/comboBar").value);

		// A probe starts at 15 points and drains while the car drifts inside it, and leaving
		// refills it. A wall hit brings it back near 15.
		driftProbe probe = Get<driftProbe>("driftProbe1");
		Assert.Equal(15f, probe.pointValue);
		Do("car slip 5", "enter car driftProbe1", "run 0.5");
		Assert.True(probe.pointValue < 15);
		Do("exit car driftProbe1");
		Assert.Equal(15f, probe.pointValue);
		Do("enter car driftProbe1", "run 0.5", "hit car wall", "run 0.1");
		Assert.True(probe.pointValue >= 14);
		// Another 1.8 seconds of drifting drains the probe to zero, which removes the door, shows
		// the end object and hides the probe.
		Do("run 1.8");
		Assert.Equal(0f, probe.pointValue);
		Assert.Null(GameObject.Find("door"));
		Assert.True(Active("driftProbe1/endObj"));
		Assert.False(probe.renderer.enabled);

		// Entering the boom box gives a 500 bonus, destroys the box and spawns its effect.
		Do("run 0.05", "enter car boom", "run 0.05");
		Assert.Equal(500, drift.bonusDP);
		Assert.Null(GameObject.Find("boom"));
		Assert.NotNull(GameObject.Find("boomEffect(Clone)"));
	}

	[Fact]
	public void Job17_CareerRaceEndsWithStarsCoinsAndNext()
	{
		// Category 1 and then theme 1 load pist_01 with the tutorial panel, whose gif view shows
		// one of its frames.
		Do("run 0.05", "send categoriItem1 OnClick", "run 0.05", "send thmButton1 OnClick", "run 0.1");
		Assert.Equal("pist_01", Application.loadedLevelName);
		Assert.True(Active("uiPanel/tutorialPanel"));
		Do("run 0.3");
		Assert.Contains(Get<UITexture>("TutorialView/gifView").mainTexture, Get<TutorialView>("TutorialView").frames);

		// One wall hit counts one crash. Finishing disables the controls, and the result panel
		// follows about two seconds later.
		Do("enter car startLine", "car slip 5", "run 0.6", "hit car wall", "run 0.5", "enter car finishLine", "run 0.1");
		Assert.Equal("1", Text("uiPanel/crashCount"));
		Assert.False(Active("controls"));
		Do("run 2.2");
		Assert.True(Active("finish/ParentPanel"));
		// With a 75:00 target, the time is met but the drift target is not, giving two stars.
		// Coins grow by the drift points from 45000, and next loads pist_02 with activeLevel 2.
		Assert.Equal("75:00", Text("finish/target_time"));
		Assert.Equal("1", Text("finish/your_crash"));
		int dp = int.Parse(Text("finish/your_dp"));
		Assert.True(dp > 0);
		Assert.Equal("ok", Get<UISprite>("finish/time_sprite").spriteName);
		Assert.Equal("err", Get<UISprite>("finish/dp_sprite").spriteName);
		Assert.True(Active("finish/ParentPanel/star2"));
		Assert.False(Active("finish/ParentPanel/star3"));
		Assert.Equal(2, MyPrefab.getStars());
		Assert.Equal(45000 + dp, MyPrefab.getCoin());
		Assert.True(Active("finish/nextButton"));
		Assert.Contains("scene pist_02", Do("send finish click_next", "run 0.1"));
		Assert.Equal(2, MyPrefab.activeLevel);
	}

	[Fact]
	public void Job17_MissedTimeGivesNoStarsNorCoins()
	{
		// A 0:00 target time makes any finish a timeout: no stars, no coins and no next button.
		Do("call MyPrefab.SetTargets 0:00 10 5", "load pist_01", "run 0.05", "enter car startLine", "run 0.3", "enter car finishLine", "run 2.6");
		Assert.True(Active("finish/timeout"));
		Assert.False(Active("finish/finishLB"));
		Assert.Equal("err", Get<UISprite>("finish/time_sprite").spriteName);
		Assert.False(Active("finish/ParentPanel/star1"));
		Assert.Equal(0, MyPrefab.getStars());
		Assert.Equal(45000, MyPrefab.getCoin());
		Assert.False(Active("finish/nextButton"));
	}

	[Fact]
	public void Job17_ARaceSecondIsAHundredTicks()
	{
		Do("load pist_01", "run 0.05");
		// The method is private, so it is invoked by reflection with null arguments. 100 calls
		// show 1:00, one call per hundredth of a second.
		MethodInfo tick = typeof(Car_Play).GetMethod("GameTimer_Elapsed", BindingFlags.NonPublic | BindingFlags.Instance);
		for (int i = 0; i < 100; i++) tick.Invoke(Host.Car.GetComponent<Car_Play>(), new object[] { null, null });
		Do("run 0.05");
		Assert.Equal("1:00", Text("uiPanel/raceTime"));
	}

	[Fact]
	public void Job17_EvenLevelsShowAnAdOnAndroid()
	{
		// activeLevel decides the ad: level 1 shows none, while level 2 loads an interstitial on
		// load, shows it when leaving for the garage and sets codec512 to 1.
		MyPrefab.activeLevel = 1;
		Assert.DoesNotContain("AdMob", Do("platform android", "load pist_01", "run 0.05", "send finish click_replay", "run 0.1"));
		MyPrefab.activeLevel = 2;
		string output = Do("load pist_02", "run 0.05");
		Assert.Contains("AdMob load interstitial", output);
		Assert.Contains("AdMob show interstitial", Do("send finish click_garage", "run 0.1"));
		Assert.Equal(1, PlayerPrefs.GetInt("codec512"));
	}

	[Fact]
	public void Job21_PauseStopsTheRaceAndResumeRestartsIt()
	{
		// Opening and then resuming before the start line leaves the race time empty, so resuming
		// does not start the clock on its own.
		Do("load pist_01", "run 0.05", "send pausePanel clickOpen", "send pausePanel clickResult", "run 0.3");
		Assert.Equal("", Text("uiPanel/raceTime"));
		Do("enter car startLine", "run 0.3", "send pausePanel clickOpen", "run 0.05");
		Assert.True(Active("pausePanel/PausePanel"));
		Assert.False(Active("controls"));
		Assert.False(Active("uiPanel"));
		// While paused, the time label stays the same for 0.3 seconds; after resuming it moves
		// again.
		string stopped = Text("uiPanel/raceTime");
		Do("run 0.3");
		Assert.Equal(stopped, Text("uiPanel/raceTime"));
		Do("send pausePanel clickResult", "run 0.3");
		Assert.True(Active("uiPanel"));
		Assert.NotEqual(stopped, Text("uiPanel/raceTime"));
		Assert.Contains("scene pist_01", Do("send pausePanel clickRestart", "run 0.1"));
	}

	[Fact]
	public void Job22_CameraSettingsZoomAngleStyleAndPinch()
	{
		Do("load pist_01", "run 0.05");
		SmoothFollow follow = Get<SmoothFollow>("CAMKIT/mainCam");
		// The default distance is expected to be 4 + 0.4768945 × 2.5 ≈ 5.19, and ZoomChange 1
		// gives 4 + 2.5 = 6.5, which fits distance = 4 + 2.5 × zoom.
		Assert.Equal(4f + 0.4768945f * 2.5f, follow.distance, 3);
		Assert.Equal("Follow", Get<UIPopupList>("camSettingPanel/styleSelect").value);
		Assert.True(follow.enabled);
		Do("send camSettingPanel ZoomChange 1", "send camSettingPanel AngleChange 0");
		Assert.Equal(6.5f, follow.distance);
		Assert.Equal(1f, follow.height);
		// Drift style hands over from the follow script to the auto camera and shows the drift
		// camera. Inside turns on the car's interior camera.
		Do("send camSettingPanel ComboChange Drift");
		Assert.True(Get<UnityStandardAssets.Cameras.AutoCam>("CAMKIT/autoCam").enabled);
		Assert.False(follow.enabled);
		Assert.True(Active("CAMKIT/driftCam"));
		Do("send camSettingPanel ComboChange Inside", "run 0.3");
		Assert.True(Host.Car.GetComponent<BaseCarV2>().inCamera.activeSelf);
		// The settings panel hides the controls while it is open.
		Do("send camSettingPanel open");
		Assert.True(Active("camSettingPanel/panel"));
		Assert.False(Active("controls"));
		Do("send camSettingPanel close");
		Assert.False(Active("camSettingPanel/panel"));
		Assert.True(Active("controls"));

		// The Inside choice is saved as CMSTYL 2 and the zoom as distance 6.5, and both come back
		// after a reload.
		Do("load pist_01", "run 0.4");
		Assert.Equal(2, PlayerPrefs.GetInt("CMSTYL"));
		Assert.True(Host.Car.GetComponent<BaseCarV2>().inCamera.activeSelf);
		Assert.Equal(6.5f, Get<SmoothFollow>("CAMKIT/mainCam").distance);

		// Two fingers moving apart give a field of view of 20, and moving together give 40.
		Do("touch 1 300 300 Began", "touch 2 400 300 Began", "run 0.05", "touch 1 250 300 Moved", "touch 2 450 300 Moved", "run 0.05");
		Assert.Equal(20f, Get<Camera>("CAMKIT/mainCam").fieldOfView);
		Do("touch 1 300 300 Moved", "touch 2 310 300 Moved", "run 0.05");
		Assert.Equal(40f, Get<Camera>("CAMKIT/mainCam").fieldOfView);

		Do("tilt 0.1", "run 0.5");
		Assert.InRange(Obj("CAMKIT/AccelCamRotate").transform.eulerAngles.y, 1f, 90f);
	}

	[Fact]
	public void Job22_SmartCameraTurnsOffInsideADriftZone()
	{
		// CMSTYL 1 is set before loading. Inside a drift probe, rotation damping drops to 0.001,
		// and it returns to 3 on exit.
		PlayerPrefs.SetInt("CMSTYL", 1);
		Do("load pist_01", "run 0.05");
		SmoothFollow follow = Get<SmoothFollow>("CAMKIT/mainCam");
		Do("enter car driftProbe1");
		Assert.Equal(0.001f, follow.rotationDamping);
		Do("exit car driftProbe1");
		Assert.Equal(3f, follow.rotationDamping);
	}

	[Fact]
	public void Job23_ControlLayoutEditingSavesPositions()
	{
		// Edit mode hides the buttons and the throttle graphic and makes each item draggable.
		Do("load pist_01", "run 0.05", "send ControlEdit clickEditMode", "run 0.05");
		Assert.True(ControlEdit.EDIT_CONTROL_MODE);
		Assert.True(Active("controls/editPanel"));
		Assert.False(Active("buttons"));
		Assert.False(Active("editableGuiItem1/gaz"));
		Assert.True(Get<UISprite>("editableGuiItem1").enabled);
		Assert.True(Get<BoxCollider>("editableGuiItem1").enabled);
		// Positions are saved when an item is released and edit mode is left. Close also leaves
		// edit mode. The item is read back by local position, the edit panel by world position.
		Do("drag editableGuiItem1 650 150", "drag controls/editPanel 30 40", "send editableGuiItem1 OnPress false", "send ControlEdit clickEditMode");
		Assert.False(ControlEdit.EDIT_CONTROL_MODE);
		Assert.True(Active("editableGuiItem1/gaz"));
		Assert.False(Get<UIDragObject>("editableGuiItem1").enabled);

		Do("send ControlEdit clickEditMode", "send ControlEdit clickClose");
		Assert.False(ControlEdit.EDIT_CONTROL_MODE);

		Do("load pist_01", "run 0.05");
		Assert.Equal(new Vector3(650, 150, 0), Obj("editableGuiItem1").transform.localPosition);
		Do("send ControlEdit clickEditMode", "run 0.05");
		Assert.Equal(new Vector3(30, 40, 0), Obj("controls/editPanel").transform.position);
	}

	[Fact]
	public void Job25_WheelsOffTheGroundShowTheRestartButton()
	{
		// With no wheel grounded, the restart button shows by 6.2 seconds and stays. Grounding the
		// wheels again hides it within 2.5 seconds.
		Do("load pist_01", "run 0.05", "car ground 0", "run 6.2");
		Assert.True(Active("uiPanel/restartButton"));
		Do("run 2.5");
		Assert.True(Active("uiPanel/restartButton"));
		Do("car ground 1", "run 2.5");
		Assert.False(Active("uiPanel/restartButton"));
	}

	[Fact]
	public void Job27_ScreenExtras()
	{
		// The error stream is captured so that the static batching log line can be found in it.
		StringWriter log = new StringWriter();
		System.Console.SetError(log);
		Do("load pist_01", "run 0.6");
		Assert.Contains("StaticBatchingUtility.Combine track", log.ToString());
		Assert.Matches("^[0-9]{2} Fps$", Text("uiPanel/fpsRead"));
		Assert.True(Get<AmplifyColorEffect>("camEfectTestCode").enabled);
		Assert.True(Get<scrollMatTest>("arrow").scrlMat.mainTextureOffset.y < 0);
		// SetSpeed 7.6 shows as 008, rounded and zero-padded to three digits.
		Do("send speedView SetSpeed 7.6", "send speedView SetGear 3");
		Assert.Equal("008", Text("speedView/speedMesh"));
		Assert.Equal("3", Text("speedView/gearMesh"));
		// After another 1.5 seconds, the colour effect has switched itself off.
		Do("run 1.5");
		Assert.False(Get<AmplifyColorEffect>("camEfectTestCode").enabled);

		// The IK utility settings are one shared instance. OnDrawGizmos moves the gizmo matrix to
		// the object's position and sets the colour to green.
		var settings = Assert.IsType<NorreNex.IKDriver.IKD_UtilitySettings>(NorreNex.IKDriver.IKD_StaticUtility.m_IKD_UtilitySettings);
		Assert.Same(settings, NorreNex.IKDriver.IKD_StaticUtility.m_IKD_UtilitySettings);
		Obj("IKD_DrawGizmos").transform.position = new Vector3(1, 2, 3);
		Do("send IKD_DrawGizmos OnDrawGizmos");
		Assert.Equal(new Vector3(1, 2, 3), Gizmos.matrix.position);
		Assert.Equal(Color.green, Gizmos.color);

		// The freeroam scene slows time to 0.4 within about two seconds.
		Do("load freeroam_01", "run 2.1");
		Assert.Equal(0.4f, Time.timeScale);
	}
}
