/*
 * Scores drifting for the player's car. A System.Timers.Timer only raises a flag, and Update does
 * the work on the next frame by averaging the wheels' sideways slip. On each flagged tick with
 * strong slip it adds points scaled by the combo level and advances the combo bar and level, while
 * weak ticks count down toward a combo reset. Points and combo text are written to the carView
 * found on uiPanel.
 */
using UnityEngine;
using System.Timers;

public class driftCount : MonoBehaviour {
	public WheelCollider[] wheels;
	public float DriftValue;
	public bool error;
	public bool finish;
	[Header("Drift Point Calculation")]
	public float driftPoint_DP;
	private Timer dpTimer;
	private bool dpUpdate;
	private float DriftValueDP;
	private int comboCount;
	private int errorComboCount = 10;
	private int comboElapse;
	private int[] comboLimits = new int[]{10,20,30,40,50};
	public carView _carView;
	public int bonusDP;

	public float getDriftValueDP{
		get{
			return driftPoint_DP;
		}
	}

	// Use this for initialization
	void Start () {
		_carView = GameObject.Find ("uiPanel").GetComponent<carView>();
		bonusDP = 0;
		dpTimer = new Timer ();
		dpTimer.Elapsed += TimerElapse;
		// Racing and online racing tick every 200 ms, other views every 100 ms.
		if (_carView.viewTyp == carView.ViewTyp.racing) {
			dpTimer.Interval = 200;
		}else if(_carView.viewTyp == carView.ViewTyp.online_racing){
			dpTimer.Interval = 0.2 * 1000;
		} else {
			dpTimer.Interval = 100;
		}
		dpTimer.Start ();		
	}
	
	void OnDisable(){
		dpTimer.Stop ();
		dpTimer.Elapsed -= TimerElapse;
		dpTimer.Dispose ();
	}

	public void AddBonus(string bonus){
		bonusDP += int.Parse (bonus);
	}

	/// <summary>
	/// Elapsed runs on a thread-pool thread, so it only sets a flag for Update instead of touching
	/// Unity objects.
	/// </summary>
	private void TimerElapse(object sender,ElapsedEventArgs e){
		dpUpdate = true;
	}


	// Update is called once per frame
	void Update () {
		if(!Car_Play.START_COLL){return;}
		if(finish){return;}
		float calcVal = 0;
		for(int i = 0;i!=wheels.Length;i++){
			WheelHit hit;
			wheels [i].GetGroundHit (out hit);
			calcVal = calcVal + Mathf.Abs(hit.sidewaysSlip);
		}
		// The raw average is kept for scoring, while the scaled value is a 0..1 drift strength
		// that is above 0.7 when the average exceeds about 3.18.
		DriftValue = calcVal / wheels.Length;
		DriftValueDP = DriftValue;
		DriftValue = Mathf.Clamp (DriftValue * 0.22f,0,1);
		
		if (dpUpdate) {
			dpUpdate = false;
			if(DriftValue > 0.7f){
				// Example: an average slip of 4 at combo level 1 adds 4 * 2 = 8 points.
				driftPoint_DP = driftPoint_DP + (DriftValueDP * (comboCount+1));
				_carView.driftLB.text = driftPoint_DP.ToString ("#");
				comboElapse++;
				// At the top level (comboCount 4) the bar is no longer advanced.
				if((comboCount+1) != 5){
					float perVal = 1f/comboLimits[comboCount];
					// Fraction of the current level's limit, e.g. 5 of 10 ticks gives 0.5.
					_carView.comboBar.value = comboElapse * perVal;
					int ofset = (int)((comboElapse * perVal) * 10);
					setMeshSlider(ofset);
				}
				if(comboElapse == comboLimits[comboCount]){
					errorComboCount = 10;
					comboElapse =0;
					// The level caps at 4, shown as COMBO X5; further full rounds just restart the
					// count.
					if(comboCount!=4){
						comboCount++;
						_carView.comboLB.text = "COMBO X" + (comboCount+1);
					}
				}
			}else{
				// Refilled only when a level completes or the combo resets, so ten weak ticks in
				// total, not in a row, clear the combo.
				errorComboCount -- ;
				if(errorComboCount == 0){
					_carView.comboBar.value  = 0;
					comboElapse = 0;
					comboCount = 0;
					errorComboCount = 10;
					_carView.comboLB.text = string.Empty;
				}
			}
		}
	}
	private void setMeshSlider(int val){
		char c = '.';
		string text = string.Empty;
		for(int i =0 ;i!=val;i++){
			text = text + c.ToString();
		}
	}
}
