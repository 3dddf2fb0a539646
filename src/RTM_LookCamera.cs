using UnityEngine;

public class RTM_LookCamera : MonoBehaviour {

	private Transform target;
	// Use this for initialization
	void Start () {
		// Needs an object named "CAMKIT" in the scene, or Start throws.
		target = GameObject.Find("CAMKIT").transform;
	}
	
	// Update is called once per frame
	void Update () {
		transform.LookAt(target);
	}
}
