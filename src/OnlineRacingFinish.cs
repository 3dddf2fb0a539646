/*
 * Shows the result of an online race and settles coins, listening to the two static events of
 * RACING_MODE_ONLINE while enabled. A finish hides the play panels, fills in time, drift points,
 * bonus and total, and adds the total to the balance. A loss shows the lost panel and, unless
 * isAmateur is set, subtracts the bonus. The buttons load the garage menu or reload the current
 * level.
 */
using UnityEngine;

public class OnlineRacingFinish : MonoBehaviour {

	[Header("GameOver Panels")]
	public GameObject ControlPanel;
	public GameObject ButtonsPanel;
	public GameObject ViewPanel;
	

	[Header("End Gui")]
	public GameObject finishPanel; 
	public GameObject youLostPanel;

	[Header("Gui Items")]
	public UILabel myTime;
	public UILabel myDP;
	public UILabel bonusLB;
	public UILabel totalLB;
	public UILabel lostDPLB;

 

	[Header("Amateur")]
	public bool isAmateur;


	private void OnEnable(){

		RACING_MODE_ONLINE._OnEvent_OnlineRacing_End += RACING_MODE_ONLINE__OnEvent_OnlineRacing_End;
		RACING_MODE_ONLINE._OnEvent_OnlineRacing_Lost += RACING_MODE_ONLINE__OnEvent_OnlineRacing_Lost;

	}


	void OnDisable(){

		RACING_MODE_ONLINE._OnEvent_OnlineRacing_End -= RACING_MODE_ONLINE__OnEvent_OnlineRacing_End;
		RACING_MODE_ONLINE._OnEvent_OnlineRacing_Lost -= RACING_MODE_ONLINE__OnEvent_OnlineRacing_Lost;


	}

	void RACING_MODE_ONLINE__OnEvent_OnlineRacing_End (GameObject activeCar, RACING_MODE_ONLINE.racing_results myresult)
	{

		finishPanel.SetActive(true); 
		ControlPanel.SetActive(false);
		ButtonsPanel.SetActive(false);
		ViewPanel.SetActive(false);


		// Seconds come first, then tenths, so sc 12 and mc 3 show "12:03".
		myTime.text = myresult.sc.ToString("00") + ":" + myresult.mc.ToString("00");
		myDP.text = myresult.dp.ToString();
		bonusLB.text = myresult.bonus.ToString();

		// For example, 1200 drift points and a bonus of 300 add 1500 coins.
		int total = myresult.bonus + myresult.dp;

		totalLB.text = total.ToString();

		MyPrefab.addCoin(total);
	}

	void RACING_MODE_ONLINE__OnEvent_OnlineRacing_Lost (RACING_MODE_ONLINE.racing_results myresult)
	{

		if(isAmateur){
			lostDPLB.text = "-0";
		}
		else{
			lostDPLB.text = "-" + myresult.bonus.ToString(); 
			MyPrefab.addCoin(-myresult.bonus);
		}

		youLostPanel.SetActive(true);
		finishPanel.SetActive(false);
		ControlPanel.SetActive(false);
		ButtonsPanel.SetActive(false);
		ViewPanel.SetActive(false);
	}

	public void Click_Garage(){
		
		GameObject gSounds = GameObject.Find("GamePlaySound");
		DestroyImmediate (gSounds);

		GameObject.Find("Panel_Loading").GetComponent<LoadingScript>().OpenAsycLevel("menuV2");

	}
	
	public void Click_NewMatch(){
		

		// The invitation listener is unregistered before the same scene is loaded again.
		SA.Common.Pattern.Singleton<GooglePlayInvitationManager>.Instance.UnregisterInvitationListener();  
		GameObject.Find("Panel_Loading").GetComponent<LoadingScript>().OpenAsycLevel(Application.loadedLevelName); 
	}
}
