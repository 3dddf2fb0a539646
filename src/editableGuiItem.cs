/*
 * Makes a GUI control draggable while control edit mode is on and keeps its position in
 * PlayerPrefs under keys built from the GameObject's tag, so items sharing a tag share a position.
 * Start applies the current mode and any saved position. After that, the ControlEdit event
 * switches the sprite, the drag component and the optional collider, and releasing a press saves
 * the spot.
 */
using UnityEngine;

public class editableGuiItem : MonoBehaviour {

	/// <summary>
	/// Cached in Awake; inside this class it hides the inherited Component.tag.
	/// </summary>
	string tag;
	public bool blockCollider;
	public GameObject coll;

	void Awake()
	{
		tag=gameObject.tag;
	}
	
	void OnEnable()
	{
		ControlEdit._OnOff_Edit_Mode+=ControlEdit__OnOff_Edit_Mode;
	}
	void OnDisable()
	{
		ControlEdit._OnOff_Edit_Mode-=ControlEdit__OnOff_Edit_Mode;
	}
	
	void ControlEdit__OnOff_Edit_Mode (bool mode)
	{
		if(mode)
		{
			if(blockCollider)
			{
				GetComponent<BoxCollider>().enabled=true;

				if(coll!=null)
				{
					coll.SetActive(false);

				}

			}

			GetComponent<UISprite>().enabled=true;
			GetComponent<UIDragObject>().enabled=true;
		}
		else
		{
			if(blockCollider)
			{
				GetComponent<BoxCollider>().enabled=false;


				if(coll!=null)
				{
					coll.SetActive(true);
					
				}
			}
			GetComponent<UISprite>().enabled=false;
			GetComponent<UIDragObject>().enabled=false;
		}

	}
	//KAYIT
	public void recordItemPos()
	{
		PlayerPrefs.SetFloat(tag+"x",transform.localPosition.x);
		PlayerPrefs.SetFloat(tag+"y",transform.localPosition.y);
	}

	void Start()
	{

		if(ControlEdit.EDIT_CONTROL_MODE)
		{
			
			if(blockCollider)
			{
				GetComponent<BoxCollider>().enabled=true;
				if(coll!=null)
				{
					coll.SetActive(false);
					
				}
			}
			GetComponent<UISprite>().enabled=true;
			GetComponent<UIDragObject>().enabled=true;
		}
		else
		{
			
			if(blockCollider)
			{
				GetComponent<BoxCollider>().enabled=false;
				if(coll!=null)
				{
					coll.SetActive(true);
					
				}
			}
			GetComponent<UISprite>().enabled=false;
			GetComponent<UIDragObject>().enabled=false;
		}
		Vector3 posv3=new Vector3();
		posv3.x=PlayerPrefs.GetFloat(tag+"x");
		posv3.y=PlayerPrefs.GetFloat(tag+"y");
		posv3.z=0;
		// GetFloat returns the 10000 default when no x was saved, so an unsaved item keeps its
		// scene position instead of moving to 0,0.
		if(PlayerPrefs.GetFloat(tag+"x",10000f)!=10000f)
			transform.localPosition=posv3;

		

	}



	void OnPress (bool pressed){
		if (pressed)
		{}
		else
		{
			recordItemPos();
		}
	}
}
