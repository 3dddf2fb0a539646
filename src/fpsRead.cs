/*
 * Shows an average frame rate. Each frame adds timeScale/deltaTime; every half second the sum
 * divided by the frame count is written as "NN Fps", and the sum is reset.
 */
using UnityEngine;

public class fpsRead : MonoBehaviour
{
    public UILabel fpsLabel;
    private float updateInterval = 0.5f;
        
    private float accum;
    private int frames;
    private float timeleft;

    void Start()
    {
        timeleft = updateInterval;
        fpsLabel = GetComponent<UILabel>();
    }

    void Update()
    {
        timeleft -= Time.deltaTime;
        accum += Time.timeScale / Time.deltaTime;
        ++frames;

        if (timeleft <= 0f)
        {
            float fps = accum / frames;
            fpsLabel.text = fps.ToString("00") + " Fps";

            timeleft = updateInterval;
            accum = 0f;
            frames = 0;
        }
    }
}
