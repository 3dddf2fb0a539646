/*
 * Runs an offline lap race against a countdown. startLine starts a one-second System.Timers.Timer
 * on the first crossing, counts laps and ends the race after LAP_COUNT laps. The timer lowers
 * TIME_LIMIT and sets flags that Update applies. _OnEvent_Racing reports true for a finish or
 * false for a timeout, once, guarded by gameEnd, and the pause panel stops and restarts the timer.
 */
using UnityEngine;

public class RACING_MODE : MonoBehaviour {



	public int LAP_COUNT;
	 
	public int TIME_LIMIT;
 
	 
	
	
	public UILabel BackTimeLB;
	
	public UISprite BackTimeSprite;

	public GameObject alertTimeLB;
	
	public UILabel lapLB;
	
	public GameObject START_LINE;

	[Header("Time Alarm")]
	public AudioSource timeAlarm;

	bool onTimeAlarm = false;


	public delegate void OnEvent_Racing(bool status ,GameObject activeCar);
	public static event OnEvent_Racing _OnEvent_Racing;
		 
	
	System.Timers.Timer backTimer;
	 
	 
	bool updateTime;
	bool timeOut;

	bool gameEnd;

	bool sfx;

	int nextLap;
	
	private void Start(){

		pausePanel.OpenClosePause += PausePanel_OpenClosePause;

			lapLB.text = "0 / " + LAP_COUNT.ToString();

			if(MyPrefab.getSfxState() == 1){sfx = true;}
			else {sfx = false;}


			BackTimeLB.text = TIME_LIMIT.ToString();
			
			backTimer = new System.Timers.Timer();
			backTimer.Elapsed += new System.Timers.ElapsedEventHandler(BackTimer_Elapsed);
			backTimer.Interval = 1000;//'ms ( one sec)
	 
	  
	}

	void PausePanel_OpenClosePause (bool statu)
	{

		if(statu)backTimer.Stop();
		else if(Car_Play.START_COLL) backTimer.Start();

	}

	void OnDisable(){
		
		pausePanel.OpenClosePause -= PausePanel_OpenClosePause;
		backTimer.Dispose();
		 
	}
	

	 
	public void startLine(){
		
			START_LINE.GetComponent<BoxCollider>().enabled = false;
		
		 
		 
			if(nextLap == 0){
				backTimer.Start();
			}
	
			
			nextLap ++;
			
			// With LAP_COUNT 3, the first three crossings show 1 / 3, 2 / 3 and 3 / 3, and the
			// fourth ends the race.
			if(nextLap == (LAP_COUNT + 1)){
				if(!gameEnd){
					gameEnd= true;
					Debug.Log("Finish");
					backTimer.Stop();

				GameObject activeCar =	GetComponent<GameManager>().GetActiveCar();

					 
					if(_OnEvent_Racing!=null){
						_OnEvent_Racing(true, activeCar);
					} 
				}

		 
			}
			else{
				
				 
				lapLB.text = nextLap.ToString() + " / " + LAP_COUNT.ToString();
			}
		
	}
	
	public void OnStartControl(){
		START_LINE.GetComponent<BoxCollider>().enabled = true;
	}
	
 
	
	 
	/// <summary>
	/// Runs on a timer thread, so it only changes the counter and sets flags, leaving label and
	/// sound work to Update on the main thread. timeOut is set after TIME_LIMIT + 1 ticks, for
	/// example 61 ticks for a limit of 60, and the alarm flag is set again on every tick once the
	/// count is below 10.
	/// </summary>
	private void BackTimer_Elapsed(object sender, System.Timers.ElapsedEventArgs e){
		TIME_LIMIT--;
	 
		updateTime = true;


		if(TIME_LIMIT < 0){
			timeOut = true;
		}

		if(TIME_LIMIT < 10){
		onTimeAlarm = true;
		}
		
	}

	private void Update(){
		if(gameEnd){
			alertTimeLB.SetActive(false);
			return;
		}

		if(updateTime){
			updateTime = false;
			 
			BackTimeLB.text = TIME_LIMIT.ToString();
		}

		if(timeOut){
			timeOut = false;

			if(!gameEnd){
				gameEnd= true;
				 
			GameObject activeCar =	GetComponent<GameManager>().GetActiveCar();

			if(_OnEvent_Racing!=null){
				 _OnEvent_Racing(false,activeCar);
			} 
			}

		}

		if(onTimeAlarm){
			onTimeAlarm = false;

			if(sfx){

				timeAlarm.Play();
			
			}
			 

			alertTimeLB.SetActive(true);
			alertTimeLB.GetComponent<UILabel>().text = TIME_LIMIT.ToString();
		}

	}
	
	
}
