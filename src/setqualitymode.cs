/*
 * Turns the AmplifyColorEffect on this object on only when the stored quality index is 0, and off
 * for any other index; when manuelOff is set, the effect is destroyed instead.
 */
using UnityEngine;

public class setqualitymode : MonoBehaviour {
	
	public bool manuelOff;

	// Use this for initialization
	void Start () {
	
	   

	   if(manuelOff)
	   {
	     Destroy(gameObject.GetComponent<AmplifyColorEffect>());
	     return;
	   }


		if(MyPrefab.getQuality() == 0)
		{
		  gameObject.GetComponent<AmplifyColorEffect>().enabled = true;
		}
		else
		{  
		   gameObject.GetComponent<AmplifyColorEffect>().enabled = false;
		
		}
	}


    /// <summary>
    /// Reruns Start so a changed quality setting takes effect right away, without reloading.
    /// </summary>
    public void refreshSetting()
    {
        Start();
	}
	
}
