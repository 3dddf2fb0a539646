using UnityEngine;

public class IKD_VehicleController : MonoBehaviour
{
    public KeyCode cameraSwitchKey;
    public KeyCode nitroKey;
    public KeyCode shiftUpKey;
    public KeyCode shiftDownKey;
    public KeyCode lookBackKey;
    public KeyCode cameraSwitchJoystick;
    public float speed = 0f;
    public float topSpeed = 125f;
    /// <summary>
    /// Reverse limit is kept separate from topSpeed, defaulting to 45 against 125 forward.
    /// </summary>
    public float topSpeedReverse = 45;
    public bool reversing;
    /// <summary>
    /// Defaults match the axis names in Unity's standard Input Manager.
    /// </summary>
    public string steeringAxis = "Horizontal";
    public string throttleAxis = "Vertical";
    public bool nitroOn;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
