using UnityEngine;

public class videomodetimeeffect : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	  Invoke("invoketime",2);
	
	}
	
	void invoketime()
	{
	    // This slows the game to 40% speed two seconds after start, and nothing here restores it.
	    Time.timeScale = 0.4f;	
	}
	
}
