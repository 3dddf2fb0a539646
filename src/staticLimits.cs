/*
 * Works out how many stars unlock each level: the per-level value from Limits plus a per-category
 * offset from CTLimit, compared with MyPrefab's star count. getNextLevelName also moves
 * activeLevel forward and builds the "pist_NN" scene name.
 */
using UnityEngine;

public class staticLimits : MonoBehaviour {


public static int[] Limits = 

{
 0,
 2,
 4,
 6,
 8,
 10,
 12,
 14,
 16,
 22,
 29,
 31,
 33,
 35,
 38,
 40,
 43,
 45,
 48,
 50,
 53,
 55,
 57,
 60,
 65
}; 
public static int[] CTLimit = 
{0,70,142,202};

public static int getLevelLimit(int levelNo)
{

   int cTmp = MyPrefab.getCategorieIndex();
	// levelNo starts at 1. For example, level 3 in category 1 needs 4 + 70 = 74 stars.
	return Limits[levelNo-1]+ CTLimit[cTmp]; //limit

}


public static bool  isValidNext()
{

int idx = MyPrefab.getCategorieIndex();

	int cLevel = MyPrefab.activeLevel;
	// Limits has 25 entries, so level 25 has no next level.
	if(cLevel ==25 )
	{
	   return false;
	}
	// activeLevel starts at 1, so Limits[cLevel] is the threshold for the level after the current
	// one.
	int limit = Limits[cLevel]+CTLimit[idx];//limit
	int myStar =  MyPrefab.getStars(); //My Star
	Debug.Log("Need Star "+limit+"My Star "+myStar);
	if(myStar >= limit)
	{
		
		return true;
	}
	return false;

}

public static string getNextLevelName()
{
int cLevel = MyPrefab.activeLevel ;
	string str;
	cLevel+=1;
	// This changes activeLevel, so every call moves one level further; for example, 9 becomes
	// "pist_10".
	MyPrefab.activeLevel = cLevel;
	str = "pist_"+ cLevel.ToString("00");

	

	return str;

}


}
