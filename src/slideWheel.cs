/*
 * Turns a centred slider into a steering value from -1 to 1, and snaps the slider back to the
 * centre when it is released.
 */
using UnityEngine;

public class slideWheel : MonoBehaviour {
	
	public bool onpress;
	public UISlider slider;

	public float steeringVal = 0.5F;

	// Use this for initialization
	void Start () {
	
	  slider.value = 0.5F; 
	
	}
	
	void OnPress(bool isPressed)
	{
	onpress = isPressed;
	  if(!isPressed)
	  {
	   slider.value = 0.5F;
	  }
	
	}
	
	public void changeSlide(float val)
	{
	
	// For example, slider 0.75 gives 0.5, slider 0 gives -1 and slider 1 gives 1.
	steeringVal = (val-0.5F)*2;
	
	
	}
	
}
