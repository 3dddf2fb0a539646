// Stand-in for NGUI: widgets that hold their text, sprite, colour and alpha, progress bars and
// popup lists that call their onChange handlers when the value changes, tweens that animate nothing,
// and NGUITools.FindCameraForLayer. Nothing is drawn.
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

/// <summary>A handler that a scene gives a control: a method by name on a component, called with the new value.</summary>
[System.Serializable]
public class EventDelegate
{
	public MonoBehaviour target;
	public string methodName;
	public EventDelegate(MonoBehaviour target, string methodName) { this.target = target; this.methodName = methodName; }
	EventDelegate() { }
	public static void Execute(List<EventDelegate> list, object value)
	{
		foreach (EventDelegate d in list.ToArray())
			if (d.target) Runtime.Call(d.target, d.methodName, value, true);
	}
}

public class UIWidget : MonoBehaviour
{
	public Color color = Color.white;
	public float alpha { get { return color.a; } set { color.a = value; } }
}

public class UILabel : UIWidget { public string text = ""; }
public class UISprite : UIWidget { public string spriteName = ""; }
public class UITexture : UIWidget { public Texture mainTexture; }
public class UIPanel : MonoBehaviour { public float alpha = 1; }
public class UIButton : MonoBehaviour { }
public class UIDragObject : MonoBehaviour { }
public class UIGrid : MonoBehaviour { }

public class UIProgressBar : MonoBehaviour
{
	public enum FillDirection { LeftToRight, RightToLeft, BottomToTop, TopToBottom }
	public FillDirection fillDirection;
	public List<EventDelegate> onChange = new List<EventDelegate>();
	float mValue = 1;
	public float value
	{
		get { return mValue; }
		set
		{
			float v = Mathf.Clamp01(value);
			if (v == mValue) return;
			mValue = v;
			EventDelegate.Execute(onChange, v);
		}
	}
}
public class UISlider : UIProgressBar { }

public class UIPopupList : MonoBehaviour
{
	public List<string> items = new List<string>();
	public List<EventDelegate> onChange = new List<EventDelegate>();
	string mSelected;
	public string value
	{
		get { return mSelected; }
		set
		{
			if (value == mSelected) return;
			mSelected = value;
			EventDelegate.Execute(onChange, value);
		}
	}
}

public class UITweener : MonoBehaviour
{
	public void ResetToBeginning() { }
	public void Play(bool forward) { }
}
public class TweenScale : UITweener { }
public class TweenPosition : UITweener { }
public class TweenRotation : UITweener { }

public static class NGUITools
{
	/// <summary>The scene's active camera whose culling mask holds the layer.</summary>
	public static Camera FindCameraForLayer(int layer)
	{
		foreach (Camera cam in Object.FindObjectsOfType<Camera>())
			if ((cam.cullingMask & (1 << layer)) != 0) return cam;
		return null;
	}
}
