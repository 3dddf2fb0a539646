/*
 * Runs the free-style countdown and decides win or loss. A one-second System.Timers.Timer, started
 * by OnStart when the car crosses the start line, decrements TIME_LIMIT on its own thread and only
 * raises flags. Update applies those flags on the main thread: it refreshes the label, ends the
 * game on timeout and plays the alarm. gameEnd makes success or loss happen once and halts further
 * updates.
 */
using UnityEngine;
using System.Timers;


public class FREESTYL_MANAGER : MonoBehaviour {

	public int PROBE_COUNT;
	public int TIME_LIMIT;
	public UILabel BackTimeLB;
	public UISprite BackTimeSprite;
	[Header("Time Alarm")]
	public AudioSource timeAlarm;
	public GameObject alertTimeLB;


	private bool onTimeAlarm;
	private Timer backTimer;
	private bool updateTime;
	private bool timeOut;

	public delegate void OnSucces_FreeStyle(GameObject activeCar);
	public static event OnSucces_FreeStyle _OnSucces_FreeStyle;

	public delegate void OnLostGame_FreeStyle(GameObject activeCar);
	public static event OnLostGame_FreeStyle _OnLostGame_FreeStyle;
	
	
	private bool gameEnd;
	private bool sfx;
	
	void Start () 
	{
		pausePanel.OpenClosePause+=PausePanel_OpenClosePause;
		if(MyPrefab.getSfxState()==1)
			sfx=true;
		else sfx=false;

		BackTimeLB.text=TIME_LIMIT.ToString();


		backTimer=new Timer();
		backTimer.Elapsed+=BackTimer_Elapsed;
		backTimer.Interval=1000;
	}

	void PausePanel_OpenClosePause (bool statu)
	{
		if(statu)
			backTimer.Stop();
		else if(Car_Play.START_COLL) backTimer.Start();
	}

	void OnDisable()
	{
		pausePanel.OpenClosePause-=PausePanel_OpenClosePause;
		backTimer.Dispose();
	}

	void BackTimer_Elapsed(object sender, ElapsedEventArgs e)
	{
		// With TIME_LIMIT at 60, the 61st tick reaches -1 and sets timeOut. From 5 downward each
		// tick sets onTimeAlarm again, so the alarm repeats every second.
		TIME_LIMIT--;
		updateTime=true;

		if(TIME_LIMIT<0)
			timeOut=true;

		if(TIME_LIMIT<6)
			onTimeAlarm=true;
	}


	void onOpen()
	{
		if(!timeOut)
		{
			// Each call removes one probe, never going below zero. Reaching zero raises success
			// once, and the GameManager call runs only when the event has a subscriber.
			if(PROBE_COUNT!=0)
				PROBE_COUNT--;
			
			if(PROBE_COUNT==0)
			{
				Debug.Log("Finish");
				if(!gameEnd)
				{
					if(_OnSucces_FreeStyle!=null)
					{
						GameObject para_car=GetComponent<GameManager>().GetActiveCar();
						GetComponent<GameManager>().Success_Freestyle();
						_OnSucces_FreeStyle(para_car);
					}
					
					
					gameEnd=true;
				}
				
			}
		}	
		
	
	
	}

	public void OnStart()
	{
		backTimer.Start();
		updateTime=true;
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(gameEnd)
		{
			alertTimeLB.SetActive(false);
			return;
		}
			
		if(updateTime)
		{
			updateTime=false;
			BackTimeLB.text=TIME_LIMIT.ToString();
		}
		
		if(timeOut)
		{
			timeOut=false;
			if(!gameEnd)
			{
				if(_OnLostGame_FreeStyle!=null)
				{
					GameObject para_car=GetComponent<GameManager>().GetActiveCar();
					GetComponent<GameManager>().LostGame_Freestyle();
					_OnLostGame_FreeStyle(para_car);
				}
				gameEnd=true;
			}
		}
		
		if(onTimeAlarm)
		{
			onTimeAlarm=false;
			if(sfx)
			   timeAlarm.Play();
			alertTimeLB.SetActive(true);
			alertTimeLB.GetComponent<UILabel>().text=TIME_LIMIT.ToString();
		}
	
	
	
	
	}
}
