/*
 * Runs the in-race HUD for one of several view types, and most of its logic applies only to the
 * carrier type. In that mode Start shows the tutorial on the first level of the first category and
 * loads the target time, drift points and crash count. blinkCrash flashes the crash counter red,
 * and FinishGame packs the label texts into raceData and raises the static _EndRace event with
 * targets and results. While enabled, the HUD also listens for wheel errors to show or hide the
 * restart button.
 */
using UnityEngine;
using System.Timers;

public class carView : MonoBehaviour {
	public enum ViewTyp{
		carrier,
		free_style,
		racing,
		free_roam,
		online_racing
	}

	public UILabel driftLB;
	public UILabel raceTime;
	public UILabel comboLB;
	public UIProgressBar comboBar;
	public UILabel speedLB;
	public UILabel gearLB;
	public UILabel crashCount;
	private Color32 normCrashColor;

	public delegate void EndRace(raceData targets,raceData yours);
	public static event EndRace _EndRace;

	[Header("Target Gui")]
	public UILabel timeTargetLB;
	public UILabel dpTargetLB;
	public UILabel crashTargetLB;

	[Header("Restart Button")]
	public GameObject restartButton;

	[Header("TUtorial")]
	public GameObject tutorialPanel;

	[Header("View Type")]
	public ViewTyp viewTyp;

	[Header("Online Mode Objects")]
	public UILabel OnlineScLB;
	public UILabel OnlineMcLB;

	public struct raceData{
		public string time;
		public int dp;
		public int crash;
	}
	private raceData _targets;
	private raceData _yours;
	public void clickTutorialClose(){
		tutorialPanel.SetActive (false);
	}
	void Start(){

		switch (viewTyp) {
		case ViewTyp.carrier:
			if(MyPrefab.activeLevel == 1 && MyPrefab.activeCategorie == 0){
				tutorialPanel.SetActive(true);
			}
			break;
		}
		// Captured here so InvokeNormCrashLabelColor can restore it after a red blink.
		normCrashColor = crashCount.color;

		ReadTargets ();
	}


	public void blinkCrash(int _crashCount){
		if (viewTyp == ViewTyp.carrier) {
			crashCount.text = _crashCount.ToString();
			crashCount.color = Color.red;
			// Invoked by name, so renaming the method stops the colour reset.
			Invoke ("InvokeNormCrashLabelColor", 0.5f);
		}
	}
	void InvokeNormCrashLabelColor(){
		crashCount.color = normCrashColor;
	}



	public void FinishGame(){
		if (viewTyp == ViewTyp.carrier) {
			// Nothing is collected when no one subscribes to _EndRace.
			if (_EndRace != null) {
				// Results are read from what the labels show, so crashCount and driftLB must hold
				// integer text or the conversion throws.
				_yours.time = raceTime.text;
				_yours.crash = System.Convert.ToInt32 (crashCount.text);
				_yours.dp = System.Convert.ToInt32 (driftLB.text);
				_EndRace (_targets,_yours);
			}
		}
	}


	void ReadTargets(){
		if (viewTyp == ViewTyp.carrier) {
			_targets = MyPrefab.GetTargets ();
			timeTargetLB.text = _targets.time;
			dpTargetLB.text = _targets.dp.ToString ();
			crashTargetLB.text = _targets.crash.ToString ();
		}
	}



	void OnEnable(){
		WheelErrorDedect.onWheelError += WheelErrorDedect_onWheelError;
	}
	void OnDisable(){
		// Unsubscribing on disable keeps the static event from calling this object after it is
		// gone.
		WheelErrorDedect.onWheelError -= WheelErrorDedect_onWheelError;
	}
	void WheelErrorDedect_onWheelError (bool error)
	{
		restartButton.SetActive (error);
	}

}
