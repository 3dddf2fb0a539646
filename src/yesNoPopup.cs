/*
 * Reports a yes or no click by raising the static _OnClickYes event with true or false. Nothing
 * happens when no listener is attached.
 */
using UnityEngine;

public class yesNoPopup : MonoBehaviour {
	
	public delegate void OnClickPopup(bool result);
	public static event OnClickPopup _OnClickYes;


	public void yesClick()
	{
	  if(_OnClickYes != null)
	  {
	  
	    _OnClickYes(true);
	  
	  }
	}
	
		public void noClick()
	{
	  if(_OnClickYes != null)
	  {
	  
	    _OnClickYes(false);
	  
	  }
	
	
	}
}
