/*
 * Counts free-roam starts in PlayerPrefs and shows an ad on every fifth.
 */
using UnityEngine;

public class adFreeDrive : MonoBehaviour {

	void Start () {
        int infreecount = PlayerPrefs.GetInt("FREEROAM_COUNT", 0);
        // Stored values 0 to 3 are incremented; the start that reads 4 shows the ad and resets the
        // count to 0.
        if (infreecount >= 4) { 
            levelAddControl.Show_Admob();
            infreecount = 0;
        }
        else 
        { 
            infreecount++; 
        }
        PlayerPrefs.SetInt("FREEROAM_COUNT", infreecount);    
	}
}
