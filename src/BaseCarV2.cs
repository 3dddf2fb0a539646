/*
 * Drives a four-wheel car each physics step. Off Android it reads the keyboard, and on Android it
 * reads the direksiyon_v1 component on the "controls" object; from that input it sets wheel
 * torque, brakes, drift and steering, and shifts through GearSystem's speed-limit table. An
 * upshift takes two stages: UpdateGear schedules gearUpDelay, which re-checks speed, changes gear
 * and torque, and briefly moves the centre of mass, which FixedUpdate then eases back. A finish
 * trigger stops drive torque and applies the brakes half a second later.
 */
using UnityEngine;
public class BaseCarV2 : MonoBehaviour
{
	[Header("PREFAB ID")]
	public string PREFAB_ID;
	
	[Header("Car Setting")]
	public WheelV2 FR;
	public WheelV2 FL;
	public WheelV2 RR;
	public WheelV2 RL;
	public float Torque;
	public float brakeTorque;
	
	
	[Header("Physics Setting")]
	public Transform COM;
	public Vector3 massGearUp;
	public Vector3 centerOfMass;
	
	[Header("Gear System")]
	public gearSystem GearSystem;
	/// <summary>
	/// Current gear's row from GearSystem._gearData, first filled by UpdateGear, which FixedUpdate
	/// calls before UpdateCar reads it.
	/// </summary>
	gearSystem.gearData gearData;
	
	[Header("GUi Items")]
	public carView _carView;
    GameObject mobileControl;



	
	[Header("Drift Values")]
	public driftCount _driftCount;
	public float speed;
	/// <summary>
	/// Rear-wheel speed taken from collider rpm; it gates braking and reversing.
	/// </summary>
	float wheelSpeed;
	float acceleration,lastVelocity;
	
	public int gearIndex;
	/// <summary>
	/// True while a gearUpDelay call is pending, so UpdateGear schedules only one at a time.
	/// </summary>
	bool upWait;
	
	
	bool brake;
	/// <summary>
	/// While true, FixedUpdate eases the centre of mass back toward centerOfMass; waitCenterOffMass
	/// clears it 0.5 s after a shift.
	/// </summary>
	bool setMass;



	[Header("Stop Flare")]
	public GameObject stop;
	public Material stopMat;
	public float stopMatMax=3;


	float RotationValueFL, RotationValueFR;


	[Header("Protected")]
	public bool isFinish;
	bool isStart;



	[Header("Steering Obj")]
	public GameObject steringWheelObj;

	[Header("In Caput Camera")]
	public GameObject inCamera;
	bool inCamStatus;

	public void SetActiveIncamera(bool _status){

		inCamStatus = _status;

		inCamera.SetActive (inCamStatus);
		// The status is applied now and again after 0.25 s through initCamera, which reuses the
		// latest inCamStatus.
		Invoke ("initCamera", 0.25f);

	}

	void initCamera(){
		
		inCamera.SetActive (inCamStatus);
		
    }



    public void FinishRace()
    {
        isFinish = true;
    }


    public void StartRace()
    {
        isStart = true;
    }





	
	void invokeDriftError(){
		
		_driftCount.error = false;
	}
	
	void OnCollisionEnter(Collision collision) {
		
		if (collision.gameObject.tag == "probe") {

			// Further probe hits while the error is set schedule nothing, so the error clears 1.5
			// s after the first hit.
			if(!_driftCount.error){

				_driftCount.error = true;
				Invoke("invokeDriftError",1.5f);
			}
			OnCrash ();
			
		} else if (collision.gameObject.tag == "ambiant") {
			
			OnCrash ();
			
		}
	}
	
	void OnCrash(){




	}





	public void ExternalFinish(){

		Invoke ("InvokeBrake", 0.5f);
		FinishRace();
		_driftCount.finish = true;

	}



	void OnTriggerEnter(Collider other) {

		// Ignores triggers once finished, so the brake is not scheduled twice.
		if(isFinish)return;
		
		if(other.gameObject.tag == "finish"){

			Invoke ("InvokeBrake", 0.5f);
            FinishRace();
	
            

			_driftCount.finish = true;



		}



	}
	
	
	void Start ()
	{



		Debug.Log (Time.timeScale);


		if (MyPrefab.getSfxState() == 1) {
			
			GearSystem.sfxEn = true;
		} else {
			
			GearSystem.sfxEn = false;
		}




		_carView = GameObject.Find ("uiPanel").GetComponent<carView>();
		mobileControl = GameObject.Find("controls");

        // Sets the global physics step for every body in the scene, not only this car.
        Time.fixedDeltaTime = 0.03f;
	    	
		// COM's local position scaled per axis by this object's scale, e.g. (0,-0.5,0.2) with
		// scale 2 gives (0,-1,0.4).
		this.rigidbody.centerOfMass = new Vector3(COM.localPosition.x * transform.localScale.x,COM.localPosition.y * transform.localScale.y,COM.localPosition.z * transform.localScale.z);
		this.rigidbody.maxAngularVelocity = 5;

		// Kept as the resting centre of mass that FixedUpdate lerps back to after gear shifts.
		centerOfMass = rigidbody.centerOfMass;
		
		
		Torque = GearSystem._gearData[0].tourq;

		
	}

	void InvokeBrake(){



		FR._wheelCollider.brakeTorque = brakeTorque;
		FL._wheelCollider.brakeTorque = brakeTorque;
		RR._wheelCollider.brakeTorque = brakeTorque;
		RL._wheelCollider.brakeTorque = brakeTorque;
		
		
	}

	
	
	void FixedUpdate()
	{

		// Once finished, drive torque is cut every step and nothing else runs, so gears, the speed
		// label and steering stop updating.
		if(isFinish){
			
			FR.setTourq(0);
			FL.setTourq(0);
			RR.setTourq(0);
			RL.setTourq(0);


			return;
		}


		if (setMass) {
			
			// Inside FixedUpdate Time.deltaTime equals fixedDeltaTime, so at 0.03 s each step
			// closes 15% of the gap.
			this.rigidbody.centerOfMass = Vector3.Lerp(this.rigidbody.centerOfMass,centerOfMass,Time.deltaTime *5);
		}

		float rpmCalc = ((RR._wheelCollider.rpm + RL._wheelCollider.rpm)/2);
		// Circumference times rpm times 60 gives distance per hour, and /1000 turns metres into
		// km, e.g. radius 0.35 at 500 rpm gives about 66.
		wheelSpeed =  ((2 * Mathf.PI * RR._wheelCollider.radius) * rpmCalc * 60) / 1000;
		
		
		// Metres per second times 3; the gear speed limits are compared with this scaled value.
		speed = this.rigidbody.velocity.magnitude * 3;
		_carView.speedLB.text = speed.ToString("000");
	
		
		 // UpdateGear runs first so gearData is set before UpdateCar compares speed with it.
		 UpdateGear();

		 UpdateCar();	
	
	}

	void calcFiziks()
	{
		
		float speed = this.rigidbody.velocity.magnitude * 3;
		
		this.rigidbody.AddRelativeTorque(Vector3.up * ( (GetSpeed() * GetInputLR()) * 500));
		

		
		acceleration = 0;
		acceleration = (transform.InverseTransformDirection(this.rigidbody.velocity).z - lastVelocity) / Time.fixedDeltaTime;
		lastVelocity = transform.InverseTransformDirection(this.rigidbody.velocity).z;

	}
	
	void UpdateCar()
	{
		brake = GetBrake();	
		
		
		if(!GetDrift()) 
		{
			
			RR.HardBreak(false);
			RL.HardBreak(false);
			
			if(!brake)
			{
			
				RR._wheelCollider.brakeTorque = 0;
				RL._wheelCollider.brakeTorque 	= 0;

				FR._wheelCollider.brakeTorque = 0;
			FL._wheelCollider.brakeTorque = 0;

				// Drive torque cuts out 2 units above the gear limit, which leaves headroom while
				// the delayed upshift is pending; in top gear this caps the top speed.
				if(speed < gearData.speedLimit + 2) {
					
					float torqueSpeed = Torque * GetSpeed();
					 
					FR.setTourq(torqueSpeed);
					FL.setTourq(torqueSpeed);
					RR.setTourq(torqueSpeed);
					RL.setTourq(torqueSpeed);
				} else {

					FR.setTourq(0);
					FL.setTourq(0);
					RR.setTourq(0);
					RL.setTourq(0);
			
				}
				
				
			}else {
				
				// Above a wheel speed of 2, braking only cuts drive torque and brakes the front
				// wheels; rear brake torque is left as it was.
				if(wheelSpeed > 2) {
					
					FR.setTourq(0);
					FL.setTourq(0);
					RR.setTourq(0);
					RL.setTourq(0);
					
					FR._wheelCollider.brakeTorque = brakeTorque;
					FL._wheelCollider.brakeTorque = brakeTorque;

				}else {
					
					// When nearly stopped with the brake held, GetSpeed returns -0.8 on Android,
					// so this drives backwards.
					float torqueSpeed = Torque * GetSpeed();

					FR._wheelCollider.brakeTorque = 0;
						FL._wheelCollider.brakeTorque = 0;

					FR.setTourq(torqueSpeed);
					FL.setTourq(torqueSpeed);
					RR.setTourq(torqueSpeed);
					RL.setTourq(torqueSpeed);
					
					
				}
				
			}
			
		}
		else 
		{
			
			// Drift: the front wheels pull with a third of the torque while the rear wheels get
			// none and are hard-braked.
			float driftTorque = Torque * GetSpeed();
			
			FR.setTourq(driftTorque / 3f);
			FL.setTourq(driftTorque / 3f);
			
			
			RR.setTourq(0);
			RL.setTourq(0);
				
			RR.HardBreak(true);
			RL.HardBreak(true);
			
		}
		
		
		
		float steerAngle = GetInputLR();
		// Keyboard input is already within ±55 degrees; the clamp bounds the raw Android control
		// value.
		steerAngle = Mathf.Clamp(steerAngle, -55, 55);
		
		
		FL._wheelCollider.steerAngle = steerAngle;
		FR._wheelCollider.steerAngle = steerAngle;
		// The steering wheel mesh turns five times the wheel angle, e.g. 30 degrees becomes -150
		// around Z.
		steringWheelObj.transform.localEulerAngles = new Vector3 (steringWheelObj.transform.localEulerAngles.x, steringWheelObj.transform.localEulerAngles.y, -steerAngle * 5);
		
		if(FL.WHEELBODY != null) {
			
			// Visual wheels follow the collider but yaw only 80% of the steer angle.
			FL.WHEELBODY.transform.rotation = (FL._wheelCollider.transform.rotation ) * Quaternion.Euler(0.0f, FL._wheelCollider.steerAngle * 0.8f, 0.0f);
			FR.WHEELBODY.transform.rotation = (FR._wheelCollider.transform.rotation ) * Quaternion.Euler(0.0f, FR._wheelCollider.steerAngle * 0.8f, 0.0f);



		}
		
		// rpm times 6 is degrees per second (360/60), so this accumulates spin angle in degrees.
		RotationValueFL += FL._wheelCollider.rpm * 6 * Time.deltaTime;
		RotationValueFR += FR._wheelCollider.rpm * 6 * Time.deltaTime;
		
	}
	
	void UpdateGear()
	{
		
		if(upWait)return;
		
		gearData = GearSystem._gearData[gearIndex];
		
		//upgear
		if(speed >= gearData.speedLimit) {
			
			upWait = true;
	
			// The shift itself happens in gearUpDelay, and only if speed is still at or over the
			// limit after the delay.
			Invoke("gearUpDelay", GearSystem.gearUpDelay);
			
			return;
			
		}
		
		//downgear
		if(gearIndex == 0)return;
		
		
		// Downshifts apply at once, with no centre-of-mass kick or sound; e.g. with limits 40, 80,
		// 120, gear index 1 and speed 35 drops to index 0, which shows as gear 1.
		if(speed < GearSystem._gearData[gearIndex-1].speedLimit && gearIndex != 0)
		{
					
			gearIndex--;
			_carView.gearLB.text = (gearIndex+1).ToString("0");
			
			gearData = GearSystem._gearData[gearIndex];
	
			
			
			Torque = gearData.tourq;
			
			return;
			
		}
		
		
		
	
	}


	void gearUpDelay(){
		
		if(speed >= gearData.speedLimit) {

			// At the top gear nothing changes, and UpdateGear keeps rescheduling this check while
			// speed stays over the limit.
			if(gearIndex != GearSystem._gearData.Count-1) {

				gearIndex++;
				_carView.gearLB.text = (gearIndex+1).ToString("0");
			

				GearSystem.gearUpSoundPlay();
				
				
				gearData = GearSystem._gearData[gearIndex];
				
				
				Torque = gearData.tourq;
				


				// Jumps the centre of mass to massGearUp; FixedUpdate eases it back while setMass
				// is true.
				rigidbody.centerOfMass = massGearUp;

				setMass = true;
				
				Invoke("waitCenterOffMass",0.5f);
			}
			
			
		}else {



			//downgear
			if(gearIndex != 0) {
			
			
				if(speed < GearSystem._gearData[gearIndex-1].speedLimit && gearIndex != 0)
				{
					
					gearIndex--;

					_carView.gearLB.text = (gearIndex+1).ToString("0");

					
					rigidbody.centerOfMass = massGearUp;
					setMass = true;
					
					Invoke("waitCenterOffMass",0.5f);
					
					gearData = GearSystem._gearData[gearIndex];
					
					
					Torque = gearData.tourq;
					
					
				}
			}
		}
		
		// Re-arms UpdateGear for its next check.
		upWait = false;
		
		
	}

	 void waitCenterOffMass(){

		setMass = false;
	}
	
	public bool GetBrake()
	{
		
		
		// Off Android, X brakes; without X, the code still goes on to read the mobile control
		// below.
		if(Application.platform != RuntimePlatform.Android && Input.GetKey (KeyCode.X)) {
			
			return true;
		}
		
		if(wheelSpeed > 0)
		{
			// The on-screen brake counts only while the rear wheels roll forward and the body
			// moves faster than 1 m/s.
			if(this.rigidbody.velocity.magnitude > 1) return mobileControl.GetComponent<direksiyon_v1>().breakStatus;
			
		}
		
		return false;
		
	}
	
	public bool GetDrift()
	{
		
		
		if(Application.platform != RuntimePlatform.Android) {
			
			if(Input.GetKey (KeyCode.Z))return true;
			
			return false; 
		}
		
		return mobileControl.GetComponent<direksiyon_v1>().hardBreakStatus;
	}
	
	/// <summary>
	/// Also sets the brake light as a side effect each time it is called.
	/// </summary>
	public float GetSpeed()
	{
		if(Application.platform != RuntimePlatform.Android) {
			// Off Android the light shows whenever the vertical axis is below full, including
			// partial throttle and reverse.
			if(Input.GetAxis ("Vertical") < 1) {

				stop.SetActive(true);
				
				stopMat.SetFloat("_Intensity", stopMatMax);
				
			}else {

				stop.SetActive(false);

				stopMat.SetFloat("_Intensity", 0);
				

				
			}
			return Input.GetAxis ("Vertical");
		}
		
		if(mobileControl.GetComponent<direksiyon_v1>().gazStatus)
		{

			stop.SetActive(false);
				
			stopMat.SetFloat("_Intensity", 0);
			
			return 1;
		}else {
			
			// Without gas the light stays on; only below a wheel speed of 2 does holding brake
			// mean reverse.
			if (wheelSpeed < 2) {

				stop.SetActive(true);
					
				stopMat.SetFloat("_Intensity", stopMatMax);

				if(mobileControl.GetComponent<direksiyon_v1>().breakStatus)
				{
					return -0.8f;
				}
				
			} else {

				stop.SetActive(true);
				
				stopMat.SetFloat("_Intensity", stopMatMax);
			}
			
			
		}
		
		
		return 0;
	}
	
	public float GetInputLR()
	{
		
		
		if(Application.platform != RuntimePlatform.Android) {
			
			return 55 * Input.GetAxis ("Horizontal");
		}
		
		// Passed through unscaled; UpdateCar clamps it to ±55.
		return mobileControl.GetComponent<direksiyon_v1>().acceleration;
	}
	
	
	
	
	
	
	[System.Serializable]
	public class gearSystem {
		
		public float gearUpDelay;
		
		public AudioSource gearUpSound;
		
		public System.Collections.Generic.List<GameObject> gearEffect;
		public bool sfxEn;
		
		
		[System.Serializable]
		public struct gearData {
			
			public float speedLimit;
			public float tourq;
			
		}
		public System.Collections.Generic.List< gearData > _gearData;
		
		
		
		
		
		public void gearUpSoundPlay() {
			
			
			// Plays the ParticleSystem on every gearEffect entry, then the sound only if SFX is on
			// and a source is set, at the stored set_sfx volume (default 1).
			for(int i=0;i != gearEffect.Count;i++)
			{
				gearEffect[i].GetComponent<ParticleSystem>().Play();
			}
			
		
			if(sfxEn && (gearUpSound != null)) {
				
				gearUpSound.volume = PlayerPrefs.GetFloat("set_sfx",1);
				gearUpSound.Play();

            }
		}
		
		
		
	}
	
	
}
