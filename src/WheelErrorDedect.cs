/*
 * Reports whether a car has had a wheel off the ground for a while. Every 2.5 seconds Update
 * checks each listed wheel's colset flag, which WheelV2 sets from its ground hit. Two failed
 * checks in a row raise onWheelError(true), and the first clean check after that raises
 * onWheelError(false).
 */
using UnityEngine;
using System.Collections.Generic;
using System.Timers;

public class WheelErrorDedect : MonoBehaviour {

    public delegate void OnWheelError(bool error);
    public static event OnWheelError onWheelError;

    [Header("Wheels")]
    public List<WheelV2> WheelsDedect;
    Timer dedectTimer;
    bool dedect;

    bool errorON,errorOFF;
    bool loopError;
    int errorCount;
    void Start()
    {
        BaseCarV2 Cs = GetComponent<BaseCarV2>();
        // The four wheels are appended to whatever the inspector list already holds.
        WheelsDedect.Add(Cs.FL);
        WheelsDedect.Add(Cs.FR);
        WheelsDedect.Add(Cs.RL);
        WheelsDedect.Add(Cs.RR);
    }
    void OnEnable()
    {
        dedectTimer = new System.Timers.Timer();
        dedectTimer.Elapsed += DedectTimer_Elapsed;
        dedectTimer.Interval = 2500;
        dedectTimer.Start();
    }

    void OnDisable()
    {
        dedectTimer.Stop();
        dedectTimer.Dispose();
    }
    void Update()
    {
        if (dedect)
        {
            bool errr=false;

            dedect = false;
            for (int di = 0; di != WheelsDedect.Count; di++)
            {
                // Only the grounded state at the instant of the check counts; airborne moments
                // between checks are missed.
                if (!WheelsDedect[di].colset)
                {
                    loopError = true;
                }
            }

            if (loopError)
            {
                loopError = false;
                errorCount++;
            }
            else
            {
                errorCount = 0;
            }
            
            // errorCount reaches 2 only after two consecutive failed checks, so an error needs
            // roughly 2.5 to 5 seconds of a wheel off the ground.
            if (errorCount >= 2)
            {
                errr=true;
            }

            if (errr)
            {
                // The latches make each state fire once per change. With no subscribers neither
                // latch is set, so the current state is sent at the first check after someone
                // subscribes.
                if (onWheelError != null && !errorON)
                {
                    errorON = true;
                    errorOFF = false;
                    onWheelError(true);
                }
            }
            else
            {
                if (onWheelError != null && !errorOFF)
                {
                    errorOFF = true;
                    errorON = false;
                    onWheelError(false);
                }
            }
        }
    }

    void DedectTimer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
    {
        dedect = true;
    }

}
