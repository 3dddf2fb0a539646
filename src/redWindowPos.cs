/*
 * Stores this object's x and y position in PlayerPrefs when it is disabled and restores it on
 * start, using the object's name plus "sx" or "sy" as keys.
 */
using UnityEngine;

public class redWindowPos : MonoBehaviour {

  string name;

	// Use this for initialization
	void Start () {
	
	   name = gameObject.name;

	   // An x of 0, or no saved entry, counts as nothing saved, so a saved position at exactly x 0
	   // is not restored. The z coordinate is always set to 0.
	   if(PlayerPrefs.GetFloat(name + "sx",0) != 0)
	   {
	     transform.position = new Vector3(PlayerPrefs.GetFloat(name + "sx")
	                                     ,PlayerPrefs.GetFloat(name + "sy"),0);
	   
	   }
	}
	
	void OnDisable()
	{
	  PlayerPrefs.SetFloat(name + "sx",transform.position.x);
	  PlayerPrefs.SetFloat(name + "sy",transform.position.y);
	}
}
