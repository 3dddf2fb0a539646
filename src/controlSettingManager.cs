/*
 * Drives the control-type settings screen. ChechControls reads the stored control type and reloads
 * the direksiyon_v1 on the same object. It then highlights the chosen option at full alpha with
 * the others at half, enables the matching controls and loads that type's sensitivity into the
 * slider. ChangeSlideVal saves slider changes to the store for the type last read, then reloads
 * both direksiyon_v1 and the steering wheel so they pick up the new value.
 */
using UnityEngine;

public class controlSettingManager : MonoBehaviour {
	[Header("UI Objects")]
	public UITexture ControlGYRO;
	public UITexture ControlSTEERINGW;
	public UITexture ControlTOUCHS;
	public UISlider SensSlider;
	
	[Header("Control Items")]
	public GameObject GAZ;
	public GameObject FREN;
	public GameObject CLEFT;
	public GameObject CRIGHT;
	public GameObject STEERINGWHEEL;
	public GameObject CHANDBRAKE;

	[Header("Steering Wheel Script")]
	public steeringWheel _SWheel;
	// Use this for initialization
	void Start () {
		ChechControls ();
	}
	
	/// <summary>
	/// Set by ChechControls; ChangeSlideVal relies on it, so ChechControls must run first, as Start
	/// does.
	/// </summary>
	private int controlType;
	public void ChechControls(){
		controlType = MyPrefab.getControlSelect ();
		direksiyon_v1 dv1 = GetComponent<direksiyon_v1> ();
		dv1.ReloadSetting ();
		// Types other than 0, 1 and 2 change nothing on screen.
		switch (controlType) {
		case 0:
			ControlGYRO.alpha = 0.5f;
			ControlSTEERINGW.alpha = 0.5f;
			ControlTOUCHS.alpha = 1;
			GAZ.SetActive(true);
			FREN.SetActive(true);
			CLEFT.SetActive(true);
			CRIGHT.SetActive(true);
			STEERINGWHEEL.SetActive(false);
			CHANDBRAKE.SetActive(true);
			SensSlider.value = MyPrefab.getTouchSens(0.55f);
			SensSlider.fillDirection = UIProgressBar.FillDirection.LeftToRight;
			break;
		case 1:
			ControlGYRO.alpha = 1;
			ControlSTEERINGW.alpha = 0.5f;
			ControlTOUCHS.alpha = 0.5f;
			GAZ.SetActive(true);
			FREN.SetActive(true);
			CLEFT.SetActive(false);
			CRIGHT.SetActive(false);
			STEERINGWHEEL.SetActive(false);
			CHANDBRAKE.SetActive(true);
			SensSlider.value = MyPrefab.getGyroSens(0.55f);
			SensSlider.fillDirection = UIProgressBar.FillDirection.LeftToRight;
			break;
		case 2:
			ControlGYRO.alpha = 0.5f;
			ControlSTEERINGW.alpha = 1;
			ControlTOUCHS.alpha = 0.5f;
			GAZ.SetActive(true);
			FREN.SetActive(true);
			CLEFT.SetActive(false);
			CRIGHT.SetActive(false);
			STEERINGWHEEL.SetActive(true);
			CHANDBRAKE.SetActive(true);
			SensSlider.value = MyPrefab.getSWeelSens(0.55f);
			// Only the steering wheel type fills the slider right to left.
			SensSlider.fillDirection = UIProgressBar.FillDirection.RightToLeft;
			break;
		}
	}

	/// <summary>
	/// An unknown controlType saves nothing but still reloads both scripts.
	/// </summary>
	public void ChangeSlideVal(float val){
		switch (controlType) {
		case 0:
			MyPrefab.setTouchSens(val);
			break;
		case 1:
			MyPrefab.setGyroSens(val);
			break;
		case 2:
			MyPrefab.setSWeelSens(val);
			break;
		}
		direksiyon_v1 dv1 = GetComponent<direksiyon_v1> ();
		dv1.ReloadSetting ();
		_SWheel.ReloadSetting ();
	}

}
