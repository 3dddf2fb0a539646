/*
 * Toggles an on/off flag on click, shows the matching ON or OFF object, saves the flag in
 * PlayerPrefs under prefKEY, and can forward the new bool to a named method on a named object.
 */
using UnityEngine;

public class onoffButton : MonoBehaviour {

	public GameObject ON;
	public GameObject OFF;
	public string prefKEY;
	
	[Header("Function Setting")]
	public string TargetName;
	public string FunctionName;
	
	bool onofstate;
	
	// Use this for initialization
	void Start () {

		// A missing key reads as 1, so the switch starts in the on state the first time.
		if(PlayerPrefs.GetInt(prefKEY,1) == 1)
		{
			onofstate = true;	
		}
		else
		{
		    onofstate = false;
		}

	    checkStatus();
	
	}
	
	
	void OnClick()
	{
		onofstate = !onofstate;
		checkStatus();
		
		// The new state goes to FunctionName on the object found by name only when TargetName is
		// not empty.
		if(TargetName != string.Empty)
		{
		  GameObject.Find(TargetName).SendMessage(FunctionName,onofstate);
		}
		
		
	}

	/// <summary>
	/// Start also calls this, so the stored value is written again even when it has not changed.
	/// </summary>
	void checkStatus()
	{
	     if(onofstate)
	     {
	       ON.SetActive(true);
		   OFF.SetActive(false);
		   
		  
		  PlayerPrefs.SetInt(prefKEY,1);
	       
	     }
	     else
	     {
		    ON.SetActive(false);
		    OFF.SetActive(true);
		    
		   
		   PlayerPrefs.SetInt(prefKEY,0);
		    
	     
	     }
	}
	
}
