/*
 * Toggles the AmplifyColorEffect on this object on and off every two seconds, indefinitely, by
 * chaining Invoke calls.
 */
using UnityEngine;

public class camEfectTestCode : MonoBehaviour {
    AmplifyColorEffect amb;
	void Start () {
        amb = GetComponent<AmplifyColorEffect>();
        invokeOn();
	}

    void invokeOn()
    {
        amb.enabled = true;
        Invoke("invokeOff", 2);
    }

    void invokeOff()
    {
        amb.enabled = false;
        Invoke("invokeOn", 2);
    }
}
