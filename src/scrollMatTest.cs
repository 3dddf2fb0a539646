using UnityEngine;

public class scrollMatTest : MonoBehaviour {

	public Material scrlMat;
	float offset;

	Vector2 offs;
	// Use this for initialization
	void Start () {

	offs = new Vector2();	offs.x = 0;
	}	

	// Update is called once per frame
	void Update () {
		
	
	     // Moves two texture widths per second, so it wraps about every half second.
	     offs.y +=  ((Time.deltaTime) * 2);

	     // Wrapping to 0 keeps the offset in 0 to 1, so it does not grow without bound.
	     if(offs.y >= 1)
	     {
	      offs.y = 0;
	     }

	     scrlMat.mainTextureOffset = -offs;
	}
}
