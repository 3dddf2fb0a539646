/*
 * Shows a loading panel whose slider follows an asynchronous scene load, or values set by hand
 * through customSlide.
 */
using UnityEngine;
using System.Collections.Generic;

public class LoadingScript : MonoBehaviour {
	public UISlider procces;
	public GameObject panel;
	[Header("Close List")]
	public List<GameObject> closeList;
	AsyncOperation asyc;
	/// <summary>
	/// Set only once a load begins, so Update never reads progress while asyc is still unassigned.
	/// </summary>
	bool en;
	
	
	public void OpenAsycLevel(string level)
	{
		Caching.CleanCache ();
		closePanels();
		asyc=Application.LoadLevelAsync(level);
		en=true;
		panel.SetActive(true);
	}


	public void OpenAsycLevel(int level)
	{
		Caching.CleanCache ();
		closePanels();
		// Same steps as the string overload, with the scene given by build index.
		asyc=Application.LoadLevelAsync(level);
		en=true;
		panel.SetActive(true);
	}
	
	
	// Update is called once per frame
	void Update () 
	{
		if(en)
		procces.value=asyc.progress;
	}
	
	public void custonSlideOpen(bool state)
	{
		
		panel.SetActive(state);
		
		
	}
	
	public void customSlide(float val)
	{
		procces.value=val;
	}


	void closePanels()
	{
		for(int i=0;i!=closeList.Count;i++)
		{
			closeList[i].SetActive(false);
		}

	}


}
