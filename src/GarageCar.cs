using UnityEngine;

/// <summary>
/// Garage display car: applies and stores body colour and palette slot per CAR_ID and shows its
/// price and stats.
/// </summary>
public class GarageCar : MonoBehaviour {

	public string CAR_ID;
	public Material std_body;
	[Header("Car Values")]
	public int engine;
	public int drift;
	public int control;

	[Header("Gui Elements")]
	public UILabel dpLabel;
	public carInfo _carInfo;
	[Header("Default color")]
	public int colorIndex;
	public Color32 defaultColor;
	
	/// <summary>
	/// The colour is written to the shared material, so every object using std_body changes with
	/// it.
	/// </summary>
	public void SetCarColor(Color32 car_color,int index)
	{
		std_body.SetColor("_Color",car_color);
		PlayerPrefs.SetInt(CAR_ID+"R",car_color.r);
		PlayerPrefs.SetInt(CAR_ID+"G",car_color.g);
		PlayerPrefs.SetInt(CAR_ID+"B",car_color.b);
		PlayerPrefs.SetInt(CAR_ID+"XLC",index);
	}
	
	void OnEnable () {

		// The palette slot and RGB fall back to the inspector defaults until a colour is saved;
		// alpha is always 255. The colour shown is saved, so the online race sends it too.
		int XLC= PlayerPrefs.GetInt(CAR_ID+"XLC",colorIndex);
		GameObject.Find("colors").GetComponent<colorCubeParent>().setPosition(XLC);
		Color32 setClr=new Color32();
		setClr.r=(byte)PlayerPrefs.GetInt(CAR_ID+"R",defaultColor.r); 
		setClr.g=(byte)PlayerPrefs.GetInt(CAR_ID+"G",defaultColor.g);
		setClr.b=(byte)PlayerPrefs.GetInt(CAR_ID+"B",defaultColor.b);
		setClr.a=255;

		SetCarColor(setClr,XLC);
		dpLabel.text=prcstt.getCarPrice(CAR_ID);
		// Stats show at least two digits, e.g. 7 becomes "07".
		_carInfo.setInfo(drift.ToString("00"),engine.ToString("00"),control.ToString("00"));

	}





}
