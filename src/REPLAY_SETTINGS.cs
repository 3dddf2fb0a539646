/*
 * Holds the frame rate shared by the recording and playback timers.
 */
using UnityEngine;

public class REPLAY_SETTINGS {

    public static int RECORD_FRAME_RATE=30;
}
