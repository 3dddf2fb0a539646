/*
 * Runs a settings screen that mirrors preferences stored through MyPrefab. On start it highlights
 * the chosen control scheme by alpha, selects the stored quality, rtsPopup and FPS entries, and
 * shows the music and sfx switches. The click and popup handlers write each new choice back
 * through MyPrefab and update the display. The music and sfx toggles also raise the static
 * _changeMusicSfx event.
 */
using UnityEngine;

public class setting : MonoBehaviour {


 [Header("Controls Setting")]
 public UITexture gyroSelect;
 public UITexture touchSelect;
 public UITexture steeringSelect;

 [Header("Music Switch")]
 public GameObject music_on;
 public GameObject music_off;
 [Header("SFX Switch")]
 public GameObject sfx_on;
 public GameObject sfx_off;

 [Header("Quality Setting")]
 public UIPopupList qualityPopup;
 public UIPopupList rtsPopup;

 public UIPopupList targetFPSCombo;

 [Header("Light")]
 public Light DirectionalLight;



 public delegate void ChangeMusicSfx();
 public static event ChangeMusicSfx _changeMusicSfx;


	// Use this for initialization
	void Start () {
	 
	   
	   
	   
	   // Control codes are 0 for touch, 1 for gyro and 2 for steering, matching clickTouch,
	   // clickGyro and clickSteering. Any other value leaves the alphas as they are.
	   int val = MyPrefab.getControlSelect();
	   if(val == 0)
	   {
	  
	   gyroSelect.alpha = 0.5f;
	   touchSelect.alpha = 1;
	   steeringSelect.alpha = 0.5f;
	   
	   }
	   else if(val == 1)
	   {
	   gyroSelect.alpha = 1;
	   touchSelect.alpha = 0.5f;
	   steeringSelect.alpha = 0.5f;
	   
	   
	   }
	   else if(val == 2)
	   {
	   
	   gyroSelect.alpha = 0.5f;
	   touchSelect.alpha = 0.5f;
	   steeringSelect.alpha = 1;
	   
	   }

	   int quality = MyPrefab.getQuality();
	   // Each stored index picks the popup item directly, so it must be a valid position in that
	   // popup's items list.
	   qualityPopup.value = qualityPopup.items[quality];
	   
	   
	   int rts = MyPrefab.getRTS();
	   rtsPopup.value = rtsPopup.items[rts];

	   int fps = MyPrefab.targetComboFPS();

	   targetFPSCombo.value = targetFPSCombo.items[fps];

	   
	   
	   // In both checks, a state of 1 shows the on object and any other value shows the off
	   // object.
	   musicCheck();
	   sfxCheck();
	
	}
	
	void sfxCheck()
	{
	
		int state = MyPrefab.getSfxState();

		if(state == 1)
		{
			sfx_off.SetActive(false);
			sfx_on.SetActive(true);

		}
		else
		{
			sfx_off.SetActive(true);
			sfx_on.SetActive(false);
		
		}


	}

	void musicCheck()
	{
	
		int state = MyPrefab.getMusicState();

		if(state == 1)
		{
			music_off.SetActive(false);
			music_on.SetActive(true);

		}
		else
		{
			music_off.SetActive(true);
			music_on.SetActive(false);
		
		}


	}

    /// <summary>
    /// The selected option is drawn at alpha 1 and the other two at 0.5.
    /// </summary>
    public void clickGyro()
    {

        MyPrefab.setControlSelect(1);

        gyroSelect.alpha = 1;
        touchSelect.alpha = 0.5f;
        steeringSelect.alpha = 0.5f;


    }

    public void clickTouch()
    {

        MyPrefab.setControlSelect(0);

        gyroSelect.alpha = 0.5f;
        touchSelect.alpha = 1;
        steeringSelect.alpha = 0.5f;

    }

    public void clickSteering()
    {

        MyPrefab.setControlSelect(2);

        gyroSelect.alpha = 0.5f;
        touchSelect.alpha = 0.5f;
        steeringSelect.alpha = 1;

    }

    /// <summary>
    /// Finds the index of the chosen label, stores it, and refreshes the setqualitymode component
    /// on the object named "MainCamera" so the colour effect follows. If a label appeared twice,
    /// each match would be stored in turn and the last one would stick.
    /// </summary>
    public void changeQualityCombo(string value)
    {
    
       for(int i = 0; i != qualityPopup.items.Count; i++)
       {
          if(qualityPopup.items[i] == value)
          {
            MyPrefab.setQuality(i);
            GameObject.Find("MainCamera").GetComponent<setqualitymode>().refreshSetting();
          
          }
       }

    }

    /// <summary>
    /// Stores the index of the chosen label, then sets the frame rate from MyPrefab.getCaclFPS. The
    /// frame rate is applied even when no item matches.
    /// </summary>
    public void changeFPSCombo(string value)
    {
        
     

      for(int i = 0; i != targetFPSCombo.items.Count; i++)
       {
          if(targetFPSCombo.items[i] == value)
          {
             MyPrefab.setFPS(i);
          }
       }

       Application.targetFrameRate = MyPrefab.getCaclFPS();

    }

    public void changeRTSCombo(string value)
    {
       for(int i = 0; i != rtsPopup.items.Count; i++)
       {
       
          if(rtsPopup.items[i] == value)
          {
             MyPrefab.setRTS(i);
          }
       }
    }



	/// <summary>
	/// Flips the stored music state, where 1 becomes 0 and any other value becomes 1. The event
	/// fires after the new state is written, so listeners read the updated value.
	/// </summary>
	public void clickMusic()
	{
		if(MyPrefab.getMusicState() == 1)
		{
			MyPrefab.setMusicState(0);

		}
		else
		{
			MyPrefab.setMusicState(1);
		}

		if(_changeMusicSfx != null)
		{
		  _changeMusicSfx();
		}

		
		musicCheck();


	}

	/// <summary>
	/// Works like clickMusic but for sfx. Both raise the same event, so a listener can't tell which
	/// setting changed without reading both.
	/// </summary>
	public void clickSfx()
	{
		if(MyPrefab.getSfxState() == 1)
		{
			MyPrefab.setSfxState(0);

		}
		else
		{
			MyPrefab.setSfxState(1);
		}

		if(_changeMusicSfx != null)
		{
		_changeMusicSfx();
		}

		sfxCheck();


	}
	
}
