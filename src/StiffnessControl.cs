/*
 * Adjusts a wheel's sideways grip every physics step from its current sideways slip. The more it
 * slides, the lower the stiffness and asymptote, each clamped to its inspector range. While
 * hardBreak is set, a fixed low-stiffness curve is applied instead.
 */
using UnityEngine;

public class StiffnessControl : MonoBehaviour {

    [Header("StiffFactor")]
    public float StiffMin;
    public float StiffMax;
    public float StiffFactor;
    [Header("Asymptote")]
    public float AsymMin;
    public float AsymMax;
    public float AsymFactor;


    WheelCollider wheelColl;
    WheelFrictionCurve sidewaysFriction;

    WheelFrictionCurve hardBreakSidewaysFriction;
    float slip;
    WheelHit wheelHit;
    public bool hardBreak;
	void Start () {
        wheelColl = GetComponent<WheelCollider>();
        // WheelFrictionCurve is a struct, so these are copies that only take effect when assigned
        // back to the collider.
        sidewaysFriction = wheelColl.sidewaysFriction;
        hardBreakSidewaysFriction = wheelColl.sidewaysFriction;

        hardBreakSidewaysFriction.stiffness=0.01f;
        hardBreakSidewaysFriction.asymptoteValue = 200f;
	}
	
	void FixedUpdate () {
        wheelColl.GetGroundHit(out wheelHit);
        slip = Mathf.Abs(wheelHit.sidewaysSlip);

        // Zero slip divides to infinity, which the clamp turns into StiffMax; with StiffFactor 1
        // and slip 0.5 the target is 2 before clamping.
        float stiff = StiffFactor / slip;
        stiff = Mathf.Clamp(stiff, StiffMin, StiffMax);
        
        // In FixedUpdate deltaTime is the fixed step, so with a 0.02 s step the stiffness moves
        // 20% of the way each step. The asymptote below is set without smoothing.
        sidewaysFriction.stiffness = Mathf.Lerp(sidewaysFriction.stiffness, stiff, (Time.deltaTime*10));
        
        float asym = AsymFactor / slip;
        sidewaysFriction.asymptoteValue = Mathf.Clamp(asym, AsymMin, AsymMax);

        // The smoothed curve keeps updating during a hard brake, so releasing it resumes from the
        // current value.
        if (!hardBreak)
        {
            wheelColl.sidewaysFriction = sidewaysFriction;
        }
        else
        {
            wheelColl.sidewaysFriction = hardBreakSidewaysFriction;
        }
	}
}
