/*
 * Feeds an engine sound event from the wheels on each physics step. Wheel rpm, gear, sideways slip
 * and the car's speed state are folded into a target rpm, which is either smoothed or passed
 * straight to the sound engine together with a load value. Start reads the sound effects setting
 * once and uses it as the event volume; when that setting is 0, FixedUpdate does nothing.
 */
using System.Collections.Generic;
using UnityEngine;
using Fabric;
using Fabric.SoundPack;

public class carSoundV2 : MonoBehaviour {
	[Header("Wheels")]
	public List<WheelCollider> WW;
	public string eventName = string.Empty;
	public bool simpleEngineModel;
	public BaseCarV2 car;
	
	private bool prevIsPlaying;
	private float currentRpm ;
	public float targetLoad;
	private float currentload;
	[Range(0,6100)]
	public float rpm;
	public float sideFick;

	private bool isPlaying =true;
	[Header("Setting")]
	[Range(1,100)]
	public float rpm_color;
	[Range(1,3000)]
	public float drift_color;
	public float min_rpm;
	public float rpmSmooth = 0.1f;
	public float loadSmooth = 0.1f;
	
	
	public float targetRpm =1000;
	[Header("Gear Sound Color Setting")]
	public List<int> gearSoundColors;
	
	private float tempRpm_color;
	public float tempSideFick;
	
	[Range(0,6500)]
	public float debugRPM;
	
	private int enSfx;
	void Start(){
		enSfx = MyPrefab.getSfxState ();
		Engine.Start(eventName);
		car = GetComponent<BaseCarV2>();
		Engine.SetVolume (eventName, enSfx);
	}
	void FixedUpdate(){
		if(enSfx==0){return;}

		rpm = 0;
		tempSideFick = 0;
		// Higher gears scale wheel rpm by less; gearSoundColors must have an entry for every
		// gearIndex the car reaches.
		tempRpm_color = rpm_color - car.gearIndex;

		for(int i = 0;i!=WW.Count;i++){rpm += WW[i].rpm;}
		float _speed = Mathf.Clamp (car.speed, 0f,100f);

		sideFick = 0;
		for(int i = 0;i!=WW.Count;i++){WheelHit ww;WW[i].GetGroundHit(out ww);sideFick += Mathf.Abs (ww.sidewaysSlip);}
		sideFick = Mathf.Clamp (sideFick, 0f, 10f);
		tempSideFick = sideFick * drift_color;
		// Example: wheels summing 600 rpm give 300, times (10 - gear 2) = 2400, plus min_rpm 800 =
		// 3200, minus a gear offset of 200 = 3000.
		rpm = rpm / 2;
		rpm = rpm * tempRpm_color;
		rpm = rpm + min_rpm;
		rpm = rpm - gearSoundColors[car.gearIndex];
		// Slip raises the pitch only when GetSpeed returns 1.
		if(car.GetSpeed ()==1)
		{
			rpm = rpm + tempSideFick;
		}
		rpm = Mathf.Clamp (rpm, 0f, 6000f);
		
		targetRpm = rpm;
		
		if ( simpleEngineModel )
		{
			// Moves a fraction rpmSmooth of the remaining gap each step, so 0.1 closes about a
			// tenth of it per step.
			currentRpm += ((targetRpm - currentRpm) * rpmSmooth);
			// Load sits at 0.5 once rpm has caught up and rises while rpm is still climbing; for
			// example, a gap of 100 gives (1 + 1) * 0.5 = 1.
			float currentloadTemp = (( (targetRpm - currentRpm)*0.01f ) + 1) * 0.5f;
			currentload += ((currentloadTemp - currentload) * loadSmooth);
		}
		else
		{
			currentRpm = targetRpm;
			currentload = targetLoad;
		}
		
		Engine.SetRPM(eventName , currentRpm);
		Engine.SetLoad(eventName , currentload);
	}
}
