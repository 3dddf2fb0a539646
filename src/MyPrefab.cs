/*
 * Static helpers that keep the game's persistent state in PlayerPrefs: the coin balance, bought
 * cars and scenes, stars and stats per level, the chosen category with its race targets, and
 * player settings. String entries pass both key and value through byDes.DESCryp before writing,
 * and the value through byDes.DESUNCryp after reading, so a key must be built and encoded the same
 * way on both sides. addCoin and setCoin raise _ChangeCoin with the new balance. Reading or
 * setting the category index also rewrites the stored targets through setCategoriScene.
 */
using UnityEngine;
using System;
using System.Runtime.InteropServices;
using System.Security.Cryptography;


public class MyPrefab : MonoBehaviour {
	 public delegate void ChangeCoin(int coin);
	 public static event ChangeCoin _ChangeCoin;

	
	public static void SetString (string key, string data){
		key = byDes.DESCryp(key);
		data = byDes.DESCryp(data);
		PlayerPrefs.SetString(key,data);
	}
	
	/// <summary>
	/// The key is encoded as in SetString, but the value comes back exactly as stored, without a
	/// DESUNCryp step, and defaultData is returned unchanged when no entry exists.
	/// </summary>
	public static string GetString (string key, string defaultData){
		key = byDes.DESCryp(key);
		return PlayerPrefs.GetString(key,defaultData);
	}

	
	public static int addCoin(int coin){
		// With no entry the encoded default "45000" is read, so a fresh save starts at 45000. For
		// example, addCoin(500) then stores 45500 and raises _ChangeCoin(45500); a negative coin,
		// as the online loss path passes, lowers the balance.
		string coinV = PlayerPrefs.GetString(byDes.DESCryp("para"), byDes.DESCryp("45000"));
		coinV = byDes.DESUNCryp(coinV);
		int para =System.Convert.ToInt32(coinV);
		para += coin;
		
		PlayerPrefs.SetString(byDes.DESCryp("para"), byDes.DESCryp(para.ToString()));
		
		if(_ChangeCoin != null){
			_ChangeCoin(para);
		}
		
		return para;
	}

	/// <summary>
	/// val is stored as given and then parsed for the event, so Convert.ToInt32 throws on a
	/// non-numeric value after the write has happened.
	/// </summary>
	public static void setCoin(string val){
		PlayerPrefs.SetString(byDes.DESCryp("para"), byDes.DESCryp(val));
		if(_ChangeCoin != null){
			_ChangeCoin(System.Convert.ToInt32(val));
		}
		
	}
	public static int getCoin(){

		string coinV = PlayerPrefs.GetString(byDes.DESCryp("para"), byDes.DESCryp("45000"));
		coinV = byDes.DESUNCryp(coinV);
		return System.Convert.ToInt32(coinV);
	}

	/// <summary>
	/// Satin alma durmu kontrolu
	/// </summary>
	/// <returns><c>true</c>, if purchase car was ised, <c>false</c> otherwise.</returns>
	public static bool isPurchaseCar(string carPrefabID){
		 

		// This one car ID counts as owned without any stored entry.
		if(carPrefabID == "player131")return true; 

		// Ownership is an entry under the encoded "prch" + ID key whose decoded value is "purch";
		// a missing entry or any other value means not owned.
		string id = byDes.DESCryp("prch"+carPrefabID); 
		string data = PlayerPrefs.GetString(id, string.Empty);
		
		if(data == string.Empty)return false;

		data = byDes.DESUNCryp(data);

		if(data == "purch")return true;  
		
		
		return false;
	}

	public static bool purchaseCar(string carPrefabID){

		// The price comes from prcstt.getCarPrice as a string and is parsed here. Example: a
		// balance of 45000 and a price of 30000 give 15000, which is stored before the car is
		// marked owned; a price above the balance returns false with nothing written.
		string pri = prcstt.getCarPrice(carPrefabID);

		int  price = System.Convert.ToInt32(pri);
		int coin = getCoin(); 
		int res = coin - price;

		if(res < 0){
			return false;
		}

		setCoin(res.ToString());

		string id = byDes.DESCryp("prch"+carPrefabID); 
		string val = byDes.DESCryp("purch");
		
		PlayerPrefs.SetString (id, val);

		return true;

	}

	public static bool isValidPurchase(int price){

		string coinV = PlayerPrefs.GetString(byDes.DESCryp("para"), byDes.DESCryp("45000"));
		coinV = byDes.DESUNCryp(coinV);
		int para =System.Convert.ToInt32(coinV);

		if(para >= price)return true;

	 

		return false;
	}



	public static void SetTargets(string time, string dp, string crash){

		string id = byDes.DESCryp("targets");
		// Fields are joined with underscores, for example "75:00_1500_5", and GetTargets splits on
		// '_' in that order, so time must not contain an underscore.
		string combine = time + "_" + dp + "_" + crash;

		combine = byDes.DESCryp(combine);

		PlayerPrefs.SetString(id,combine);
		
	}

	public static carView.raceData GetTargets(){
		carView.raceData mrk;

		string id = byDes.DESCryp("targets");
		string combine = PlayerPrefs.GetString(id, string.Empty);

		// Without a stored entry the targets default to "0:0", zero drift points and zero crashes.
		if(combine != string.Empty){

			combine = byDes.DESUNCryp(combine);

			string[] datas  = combine.Split('_');

			mrk.time = datas[0];
			mrk.dp = System.Convert.ToInt32(datas[1]);
			mrk.crash = System.Convert.ToInt32(datas[2]);

		}
		else{
			mrk.time = "0:0";
			mrk.crash = 0;
			mrk.dp = 0;
		}


		return mrk;

	}
	

	public static int getStars(){
		string id = byDes.DESCryp("STARS");
		string val = PlayerPrefs.GetString(id,byDes.DESCryp("0"));
		
		val = byDes.DESUNCryp(val);
		
		return System.Convert.ToInt32(val);
		
	}

	public static void addStars(int incStars){
		 int a = getStars();
		incStars += a;
		
		string id = byDes.DESCryp("STARS");
		PlayerPrefs.SetString(id,byDes.DESCryp(incStars.ToString()));
		
	}


	public static int getLevelStar(int level){
		// The key has the shape "<category>-<level>_lvxstr", so category 1, level 4 gives
		// "1-4_lvxstr". getCategorieIndex also sets activeCategorie and rewrites the targets as a
		// side effect. A missing entry reads as 0.
		string id = byDes.DESCryp(getCategorieIndex().ToString() + "-" + level.ToString() + "_lvxstr");
		string  val = PlayerPrefs.GetString(id,byDes.DESCryp("0"));
		
		val = byDes.DESUNCryp(val);
		
		
		if(val == "0")return 0;
		
		return System.Convert.ToInt32(val);
	}


	/// <summary>
	/// Set by getCategorieIndex and setCategorieIndex; recordLevelStatics keys on this field
	/// directly without reading storage again.
	/// </summary>
	public static int activeCategorie;

	public static int activeLevel;
	public static int gStars;

	/// <summary>
	/// Stores a level's stars only on a first result or an improvement, and adds just the gain to
	/// the global total. Example: with 2 stored, star 3 gives added 1, so the total rises by 1, the
	/// level becomes 3 and its stats are recorded; star 1 gives added -1 and nothing is written. A
	/// first result of 0 stars is stored as "0" and so still counts as a first result next time.
	/// </summary>
	public static void addStarV2(int star, string time, string dp, string crash){
		int level = activeLevel;
		
		string id = byDes.DESCryp(getCategorieIndex().ToString() + "-" + level.ToString() + "_lvxstr");
		
		string val = star.ToString();
		val = byDes.DESCryp(val);
		
		string def = byDes.DESCryp("0");
		 
		string a = PlayerPrefs.GetString(id,def);
		
		a = byDes.DESUNCryp(a);
		
		if(a == "0"){
			//yeni dogdu
				 
			Debug.Log("ilk score");
			PlayerPrefs.SetString(id, val);
			addStars(star);
			recordLevelStatics(time,dp,crash);
		}
		else{
			//eski varmis
			int activeStar =  System.Convert.ToInt32(a);

			int added = star - activeStar;
			Debug.Log(activeStar.ToString() + "(-)" + star.ToString() + "=" + added);

			if(added > 0){
				Debug.Log("ekledim");
				addStars(added);
				PlayerPrefs.SetString(id, val);
				recordLevelStatics(time, dp, crash);
			}
			 
		}
		

	}

	public static void initStarSystm(){
		gStars = getStars();
	} 

	public static void setActiveCar(string carname){
		string id = "act_carname";
		
		id = byDes.DESCryp(id);
		string dat = byDes.DESCryp(carname);
		
		PlayerPrefs.SetString(id,dat);
	}
	
	public static string getActiveCar(){
		string id = "act_carname";
		
		id = byDes.DESCryp(id);
		
		string dat = byDes.DESCryp("bmw");
		dat = PlayerPrefs.GetString(id,dat);
		
		dat = byDes.DESUNCryp(dat);
		
		return dat;
		
	}
	

	
	/// <summary>
	/// Decodes the stored index (default 0), caches it in activeCategorie, then calls
	/// setCategoriScene, so every read also rewrites the targets entry with that category's limits.
	/// </summary>
	public static int getCategorieIndex(){
		string id = "CATEGORI";
		
		id = byDes.DESCryp(id);
		
		string dat = byDes.DESCryp("0");
		dat = PlayerPrefs.GetString(id,dat);
		
		dat = byDes.DESUNCryp(dat);
		activeCategorie = System.Convert.ToInt32(dat);

		setCategoriScene();
		
		return activeCategorie;
		
	}
	 
		public void cartcurt(){
			
		}
	


	/// <summary>
	/// Target limits per category: a time string, drift points and a crash count. setCategoriScene
	/// copies the set matching activeCategorie into the targets entry; c4_crash_limit has no
	/// initializer and so is 0.
	/// </summary>
	public static string c1_time_limit = "75:00";
	public static int c1_dp_limit = 1500;
	public static int c1_crash_limit = 5;
	
	public static string c2_time_limit = "75:00";
	public static int c2_dp_limit = 2000;
	public static int c2_crash_limit = 2;
	
	public static string c3_time_limit = "85:00";
	public static int c3_dp_limit = 3000;
	public static int c3_crash_limit = 1;


	public static string c4_time_limit = "80:00";
	public static int c4_dp_limit = 3500;
	public static int c4_crash_limit;




	public static void setCategoriScene(){

		 
		// Only indexes 0 to 3 have a case; any other value leaves the stored targets as they were.
		switch(activeCategorie){
			case 0:
			 	SetTargets(c1_time_limit, c1_dp_limit.ToString(),  c1_crash_limit.ToString());
				break;
			case 1:
				SetTargets(c2_time_limit, c2_dp_limit.ToString(),  c2_crash_limit.ToString());
				break;
			case 2:
				SetTargets(c3_time_limit, c3_dp_limit.ToString(),  c3_crash_limit.ToString());
				break;
			case 3:
				SetTargets(c4_time_limit, c4_dp_limit.ToString(),  c4_crash_limit.ToString());
				break;
		}
	}
	
	public static void setCategorieIndex(int index){
		string id = "CATEGORI";
		
		id = byDes.DESCryp(id);
		
		PlayerPrefs.SetString(id,byDes.DESCryp(index.ToString()));
		activeCategorie = index;
		
		setCategoriScene();
		
	}
	
	public static int getDriftValue(){
		int index = getCategorieIndex();
		// Maps categories 0 to 3 onto 15, 25, 35 and 40; any other index gives 1.
		switch(index){
			case 0:
				return 15;
			case 1:
				return 25;
			case 2:
				return 35;
			case 3:
				return 40;
		}
		return 1;
	}
	
	public static void recordLevelStatics(string time, string dp, string crsh){
		
		// Uses the activeCategorie and activeLevel fields as they stand, so category 0, level 2
		// gives the key "0_2_statics". The value is joined with '*' as "time*dp*crash".
		string key = activeCategorie.ToString() + "_" + activeLevel.ToString() + "_statics";
		
		
		
		
		key = byDes.DESCryp(key);
		
		
		string val = time + "*" + dp + "*" + crsh;
		val = byDes.DESCryp(val);

		PlayerPrefs.SetString(key,val);
		
	}
	
	
	public static string getRecordLevelStatics(int lv){
		string key = activeCategorie.ToString() + "_" + lv + "_statics";
		key = byDes.DESCryp(key);
		
		string retVal = PlayerPrefs.GetString(key,string.Empty);

		if(retVal != string.Empty){
			
			retVal = byDes.DESUNCryp(retVal);
			return retVal;
		}


		return string.Empty;
	}
	 
	 
	
	/// <summary>
	/// Control select, control style, quality and RTS follow the same encoded get and set pattern
	/// with default "0", while music and sfx default to "1". Each getter parses the decoded value
	/// with Convert.ToInt32.
	/// </summary>
	public static int getControlSelect(){
		string id = byDes.DESCryp("control");
		string str = byDes.DESCryp("0");
		
		string val = PlayerPrefs.GetString(id,str);
		
		val = byDes.DESUNCryp(val);
		
		return System.Convert.ToInt32(val);
		
	}
	
	public static void setControlSelect(int control){
		string id = byDes.DESCryp("control");
		string str = byDes.DESCryp(control.ToString());
		
		PlayerPrefs.SetString(id,str);
		
	}
	
	public static int getControlStyle(){
		string id = byDes.DESCryp("controlstyle");
		string str = byDes.DESCryp("0");
		
		string val = PlayerPrefs.GetString(id,str);
		
		val = byDes.DESUNCryp(val);
		
		return System.Convert.ToInt32(val);
		
	}
	
	public static void setControlStyle(int leftright){
		string id = byDes.DESCryp("controlstyle");
		string str = byDes.DESCryp(leftright.ToString());
		
		PlayerPrefs.SetString(id,str);
		
	}
	
	public static int getMusicState(){
		string id = byDes.DESCryp("music");
		string str = byDes.DESCryp("1");
		
		string val = PlayerPrefs.GetString(id,str);
		 
		val = byDes.DESUNCryp(val);
		
		return System.Convert.ToInt32(val);
		
	}
	
	public static void setMusicState(int state){
		string id = byDes.DESCryp("music");
		string str = byDes.DESCryp(state.ToString());
		
		PlayerPrefs.SetString(id,str);
	}
	
	
	public static int getSfxState(){
		string id = byDes.DESCryp("sfx");
		string str = byDes.DESCryp("1");
		
		string val = PlayerPrefs.GetString(id,str);
		
		val = byDes.DESUNCryp(val);
		
		return System.Convert.ToInt32(val);
		
	}
	
	public static void setSfxState(int state){
		string id = byDes.DESCryp("sfx");
		string str = byDes.DESCryp(state.ToString());
		
		PlayerPrefs.SetString(id,str);
	}
	
	public static int getQuality(){
		
		string id = byDes.DESCryp("quality");
		string str = byDes.DESCryp("0");
		
		string val = PlayerPrefs.GetString(id,str);
		
		val = byDes.DESUNCryp(val);
		
		return System.Convert.ToInt32(val);
		
	}
	
	public static void setQuality(int val){
		string id = byDes.DESCryp("quality");
		string str = byDes.DESCryp(val.ToString());
		
		PlayerPrefs.SetString(id,str);
		
	}

	public static int getRTS(){
		
		string id = byDes.DESCryp("RTS");
		string str = byDes.DESCryp("0");
		
		string val = PlayerPrefs.GetString(id,str);
		
		val = byDes.DESUNCryp(val);
		 
		return System.Convert.ToInt32(val);
		
	}



	///<summary>
	///scene geçerli mi
	/// 
	public static bool isValidScene(string scenename){
        // When the plain int entry "PD_v40" is 1, every scene counts as valid and the per-scene
        // entries are not read.
        if (PlayerPrefs.GetInt("PD_v40", 0) == 1)
        {
            return true;
        }
         
		// Otherwise the scene name itself is the encoded key. purchaseScene writes "true" there,
		// and the default "false" makes unbought scenes invalid.
		string id = byDes.DESCryp(scenename);
		string str = byDes.DESCryp("false");
		
		string val = PlayerPrefs.GetString(id,str);
		
		val = byDes.DESUNCryp(val);
		 
		return System.Convert.ToBoolean(val);
	}

	public static bool purchaseScene(string scene_name, int price){


		int prc = price;
		int coin = getCoin(); 
		int res = coin - prc;
		
		if(res < 0){
			return false;
		}
		
		setCoin(res.ToString());
		
		string id = byDes.DESCryp(scene_name); 
		string val = byDes.DESCryp("true");
		
		PlayerPrefs.SetString (id, val);
		
		return true;

	}


	///<summary>
	/// Sapta olmus target fps
	public static int targetComboFPS(){
		return PlayerPrefs.GetInt("fps", 1);
	}
	///<summary>
	/// Gercekte olmasi gereken fps
	public static int getCaclFPS(){
	 
		int a = targetComboFPS();
		// Turns the stored combo index into a frame rate: 0 to 3 map to 30, 40, 50 and 60, so the
		// default 1 gives 40; any other value gives 30.
		switch (a)
		{
		 case 0: return 30;
		 case 1: return 40;
		 case 2: return 50;
		 case 3: return 60;
		}
          return 30;

	}
	public static void setFPS(int fps){
		 
		PlayerPrefs.SetInt("fps", fps);
	}

	public static void setRTS(int val){
		
		string id = byDes.DESCryp("RTS");
		string str = byDes.DESCryp(val.ToString());
		
		PlayerPrefs.SetString(id,str);
		
	}


	 
	/// <summary>
	/// Sensitivity entries are plain floats, not encoded, and each getter takes the default to use
	/// when nothing is stored.
	/// </summary>
	public static void setGyroSens(float val){
		PlayerPrefs.SetFloat("GYRO", val);
	}

	public static void setTouchSens(float val){
		PlayerPrefs.SetFloat("TOUCH", val);
	}

	public static void setSWeelSens(float val){
		PlayerPrefs.SetFloat("SWEEL", val);
	}
	public static float getSWeelSens(float val){
		return  PlayerPrefs.GetFloat("SWEEL", val );
	}
	
	public static float getGyroSens(float Defaultval){
		return PlayerPrefs.GetFloat("GYRO", Defaultval);
	}

	public static float getCalcgetSWeelSens(float Defaultval){
		// Scales the stored value by 10 and adds 0.5, so 0.3 gives 3.5.
		return (PlayerPrefs.GetFloat("SWEEL", Defaultval) * 10) + 0.5f;
	}

	public static float getCalcGyroSens(float Defaultval){
		// Scales by 110 and adds 10, so 0.5 gives 65; the touch variant below uses the same
		// formula.
		return (PlayerPrefs.GetFloat("GYRO", Defaultval) * 110) + 10;
	}

	public static float getTouchSens(float Defaultval){
		return PlayerPrefs.GetFloat("TOUCH", Defaultval );
	}

	public static float getCalcTouchSens(float Defaultval){
		return (PlayerPrefs.GetFloat("TOUCH", Defaultval ) * 110) + 10;
	}



	public static void setReMetch(){
		PlayerPrefs.SetInt("RM",1);
	}

	public static void resetReMetch(){
		PlayerPrefs.SetInt("RM",0);
	}

	public static bool getReMetch(){
		if(PlayerPrefs.GetInt("RM", 0) == 0)return false;
		else return true;
	
	}

	public static bool isValidLoopMeInPlay(){
		bool ret = false;
		// Returns true only when the stored LPM count is 5 or more, then resets it to 0, so later
		// calls return false until the count reaches 5 again.
		int a = PlayerPrefs.GetInt("LPM",0);

		if(a >= 5){
			a = 0;
			ret = true;
			PlayerPrefs.SetInt("LPM",a);
		}

		return ret;
	}

}
