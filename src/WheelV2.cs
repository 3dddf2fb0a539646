/*
 * Drives the look of one wheel from its WheelCollider each physics step: it rolls the mesh, places
 * it on the ground, moves the brake disk and reports ground contact through colset. Rear wheels
 * also handle the hard brake, passing it on to the collider's StiffnessControl, and show a spin
 * effect through WheelRimControl while sliding. HardBreak and setTourq are the inputs, and the
 * hard-brake flag is only acted on in FixedUpdate, so a change applies on the next step.
 */
using UnityEngine;

public class WheelV2 : MonoBehaviour {

    public bool debugis;
    public TextMesh debugTxt;

    public enum WheelType { FL, FR, RL, RR };
    [Header("Wheel Inputs")]
    public WheelCollider _wheelCollider;
    public WheelRimControl rW;
    public GameObject WHEELBODY;
    public WheelType wheelType = WheelType.FL;

    [Header("Break Disk")]
    public Transform disk;

    Vector3 _center;
    float RotationValue;
    float rotateSpeed;

    public Transform _wheelMesh;
    public Vector3 tempSus;

    [Header("Debug")]
    public bool colset;
    bool hardBreakEn;
    void Start()
    {
        // Mesh, disk and body are taken from rW, replacing any inspector values.
        WHEELBODY = rW.gameObject;

        _wheelMesh=rW.inWheel;
        disk = rW.balata;
    }


    void FixedUpdate()
    {
        WheelHit wH;
        // WheelErrorDedect reads this to detect wheels that are off the ground.
        colset = _wheelCollider.GetGroundHit(out wH);

        if (wheelType == WheelType.RL)
        {
            if (hardBreakEn)
            {
                OffSpin();
                // The collider's object must carry a StiffnessControl, which is looked up every
                // step.
                _wheelCollider.gameObject.GetComponent<StiffnessControl>().hardBreak = hardBreakEn;
                _wheelCollider.motorTorque = 0;
                // With a 0.02 s step the torque eases 6% of the way to 10000 per step, so from
                // zero it reaches 600 on the first step.
                _wheelCollider.brakeTorque = Mathf.Lerp(_wheelCollider.brakeTorque, 10000, (Time.deltaTime*3));
            }
            else
            {
                _wheelCollider.gameObject.GetComponent<StiffnessControl>().hardBreak = hardBreakEn;
                _wheelCollider.brakeTorque = 0;
                // A negative rpm, as in reverse, never passes this test. For example, 400 rpm with
                // slip 0.25 gives 100 and shows the spin effect.
                if (_wheelCollider.rpm * Mathf.Abs(wH.sidewaysSlip) > 80)
                {
                    // While spinning, the mesh turns at a fixed 900 degrees per second regardless
                    // of the actual rpm.
                    RotationValue = 900 * Time.deltaTime;
                    _wheelMesh.transform.rotation *= Quaternion.Euler(RotationValue,0, 0);
                    OnSpin();
                }
                else
                {
                    // rpm × 6 converts revolutions per minute to degrees per second, so 100 rpm
                    // turns the mesh 12 degrees in a 0.02 s step.
                    RotationValue = _wheelCollider.rpm * 6 * Time.deltaTime;
                    _wheelMesh.transform.rotation *= Quaternion.Euler(RotationValue,0, 0);
                    OffSpin();
                }
            }
        }
        else if (wheelType == WheelType.RR)
        {
            // Mirrors the rear-left branch.
            if (hardBreakEn)
            {
                OffSpin();
                _wheelCollider.gameObject.GetComponent<StiffnessControl>().hardBreak = hardBreakEn;
                _wheelCollider.motorTorque = 0;
                _wheelCollider.brakeTorque = Mathf.Lerp(_wheelCollider.brakeTorque, 10000, (Time.deltaTime*3));
            }
            else
            {
                _wheelCollider.gameObject.GetComponent<StiffnessControl>().hardBreak = hardBreakEn;
                _wheelCollider.brakeTorque = 0;
                if (_wheelCollider.rpm * Mathf.Abs(wH.sidewaysSlip) > 80)
                {
                    RotationValue = 900 * Time.deltaTime; 
                    _wheelMesh.transform.rotation *= Quaternion.Euler(RotationValue, 0, 0);
                    OnSpin();
                }
                else
                {
                    RotationValue = _wheelCollider.rpm * 6 * Time.deltaTime;
                    _wheelMesh.transform.rotation *= Quaternion.Euler(RotationValue, 0, 0);
                    OffSpin();
                }
            }
        }
        else
        {
            // Front wheels always roll with rpm and never show the spin effect or respond to the
            // hard brake here.
            RotationValue = _wheelCollider.rpm * 6 * Time.deltaTime;
            _wheelMesh.transform.rotation *= Quaternion.Euler(RotationValue, 0, 0);
        }
        _center = _wheelCollider.transform.TransformPoint(_wheelCollider.center);
        Vector3 tsus = susTest(_wheelCollider, _wheelMesh, _center);

        _wheelMesh.position = tsus;

        if (wheelType == WheelType.RL)
        {
            if (disk)
            {
                disk.position = tsus;
            }
        }
        else if (wheelType == WheelType.RR)
        {
            if (disk)
            {
                disk.position = tsus;
            }
        }
        else
        {
            if (disk)
            {
                disk.position = tsus;
                // Only front disks follow steering, turned by 80% of the steer angle around the
                // collider's up axis.
                disk.rotation = _wheelCollider.transform.rotation * Quaternion.Euler(0, _wheelCollider.steerAngle * 0.8f, 0);
            }
        }
    }

    public Vector3 susTest(WheelCollider Wheel, Transform WheelMesh, Vector3 coll)
    {
        RaycastHit RayHit;

        // The ray reaches exactly full suspension travel plus the radius and only hits the
        // "ground" layer. On a hit, the wheel centre sits one radius above the contact point.
        if (Physics.Raycast(coll, -Wheel.transform.up, out RayHit, Wheel.suspensionDistance + Wheel.radius, LayerMask.GetMask("ground")))
        {
            return RayHit.point + (Wheel.transform.up * Wheel.radius);
        }
        else
        {
            // With no ground in reach the wheel hangs at full extension, suspensionDistance below
            // the collider centre.
            return coll - (Wheel.transform.up * Wheel.suspensionDistance);
        }
    }

    public void HardBreak(bool status)
    {
        hardBreakEn = status;
    }

    public void setTourq(float tourq)
    {
        if (!hardBreakEn)
        {
            // Ignored during a hard brake so the zero torque set in FixedUpdate is kept; this
            // holds for front wheels too.
            _wheelCollider.motorTorque = tourq;
        }
    }
    void OnSpin()
    {
        rW.OnSpin();
    }

    void OffSpin()
    {
        rW.OffSpin();
    }

}
