/*
 * A clickable colour swatch. When the main panel is active, a mouse press asks the parent to reset
 * the other swatches, moves this one to the clicked height and sends its colour and index to the
 * garage object found by name. unClick and upState set the two heights directly.
 */
using UnityEngine;

public class colorCube : MonoBehaviour {
	public int index;
	public GameObject mainPanel;
	public Color32 color;
	private float normY = 0.048f;
	private float clickY = 0.02f;
	void OnMouseDown(){
		if (mainPanel.activeSelf) {
			transform.parent.GetComponent<colorCubeParent> ().clickObj (gameObject);
			transform.localPosition = new Vector3 (transform.localPosition.x, clickY, transform.localPosition.z);
			GameObject.Find ("garage").GetComponent<garageCarSelect> ().setActiveCarColor (color,index);
		}
	}
	public void unClick(){
		transform.localPosition = new Vector3 (transform.localPosition.x, normY, transform.localPosition.z);
	}
	public void upState(){
		transform.localPosition = new Vector3 (transform.localPosition.x, clickY, transform.localPosition.z);
	}
}
