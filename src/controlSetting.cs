/*
 * Shows exactly one of four control layouts at start. All four are hidden first, then the stored
 * style picks left (0) or right (any other value) and the stored selection picks touch (0) or gyro
 * (any other value).
 */
using UnityEngine;

public class controlSetting : MonoBehaviour {
	public GameObject touch_left;
	public GameObject touch_right;
	public GameObject gyro_left;
	public GameObject gyro_right;

	void Start(){
		int styl = MyPrefab.getControlStyle();
		int selc = MyPrefab.getControlSelect();
		touch_left.SetActive (false);
		touch_right.SetActive (false);
		gyro_left.SetActive (false);
		gyro_right.SetActive (false);
		if (styl == 0) {
			if (selc == 0) {
				touch_left.SetActive (true);
			} else {
				gyro_left.SetActive (true);
			}
		} else {
			if(selc == 0){
				touch_right.SetActive(true);
			}else{
				gyro_right.SetActive (true);
			}
		}
	}
}
