using UnityEngine;

/// <summary>
/// Both callbacks are empty, so attaching this has no effect.
/// </summary>
public class smartCamTrigger : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	
	
	
	
	}
	
	// Update is called once per frame
	void Update () {
	      
	
	}


}
