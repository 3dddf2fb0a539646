/*
 * Turns player input into a steering value and pedal flags on each physics step. Depending on the
 * stored control selection, steering comes from device tilt, an on-screen wheel, or held left and
 * right touch buttons. Gas, brake, handbrake and reverse come from touches that hit tagged
 * colliders. ReloadSetting reruns Start so that changed sensitivities and control selection take
 * effect.
 */
using UnityEngine;

public class direksiyon_v1 : MonoBehaviour {
	public float acceleration;
	
	public bool gazStatus;
	public bool breakStatus;
	public bool hardBreakStatus;
	public bool backStatus;
	public steeringWheel SWheel;
	private Camera camera;
	private int style;
	
	private float touchSens;
	private float gyroSens;
	
	[Header("ONLINE MODE")]
	public bool onlineMode;
	public float g_steering = 5f;
	
	public void ReloadSetting(){
		// Also clears the pedal flags and looks up the UI camera again.
		Start ();
	}
	
	void Start () {
		touchSens =MyPrefab.getCalcTouchSens(0.3f);
		gyroSens = MyPrefab.getCalcGyroSens(0.5f);
		gazStatus = false;
		hardBreakStatus = false;
		breakStatus = false;

		// Touch rays are cast from the camera that renders this object's layer.
		camera = NGUITools.FindCameraForLayer( gameObject.layer );

		style = MyPrefab.getControlSelect ();

	}
	
	void FixedUpdate () {
		if(onlineMode){
			return;
		}
		// Input is frozen while controls are being edited or while the car is driven online.
		if(!ControlEdit.EDIT_CONTROL_MODE){
			if(style == 1){
				acceleration = Input.acceleration.x * gyroSens;
			}else if(style==2){
				acceleration = SWheel.difAngle;
			}
			// Runs for every style, so the pedals work whatever is steering.
			Touchtest ();
		}
	}
	
	void Touchtest(){
		bool gasPressed = false;
		bool brakePressed = false;
		bool handbrakePressed = false;
		bool backPressed = false;

		bool leftPressed = false;
		bool rightPressed = false;

		// Flags are ORed over all touches, so several buttons can be held at once; they are
		// rebuilt from scratch each step.
		for(int index = 0; index < Input.touchCount; ++index){
			Touch t = Input.GetTouch(index);
			int test = TouchIn(t);
			if(test == 2){
				gasPressed = true;
			}else if(test == 3){
				brakePressed = true;
			}else if(test == 1){
				handbrakePressed = true;
			}else if(test == 4){
				backPressed = true;
			}else if(test == 5){
				leftPressed = true;
			}else if(test == 6){
				rightPressed = true;
			}
		}
		if(style == 0){
			// Left wins when both are held. The value eases toward the limit: with a 0.02 s step
			// it moves 4% of the gap, so from 0 toward -0.3 it reaches -0.012. It snaps back to 0
			// on release.
			if(leftPressed){
				acceleration = Mathf.Lerp(acceleration,-1f* touchSens,Time.deltaTime * 2);
			}else if(rightPressed){
				acceleration = Mathf.Lerp(acceleration,1f* touchSens,Time.deltaTime * 2);
			}else{
				acceleration = 0;
			}
		}
		gazStatus = gasPressed;
		breakStatus = brakePressed;
		hardBreakStatus = handbrakePressed;
		backStatus = backPressed;
	}
	
	private int TouchIn(Touch drag){
		// Returns 2 for gas, 3 for brake, 4 for back, 1 for handbrake, 5 for left and 6 for right.
		// It returns 0 when the ray hits nothing within 100 units or hits a collider with another
		// tag.
		Ray ray = camera.ScreenPointToRay(drag.position);
		RaycastHit hit;
		if(Physics.Raycast(ray.origin, ray.direction, out hit, 100)){
			if(hit.collider.gameObject.tag== "gaz" ){
				return 2;
			}else if(hit.collider.gameObject.tag== "fren" ){
				return 3;
			}else if(hit.collider.gameObject.tag == "back"){
				return 4;
			}else if(hit.collider.gameObject.transform.tag == "handbrake"){
				return 1;
			}else if(hit.collider.gameObject.transform.tag == "left"){
				return 5;
			}else if(hit.collider.gameObject.transform.tag == "right"){
				return 6;
			}
		}
		return 0;
	}
}
