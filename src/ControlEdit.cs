/*
 * Toggles a shared control-layout edit mode. The static flag and event give every listener the new
 * state, and the two inspector lists are hidden or shown to match.
 */
using UnityEngine;
using System.Collections.Generic;

public class ControlEdit : MonoBehaviour {

	public static bool EDIT_CONTROL_MODE;
	public List<GameObject> ClosePanels;
	public List<GameObject> OpenPanels;

	public delegate void OnOff_Edit_Mode(bool mode);
	public static event OnOff_Edit_Mode _OnOff_Edit_Mode;

	// Update is called once per frame

	void Update () {
	
	}


	void Awake()
	{
		// Static state outlives scene loads, so it is reset here so that each scene starts outside
		// edit mode.
		EDIT_CONTROL_MODE=false;
	}



	public void clickEditMode()
	{
		EDIT_CONTROL_MODE=!EDIT_CONTROL_MODE;

		if(_OnOff_Edit_Mode!=null)
		{
			_OnOff_Edit_Mode(ControlEdit.EDIT_CONTROL_MODE);
		}

		if(ControlEdit.EDIT_CONTROL_MODE)
		{
			for(int index=0;index!=ClosePanels.Count;index++)
			{
				ClosePanels[index].SetActive(false);
			}
			for(int index=0;index!=OpenPanels.Count;index++)
			{
				OpenPanels[index].SetActive(true);
			}
		}
		else
		{
			for(int index=0;index!=ClosePanels.Count;index++)
			{
				ClosePanels[index].SetActive(true);
			}
			for(int index=0;index!=OpenPanels.Count;index++)
			{
				OpenPanels[index].SetActive(false);
			}
		}
	}

	public void clickClose()
	{		
		// Unlike clickEditMode, this leaves ClosePanels and OpenPanels as they are.
		ControlEdit.EDIT_CONTROL_MODE=false;

		if(_OnOff_Edit_Mode!=null)
			_OnOff_Edit_Mode(ControlEdit.EDIT_CONTROL_MODE);
	}
}
