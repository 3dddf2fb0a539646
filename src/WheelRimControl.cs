/*
 * Switches a wheel's rim and body between a spinning and a normal material. spinOnOff remembers
 * the current state so materials are assigned only on a change. EnableSpin false leaves whatever
 * material is showing.
 */
using UnityEngine;

public class WheelRimControl : MonoBehaviour {

    [Header("Wheel Items")]
    public Transform inWheel;
    public Transform balata;

    [Header("Spin Setting")]
    public GameObject rimObj;
    public GameObject wheelBody;
    public Material spinOn;
    public Material spinOff;

    bool spinOnOff;

    public bool EnableSpin=true;

    public void OnSpin()
    {
        if (!EnableSpin)
        {
            return;
        }

        if (!spinOnOff)
        {
            spinOnOff = true;
            rimObj.renderer.material = spinOn;
            wheelBody.renderer.material = spinOn;
        }
    }

    public void OffSpin()
    {
        if (!EnableSpin)
        {
            return;
        }

        if (spinOnOff)
        {
            spinOnOff = false;
            rimObj.renderer.material = spinOff;
            wheelBody.renderer.material = spinOff;
        }
    }
}
