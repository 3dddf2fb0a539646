/*
 * Keeps one swatch in the clicked position among colorBoxes, each of which must carry a colorCube.
 */
using UnityEngine;
using System.Collections.Generic;

public class colorCubeParent : MonoBehaviour {
	public List<GameObject> colorBoxes;

	public void clickObj(GameObject cube){
		for (int i = 0; i != colorBoxes.Count; i++) {
			if(colorBoxes[i] != cube){
				colorBoxes[i].GetComponent<colorCube>().unClick();
			}
		}
	}
	public void setPosition(int index){
		for (int i = 0; i != colorBoxes.Count; i++) {
			// Matches on each cube's own index field, not its list position; an index with no
			// match leaves every cube at the normal height.
			if(index == colorBoxes[i].GetComponent<colorCube>().index){
				colorBoxes[i].GetComponent<colorCube>().upState();
			}else{
				colorBoxes[i].GetComponent<colorCube>().unClick();
			}
		}
	}
}
