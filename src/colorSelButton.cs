/*
 * On click, applies click_color to the garage's active car with index 0.
 */
using UnityEngine;

public class colorSelButton : MonoBehaviour {
	public Color32 click_color;

	void OnClick(){
		GameObject.Find ("garage").GetComponent<garageCarSelect> ().setActiveCarColor (click_color,0);
	}
}
