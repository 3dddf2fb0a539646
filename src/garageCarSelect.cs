using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The garage: starts the price table and the star count when it wakes, paints the active car and
/// takes the career menu from the category list to the level list.
/// </summary>
public class garageCarSelect : MonoBehaviour {

	public List<GarageCar> cars;

	[Header("Career Panels")]
	public GameObject categoriPanel;
	public GameObject levelPanel;

	void Awake(){
		// GarageCar reads prices and thmButton reads gStars, so both are ready before they enable.
		prcstt.init ();
		MyPrefab.initStarSystm ();
	}

	/// <summary>
	/// Only the garage car whose CAR_ID is the saved active car is painted.
	/// </summary>
	public void setActiveCarColor(Color32 car_color, int index){
		string activeCar = MyPrefab.getActiveCar ();
		for (int i = 0; i != cars.Count; i++) {
			if(cars[i].CAR_ID == activeCar){
				cars[i].SetCarColor(car_color, index);
			}
		}
	}

	public void clickCategorie(int index){
		categoriPanel.SetActive (false);
		levelPanel.SetActive (true);
	}
}
