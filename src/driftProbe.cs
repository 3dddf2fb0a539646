/*
 * A trigger zone that the car must drift inside to drain a point counter. Start picks the starting
 * value by mode, and a 100 ms timer flags updates while the car is inside. Update subtracts the
 * car's driftCount strength on each flagged tick and restores the start value on a drift error. On
 * reaching zero it marks success, shows endObj, opens the door unless in free driving, and hides
 * itself. Entering and leaving the zone switch the GameManager's smart camera off and on.
 */
using UnityEngine;
using System.Timers;

public class driftProbe : MonoBehaviour {
	public Material focus;
	public Material norm;
	public float pointValue;
	private float tempPointValue;
	private Color32 tempColor;
	private bool enter;
	private driftCount drift_count;
	private bool driftUpdate;
	private Timer driftTimer;
	private bool errorRead;
	private bool success;
	private string matKey = "_Color";
	public TextMesh textPoint;
	public GameObject endObj;
	public GameObject door;

	[Header("FREE DRIVING")]
	public bool free_drive;
	public bool freestyle;
	void Start(){
		endObj.SetActive (false);
		if (freestyle) {

		} else if (free_drive) {
			pointValue = 100;
		} else {
			pointValue = MyPrefab.getDriftValue ();
		}
		textPoint.text = pointValue.ToString ("00");
		tempPointValue = pointValue;
		driftTimer = new Timer ();
		driftTimer.Interval = 100;
		driftTimer.Elapsed += driftTimer_Elapsed;
		driftTimer.Start ();
	}

	void OnDestroy(){
		driftTimer.Dispose ();
	}

	void driftTimer_Elapsed (object sender, ElapsedEventArgs e)
	{
		if (enter) {
			driftUpdate = true;
		}
	}
	void Update(){
		// Once the probe has succeeded, it ignores further frames.
		if(success){return;}
		if (enter) {
			renderer.material = focus;
			if(drift_count.error){
				// errorRead guards the reset, and invokeErrorOff clears both flags at once, so
				// counting resumes on the next frame.
				if(!errorRead){
					pointValue = tempPointValue;
					errorRead = true;
					invokeErrorOff();
				}
			}else{
				if(driftUpdate){
					driftUpdate = false;
					// DriftValue lies in 0..1, so 100 points at full drift take 100 ticks, about
					// ten seconds.
					pointValue = pointValue - drift_count.DriftValue;
					pointValue = Mathf.Clamp(pointValue, 0f, 100000f);
					textPoint.text = pointValue.ToString("00");
					if(pointValue == 0){
						if(!success){
							followON();
						}
						success = true;
						endObj.SetActive(true);
						if(!free_drive){
							door.SendMessage("onOpen");
						}
						textPoint.gameObject.SetActive(false);
						renderer.enabled = false;
					}
				}				
			}
		}else{
			renderer.material = norm;
		}
	}

	void OnTriggerEnter(Collider other){
		if(other.gameObject.tag == "car"){
			followOFF();
			// After success the camera is still switched, but scoring does not restart.
			if(success){ return;}
			drift_count = other.gameObject.GetComponent<driftCount>();
			enter = true;
		}
	}
	void OnTriggerExit(Collider other){
		if(other.gameObject.tag == "car"){
			followON();
			// Leaving before success throws away the progress made.
			if(success){return;}
			pointValue =  tempPointValue;
			enter = false;
		}
	}
	private void invokeErrorOff(){
		drift_count.error = false;
		errorRead = false;
	}
	public bool getEnable(){
		return enter;
	}
	public bool getSuccess(){
		return success;
	}
	private void followON(){
		GameObject.Find ("GAME_MANAGER").GetComponent<GameManager> ().onSmartCam ();
	}
	private void followOFF(){
		GameObject.Find ("GAME_MANAGER").GetComponent<GameManager> ().offSmartCam ();
	}
}
