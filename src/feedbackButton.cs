/*
 * Opens a store page URL through the device's handler when this UI object is clicked.
 */
using UnityEngine;

public class feedbackButton : MonoBehaviour {

	void OnClick(){
		Application.OpenURL ("market://details?id=com.obsaren.drift_project");
	}
}
