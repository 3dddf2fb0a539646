/*
 * Loads the freestyle, racing and free-roam scenes, drives the car with host commands (trigger
 * enters and exits, slip, hits, axis, velocity) and advances game time with run. The checks read
 * finish panels, countdown labels, coin payouts against the 45000 starting balance, ad lines
 * printed on android, the free-roam visit counter and the replay read back through
 * SerializeReplayData.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class ModeTests : HostTest
{
	[Fact]
	public void Job18_FreestyleOpensItsProbesAndPaysPointsLessCrashes()
	{
		Do("load freestyle_01", "run 0.05", "enter car startLine", "car slip 5", "run 0.1");
		Assert.False(Get<BoxCollider>("startLine").enabled);
		// hit car wall records one crash, later charged as 1 x 250 DP. Each probe is held for 0.6
		// s. Traced: 1000 drift points would give a total of 750 and a balance of 45750.
		Do("hit car wall", "enter car driftProbe1", "run 0.6", "exit car driftProbe1");
		Assert.Equal(1, Get<FREESTYL_MANAGER>("GAME_MANAGER").PROBE_COUNT);
		Do("enter car driftProbe2", "run 0.6");
		Assert.Equal(0, Get<FREESTYL_MANAGER>("GAME_MANAGER").PROBE_COUNT);
		Do("run 1.6");
		Assert.True(Active("freeStyleFinish/successParent"));
		Assert.False(Active("controls"));
		int points = int.Parse(Text("freeStyleFinish/successDP"));
		Assert.True(points > 0);
		Assert.Equal("0", Text("freeStyleFinish/bonusPoint"));
		Assert.Equal("1 x 250 DP", Text("freeStyleFinish/crashTitleLB"));
		Assert.Equal("-250", Text("freeStyleFinish/crashCountLB"));
		Assert.Equal((points - 250).ToString(), Text("freeStyleFinish/totalDPLB"));
		Assert.Equal(45000 + points - 250, MyPrefab.getCoin());
		Assert.True(Host.Car.GetComponent<BaseCarV2>().isFinish);
	}

	[Fact]
	public void Job18_ASlowDriftWithNoPointsStillSucceeds()
	{
		Do("load freestyle_01", "run 0.05", "enter car startLine", "car slip 2", "enter car driftProbe1", "run 0.9", "enter car driftProbe2", "run 0.9", "run 1.6");
		Assert.True(Active("freeStyleFinish/successParent"));
		Assert.Equal("0", Text("freeStyleFinish/totalDPLB"));
	}

	[Fact]
	public void Job18_FreestyleTimeOutEndsTheGame()
	{
		// Before the start line, the freestyle countdown label reads 5, where racing reads 4. It
		// reads 3 about 2.5 s after entering, and game over comes 8 s in (2.5 + 5.5). After that,
		// a probe and a drift leave the balance at 45000.
		Do("load freestyle_01", "run 0.05", "send pausePanel clickOpen", "send pausePanel clickResult", "run 1.5");
		Assert.Equal("5", Text("GAME_MANAGER/BackTimeLB"));
		Do("enter car startLine", "run 2.5");
		Assert.Equal("3", Text("GAME_MANAGER/BackTimeLB"));
		Assert.Equal("3", Text("GAME_MANAGER/alertTimeLB"));
		Do("run 5.5");
		Assert.True(Active("freeStyleFinish/GameOverPanel"));
		Assert.False(Active("freeStyleFinish/successParent"));
		Assert.False(Active("GAME_MANAGER/alertTimeLB"));
		Do("enter car driftProbe1", "car slip 5", "run 0.5");
		Assert.False(Active("freeStyleFinish/successParent"));
		Assert.Equal(45000, MyPrefab.getCoin());
	}

	[Fact]
	public void Job18_EveryThirdFreestyleShowsAnAd()
	{
		// Two loads and the replay make three freestyle plays on android. The replay click prints
		// no ad, while the garage click prints the interstitial and still reaches menuV2.
		Do("platform android", "load freestyle_01", "load freestyle_01");
		Assert.DoesNotContain("AdMob show", Do("send freeStyleFinish click_replay", "run 0.1"));
		Assert.Contains("AdMob show interstitial", Do("send freeStyleFinish click_garage", "run 0.1"));
		Assert.Equal("menuV2", Application.loadedLevelName);
	}

	[Fact]
	public void Job19_RacingCountsLapsWithTheStartLineReArmed()
	{
		Do("load racing_01", "run 0.05");
		Assert.Equal("0 / 2", Text("GAME_MANAGER/lapLB"));
		// Traced lap counts: line, line reads 1 / 2; then control, line, control reads 2 / 2. The
		// next line entry opens the success panel, which pays dpLabel with a zero bonus on top of
		// 45000.
		Do("enter car startLine", "enter car startLine");
		Assert.Equal("1 / 2", Text("GAME_MANAGER/lapLB"));
		Do("enter car startControl", "enter car startLine", "enter car startControl", "car slip 5", "run 0.5");
		Assert.Equal("2 / 2", Text("GAME_MANAGER/lapLB"));
		Do("enter car startLine", "run 0.05");
		Assert.True(Active("RacingFinish/successPanel"));
		Assert.False(Active("controls"));
		int points = int.Parse(Text("RacingFinish/dpLabel"));
		Assert.Equal("0", Text("RacingFinish/dpBonus"));
		Assert.Equal(points.ToString(), Text("RacingFinish/dpTotal"));
		Assert.Equal(45000 + points, MyPrefab.getCoin());
		Assert.True(Host.Car.GetComponent<BaseCarV2>().isFinish);
	}

	[Fact]
	public void Job19_RacingTimeOutShowsTheTimeoutPanel()
	{
		Do("load racing_01", "run 0.05", "send pausePanel clickOpen", "send pausePanel clickResult", "run 1.5");
		Assert.Equal("4", Text("GAME_MANAGER/BackTimeLB"));
		Do("enter car startLine", "run 1.5");
		Assert.Equal("3", Text("GAME_MANAGER/BackTimeLB"));
		Assert.True(Active("GAME_MANAGER/alertTimeLB"));
		Do("run 4.2");
		Assert.True(Active("RacingFinish/timeout"));
		Assert.False(Active("RacingFinish/successPanel"));
		Assert.Equal(45000, MyPrefab.getCoin());
		Assert.Contains("scene racing_01", Do("send RacingFinish click_replay", "run 0.1"));
	}

	[Fact]
	public void Job20_FreeRoamDrivesAtOnceAndShowsAnAdEveryFifthVisit()
	{
		// Free roam needs no start line: throttle and slip earn drift points within 0.3 s. Setting
		// FREEROAM_COUNT to 4 makes the next visit the fifth, which prints the ad and resets the
		// count to 0.
		Do("load freeroam_01", "run 0.05", "axis Vertical 1", "car slip 5", "run 0.3");
		Assert.True(Car_Play.START_COLL);
		Assert.True(Host.Car.GetComponent<driftCount>().driftPoint_DP > 0);
		Assert.Equal(1, PlayerPrefs.GetInt("FREEROAM_COUNT"));
		PlayerPrefs.SetInt("FREEROAM_COUNT", 4);
		Assert.Contains("AdMob show interstitial", Do("platform android", "load freeroam_01", "run 0.05"));
		Assert.Equal(0, PlayerPrefs.GetInt("FREEROAM_COUNT"));
		Assert.Contains("scene menuV2", Do("send freeDrivingAd exitFreeDriving", "run 0.1"));
	}

	[Fact]
	public void Job24_FreestyleReplayIsSavedAndPlayedBack()
	{
		string file = Path.Combine(Application.persistentDataPath, "freestyle_01.bin"), cwd = Directory.GetCurrentDirectory();
		File.Delete(file);
		Do("load freestyle_01", "run 0.05", "enter car startLine", "car slip 5", "car velocity 10", "enter car driftProbe1", "run 0.6", "enter car driftProbe2", "run 0.6");
		Assert.False(File.Exists(file));
		// A phone's working folder takes no files.
		Directory.SetCurrentDirectory("/proc");
		// The save falls within this 2.1 s run. The finally block restores the working folder even
		// if a command throws, so later tests start from it.
		try { Do("run 2.1"); }
		finally { Directory.SetCurrentDirectory(cwd); }
		var frames = SerializeReplayData.READ_REPLAY("freestyle_01");
		Assert.InRange(frames.Count, 30, 150);
		float start = frames[0].posZ, end = frames[frames.Count - 1].posZ;
		Assert.InRange(start, 0f, 1f);
		// Playback below lasts frames.Count / 30 seconds, so frames are 1/30 s apart, and at
		// velocity 10 the car moves 1/3 unit a frame. With 90 frames, the last z must lie between
		// 25 and 35.
		Assert.InRange(end, frames.Count / 3f - 5, frames.Count / 3f + 5);

		Do("run 0.2", "send GAME_MANAGER ClickStartReplayView");
		Assert.False(Active("freeStyleFinish/successParent"));
		Assert.Same(Obj("replayCar").transform, Get<SmoothFollow>("CAMKIT/mainCam").target);
		Do("run 0.5");
		Assert.InRange(Obj("replayCar").transform.position.z, start, frames[20].posZ);
		// InvariantCulture keeps a '.' decimal point in the command whatever the machine's locale.
		// After the full length, the car must sit exactly on the last frame's z.
		Do("run " + (frames.Count / 30f).ToString(System.Globalization.CultureInfo.InvariantCulture));
		Assert.Equal(end, Obj("replayCar").transform.position.z);
	}

	[Fact]
	public void Job24_ATimedOutFreestyleSavesNoReplay()
	{
		string file = Path.Combine(Application.persistentDataPath, "freestyle_01.bin");
		File.Delete(file);
		// Eight seconds from the start line with no probes reaches the time-out, as in the
		// freestyle timeout test, and no replay file may appear.
		Do("load freestyle_01", "run 0.05", "enter car startLine", "run 8");
		Assert.False(File.Exists(file));
	}
}
