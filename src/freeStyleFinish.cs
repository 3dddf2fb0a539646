/*
 * Handles the end of a free-style run. On success it finishes the car, shows drift points, bonus
 * and a 250-point penalty per crash, banks the net total as coins and reveals the success panel
 * 1.5 s later. On loss it finishes the car and shows the game-over panel after the same delay.
 * Starting a replay hides the success view and the driving panels. The replay and garage buttons
 * show an ad when adShowEn is set, which happens on one enable in three.
 */
using UnityEngine;

public class freeStyleFinish : MonoBehaviour {

    [Header("GameOver Panels")]
    public GameObject GameOverPanel;
    public GameObject ControlPanel;
    public GameObject ButtonsPanel;
    public GameObject ViewPanel;

    [Header("Success GUI")]
    public GameObject successParent;
    public UILabel successDP;
    public UILabel bonusPoint;
    public UILabel totalDPLB;
    public UILabel caseDPLB;
    public UILabel crashCountLB;
    public UILabel crashTitleLB;

    bool adShowEn = false;

    void OnEnable()
    {
        GameManager._OnStart_Replay += GameManager__OnStart_Replay;
        // This must run before the adShowEn check below, which reads the flag it sets.
        freeStyleCount();
        FREESTYL_MANAGER._OnLostGame_FreeStyle += FREESTYL_MANAGER__OnLostGame_FreeStyle;
        FREESTYL_MANAGER._OnSucces_FreeStyle += FREESTYL_MANAGER__OnSucces_FreeStyle;

        if (adShowEn)
        {
            levelAddControl.initAdmob();
        }

        
    }

    void GameManager__OnStart_Replay(GameObject _activeCar)
    {
        successParent.SetActive(false);

        ControlPanel.SetActive(false);
        ButtonsPanel.SetActive(false);
        ViewPanel.SetActive(false);
    }

    void OnDisable()
    {
        GameManager._OnStart_Replay -= GameManager__OnStart_Replay;
        FREESTYL_MANAGER._OnLostGame_FreeStyle -= FREESTYL_MANAGER__OnLostGame_FreeStyle;
        FREESTYL_MANAGER._OnSucces_FreeStyle -= FREESTYL_MANAGER__OnSucces_FreeStyle;
    }

    void FREESTYL_MANAGER__OnSucces_FreeStyle(GameObject ActiveCar)
    {
        ActiveCar.GetComponent<BaseCarV2>().ExternalFinish();

        successDP.text = ActiveCar.GetComponent<BaseCarV2>()._driftCount.driftPoint_DP.ToString("#");
        bonusPoint.text = ActiveCar.GetComponent<BaseCarV2>()._driftCount.bonusDP.ToString();

        // Example: 2 crashes show "2 x 250 DP" and "-500", and with 1200 drift points and 200
        // bonus the total is 900. The total can be negative (100 points, no bonus and 1 crash give
        // -150) and is passed to addCoin as it is.
        int m_crashDp = ActiveCar.GetComponent<Car_Play>().freestyleCrash;
        crashTitleLB.text = m_crashDp.ToString() + " x 250 DP";
        m_crashDp = m_crashDp * 250;
        crashCountLB.text = "-" + m_crashDp.ToString();

        // Parses the drift points rounded as the label shows them, so the banked total matches it;
        // "0" keeps a zero as 0, where the label's "#" shows nothing.
        int m_beforeDp = int.Parse(ActiveCar.GetComponent<BaseCarV2>()._driftCount.driftPoint_DP.ToString("0"));
        int m_afterDp = (m_beforeDp + ActiveCar.GetComponent<BaseCarV2>()._driftCount.bonusDP) -m_crashDp;
        totalDPLB.text = m_afterDp.ToString();

        MyPrefab.addCoin(m_afterDp);

        // Read after addCoin, so the balance shown includes this run.
        caseDPLB.text = MyPrefab.getCoin().ToString();

        Invoke("InvokeOnSuccess", 1.5f);
        
    }

    void InvokeOnSuccess()
    {
        successParent.SetActive(true);

        ControlPanel.SetActive(false);
        ButtonsPanel.SetActive(false);
        ViewPanel.SetActive(false);
    }

    void InvokeOnTimeout()
    {
        GameOverPanel.SetActive(true);
        ControlPanel.SetActive(false);
        ButtonsPanel.SetActive(false);
        ViewPanel.SetActive(false);
    }

    void FREESTYL_MANAGER__OnLostGame_FreeStyle(GameObject ActiveCar)
    {
        ActiveCar.GetComponent<BaseCarV2>().ExternalFinish();
        Invoke("InvokeOnTimeout", 1.5f);
    }

    public void click_replay()
    {
        AdEvent();

        // Application.loadedLevel is the index of the current scene, so this restarts the same
        // free-style scene.
        GameObject.Find("Panel_Loading").GetComponent<LoadingScript>().OpenAsycLevel(Application.loadedLevel);
    }

    public void click_garage()
    {
        // The music object survives scene loads, so it is removed before going to the menu.
        GameObject MusicObj = GameObject.Find("GamePlaySound");
        DestroyImmediate(MusicObj);

        AdEvent();
        GameObject.Find("Panel_Loading").GetComponent<LoadingScript>().OpenAsycLevel("menuV2");
    }

    /// <summary>
    /// Counts enables in PlayerPrefs. A stored 0 or 1 is incremented with no ad, and a stored 2
    /// resets to 0 and enables the ad, so one run in three offers it.
    /// </summary>
    void freeStyleCount()
    {
        int count = PlayerPrefs.GetInt("FRSTYLCNT", 0);

        if (count >= 2)
        {
            adShowEn = true;
            count = 0;
        }
        else
        {
            count++;
            adShowEn = false;
        }

        PlayerPrefs.SetInt("FRSTYLCNT",count);
    }

    void AdEvent()
    {
        if (adShowEn)
        {
            levelAddControl.Show_Admob();
        }
    }

}
