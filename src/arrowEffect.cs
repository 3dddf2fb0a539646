/*
 * Both Unity callbacks in this component are empty, so it does nothing.
 */
using UnityEngine;

public class arrowEffect : MonoBehaviour {

	void Start () {
	
	}
	
	void Update () {

	}
}
