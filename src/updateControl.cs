/*
 * Checks a remote text file in the form "version:message" on the first start and then every third
 * start. When the remote version is higher than the version field, the message is put in the
 * update label and the update panel opens four seconds later.
 */
using UnityEngine;
using System.Collections;

public class updateControl : MonoBehaviour {
	
	
	public GameObject PanelUpdate;
	public UILabel updateInfo;
	
	public int version;

	// Use this for initialization
	void Start () {
		
     if(UpdateCount())
     {
	 StartCoroutine(ChechUpdate());
     }
  
	}
	
	
	 IEnumerator ChechUpdate()
    {
        WWW www = new WWW("http://www.updates.example/pd/pd_upd.txt");
        yield return www;

        if (string.IsNullOrEmpty(www.error))
        {
            string[] parse = www.text.Split(':');

            // parse[0] must be an integer; otherwise Convert throws and the coroutine ends without
            // showing anything.
            int versionCode = System.Convert.ToInt32(parse[0]);

            // Only a strictly newer remote version triggers the panel.
            if (version < versionCode)
            {
               updateInfo.text = parse[1];
               Invoke("invokeOpenUpdate",4);
               
            }

        
        }
    }
    
    void invokeOpenUpdate()
    {
     PanelUpdate.SetActive(true);
    }

    public void clickUpdate()
    {
     // Opens the app's store listing through the market: URL scheme.
     Application.OpenURL("market://details?id=com.example.drift_project");
    }
    
    public void clickLater()
    {
     PanelUpdate.SetActive(false);
    }
    
    
    bool UpdateCount()
    {
   
     
     bool check = false;
      
     // The counter starts at a default of 2, so the first run checks and resets it to 0. The next
     // runs store 1 and then 2, and the run after that checks again.
     int nCheck = PlayerPrefs.GetInt("UPDTv2",2);
     if(nCheck == 2)
     {
     
        check = true;
        PlayerPrefs.SetInt("UPDTv2",0);
     
     }
     else
     {
       nCheck += 1;
       PlayerPrefs.SetInt("UPDTv2",nCheck);
     }
     
     return check;
    
   }
}
