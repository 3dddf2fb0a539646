/*
 * Loops a list of textures on a UITexture like an animated image, advancing one texture per timer
 * tick. The timer thread only sets a flag, and Update swaps the texture on the main thread.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Timers;

public class TutorialView : MonoBehaviour {

    public UITexture gifView;

    public List<Texture2D> frames;
    public int frameRate;

    bool nextFrame;
    Timer playTimer;
    int frameCount;

	void OnEnable ()
    {
        playTimer = new System.Timers.Timer();
        // frameRate is used as the interval in milliseconds, so 100 gives ten textures a second.
        // It must be positive or setting Interval throws.
        playTimer.Interval = frameRate;
        playTimer.Elapsed += PlayTimer_Elapsed;
        playTimer.Start();
	}

    void OnDisable()
    {
        playTimer.Stop();
        playTimer.Dispose();
    }

    void PlayTimer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
    {
        nextFrame = true;
    }

	void Update () {
        if (nextFrame)
        {
            nextFrame = false;
            NextFrame();
        }
	}

    void NextFrame()
    {
        // When the index reaches Count it wraps to 0; frames must not be empty.
        if (frameCount != frames.Count)
        {
            gifView.mainTexture = frames[frameCount];
        }
        else
        {
            frameCount = 0;
            gifView.mainTexture = frames[frameCount];
        }
        frameCount++;
    }

}
