/*
 * Turns touches on a steering-wheel sprite into a steering value. TouchTest raycasts each touch,
 * and a drag over the collider tagged "steeringwheel" measures how far the pointer swept around
 * the wheel. That sweep accumulates in tAngle within ±360 and rotates the texture to match. When
 * the touch ends or slides off, Update turns the texture back by backStep per frame until tAngle
 * reaches zero. difAngle, which is tAngle divided by sensWheel, is the steering output.
 */
using UnityEngine;

public class steeringWheel : MonoBehaviour 
{

	private Camera kamera;
    public GameObject direksiyon, direksiyonTexture;
	public float difAngle;
	private float firstAng;
	private float tAngle;
	private bool touchOut;
	private int CONTROL;
	private bool frenStatus_temp;
	private bool gazStatus_temp;
	private bool L_R;
	private float LEFTRIGHT;

	private int TouchID=-1;
	private float sensitive=1;
	private string yon=string.Empty;

	private float backStep=50;
	/// <summary>
	/// Divisor for the output: at 8, a full -360 turn gives difAngle -45. Start and ReloadSetting
	/// replace it with the saved sensitivity.
	/// </summary>
	private float sensWheel=8;
    private float g_steering = 60;
	public void ReloadSetting()
	{
			sensWheel=MyPrefab.getCalcgetSWeelSens(0.55f);
	}

	void Start ()
	{
		sensWheel=MyPrefab.getCalcgetSWeelSens(0.55f);
		kamera = NGUITools.FindCameraForLayer(transform.gameObject.layer);
		direksiyon.transform.rotation=Quaternion.Euler(0,0,0); 
		firstAng=direksiyon.transform.rotation.eulerAngles.z;
		sensitive=1;
		TouchID=-1;
	}
	
	void Update () {
		TouchTest();
		
		if (touchOut) 
		{
			if(tAngle!=0)
			{
				if(tAngle<0)
				{
					
					Quaternion q = direksiyonTexture.transform.rotation;
					direksiyonTexture.transform.rotation=q*Quaternion.Euler(0,0,-backStep);
					
					// Example: from -120 the return goes to -70, then -20, then 30. The 30 snaps
					// to zero and resets both transforms and the angle baseline, so a release
					// settles in three frames.
					tAngle+=+backStep;
					
					if(tAngle>0)
					{
						tAngle=0;
						direksiyonTexture.transform.rotation=Quaternion.Euler(0,0,0); 
						direksiyon.transform.rotation=Quaternion.Euler(0,0,0);
						firstAng=direksiyon.transform.rotation.eulerAngles.z;
						touchOut=false;
					}
				}
				else
				{
					Quaternion q = direksiyonTexture.transform.rotation;
					direksiyonTexture.transform.rotation=q*Quaternion.Euler(0,0,backStep);
					
					tAngle-=backStep;
					
					if(tAngle<0)
					{
						tAngle=0;
						direksiyonTexture.transform.rotation=Quaternion.Euler(0,0,0); 
						direksiyon.transform.rotation=Quaternion.Euler(0,0,0);
						firstAng=direksiyon.transform.rotation.eulerAngles.z;
						touchOut=false;
					}
				}
			}
			else
			{
				touchOut=false;
			}
			
			difAngle=tAngle/sensWheel;
		}
		
	}
	
	void TouchTest()
	{
		
		for (int i = 0; i < Input.touchCount; ++i)
		{
			Touch swipe=Input.GetTouch(i);
            if (swipe.phase == TouchPhase.Began)
            {
                if (TouchIn(swipe))
                {

                    TouchID = swipe.fingerId;
                
                }
                
            }
            else if (swipe.phase == TouchPhase.Moved)
            {
                

                if (TouchIn(swipe))
                {

                    difAngle = tAngle / sensWheel;

                   

                    touchOut = false;

                    Vector3 pos = kamera.ScreenToWorldPoint(swipe.position);
                    // The z euler angle of this rotation serves as the pointer's reading around
                    // the wheel; only its change since the previous frame is used.
                    direksiyon.transform.rotation = new Quaternion(direksiyon.transform.position.x - pos.x, direksiyon.transform.position.y - pos.y, 0, 0);
                    float ang = direksiyon.transform.rotation.eulerAngles.z;

                    float dif = ang - firstAng;
                    float pdif = dif * sensitive;
                    firstAng = ang;

                    Quaternion q = direksiyonTexture.transform.rotation;


                    // Larger jumps are dropped, such as the reading wrapping from 359 to 1, which
                    // gives -358. Steps within ±0.01 count as no movement.
                    if (pdif > -50 && pdif < 50)
                    {
                        if (pdif < -0.01f)
                        {

                            yon = "<--";
                            // Past ±350 the angle pins to ±360: from -340, a step of -20 sets
                            // tAngle to -360.
                            if (tAngle + pdif < -350)
                            {
                                yon += " Durdur";
                                direksiyonTexture.transform.rotation = Quaternion.Euler(0, 0, -360);
                                tAngle = -360;

                            }
                            else
                            {
                                direksiyonTexture.transform.rotation = q * Quaternion.Euler(0, 0, -pdif);
                                tAngle += pdif;
                            }

                        }
                        else if (pdif > 0.01f)
                        {
                            yon = "-->";
                            if (tAngle + pdif > 350)
                            {
                                yon += " Durdur";
                                direksiyonTexture.transform.rotation = Quaternion.Euler(0, 0, 360);
                                tAngle = 360;

                            }
                            else
                            {
                                direksiyonTexture.transform.rotation = q * Quaternion.Euler(0, 0, -pdif);
                                tAngle += pdif;
                            }

                        }

                    }
                }

                else
                {
                    // A lone finger sliding off the wheel starts its return to centre; with other
                    // fingers down, nothing changes.
                    if(Input.touchCount==1)
                    {
                        TouchID = -1;
                        touchOut = true;
                    }


                }

            }
            else if (swipe.phase == TouchPhase.Ended || swipe.phase == TouchPhase.Canceled)
            {
				// Only the finger recorded at Began starts the return when it lifts or is
				// cancelled.
				if(TouchID==swipe.fingerId)
				{
					touchOut=true;
				}

			} 

         
		}
		
	}
	
	
	
	
	private bool TouchIn(Touch drag)
	{
		Ray ray=kamera.ScreenPointToRay(drag.position);     
		
		RaycastHit hit;
		
		// Casts up to 100 units and returns true only when the first collider hit carries the
		// steeringwheel tag.
		if (Physics.Raycast(ray.origin,ray.direction,out hit, 100))
		{
			
			if (hit.collider.gameObject.transform.tag == "steeringwheel")
				return true; else return false;
		}
		
		else return false;
	}
}
