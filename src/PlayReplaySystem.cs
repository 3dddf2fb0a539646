/*
 * Plays back a saved replay by moving a target transform through recorded frames. When GameManager
 * starts a replay, ReplayView first announces the target through _OnSet_ReplayTransform so cameras
 * can follow it. It then loads the frames for the current scene and starts a thread-pool timer.
 * Each tick only raises a flag; Update consumes it on the main thread, applies one frame and
 * advances the index, so playback speed depends on both the timer and the game's frame rate.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Timers;

public class PlayReplaySystem : MonoBehaviour {

    bool playing;
    int frame_count;
    int replay_frame_count;
    List<FrameData> frameData;

    System.Timers.Timer PlayTimer;
    public Transform target;

    public delegate void OnSet_ReplayTransform(Transform _replayBody);
    public static event OnSet_ReplayTransform _OnSet_ReplayTransform;

    void OnEnable()
    {
        GameManager._OnStart_Replay += GameManager__OnStart_Replay;

        PlayTimer = new System.Timers.Timer();
        PlayTimer.Elapsed += PlayTimer_Elapsed;
        // 1000 / 30 is integer division, giving 33 ms, about 30.3 ticks per second.
        PlayTimer.Interval = (1000 / REPLAY_SETTINGS.RECORD_FRAME_RATE);
    }

    void OnDisable()
    {
        GameManager._OnStart_Replay -= GameManager__OnStart_Replay;

        PlayTimer.Elapsed -= PlayTimer_Elapsed;
        PlayTimer.Dispose();
    }

    /// <summary>
    /// Elapsed runs on a thread-pool thread, where Unity transform calls are not supported, so only
    /// a flag is set here.
    /// </summary>
    void PlayTimer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
    {
        playing = true;
    }

    void Update()
    {
        // Several ticks between two Updates collapse into one frame, so a slow game plays the
        // replay more slowly instead of skipping frames.
        if (playing)
        {
            playing = false;
            PlayReplayFrame();
            replay_frame_count++;
        }
    }

    void PlayReplayFrame()
    {
        if (frameData.Count == 0)
        {
            return;
        }

        // Past the last frame the index keeps growing but nothing is applied, leaving the target
        // at its final recorded pose.
        if (replay_frame_count < frameData.Count)
        {
            Vector3 _spos = new Vector3(frameData[replay_frame_count].posX, frameData[replay_frame_count].posY, frameData[replay_frame_count].posZ);
            Vector3 _srot = new Vector3(frameData[replay_frame_count].localRotX, frameData[replay_frame_count].localRotY, frameData[replay_frame_count].localRotZ);
            target.position = _spos;
            target.localEulerAngles = _srot;
        }
    }

    public void ReplayView()
    {
        if (_OnSet_ReplayTransform != null)
        {
            // Fired before loading so listeners can retarget to the replay body before the first
            // frame moves it.
            _OnSet_ReplayTransform(target);
        }
        // READ_REPLAY gives an empty list when the file is missing or unreadable, and
        // PlayReplayFrame then does nothing. frameData is assigned here before the timer starts,
        // so Update never sees it unset.
        frameData = SerializeReplayData.READ_REPLAY(Application.loadedLevelName);
       
        Debug.Log("Rec Size "+frameData.Count);
        replay_frame_count = 0;
        PlayTimer.Start();
    }

    void GameManager__OnStart_Replay(GameObject _activeCar)
    {
        ReplayView();
    }
}
