/*
 * Records the active car's pose about 30 times a second and writes it to disk when a game ends.
 * GameManager events drive it: a car start begins a fresh list and starts the timer, and game end
 * stops the timer and saves under the given scene name. Game over discards the frames. As in
 * playback, the timer thread only raises a flag and Update takes the sample on the main thread, so
 * at most one sample is taken per Update.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Timers;

public class RecordReplaySystem : MonoBehaviour
{

    bool recording;
    int frame_count;
    List<FrameData> frameData;

    Transform target;
    System.Timers.Timer RecordTimer;

    void OnEnable()
    {
        GameManager._OnStart_Car += GameManager__OnStart_Car;
        GameManager._OnEnd_Game += GameManager__OnEnd_Game;
        GameManager._OnGameOver += GameManager__OnGameOver;

        RecordTimer = new System.Timers.Timer();
        RecordTimer.Elapsed += RecordTimer_Elapsed;
        RecordTimer.Interval = (1000/REPLAY_SETTINGS.RECORD_FRAME_RATE);
    }

    void OnDisable()
    {
        GameManager._OnStart_Car -= GameManager__OnStart_Car;
        GameManager._OnEnd_Game -= GameManager__OnEnd_Game;
        GameManager._OnGameOver -= GameManager__OnGameOver;

        RecordTimer.Elapsed -= RecordTimer_Elapsed;
        RecordTimer.Dispose();
    }

    void GameManager__OnStart_Car(GameObject _activeCar)
    {
        StartRecording(_activeCar.transform);
    }

    void GameManager__OnEnd_Game(string ScaneName)
    {
        StopRecording();
        SaveReplay(ScaneName);
    }

    void GameManager__OnGameOver()
    {
        ClearReplayData();
    }

    /// <summary>
    /// Runs on a thread-pool thread, so the transform is read later in Update, not here.
    /// </summary>
    void RecordTimer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
    {
        recording = true;
    }

    void Update()
    {
        if (recording)
        {
            recording = false;
            RecordFrame();
        }
    }

    void RecordFrame()
    {
        // World position and local Euler angles are stored, matching what PlayReplaySystem writes
        // back to position and localEulerAngles.
        frameData.Add(new FrameData(target.position, target.localEulerAngles));
    }

    public void StartRecording(Transform _target)
    {
        Debug.Log("Start Record");
        frameData = new List<FrameData>();
        frameData.Clear();

        target = _target;
        RecordTimer.Start();
    }

    public void StopRecording()
    {
        RecordTimer.Stop();
    }

    public void SaveReplay(string replayName)
    {
        // The file is written completely before the list is cleared, so clearing afterwards cannot
        // drop frames from the save.
        SerializeReplayData.SAVE_REPLAY(replayName, frameData);
        ClearReplayData();
    }

    public void ClearReplayData()
    {
        frameData.Clear();
    }
}
