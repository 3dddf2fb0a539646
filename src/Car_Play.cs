/*
 * Reacts to a car's collisions and trigger contacts based on the UI panel's view mode. It counts
 * probe hits with a short debounce, starts the mode's manager at the start line and, in carrier
 * mode, times the run. The race clock is a System.Timers.Timer that OnEnable creates and OnDisable
 * disposes. Its Elapsed handler advances the counters on the timer thread and raises timeUpdate,
 * which Update reads on the main thread to write the label. The pause panel's event stops the
 * clock and restarts it only once START_COLL is set.
 */
using UnityEngine;
using System.Timers; 

public class Car_Play : MonoBehaviour {

	/// <summary>
	/// Static, so every script reads one flag. Start clears it for each scene, and it is set when a
	/// start line is crossed, or at once in free roam.
	/// </summary>
	public static bool  START_COLL;
	public GameObject inCarCamera;
	private Timer GameTimer;
	private int milisec;
	private int second;
	private int crashCount;
	private bool timeUpdate;
	private bool finishrace; 
	private bool onshot;
	private float intervalCount=10f; 
	[Header("Read Only")]
	public int freestyleCrash; 
	/// <summary>
	/// Assigning closes the probe window, stores the count, blinks it on the view and reopens the
	/// window 1.5 s later. So two probe hits 0.5 s apart raise CrashCount only once.
	/// </summary>
	int CrashCount
	{
		get{return crashCount;}
		set
		{
			crashWait=false;
			crashCount=value;
			_carView.blinkCrash(crashCount);
			Invoke("crashWaitInvoke",1.5f);
		}
	}
	bool crashWait=true;
	void crashWaitInvoke()
	{
		crashWait=true;
	}
	

	void Start () {
		START_COLL=false;
		_carView=GameObject.Find("uiPanel").GetComponent<carView>();
		if(_carView.viewTyp==carView.ViewTyp.free_roam)
			START_COLL=true;
	}
	public carView _carView;
	void OnCollisionEnter(Collision collision) 
	{
		if(_carView.viewTyp==carView.ViewTyp.carrier)
		{
			if (collision.gameObject.tag == "probe" && crashWait)
			{	
				CrashCount++;
			}
			
		}
		else if(_carView.viewTyp==carView.ViewTyp.free_style)
		{
			if (collision.gameObject.tag == "probe" && crashWait)
			{	
				crashWait=false;
				freestyleCrash++;
				Invoke("crashWaitInvoke",1.5f);
			}
		}
	}

	void OnTriggerEnter(Collider other)
	{
		if(_carView.viewTyp==carView.ViewTyp.carrier)
		{
			if (other.gameObject.tag == "start") 
			{	
				START_COLL=true;
				trigger_start();
			} 
			else if (other.gameObject.tag == "finish")
			{
				finishrace=true;
			}	
		}
		else if(_carView.viewTyp==carView.ViewTyp.free_style)
		{
			if (other.gameObject.tag == "start") 
			{	
				START_COLL=true;
				GameObject.Find("GAME_MANAGER").GetComponent<GameManager>().StartPlay();
				// Turning off the start trigger keeps a second pass from restarting play and the
				// countdown.
				other.gameObject.GetComponent<BoxCollider>().enabled=false;
				GameObject.Find("GAME_MANAGER").GetComponent<FREESTYL_MANAGER>().OnStart();
			}
		}
		else if(_carView.viewTyp==carView.ViewTyp.racing)
		{
			if (other.gameObject.tag == "start") 
			{	
				START_COLL=true;
				GameObject.Find("GAME_MANAGER").GetComponent<RACING_MODE>().startLine();
			}
			else if (other.gameObject.tag == "start_control")
				GameObject.Find("GAME_MANAGER").GetComponent<RACING_MODE>().OnStartControl();
		}
		else if(_carView.viewTyp==carView.ViewTyp.online_racing)
		{
			if (other.gameObject.tag == "start") 
			{	
				START_COLL=true;
				GameObject.Find("GAME_MANAGER").GetComponent<RACING_MODE_ONLINE>().startLine();
			}
			else if (other.gameObject.tag == "start_control")
				GameObject.Find("GAME_MANAGER").GetComponent<RACING_MODE_ONLINE>().OnStartControl();
		}
	}

	
	void Update()
	{
		if(_carView.viewTyp==carView.ViewTyp.carrier)
		{
			if(finishrace)
			{	
				// finishrace stays true, so onshot makes the clock stop and FinishGame run only on
				// the first frame after the finish.
				if(!onshot)
				{
					onshot=true;
					GameTimer.Stop();
					// Shows seconds and two-digit hundredths: 12 seconds and 7 ticks reads
					// "12:07".
					_carView.raceTime.text=second.ToString()+":"+milisec.ToString("00");
					_carView.FinishGame();
				}
			}
			else if(timeUpdate)
			{
				timeUpdate=false;
				_carView.raceTime.text=second.ToString()+":"+milisec.ToString("00");
			}

		}
	}

	void trigger_start()
	{
		GameObject.Find("GAME_MANAGER").GetComponent<GameManager>().StartPlay();
		GameTimer.Start();


	}
    void trigger_finish(GameObject finishObj)
    {
		GameObject.Find("GAME_MANAGER").GetComponent<GameManager>().StopPlay();
		GameTimer.Stop();

    }
    
  


	void OnEnable()
	{
			camSettingPanel._changeCamSelect+=CamSettingPanel__changeCamSelect;
			pausePanel.OpenClosePause+=PausePanel_OpenClosePause;
		GameTimer=new Timer();
		GameTimer.Elapsed+=GameTimer_Elapsed;
		GameTimer.Interval=intervalCount;
	}

	void PausePanel_OpenClosePause (bool statu)
	{
		if(statu)
			GameTimer.Stop();
		else if(START_COLL) GameTimer.Start();
	}

	

	void CamSettingPanel__changeCamSelect (int camno)
	{
		
	}

	void OnDisable()
	{
				camSettingPanel._changeCamSelect-=CamSettingPanel__changeCamSelect;
			pausePanel.OpenClosePause-=PausePanel_OpenClosePause;
		GameTimer.Elapsed-=GameTimer_Elapsed;
		GameTimer.Dispose();
	}
	/// <summary>
	/// Runs on the timer thread every 10 ms; milisec counts 0 to 99 before rolling over, so each
	/// second spans 100 ticks.
	/// </summary>
	void GameTimer_Elapsed(object sender, ElapsedEventArgs e)
	{ 

		if(_carView.viewTyp==carView.ViewTyp.carrier)
		{
			
			if(milisec<99)
				milisec++;
			else
			{
					milisec=0;
					second++;              
			}
		
			timeUpdate=true;
		}
	}


}
