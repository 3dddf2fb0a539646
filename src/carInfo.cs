/*
 * Writes drift, speed and control values into three text meshes, each prefixed with its label and
 * a percent sign.
 */
using UnityEngine;

public class carInfo : MonoBehaviour {
	public TextMesh driftMsh;
	public TextMesh speedMsh;
	public TextMesh controlMsh;



	public void setInfo(string driftVal,string speedVal,string controlVal){
		driftMsh.text = "DRIFT  %" + driftVal;
		speedMsh.text = "SPEED  %" + speedVal;
		controlMsh.text = "CONTROL  %" + controlVal;
	}
}
