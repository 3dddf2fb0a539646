/*
 * Times an online lap race. A System.Timers.Timer ticking every 100 ms counts tenths and seconds,
 * which Update writes to the carView labels. After LAP_COUNT laps, startLine finishes the car,
 * sends the finish through P2P_CAR and raises the end event with time, drift points and Rbonus. If
 * P2P_CAR's p2pFinish turns true first, Update raises the lost event instead, and lostGame then
 * keeps the end event from being raised.
 */
using UnityEngine;

public class RACING_MODE_ONLINE : MonoBehaviour {
	 
	
	 
	
	public int LAP_COUNT;
	 
	
	public GameObject START_LINE;
	
	 

	public delegate void OnEvent_OnlineRacing_End(GameObject activeCar,racing_results result);
	public static event OnEvent_OnlineRacing_End _OnEvent_OnlineRacing_End;

	public delegate void OnEvent_OnlineRacing_Lost(racing_results result);
	public static event OnEvent_OnlineRacing_Lost _OnEvent_OnlineRacing_Lost;


	racing_results myResult;
	racing_results yourResult;
	 
	carView _carView;
		
	

	[Header("Race Bonus")]
	public int Rbonus;


	System.Timers.Timer racing_time;

	int interval = 10;

	int ms;
	int sn;
	bool updateSc;
	
	private void Start(){
		
		_carView = GameObject.Find("uiPanel").GetComponent<carView>();
		
		racing_time = new System.Timers.Timer();
		// 1000 / 10 gives a 100 ms tick; ms wraps from 9 back to 0 and bumps sn, so ms holds
		// tenths of a second.
		racing_time.Interval = 1000 / interval;
		racing_time.Elapsed += new System.Timers.ElapsedEventHandler(Racing_time_Elapsed);
		 
		ControlP2P = GetComponent<P2P_CAR>();
		 
	}

	P2P_CAR ControlP2P;

	private void OnDisable(){
		racing_time.Elapsed -= new System.Timers.ElapsedEventHandler(Racing_time_Elapsed);
	}

	private void OnDestroy(){
		racing_time.Dispose();
	}
 
	private void Racing_time_Elapsed(object sender, System.Timers.ElapsedEventArgs e){
		ms++;
		if(ms >= interval){
			ms = 0;
			sn++;
		}
		
		 
		updateSc = true;
		
	}

	private void Update(){
		if(updateSc){
			
			_carView.OnlineMcLB.text = ms.ToString("00");
			_carView.OnlineScLB.text = sn.ToString("00");
		}

		if(!lostGame && ControlP2P.p2pFinish){
			lostGame = true;
	
			// The bonus is set and the car finished only when some handler is subscribed.
			if(_OnEvent_OnlineRacing_Lost != null){
			
				myResult.bonus = Rbonus;
				_OnEvent_OnlineRacing_Lost(myResult);
			

			GameObject activeCar =	GetComponent<GameManager>().GetActiveCar();
				activeCar.GetComponent<BaseCarV2>().FinishRace();
			} 
		}

	}

	bool lostGame;

	int nextLap;
	 
	bool gameEnd;
	
	public void startLine(){
		
		START_LINE.GetComponent<BoxCollider>().enabled = false;
		
		
		
		if(nextLap == 0){
			racing_time.Start();
		}
		
		nextLap ++; 
			
		
		if((nextLap == (LAP_COUNT + 1))){
			
			if(!gameEnd){
				gameEnd= true;

				racing_time.Stop();
					 

				GameObject activeCar =	GetComponent<GameManager>().GetActiveCar();
				activeCar.GetComponent<BaseCarV2>().FinishRace(); 

				if(_OnEvent_OnlineRacing_End!=null){
					// Drift points are parsed from the drift label's text, which must hold a plain
					// integer.
					myResult.dp =	System.Convert.ToInt32(_carView.driftLB.text);
					myResult.mc = ms;
					myResult.sc = sn;



					if(!lostGame){
						ControlP2P.SendFinish();	
						myResult.bonus = Rbonus;
						_OnEvent_OnlineRacing_End(activeCar, myResult); 
					}
				}


			}
		 
		}
		
	}
	
	public void OnStartControl(){
		START_LINE.GetComponent<BoxCollider>().enabled = true;
	}




	
	
	public struct racing_results{
		public int mc;
		public int sc;
		public int dp;
		public int bonus;

	}
	
}
