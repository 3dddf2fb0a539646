/*
 * On start, creates soundPrefab unless an object named "GamePlaySound" is found.
 */
using UnityEngine;

public class soundCreator : MonoBehaviour {
	
	public GameObject soundPrefab;

	// Use this for initialization
	void Start () {
	   if(GameObject.Find("GamePlaySound") == null)
	   {
		  Instantiate(soundPrefab);
	   }   
	}
	
	
}
