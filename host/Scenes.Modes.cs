// The freestyle, racing and free roam scenes: the race's common parts with each mode.
using UnityEngine;

public static partial class Host
{
	static void Freestyle()
	{
		// The mode counts two probes against a limit of 5; probe i sits at z 40·i, so at 40 and
		// 80, is worth 3 points and uses the GameManager object as its door.
		GameManager gm = Race(carView.ViewTyp.free_style);
		FREESTYL_MANAGER mode = On<FREESTYL_MANAGER>(gm.gameObject);
		mode.PROBE_COUNT = 2;
		mode.TIME_LIMIT = 5;
		Label(mode.alertTimeLB, "").gameObject.SetActive(false);
		for (int i = 1; i <= 2; i++)
		{
			driftProbe probe = Probe(i, gm.gameObject).At(0, 0, 40 * i);
			probe.freestyle = true;
			probe.pointValue = 3;
		}
		freeStyleFinish result = Make<freeStyleFinish>();
		result.GameOverPanel.SetActive(false);
		result.successParent.SetActive(false);
		RacePanels(ref result.ControlPanel, ref result.ViewPanel, ref result.ButtonsPanel);
	}

	/// <summary>
	/// Returns the probe so the placement chains in one expression.
	/// </summary>
	static driftProbe At(this driftProbe probe, float x, float y, float z)
	{
		probe.gameObject.At(x, y, z);
		return probe;
	}

	static void Racing()
	{
		GameManager gm = Race(carView.ViewTyp.racing);
		RACING_MODE mode = On<RACING_MODE>(gm.gameObject);
		mode.LAP_COUNT = 2;
		mode.TIME_LIMIT = 4;
		// startLine is found by name among the objects that Race made, so Race has to run first.
		Link(ref mode.START_LINE, Find("startLine"));
		Label(mode.alertTimeLB, "").gameObject.SetActive(false);
		Box(Go("startControl", null, "start_control").At(0, 0, 100));
		RacingFinish result = Make<RacingFinish>();
		result.successPanel.SetActive(false);
		result.timeout.SetActive(false);
		RacePanels(ref result.ControlPanel, ref result.ViewPanel, ref result.ButtonsPanel);
	}

	static void FreeRoam()
	{
		// Free roam adds no mode script and no result screen, only its ad and time-effect objects.
		Race(carView.ViewTyp.free_roam);
		Make<adFreeDrive>();
		Make<freeDrivingAd>();
		Make<videomodetimeeffect>();
	}
}
