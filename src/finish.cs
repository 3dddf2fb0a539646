/*
 * Shows the end-of-race results screen. When carView raises _EndRace, the handler fills in the
 * target and achieved labels, hides the driving panels and grades time, crashes and drift points,
 * with one star for each check passed. If the time check passed, the stars animate, the earned
 * points are added to the stored coins, and the garage label later counts up from the old total.
 * Two seconds after the race ends, openDelay shows the panel and starts the count-up in Update;
 * half a second after that, hardEnd stops it.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class finish : MonoBehaviour {

    public GameObject ParentPanel;
    [Header("Your results")]
    public UILabel your_time;
    public UILabel your_dp;
    public UILabel your_crash;
    [Header("Targets")]
    public UILabel target_time;
    public UILabel target_dp;
    public UILabel target_crash;
    [Header("Others Panel")]
    public GameObject ControlPanel;
    public GameObject ViewPanel;
    public GameObject buttonsPanel;

    public GameObject finishLB;
    public GameObject timeout;
    public GameObject nextButton;

    [Header("Animation Sprites")]
    public UISprite time_sprite;
    public UISprite dp_sprite;
    public UISprite crh_sprite;
    public string ok_sprite;
    public string err_sprite;
    public GameObject garageDP;

    
    [Header("Starts")]
    public List<GameObject> starList;

    /// <summary>
    /// subDp turns on the count-up in Update. gDp is the value now shown and targetDP the value it
    /// moves toward; calcResults sets both.
    /// </summary>
    bool subDp = false;
    int targetDP;
    int gDp;

    bool timeoutOk;

    int adPlatform = 0; 

    private void OnEnable()
    {
        // Paired with the removal in OnDisable, so re-enabling the panel never leaves the handler
        // registered twice.
        carView._EndRace += CarView__EndRace;
        adPlatform = getAddPlatform();
       
    }

    private void OnDisable()
    {
        carView._EndRace -= CarView__EndRace;
    }

    private void Start()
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

    

    void CarView__EndRace(carView.raceData targets, carView.raceData yours)
    {
        target_time.text = targets.time;
        target_dp.text = targets.dp.ToString();
        target_crash.text = targets.crash.ToString();

        your_time.text = yours.time;
        your_dp.text = yours.dp.ToString();
        your_crash.text = yours.crash.ToString();

        ControlPanel.SetActive(false);
        ViewPanel.SetActive(false);
        buttonsPanel.SetActive(false);

        calcResults(targets, yours);

        // Invoke finds the method by its name, so renaming openDelay breaks this call without a
        // compile error.
        Invoke("openDelay", 2);
        
    }

    void openDelay()
    {
        ParentPanel.SetActive(true);
        subDp = true;
        // The int cast in Update truncates, so the count can stall just short of targetDP: 596
        // toward 600 with a step of 0.2 gives 596.8, kept as 596. hardEnd writes the exact value.
        Invoke("hardEnd", .5f);
    }
    

    /// <summary>
    /// Each of the three checks that passes adds one star, so giftStar is 0 to 3. Equal values pass
    /// for crashes and drift points. A failed time check shows the timeout view and hides the
    /// garage points instead.
    /// </summary>
    void calcResults(carView.raceData targets, carView.raceData yours)
    {
        int giftStar = 0;
        if (calcTime(targets.time, yours.time))
        {
            time_sprite.spriteName = ok_sprite;

            timeout.SetActive(false);
            finishLB.SetActive(true);
            nextButton.SetActive(true);

            giftStar++;
        }
        else
        {
            time_sprite.spriteName = err_sprite;
            
            timeout.SetActive(true);

            finishLB.SetActive(false);
            nextButton.SetActive(false);

            timeoutOk = true;

            garageDP.SetActive(false);
            subDp = false;
        }

        if (targets.crash >= yours.crash)
        {
            crh_sprite.spriteName = ok_sprite;
            crh_sprite.color = Color.white;
            giftStar++;
        }
        else
        {
            crh_sprite.spriteName = err_sprite;
            crh_sprite.color = Color.red;
        }

        if(targets.dp <= yours.dp)
        {
            dp_sprite.spriteName = ok_sprite;
            dp_sprite.color = Color.white;

            giftStar++;
        }
        else
        {
            dp_sprite.spriteName = err_sprite;
            dp_sprite.color = Color.red;
        }

        if (!timeoutOk)
        {
            // starList needs at least giftStar entries, each with a TweenScale and a
            // TweenPosition. The tweens are reset before activation so they replay from the start.
            for (int i = 0; i != giftStar; i++)
            {
                

                starList[i].GetComponent<TweenScale>().ResetToBeginning();
                starList[i].GetComponent<TweenPosition>().ResetToBeginning();

                starList[i].SetActive(true);

                starList[i].GetComponent<TweenScale>().Play(true);
                starList[i].GetComponent<TweenPosition>().Play(true);

            }

            // Read before addCoin below, so gDp is the old total and targetDP the new one. For
            // example, 1500 stored plus 320 earned counts up from 1500 to 1820.
            gDp = MyPrefab.getCoin();

            garageDP.SetActive(true);
            garageDP.GetComponent<UILabel>().text = gDp.ToString();

            targetDP = gDp + yours.dp;

            Debug.Log("Target dp " + targetDP);

            MyPrefab.addStarV2(giftStar, yours.time, yours.dp.ToString(), yours.crash.ToString());
            MyPrefab.addCoin(yours.dp);
        }

        // This runs after the time branch, so it decides the final state of nextButton.
        if (staticLimits.isValidNext())
        {
            nextButton.SetActive(true);
        }
        else
        {
            nextButton.SetActive(false);
        }
    }

    void Update()
    {
        if (subDp)
        {
            // Each frame covers a fraction deltaTime*10 of the remaining gap: at 0.02 s per frame,
            // 1500 toward 1820 steps to 1564.
            gDp = (int)Mathf.Lerp(gDp, targetDP, Time.deltaTime * 10);
            garageDP.GetComponent<UILabel>().text = gDp.ToString();
        }
    }
    void hardEnd()
    {
        subDp = false;
        garageDP.GetComponent<UILabel>().text = targetDP.ToString();
    }

    /// <summary>
    /// Both strings must be "minutes:seconds" with integer parts; a missing colon or a non-numeric
    /// part throws. Minutes are compared first, then seconds, and equal times pass: "0:59" against
    /// a target of "1:00" returns true, and so does "1:05" against "1:05".
    /// </summary>
    bool calcTime(string t_, string y_)
    {
        string[] mydat = t_.Split(':');
        int tMin = Convert.ToInt32(mydat[0]);
        int tSec = Convert.ToInt32(mydat[1]);

        mydat = y_.Split(':');
        int yMin = Convert.ToInt32(mydat[0]);
        int ySec = Convert.ToInt32(mydat[1]);

        if (yMin < tMin)
        {
            return true;
        }
        else if (yMin == tMin)
        {
            if (ySec <= tSec)
            {
                return true;
            }
        }

        return false;
    }


    public void click_next()
    {
        ShowMoney();
        GameObject.Find("Panel_Loading").GetComponent<LoadingScript>().OpenAsycLevel(staticLimits.getNextLevelName());
    }
    public void click_replay()
    {
        ShowMoney();
        GameObject.Find("Panel_Loading").GetComponent<LoadingScript>().OpenAsycLevel("pist_" + MyPrefab.activeLevel.ToString("00"));
    }
    public void click_garage()
    {
        ShowMoney();
        // The music object survives scene loads (see gameplaysound), so it is destroyed here to
        // stop the race music before the menu loads.
        GameObject MusicObj = GameObject.Find("GamePlaySound");
        DestroyImmediate(MusicObj);
        GameObject.Find("Panel_Loading").GetComponent<LoadingScript>().OpenAsycLevel("menuV2");
    }

    /// <summary>
    /// Only even-numbered levels get an ad; odd levels return 0 without touching the counter. Each
    /// call on an even level stores the counter plus one and alternates the result: stored 0
    /// returns 1, then stored 1 returns 2. The counter resets to 0 when it would reach 1000, and
    /// freeDrivingAd uses the same key.
    /// </summary>
    public int getAddPlatform()
    {
        int levelNo = MyPrefab.activeLevel;
        if (levelNo % 2 == 0)
        {
            int n = PlayerPrefs.GetInt("codec512", 0);
            PlayerPrefs.SetInt("codec512", n + 1);
            if (n + 1 == 1000)
            {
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
        else
        {
            return 0;
        }
    }
}
