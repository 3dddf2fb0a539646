/*
 * Holds a static lookup table of car prices keyed by car ID. init builds the list and must run
 * before getCarPrice; calling init again replaces the list with a new one. Prices are stored and
 * returned as strings, and an unknown ID returns an empty string.
 */
using UnityEngine;
using System.Collections.Generic;

public class prcstt : MonoBehaviour {

	 
	/// <summary>
	/// Pairs an ID with a price, both kept as text, so any numeric use of the price needs parsing.
	/// </summary>
	class prcData
	{
       private string carID;
	   private string carPrice;

	   public string CarID
	   {
	       get{ return carID; }
		   set{ carID = value; }
	   }

	   public string CarPrice
	   {
	       get{ return carPrice; }
		   set{ carPrice = value; }
	   }

	}

	/// <summary>
	/// This stays null until init runs. getCarPrice reads it without checking for null, so it
	/// depends on init having run first.
	/// </summary>
	static List<prcData> pData;

	public static void init()
	{
	   pData = new List<prcData>();
       

        
      // IDs are compared exactly and case-sensitively, so entries such as bmw, bmw_m5 and
      // BMW_M5_MOD are separate keys. If an ID were added twice, lookups would return the earlier
      // entry.
      pData.Add( getPrcData("clio","25000") );
      pData.Add( getPrcData("bmw","45000") );
	  pData.Add( getPrcData("Nissan_Silva","45000") );
	  pData.Add( getPrcData("golf","65000") );
	  pData.Add( getPrcData("dodge_pickup","50000") );
	  pData.Add( getPrcData("nissan_sport","90000") );
	  pData.Add( getPrcData("R8","100000") );
	  pData.Add( getPrcData("porche","100000") );
	  pData.Add( getPrcData("bmw_m5","120000") );
	  pData.Add( getPrcData("minicooper","75000") );
	  pData.Add( getPrcData("mitshibushi","85000") );
	  pData.Add( getPrcData("lamborghini","135000") );
	  pData.Add( getPrcData("fiat_500","55000") );
	  pData.Add( getPrcData("diabloSv","155000") );
	  pData.Add( getPrcData("murat131","35000") );

	  pData.Add( getPrcData("Toyota_Ae8","55000") );
	  pData.Add( getPrcData("Ford_Mustang_NM","145000") );
	  pData.Add( getPrcData("Wosvos","175000") );
	  pData.Add( getPrcData("Nissan_370Z","85000") );
	  pData.Add( getPrcData("MazdaRX7Spirit","55000") );
	  pData.Add( getPrcData("SubaruWRXSTi2008","80000") );

	  pData.Add( getPrcData("NissanSilviaS13R","80000") );
	  pData.Add( getPrcData("Ford_Mustang_GT","180000") );
	  pData.Add( getPrcData("SENZO_VR400","120000") );
	  pData.Add( getPrcData("ChevroletZR1","185000") );
	  pData.Add( getPrcData("Ferrari_458","210000") );
	  pData.Add( getPrcData("BMW_M5_MOD","200000") );
	  pData.Add( getPrcData("Viper","185000") );

	  pData.Add( getPrcData("toyotaSupraRz","55000") );
	  pData.Add( getPrcData("senzoS200","65000") );
	  pData.Add( getPrcData("mercedecBenzSLS","180000") );
	  pData.Add( getPrcData("HondaCivik","180000") );
	  pData.Add( getPrcData("BMW_Z4","220000") );
	  pData.Add( getPrcData("ClassicCar1","230000") );
	  pData.Add( getPrcData("ClassicCar2","240000") );
	  pData.Add( getPrcData("SuzukiDrift","140000") );

	  pData.Add( getPrcData("Porche_SUV","250000") );
	  pData.Add( getPrcData("NFS_mustang","240000") );
	  pData.Add( getPrcData("MercedesC63","260000") );
	  pData.Add( getPrcData("FerrariF40","290000") );

	  


	}

	/// <summary>
	/// Builds one table entry from an ID and a price string.
	/// </summary>
	static prcData getPrcData(string carID,string price)
	{
	   prcData temp = new prcData();
	   temp.CarID = carID;
	   temp.CarPrice = price;
	   return temp;
	}

   

	/// <summary>
	/// Does a linear scan that returns the first exact match. For example, "golf" gives "65000",
	/// while "Golf" gives an empty string.
	/// </summary>
	public static string getCarPrice(string ID)
	{
	   for(int i = 0; i != pData.Count; i++)
	   {
	     if(pData[i].CarID == ID)
	     {
	      return pData[i].CarPrice;
	     }
	   }

	   return string.Empty;
	}

}
