/*
 * Shows either the play button or the buy button for one scene, chosen by MyPrefab.isValidScene,
 * and labels the price in DP; RefreshState re-reads that choice.
 */
using UnityEngine;

public class BUYSCENE_ITEM : MonoBehaviour {

	public string scene_name;
	public GameObject playButton,buyButton;

	public UILabel priceLB;

	public int price=0;
	// Use this for initialization
	void Start () {
		readState ();
		priceLB.text = price.ToString () + " DP";
	}
	
	public void RefreshState(){
		Debug.Log ("refresh satate");
		readState ();
	}
	void readState(){
		if (MyPrefab.isValidScene (scene_name)) {
			playButton.SetActive (true);
			buyButton.SetActive (false);
		} else {
			playButton.SetActive (false);
			buyButton.SetActive (true);
		}
	}

}
