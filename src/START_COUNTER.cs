/*
 * Counts down from 3 once a second with a System.Timers.Timer, then fades in the control panel,
 * turns off its online mode and destroys itself. The timer callback only changes count and the
 * flags, and Update applies them to the label and panel.
 */
using UnityEngine;
using System.Timers;

public class START_COUNTER : MonoBehaviour {

	public UILabel CounterLB;
	int count = 3;
	public GameObject ControlPanel;
	Timer tmr;
	bool viewUpdate;
	bool endTimer;
	// Use this for initialization
	void Start () {
		tmr = new Timer();
		tmr.Interval = 1000; // In milliseconds here
		tmr.Elapsed += Tmr_Elapsed;
		tmr.Start();
	}
	
	// Update is called once per frame
	void Update () {
		if(viewUpdate){
			viewUpdate = false;
			CounterLB.text = count.ToString();
			if(endTimer){
				ControlPanel.GetComponent<UIPanel>().alpha = 1;
				ControlPanel.GetComponent<direksiyon_v1>().onlineMode = false;
				Destroy(gameObject);
			}
		}
	}

	private void Tmr_Elapsed(object sender, System.Timers.ElapsedEventArgs e){
		// Ticks at 1, 2 and 3 s take count to 2, 1 and 0. The tick at 4 s stops and disposes of
		// the timer and sets endTimer.
		if(count != 0){
			count--;
			viewUpdate = true;	
		}else{
			tmr.Stop();
			tmr.Dispose();
			endTimer = true;
			viewUpdate = true;
		}
		
	}

}
