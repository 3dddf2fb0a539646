/*
 * Defines an empty Awake, so the component does nothing when it loads.
 */
using UnityEngine;

public class targetFps : MonoBehaviour {
	

	void Awake()
	{
	

	}
}
