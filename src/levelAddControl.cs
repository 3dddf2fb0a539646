/*
 * Static wrappers that load and show interstitial ads through AndroidAdMob.Client, and that do
 * nothing on any platform but Android. The init methods load an interstitial, which the Show
 * methods then display.
 */
using UnityEngine;

public class levelAddControl : MonoBehaviour {


	private static int showCount=0;




	static string admobID = "ca-app-pub-XXXXXXXXXXXXXXXX/XXXXXXXXXX";
	
	
	
	static string appnextID = "APPNEXT_PLACEMENT_ID";
	private static bool admobEn = false;
	private static bool AppnextEn = false;
	private static appnext.Interstitial appnextPop;





	public static void initAdmob(){

		if (Application.platform == RuntimePlatform.Android) {
			AndroidAdMob.Client.Init (admobID, admobID);

			AndroidAdMob.Client.LoadInterstitialAd ();
		}
		
	}




	/// <summary>
	/// Makes the same AndroidAdMob calls as initAdmob, with admobID for both arguments.
	/// </summary>
	public static void initAppnext(){
		
		if (Application.platform == RuntimePlatform.Android) {
			
			AndroidAdMob.Client.Init (admobID, admobID);
			
			AndroidAdMob.Client.LoadInterstitialAd ();
		}
		
		
	}





	
	
	public static void Show_Admob(){
		if (Application.platform == RuntimePlatform.Android) {
			  
			AndroidAdMob.Client.ShowInterstitialAd ();
			
		}

		
	}



	/// <summary>
	/// Shows the AndroidAdMob interstitial, as Show_Admob does.
	/// </summary>
	public static void Show_Appnext(){
		
		if (Application.platform == RuntimePlatform.Android) {
			  
			AndroidAdMob.Client.ShowInterstitialAd ();
			
		}
		
		
	}



}
