/*
 * Shows the end-of-race screen when RACING_MODE raises its racing event. On success it adds drift
 * points to the bonus, adds the total to the saved coins and shows the success panel; otherwise it
 * shows the timeout panel. Both paths hide the race HUD and call FinishRace on the car. An ad is
 * set up on every third enable and shown when the player leaves for the garage or replays.
 */
using UnityEngine;

public class RacingFinish : MonoBehaviour {

	[Header("GameOver Panels")]
	public GameObject ControlPanel;
	public GameObject ButtonsPanel;
	public GameObject ViewPanel;

	[Header("End Gui")]
	public GameObject successPanel;
	public GameObject timeout;

	[Header("Finish Items")]
	public UILabel dpLabel;
	public UILabel dpBonus;
	public UILabel dpTotal;
	public UILabel caseDPLB;
	/// <summary>
	/// Set by racingModeCount on enable, and read by OnEnable and AdEvent.
	/// </summary>
	private bool adShowEn;
	void OnEnable() {
        racingModeCount();
        RACING_MODE._OnEvent_Racing += RACING_MODE__OnEvent_Racing;
        if(adShowEn){
		   levelAddControl.initAdmob();
		}
    }

	
	void OnDisable() {
        RACING_MODE._OnEvent_Racing -= RACING_MODE__OnEvent_Racing;
    }

	private void RACING_MODE__OnEvent_Racing(bool status, GameObject activeCar){
		if(status){
			dpLabel.text = activeCar.GetComponent<BaseCarV2>()._driftCount.driftPoint_DP.ToString("#");
			dpBonus.text = activeCar.GetComponent<BaseCarV2>()._driftCount.bonusDP.ToString();
			int _dpLabel;
			// The "#" format rounds to a whole number, so 1234.6 becomes "1235" and the total is
			// 1235 plus the bonus. Zero formats as an empty string, TryParse fails and leaves 0.
			int.TryParse(activeCar.GetComponent<BaseCarV2>()._driftCount.driftPoint_DP.ToString("#"), out _dpLabel);
			int _total = _dpLabel + activeCar.GetComponent<BaseCarV2>()._driftCount.bonusDP;
			dpTotal.text = _total.ToString();
			
			// The total is added to the saved coins and the new balance is shown.
			MyPrefab.addCoin(_total);
			caseDPLB.text = MyPrefab.getCoin().ToString();
			
			
			successPanel.SetActive(true);
			ControlPanel.SetActive(false);
			ButtonsPanel.SetActive(false);
			ViewPanel.SetActive(false);

			
		    activeCar.GetComponent<BaseCarV2>().FinishRace();
		}else{
			timeout.SetActive(true);
			ControlPanel.SetActive(false);
			ButtonsPanel.SetActive(false);
			ViewPanel.SetActive(false);
			
			
		    activeCar.GetComponent<BaseCarV2>().FinishRace();
		}

	}

	public void click_garage(){
		GameObject sound = GameObject.Find("GamePlaySound");
		DestroyImmediate(sound);
		AdEvent();
		GameObject.Find("Panel_Loading").GetComponent<LoadingScript>().OpenAsycLevel("menuV2");
	}

	public void click_replay(){
		AdEvent();
		// Replay reloads the current level by index through Panel_Loading.
		GameObject.Find("Panel_Loading").GetComponent<LoadingScript>().OpenAsycLevel(Application.loadedLevel);
	}
	void racingModeCount(){
        int r_count = PlayerPrefs.GetInt("FRSTYLCNT" , 0);
        // The "FRSTYLCNT" counter goes 0→1, 1→2, then from 2 resets to 0 and enables the ad, so
        // ads come on every third enable.
        if(r_count >= 2){
          adShowEn = true;
          r_count = 0;
        }else{
          r_count ++;
          adShowEn = false;
        }
         PlayerPrefs.SetInt("FRSTYLCNT" , r_count);
    }
	private void AdEvent(){
      if(adShowEn){
          levelAddControl.Show_Admob();
       }
    }
}
