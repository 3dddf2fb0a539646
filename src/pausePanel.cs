/*
 * Drives the in-game pause screen. Opening and resuming raise the static OpenClosePause event with
 * true or false and swap the pause panel with the control, view and button panels. Exit and
 * restart hide the pause panel and ask the LoadingScript on "Panel_Loading" to load a level.
 */
using UnityEngine;

public class pausePanel : MonoBehaviour
{

    public GameObject PausePanel;
    public GameObject ControlPanel;
    public GameObject ViewPanel;
    public GameObject buttonsPanel;



    public delegate void openclosePause(bool statu);
    public static event openclosePause OpenClosePause;


    public void clickOpen()
    {
        // The null check skips raising the event when nothing has subscribed to it.
        if (OpenClosePause != null)
        {

            OpenClosePause(true);
        }

        PausePanel.SetActive(true);
        ControlPanel.SetActive(false);
        ViewPanel.SetActive(false);
        buttonsPanel.SetActive(false);

    }



    public void clickResult()
    {

        if (OpenClosePause != null)
        {
            OpenClosePause(false);
        }
        PausePanel.SetActive(false);
        ControlPanel.SetActive(true);
        ViewPanel.SetActive(true);
        buttonsPanel.SetActive(true);

    }


    public void clickExit()
    {
        PausePanel.SetActive(false);

        // The "GamePlaySound" object is removed before loading level 0; soundCreator's Start
        // creates a new one only when no object with that name is found.
        GameObject gameObjMusic = GameObject.Find("GamePlaySound");

        DestroyImmediate(gameObjMusic);

        GameObject.Find("Panel_Loading").GetComponent<LoadingScript>().OpenAsycLevel(0);

    }


    public void clickRestart()
    {
        PausePanel.SetActive(false);

        // Reloads the current scene by passing its build index to the loading script.
        GameObject.Find("Panel_Loading").GetComponent<LoadingScript>().OpenAsycLevel(Application.loadedLevel);
    }




}
