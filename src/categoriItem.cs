/*
 * Represents one category button. On enable it locks or unlocks itself by comparing the player's
 * stars with categoriLimit, with category 0 always open, and fills its time, drift point and crash
 * limit labels from MyPrefab for indexes 0 to 3. A click on an unlocked item tells the garage,
 * stores the index and raises the static changeCategori event.
 */
using UnityEngine;

public class categoriItem : MonoBehaviour {
	public delegate void ChangeCategori(int index);
	public static event ChangeCategori changeCategori;

	public garageCarSelect garage;
	public GameObject lockItem;
	public GameObject unlockItem;
	public int categoriIndex;
	public int categoriLimit;
	public UILabel lbLimitStar;

	bool clicken;

	[Header("V2 items")]
	public UILabel timeLimit;
	public UILabel dpLimit;
	public UILabel crashLimit;

	void OnEnable(){
		if (categoriIndex != 0) {
			int stars = MyPrefab.getStars ();
			// For example, 12 stars against a limit of 15 stays locked and shows 15 as the
			// requirement.
			if(stars >= categoriLimit){
				clicken = true;
				lockItem.SetActive(false);
				unlockItem.SetActive(true);
			}else{
				lbLimitStar.text = categoriLimit.ToString();
				clicken = false;
				lockItem.SetActive(true);
				unlockItem.SetActive(false);
			}
		} else {
			clicken = true;
		}
		switch (categoriIndex) {
		case 0:
			timeLimit.text = MyPrefab.c1_time_limit;
			dpLimit.text = MyPrefab.c1_dp_limit.ToString();
			crashLimit.text = MyPrefab.c1_crash_limit.ToString();
			break;
		case 1:
			timeLimit.text = MyPrefab.c2_time_limit;
			dpLimit.text = MyPrefab.c2_dp_limit.ToString();
			crashLimit.text = MyPrefab.c2_crash_limit.ToString();
			break;
		case 2:
			timeLimit.text = MyPrefab.c3_time_limit;
			dpLimit.text = MyPrefab.c3_dp_limit.ToString();
			crashLimit.text = MyPrefab.c3_crash_limit.ToString();
			break;
		case 3:
			timeLimit.text = MyPrefab.c4_time_limit;
			dpLimit.text = MyPrefab.c4_dp_limit.ToString();
			crashLimit.text = MyPrefab.c4_crash_limit.ToString();
			break;
		}
	}
	
	void OnClick(){
		if (clicken) {
			garage.clickCategorie(categoriIndex);
			// Stored before the event fires, so handlers that read the stored index see the new
			// one.
			MyPrefab.setCategorieIndex(categoriIndex);
			if(changeCategori != null){
				changeCategori(categoriIndex);
			}
		}
	}
}
