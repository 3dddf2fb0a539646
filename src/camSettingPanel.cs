/*
 * Restores the saved camera style, zoom and angle from PlayerPrefs on start and pushes zoom and
 * angle into the scene's camKit. The style list and the two sliders call ComboChange, ZoomChange
 * and AngleChange, and each of these saves its value and then either updates camKit or notifies
 * listeners of the static _changeCamSelect event. open and close swap the settings panel with the
 * camera button, control panel and view panel, raising _OpenCloseCamSetting before the swap.
 */
using UnityEngine;

public class camSettingPanel : MonoBehaviour {
	public UIPopupList styleSelect;
	public UISlider zoomSlider;
	public UISlider angleSlider;

	[Header("GUI items")]
	public GameObject panel;
	public GameObject camButton;
	public GameObject controlPanel;
	public GameObject viewPanel;

	[Header("Run time link CamKit")]
	public camKit CamKit;


	public delegate void OpenCloseCamSetting(bool status);
	public event OpenCloseCamSetting _OpenCloseCamSetting;

	public delegate void ChangeCamSelect(int camno);
	/// <summary>
	/// Static, so listeners subscribe without a panel reference; it receives the style index plus
	/// one, so the first style arrives as 1.
	/// </summary>
	public static event ChangeCamSelect _changeCamSelect;

	// Use this for initialization
	void Start () {
		// Must run before ZoomChange and AngleChange below, which both write to CamKit.
		CamKit = GameObject.Find ("CAMKIT").GetComponent<camKit> ();
		// With no saved style this reads index 0, the first style, and so does the event below.
		styleSelect.value = styleSelect.items[PlayerPrefs.GetInt ("CMSTYL")];
		zoomSlider.value = PlayerPrefs.GetFloat ("zoom",0.4768945f);
		angleSlider.value = PlayerPrefs.GetFloat ("angle",0.1682466f);
		ZoomChange (PlayerPrefs.GetFloat ("zoom",0.4768945f));
		AngleChange (PlayerPrefs.GetFloat ("angle",0.1682466f));

		if(_changeCamSelect!=null){
			_changeCamSelect((PlayerPrefs.GetInt ("CMSTYL")+1));
		}

	}
	
	public void ComboChange(string value){
		// Saves the index whose item text equals the selected value; the zoom and angle sliders
		// are shown only for the first style.
		for (int i = 0; i != styleSelect.items.Count; i++) {
			if(value == styleSelect.items[i]){
				PlayerPrefs.SetInt ("CMSTYL", i);
				if(i==0){
					zoomSlider.gameObject.SetActive(true);
					angleSlider.gameObject.SetActive(true);
				}else{
					zoomSlider.gameObject.SetActive(false);
					angleSlider.gameObject.SetActive(false);
				}
			}
		}
		if(_changeCamSelect!=null){
			_changeCamSelect((PlayerPrefs.GetInt ("CMSTYL",1)+1));
		}
	}
	
	public void ZoomChange(float value){
		PlayerPrefs.SetFloat ("zoom", value);
		// Maps the slider's 0..1 range to zoom 4..6.5; for example 0.4 gives 4 + 1 = 5.
		CamKit.Zoom = 4f + value * 2.5f;
	}
	public void AngleChange(float value){
		PlayerPrefs.SetFloat ("angle", value);
		// Maps 0..1 to angle 1..6.5; for example 0.2 gives 1 + 1.1 = 2.1.
		CamKit.Angle = 1f + value * 5.5f;
	}


	public void close(){
		if(_OpenCloseCamSetting!=null){
			_OpenCloseCamSetting(false);
		}
		panel.SetActive (false);
		camButton.SetActive (true);
		controlPanel.SetActive (true);
		viewPanel.SetActive (true);
	}
	public void open(){
		if(_OpenCloseCamSetting!=null){
			_OpenCloseCamSetting(true);
		}
		panel.SetActive (true);
		camButton.SetActive (false);
		controlPanel.SetActive (false);
		viewPanel.SetActive (false);
	}
}
