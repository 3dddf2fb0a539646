/*
 * Destroys its own game object whenever onOpen is called.
 */
using UnityEngine;

public class openDoor : MonoBehaviour {

	public TweenRotation tr;

	public void onOpen()
	{
		Destroy(gameObject);
	}

}
