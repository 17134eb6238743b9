// NGUI (the GUI library, global namespace): small working replacement. Widgets keep their state (text,
// alpha, fill, sprite, font) as the library would draw it; nothing is drawn. Buttons keep their click
// handlers; NGUITools does its work on the engine's objects.
using System.Collections.Generic;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public float alpha = 1;
}

public class UILabel : UIWidget
{
	public string text = "";
	public UIFont bitmapFont;
}

public class UI2DSprite : UIWidget
{
	public float fillAmount = 1;
	public Sprite sprite2D;
}

public class UIFont : MonoBehaviour { }

public class UIRoot : MonoBehaviour { }

public class UIButtonColor : MonoBehaviour
{
	public enum State { Normal, Hover, Pressed, Disabled }
	public State state = State.Normal;
}

public class UIButton : UIButtonColor
{
	public List<EventDelegate> onClick = new List<EventDelegate>();
}

public class EventDelegate
{
	public delegate void Callback();
	readonly Callback _call;

	public EventDelegate(Callback call) { _call = call; }

	/// <summary>Calls the delegate; false when there is none.</summary>
	public bool Execute()
	{
		if (_call == null) return false;
		_call();
		return true;
	}
}

public class UICamera : MonoBehaviour
{
	/// <summary>Whether the pointer is over a widget.</summary>
	public static bool isOverUI;
}

public static class NGUITools
{
	/// <summary>Both ends included.</summary>
	public static int RandomRange(int min, int max)
	{
		if (min >= max) return min;
		return Random.Range(min, max + 1);
	}

	/// <summary>A game object leaves its parent at once; either is destroyed at the end of the frame.</summary>
	public static void Destroy(Object obj)
	{
		if (obj == null) return;
		var go = obj as GameObject;
		if (go != null) go.transform.parent = null;
		Object.Destroy(obj);
	}

	public static void SetActive(GameObject go, bool state)
	{
		if (go != null) go.SetActive(state);
	}

	/// <summary>The object and everything below it, inactive children too.</summary>
	public static void SetLayer(GameObject go, int layer)
	{
		foreach (var t in go.GetComponentsInChildren<Transform>(true)) t.gameObject.layer = layer;
	}
}
