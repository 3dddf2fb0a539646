/*
 * Picks one of two ad routines each time the object is enabled and prepares it in Start on
 * Android. It shows the ad when the player leaves free driving, then destroys the music object and
 * requests loading with 0.
 */
using UnityEngine;

public class freeDrivingAd : MonoBehaviour {

    int adPlatform = 0;

    void OnEnable()
    {
        adPlatform = getAddPlatform();
        Debug.Log(adPlatform);
    }

    void Start()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            if (adPlatform == 1)
            {
                levelAddControl.initAdmob();
            }
            else if (adPlatform == 2)
            {
                levelAddControl.initAppnext();
            }
        }

    }

    void ShowMoney()
    {
        if (adPlatform == 1)
        {
            levelAddControl.Show_Admob();
        }
        else if (adPlatform == 2)
        {
            levelAddControl.Show_Appnext();
        }
    }

    /// <summary>
    /// Unlike finish, this applies on every call. An even stored count returns 1 and an odd one
    /// returns 2: stored 4 returns 1 and stores 5. The counter resets to 0 once the next value
    /// reaches 1000.
    /// </summary>
    public int getAddPlatform()
    {
        int n = PlayerPrefs.GetInt("codec512", 0);
        PlayerPrefs.SetInt("codec512", n + 1);
        if (n + 1 >= 1000) {
            PlayerPrefs.SetInt("codec512", 0);
        }

        if (n % 2 == 0)
        {
            return 1;
        }
        else
        {
            return 2;
        }
    }

    public void exitFreeDriving()
    {
        // The ad is shown only on Android, the same platform on which Start prepared it.
        if (Application.platform == RuntimePlatform.Android)
        {
            ShowMoney();
        }
        
        GameObject MusicObj = GameObject.Find("GamePlaySound");
        DestroyImmediate(MusicObj);
        GameObject.Find("Panel_Loading").GetComponent<LoadingScript>().OpenAsycLevel(0);
    }

    
}
