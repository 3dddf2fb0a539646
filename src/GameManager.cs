/*
 * Spawns the player's car and relays game phases through static events. Offline, Start picks the
 * prefab whose name matches the saved active car, instantiates it at createPoint, aims the camera
 * kit at it and raises _OnCreate_Car. Online, Start returns early and OnlineStart does the same at
 * an indexed point, then adds a ghost car and its name tag. Other scripts call StartPlay,
 * StopPlay, Success_Freestyle, LostGame_Freestyle and ClickStartReplayView, and each turns into
 * the matching event.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameManager : MonoBehaviour {

	public List<GameObject> carPrefabs;
	public int debugCar=0;
	public bool debugEn=false;
	public GameObject createPoint;
	[Header("Readyonly")]
	public GameObject tempCar;
	[Header("ONLINE POINTS")]
	public List<GameObject> POINTS;
	public GameObject ghostCar;
	public List<GameObject> ghostCars;
	public GameObject RtmNameView;
	
	[Header("Cameras")]
    public camKit CamKit;

	public delegate void OnStart_Car(GameObject _activeCar);
	public static event OnStart_Car _OnStart_Car;

	public delegate void OnEnd_Game(string ScaneName);
	public static event OnEnd_Game _OnEnd_Game;

	public delegate void OnGameOver();
	public static event OnGameOver _OnGameOver;


	public delegate void OnStart_Replay(GameObject _activeCar);
	public static event OnStart_Replay _OnStart_Replay;

	public delegate void OnCreate_Car(GameObject createdCar);
	public static event OnCreate_Car _OnCreate_Car;

	public bool onlinemode;

	public GameObject GetActiveCar()
	{
		return tempCar;
	}

    void Awake()
    {
        Application.targetFrameRate = 40;
        // A stored value of 0 gives the directional light hard shadows; any other value turns
        // shadows off.
        if (MyPrefab.getRTS() == 0)
        {
            GameObject.Find("Directional light").GetComponent<Light>().shadows = LightShadows.Hard;
        }
        else
        {
            GameObject.Find("Directional light").GetComponent<Light>().shadows = LightShadows.None;
        }
    }



	void StartOnline(int index)
	{
		CamKit= GameObject.Find("CAMKIT").GetComponent<camKit>();
		//-----------Create

		if(Application.platform==RuntimePlatform.OSXEditor || Application.platform==RuntimePlatform.WindowsEditor)
		{
			// In the editor, debugEn swaps in carPrefabs[debugCar] in place of the saved choice.
			// This path checks both editor platforms, while Start checks only Windows.
			if(debugEn)
			{
				tempCar=carPrefabs[debugCar];
			}
			else
			tempCar=getinstallcar();
		}
		else
		tempCar=getinstallcar();

		tempCar=Instantiate(tempCar,POINTS[index].transform.position,POINTS[index].transform.rotation) as GameObject;
		
		CamKit.setTarget(tempCar);
		
		if(_OnCreate_Car!=null)
		{
			_OnCreate_Car(tempCar);
		}
		
	}

	void Start () 
	{
		if(onlinemode)
			return;
	
		
		CamKit= GameObject.Find("CAMKIT").GetComponent<camKit>();
		//-----------Create

		if(Application.platform==RuntimePlatform.WindowsEditor)
		{
			if(debugEn)
			{
				tempCar=carPrefabs[debugCar];
			}
			else
			tempCar=getinstallcar();
		}
		else
		tempCar=getinstallcar();

		tempCar=Instantiate(tempCar,createPoint.transform.position,createPoint.transform.rotation) as GameObject;
		
		CamKit.setTarget(tempCar);

		if(_OnCreate_Car!=null)
		{
			_OnCreate_Car(tempCar);
		}
		
	}




	public void onSmartCam()
	{
		CamKit.SetSmartCam(true);
	}

	public void offSmartCam()
	{
		CamKit.SetSmartCam(false);
	}



	GameObject getinstallcar()
	{
		string ActivatedCar=MyPrefab.getActiveCar();

		for(int index=0;index!=carPrefabs.Count;index++)
		{
			if(carPrefabs[index].name==ActivatedCar)
			   return carPrefabs[index];
		}
	
		// Null when no prefab name matches the saved car name.
		return null;
	}

	GameObject getInstallGhostCar(string ghostname)
	{
		for(int index=0;index!=ghostCars.Count;index++)
		{
			if(ghostCars[index].name==ghostname)
			   return ghostCars[index];
		}
		
		// An unknown ghost name falls back to the first entry, so ghostCars needs at least one
		// item.
		return ghostCars[0];
	}



	public void StartPlay()
	{
		if(_OnStart_Car!=null)
		{
			_OnStart_Car(GetActiveCar());
		}
	}
	public void StopPlay()
	{
		// The end event fires 2 s later and carries the loaded scene name. Success_Freestyle uses
		// the same delay, while a loss is raised at once.
		Invoke("InvokeStopPlay",2);
	}

	void InvokeStopPlay()
	{
		if(_OnEnd_Game!=null)
		{
			_OnEnd_Game(Application.loadedLevelName);
		}

	}

	public void LostGame_Freestyle()
	{
		if(_OnGameOver!=null)
		{
			_OnGameOver();
		}
	}

	public void Success_Freestyle()
    {
		Invoke("InvokeStopPlay",2);
	}

	public void ClickStartReplayView()
	{
		if(_OnStart_Replay!=null)
		{
			_OnStart_Replay(GetActiveCar());
		}

	}



	public void OnlineStart(string battleCarName,int index,string _usname)
	{
		StartOnline(index);

		GameObject  ghstcar=getInstallGhostCar(battleCarName);
		
		ghostCar=Instantiate(ghstcar,Vector3.zero,Quaternion.identity) as GameObject;

		GetComponent<P2P_CAR>().OnInit();
		GameObject rtmname=Instantiate(RtmNameView) as GameObject;
		rtmname.GetComponent<RTM_NAME_VIEW>().SetStart(ghostCar.transform,_usname);
		
	}














}
