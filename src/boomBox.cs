/*
 * A breakable box that renames itself to "boom" so boomDedect can find it. On OnBoom it spawns an
 * effect half a unit up, removes the effect after 1.5 seconds and destroys itself.
 */
using UnityEngine;

public class boomBox : MonoBehaviour {

    public GameObject boomEffect;

    public void OnBoom()
    {
        GameObject boomEft = Instantiate(boomEffect, new Vector3(transform.localPosition.x, 0.5f + transform.localPosition.y, transform.localPosition.z), Quaternion.identity) as GameObject;
        Destroy(boomEft, 1.5f);
        Destroy(gameObject);
    }

	void Start () {
        gameObject.name = "boom";	
	}
}
