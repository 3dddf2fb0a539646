/*
 * Switches between the outside follow camera, the drift camera and the car's in-car camera, and
 * keeps them aimed at the current car. Mode changes arrive from camSettingPanel._changeCamSelect,
 * subscribed while enabled. setTarget points both follow scripts at a new car and reapplies the
 * last chosen mode, so the in-car camera state carries over. Zoom and Angle push their values into
 * SmoothFollow's distance and height.
 */
using UnityEngine;

public class camKit : MonoBehaviour {

    public GameObject outCam;
    public GameObject driftCam;

    public SmoothFollow mainCam;
    public UnityStandardAssets.Cameras.AutoCam autoCam;

    public float Zoom
    {
        get
        {
            // Returns the last value set here, not SmoothFollow's current distance, and starts at
            // 0.
            return zoom;
        }
        set
        {
            zoom = value;
            mainCam.distance = zoom;
        }
    }

    public float Angle
    {
        get
        {
            return angle;
        }
        set
        {
            angle = value;
            mainCam.height = angle;
        }
    }

    float zoom;
    float angle;

    public bool EnSmartCam;
    GameObject _target;

    /// <summary>
    /// -1 means no mode has been chosen yet, so setTarget skips reapplying one.
    /// </summary>
    int activeCamNo = -1;
    public void setTarget(GameObject _trgt)
    {
        _target = _trgt;
        mainCam._SetTarget(_target.transform);
        autoCam.SetTarget(_target.transform);
        if (activeCamNo != -1)
        {
            CamSettingPanel__changeCamSelect(activeCamNo);
        }
    }

    public void OnFinish()
    {
    }

    public void SetSmartCam(bool onoff)
    {
        // Mode 1 clears EnSmartCam, so after it is chosen smart-camera calls do nothing until the
        // flag is set again elsewhere.
        if (EnSmartCam)
        {
            mainCam.SetSmartCam(onoff);
        }
    }
    public void OnInCarCamera()
    {
        outCam.SetActive(false);
    }

    void OnDisable()
    {
        camSettingPanel._changeCamSelect -= CamSettingPanel__changeCamSelect;
    }

    void CamSettingPanel__changeCamSelect(int camno)
    {
        activeCamNo = camno;

        // Mode 0 only hides outCam and leaves the other cameras and scripts as they were.
        if (camno == 0)
        {
            outCam.SetActive(false);
        }
        else if (camno == 1)
        {
            outCam.SetActive(true);
            EnSmartCam = false;
            driftCam.SetActive(false);
            mainCam.enabled = true;
            autoCam.enabled = false;

            if (_target != null)
            {
                _target.GetComponent<BaseCarV2>().SetActiveIncamera(false);
            }
            else {
                // Without a car yet, the in-car camera change is retried once after 0.25 seconds
                // and dropped if there is still no car.
                Invoke("incokeCloseCarCam",0.25f);
            }
        }
        else if (camno == 2)
        {
            outCam.SetActive(false);
            driftCam.SetActive(true);
            mainCam.enabled = false;
            autoCam.enabled = true;

            if (_target != null)
            {
                _target.GetComponent<BaseCarV2>().SetActiveIncamera(false);
            }
            else
            {
                Invoke("incokeCloseCarCam", 0.25f);
            }
        }
        else if (camno == 3)
        {
            // Mode 3 disables both follow scripts and hands the view to the car's in-car camera.
            outCam.SetActive(false);
            driftCam.SetActive(false);
            mainCam.enabled = false;
            autoCam.enabled = false;

            if (_target != null)
            {
                _target.GetComponent<BaseCarV2>().SetActiveIncamera(true);
            }
            else
            {
                Invoke("incokeOpenCarCam", 0.25f);
            }

        }
    }
    void incokeCloseCarCam()
    {
        if (_target != null)
        {
            _target.GetComponent<BaseCarV2>().SetActiveIncamera(false);
        }
    }

    void incokeOpenCarCam()
    {
        if (_target != null)
        {
            _target.GetComponent<BaseCarV2>().SetActiveIncamera(true);
        }
    }

    void OnEnable()
    {
        camSettingPanel._changeCamSelect += CamSettingPanel__changeCamSelect;
    }
}
