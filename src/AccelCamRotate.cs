using NorreNex.IKDriver;
using UnityEngine;

public class AccelCamRotate : MonoBehaviour {
	 
	private float  myXaceel;
	private float myYaceel;
	public float y = 1.0f;
	
	private float old_y;
	private float apply;
	private float smoothSpeed = 1.0f;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	}

	void LateUpdate()
	{
		
		Vector3 dir = Input.acceleration;
 
  
		// Logs every frame, which costs time on device.
		Debug.Log(dir);
		
		// Rotate Y
		y  = dir.x * 10 * 90;
		
		// A low lerp factor heavily smooths sensor jitter, so the camera lags behind quick tilts.
		old_y = Mathf.Lerp(old_y,y,Time.deltaTime * 0.5f);
		
		old_y = Mathf.Clamp(old_y, -90 , 90);
		
		transform.rotation = Quaternion.Euler( 0, old_y, 0);
		
		
		

	}
}
