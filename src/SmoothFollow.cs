/*
 * Keeps a camera behind and above a target, easing its yaw and height toward the target's each
 * frame and pushing it further back as the target speeds up. The target comes from the inspector
 * with onstart set, from _SetTarget, or from the replay system's event. In every case the target
 * must carry a Rigidbody, since LateUpdate reads its velocity. SetSmartCam can nearly freeze yaw
 * following and later restore the damping captured in Awake.
 */
using UnityEngine;

public class SmoothFollow : MonoBehaviour
{
    public Transform target;

    public float distance = 10.0f;
    public float height = 5.0f;
    public float heightDamping = 2.0f;
    public float rotationDamping = 3.0f;

    bool isStart;
    Rigidbody parentRigidbody;
    public bool onstart;

    [Header("Smart Camera")]
    public bool enSmartCam;

    [Header("DEBUG")]
    public float leftright;

    void OnEnable()
    {
        PlayReplaySystem._OnSet_ReplayTransform += PlayReplaySystem__OnSet_ReplayTransform;
        // Overrides any inspector value each time the component is enabled.
        heightDamping = 4;
        
    }

    void OnDisable()
    {
        PlayReplaySystem._OnSet_ReplayTransform -= PlayReplaySystem__OnSet_ReplayTransform;
    }

    void PlayReplaySystem__OnSet_ReplayTransform(Transform _replayBody)
    {
        _SetTarget(_replayBody);
    }

    public void _SetTarget(Transform _target)
    {
        target = _target;
        isStart = true;
        parentRigidbody = target.GetComponent<Rigidbody>();
    }

    float tempRotation;

    void Awake()
    {
        // Saved before any SetSmartCam call so that passing true can restore the configured
        // damping.
        tempRotation = rotationDamping;
    }

    void Start()
    {
        if (onstart)
        {
            isStart = true;
            parentRigidbody = target.GetComponent<Rigidbody>();
        }
        // Forced on here, so the guard in SetSmartCam only blocks calls made before Start or after
        // other code clears the flag.
        enSmartCam = true;
    }

    public void onFinish()
    {
        Invoke("onFinishInvoke", 3);
    }

    public void SetSmartCam(bool state)
    {
        if (!enSmartCam)
        {
            return;
        }

        if (!state)
        {
            // At 60 fps a damping of 0.001 moves the yaw only about 0.0017% of the gap per frame,
            // so the camera effectively stops turning with the target.
            rotationDamping = 0.001f;
        }
        else
        {
            rotationDamping = tempRotation;
        }
    }

    void LateUpdate()
    {
        if (!target)
            return;

        // Calculate the current rotation angles
        var wantedRotationAngle = target.eulerAngles.y+leftright;
        var wantedHeight = target.position.y + height;

        var currentRotationAngle = transform.eulerAngles.y;
        var currentHeight = transform.position.y;

        // Damp the rotation around the y-axis
        currentRotationAngle = Mathf.LerpAngle (currentRotationAngle, wantedRotationAngle, rotationDamping * Time.deltaTime);

        // Damp the height
        currentHeight = Mathf.Lerp (currentHeight, wantedHeight, heightDamping * Time.deltaTime);
        
        // Convert the angle into a rotation
        var currentRotation = Quaternion.Euler (0, currentRotationAngle, 0);
        // Set the position of the camera on the x-z plane to:
        // distance meters behind the target
        transform.position = target.position;
        // The distance grows by 0.09 per unit of speed: with distance 10 and speed 20 the camera
        // sits 11.8 behind. parentRigidbody must be set or this throws.
        transform.position -= currentRotation * Vector3.forward * (distance + parentRigidbody.velocity.magnitude * 0.09f);
        
        // Set the height of the camera
        transform.position =new Vector3(transform.position.x, currentHeight, transform.position.z);
        
        // Always look at the target
        transform.LookAt (target);


    }
}
