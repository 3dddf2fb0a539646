/*
 * Switches a mode-selection screen between a map view and one of six mode panels. Enabling the
 * component hides every mode panel, shows the map and hides the back button. Each Click_ handler
 * hides the map, shows the back button and turns on only its own panel. Click_Back restores the
 * same state that enabling sets up.
 */
using UnityEngine;

public class pagesModes : MonoBehaviour {

	[Header("Carrier Panel")]
	public UIGrid grid;
	[Header("Carrier Panel")]
	public GameObject Carrier_Panel;
	[Header("Freeroam Panel")]
	public GameObject Freeroam_Panel;
	[Header("Freestyle Gymkhana Panel")]
	public GameObject FreestyleGymkhana_Panel;
	[Header("Racing Panel")]
	public GameObject Racing_Panel;
	[Header("Custom Events Panel")]
	public GameObject CustomEvents_Panel;
	[Header("Online Panel")]
	public GameObject Online_Panel;
	[Header("Back Button")]
	public GameObject BackButton;
	[Header("Map View")]
	public GameObject MapView;

	/// <summary>
	/// This runs every time the object becomes active, so reopening the screen always goes back to
	/// the map with no mode panel open.
	/// </summary>
	void OnEnable()
	{
	     Freeroam_Panel.SetActive(false);
	     FreestyleGymkhana_Panel.SetActive(false);
	     Racing_Panel.SetActive(false);
	     Carrier_Panel.SetActive(false);
	     CustomEvents_Panel.SetActive(false);
         Online_Panel.SetActive(false);

	   
	   MapView.SetActive(true);
	   BackButton.SetActive(false);
	    
	}

	
	/// <summary>
	/// Each Click_ handler sets all six panels explicitly instead of tracking which one is open.
	/// Calling them in any order therefore leaves exactly one panel active. Adding a panel means
	/// updating OnEnable, Click_Back and every handler.
	/// </summary>
	public void Click_Carrier()
	{
	   MapView.SetActive(false);
	   BackButton.SetActive(true);
	  
	   Freeroam_Panel.SetActive(false);
	   FreestyleGymkhana_Panel.SetActive(false);
	   Racing_Panel.SetActive(false);
	   Carrier_Panel.SetActive(true);
	   CustomEvents_Panel.SetActive(false);
	   Online_Panel.SetActive(false);
	}
	
	public void Click_Freeroam()
	{
	   MapView.SetActive(false);
	   BackButton.SetActive(true);
	
	    Freeroam_Panel.SetActive(true);
	   FreestyleGymkhana_Panel.SetActive(false);
	   Racing_Panel.SetActive(false);
	     Carrier_Panel.SetActive(false);
	      CustomEvents_Panel.SetActive(false);
	      Online_Panel.SetActive(false);
	
	}
	
	public void Click_FreestyleGymkhana()
	{
	   MapView.SetActive(false);
	   BackButton.SetActive(true);
	
	      Freeroam_Panel.SetActive(false);
	    FreestyleGymkhana_Panel.SetActive(true);
	   Racing_Panel.SetActive(false);
	     Carrier_Panel.SetActive(false);
	      CustomEvents_Panel.SetActive(false);
	      Online_Panel.SetActive(false);
	
	}

	public void Click_Racing()
	{
	   MapView.SetActive(false);
	   BackButton.SetActive(true);
	
	      Freeroam_Panel.SetActive(false);
	   FreestyleGymkhana_Panel.SetActive(false);
	    Racing_Panel.SetActive(true);
	     Carrier_Panel.SetActive(false);
	      CustomEvents_Panel.SetActive(false);
	      Online_Panel.SetActive(false);
	
	}

	public void Click_CustomEvents()
	{
	   MapView.SetActive(false);
	   BackButton.SetActive(true);
	
	      Freeroam_Panel.SetActive(false);
	   FreestyleGymkhana_Panel.SetActive(false);
	   Racing_Panel.SetActive(false);
	     Carrier_Panel.SetActive(false);
	      CustomEvents_Panel.SetActive(true);
	      Online_Panel.SetActive(false);
	
	}

	/// <summary>
	/// This leaves the screen in the same state as OnEnable. The back button hides itself, so it
	/// can't be pressed again while the map is showing.
	/// </summary>
	public void Click_Back()
	{
	
	       Freeroam_Panel.SetActive(false);
	   FreestyleGymkhana_Panel.SetActive(false);
	   Racing_Panel.SetActive(false);
	     Carrier_Panel.SetActive(false);
	       CustomEvents_Panel.SetActive(false);
	        Online_Panel.SetActive(false);
	   MapView.SetActive(true);
	   BackButton.SetActive(false);
	
	
	}


	/// <summary>
	/// Uses the same pattern as the other handlers, with only Online_Panel turned on.
	/// </summary>
	public void Click_Online()
	{
	   MapView.SetActive(false);
	   BackButton.SetActive(true);
	
	      Freeroam_Panel.SetActive(false);
	   FreestyleGymkhana_Panel.SetActive(false);
	   Racing_Panel.SetActive(false);
	     Carrier_Panel.SetActive(false);
	      CustomEvents_Panel.SetActive(false);
	      Online_Panel.SetActive(true);
	
	}

}
