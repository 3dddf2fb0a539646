/*
 * Runs one level-select button. On start it shows the level's timeLimit, dpLimit and crshLimit,
 * unlocks the button when MyPrefab's global star count reaches starLimit (level 1 is always open),
 * and shows the stars earned. Clicking an unlocked button stores the targets and activeLevel in
 * MyPrefab and loads that level's scene through LoadingScript.
 */
using UnityEngine;

public class thmButton : MonoBehaviour {

 GameObject garage;

 public int levelNo;

 [Header("Gui Items")]
 public UILabel timeLB;
 public UILabel dpLB;
 public UILabel crshLB;

   
 public GameObject lockPanel;
 public int starLimit;
   
 [Header("Level Limits")]
 public string timeLimit;
 public int dpLimit;
 public int crshLimit;

 [Header("Stars")]
 public GameObject star1;
 public GameObject star2;
 public GameObject star3;

	/// <summary>
	/// This stays false for a locked level, so OnClick ignores the button.
	/// </summary>
	bool clickEn;

	// Use this for initialization
	void Start () {
	   
	   timeLB.text = timeLimit;
	   dpLB.text = dpLimit.ToString();
	   crshLB.text = crshLimit.ToString();
	   
	   if(levelNo != 1)
	   {
	   // Below starLimit, lockPanel stays visible and no stars are drawn. Level 1 never hides
	   // lockPanel here.
	   if(MyPrefab.gStars>= starLimit)
	   {
	      lockPanel.SetActive(false);
	      clickEn = true;

	      calcstar();
	   }
	   
	   
	   }
	   else
	   {
	    clickEn = true;
	    calcstar();
	   }
	   
	
	}
	
	void OnClick()
	{
	
	   if(clickEn)
	   {
	   
	   MyPrefab.SetTargets(timeLimit,dpLimit.ToString(),crshLimit.ToString());
	   
	   // staticLimits reads activeLevel later to decide the next level and its star threshold.
	   MyPrefab.activeLevel = levelNo;
	        GameObject gui = GameObject.Find("Panel_Loading");
            var script = gui.GetComponent<LoadingScript>();
            string str;
     
             // For example, level 7 loads the scene "pist_07".
             str = "pist_"+levelNo.ToString("00");
     
 	        script.OpenAsycLevel(str);
	   }
	
	
	}

	/// <summary>
	/// Stars fill from star3 backwards: one star colours star3, two colour star2 and star3, and
	/// three colour all of them. A count of 0 or any other value leaves the sprites as they are.
	/// </summary>
	void calcstar()
	{
	   int stars = MyPrefab.getLevelStar(levelNo);

	   if(stars == 1)
	   {
                star3.GetComponent<UISprite>().spriteName = "star";
                star3.GetComponent<UISprite>().color = new Color32(255,164,0,255);
	   }
	   else if(stars == 2)
	   {
                star2.GetComponent<UISprite>().spriteName = "star";
                star3.GetComponent<UISprite>().spriteName = "star";

                star2.GetComponent<UISprite>().color = new Color32(255,164,0,255);
                star3.GetComponent<UISprite>().color = new Color32(255,164,0,255);
	   
	   }
	   else if(stars == 3)
	   {
                star1.GetComponent<UISprite>().spriteName = "star";
                star2.GetComponent<UISprite>().spriteName = "star";
                star3.GetComponent<UISprite>().spriteName = "star";

                star1.GetComponent<UISprite>().color = new Color32(255,164,0,255);
                star2.GetComponent<UISprite>().color = new Color32(255,164,0,255);
                star3.GetComponent<UISprite>().color = new Color32(255,164,0,255);
	   
	   }

	}

}
