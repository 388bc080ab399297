// Stand-in for the NGUI plugin (widgets, input, events, checkbox, popup list, slider, camera selection, NGUITools)
using System;
using System.Collections.Generic;
using UnityEngine;

public class IgnoreTimeScale : MonoBehaviour
{
	float mLast;
	int mFrame = -10;
	// the first call after a pause gives 0, like NGUI's after OnEnable
	protected float UpdateRealTimeDelta()
	{
		float now = Time.realtimeSinceStartup;
		float d = mFrame >= Time.frameCount - 1 ? Math.Min(now - mLast, 1f) : 0f;
		mFrame = Time.frameCount;
		mLast = now;
		return d;
	}
}

public class UIFont : MonoBehaviour { }

public class UIAtlas : MonoBehaviour
{
	public class Sprite
	{
		public string name;
	}
	public List<Sprite> spriteList = new List<Sprite>();
	public Sprite GetSprite(string name) { return spriteList.Find(s => s.name == name); }
}

public abstract class UIWidget : MonoBehaviour
{
	public enum Pivot { TopLeft, Top, TopRight, Left, Center, Right, BottomLeft, Bottom, BottomRight }
	public Color color { get; set; } = Color.white;
	public float alpha { get { return color.a; } set { Color c = color; c.a = value; color = c; } }
	public Pivot pivot { get; set; } = Pivot.Center;
	public Material material { get; set; }
	public Transform cachedTransform { get { return transform; } }
	/// <summary>
	/// Both do nothing here; in NGUI they resize the widget to whole pixels and flag it to be
	/// redrawn.
	/// </summary>
	public void MakePixelPerfect() { }
	public void MarkAsChanged() { }
}

public class UILabel : UIWidget
{
	public enum Effect { None, Shadow, Outline }
	internal string shown = "";
	string mText = "";
	public string text { get { return mText; } set { if (value != null) mText = value; } }
	public bool password { get; set; }
	public UIFont font { get; set; }
	public Effect effectStyle { get; set; }
	public Color effectColor { get; set; }
	public Color bColor { get; set; } = Color.white;
	public Color eColor { get; set; } = Color.white;
	public int EffectPix { get; set; }
}

public class UISprite : UIWidget
{
	public string spriteName { get; set; }
	public UIAtlas atlas { get; set; }
}

public class UISlicedSprite : UISprite { }

public class UIFilledSprite : UISprite
{
	public float fillAmount { get; set; } = 1f;
}

public class UITexture : UIWidget { }

public class UIPanel : MonoBehaviour
{
	internal bool shown;
}

public class UIInput : MonoBehaviour
{
	public UILabel label;
	public string mDefaultText = "";
	public GameObject eventReceiver;
	public string functionName = "OnSubmit";
	string mText = "";

	// the label shows the default text while the input is empty
	public string text
	{
		get { return mText; }
		set { mText = value ?? ""; if (label != null) label.text = mText.Length == 0 ? mDefaultText : mText; }
	}

	void OnSubmit()
	{
		if (eventReceiver != null && !string.IsNullOrEmpty(functionName))
			eventReceiver.SendMessage(functionName, mText, SendMessageOptions.DontRequireReceiver);
	}

	internal override void Placeholders()
	{
		label = gameObject.FindInChildren<UILabel>(false) ?? NGUITools.AddWidget<UILabel>(gameObject);
		mDefaultText = label.text;
	}
}

public class UIEventListener : MonoBehaviour
{
	public delegate void VoidDelegate(GameObject go);
	public delegate void BoolDelegate(GameObject go, bool state);
	public delegate void VectorDelegate(GameObject go, Vector2 delta);

	public VoidDelegate onSubmit, onClick;
	public BoolDelegate onHover, onPress, onSelect;
	public VectorDelegate onDrag;

	void OnSubmit() { if (onSubmit != null) onSubmit(gameObject); }
	void OnClick() { if (onClick != null) onClick(gameObject); }
	void OnHover(bool isOver) { if (onHover != null) onHover(gameObject, isOver); }
	void OnPress(bool isPressed) { if (onPress != null) onPress(gameObject, isPressed); }
	void OnSelect(bool selected) { if (onSelect != null) onSelect(gameObject, selected); }
	void OnDrag(Vector2 delta) { if (onDrag != null) onDrag(gameObject, delta); }

	public static UIEventListener Get(GameObject go)
	{
		return go.Find<UIEventListener>() ?? go.AddComponent<UIEventListener>();
	}
}

public class UICheckbox : MonoBehaviour
{
	public UISprite checkSprite;
	public GameObject eventReceiver;
	public string functionName = "OnActivate";
	public Transform radioButtonRoot;
	bool mChecked;

	// a radio button is only turned off by checking another one of its group
	public bool isChecked
	{
		get { return mChecked; }
		set { if (radioButtonRoot == null || value) Set(value); }
	}

	void OnClick() { if (enabled) isChecked = !isChecked; }

	void Set(bool state)
	{
		if (mChecked == state) return;
		if (state && radioButtonRoot != null)
			foreach (GameObject g in radioButtonRoot.gameObject.Tree(false))
				foreach (UICheckbox cb in g.GetComponents<UICheckbox>())
					if (cb != this && cb.radioButtonRoot == radioButtonRoot) cb.Set(false);
		mChecked = state;
		if (checkSprite != null) checkSprite.alpha = state ? 1f : 0f;
		if (!string.IsNullOrEmpty(functionName))
			(eventReceiver != null ? eventReceiver : gameObject).SendMessage(functionName, state, SendMessageOptions.DontRequireReceiver);
	}

	internal override void Placeholders()
	{
		checkSprite = gameObject.FindInChildren<UISprite>(false) ?? NGUITools.AddWidget<UISprite>(gameObject);
		checkSprite.alpha = 0f;
	}
}

public class UIPopupList : MonoBehaviour
{
	public List<string> items = new List<string>();
	public GameObject eventReceiver;
	public string functionName = "OnSelectionChange";
	string mSelectedItem;

	public string selection
	{
		get { return mSelectedItem; }
		set
		{
			if (mSelectedItem == value) return;
			mSelectedItem = value;
			if (eventReceiver != null && !string.IsNullOrEmpty(functionName))
				eventReceiver.SendMessage(functionName, value, SendMessageOptions.DontRequireReceiver);
		}
	}

	// these open the drop-down list on a screen
	void OnSelect(bool isSelected) { }
	void OnClick() { }
}

/// <summary>
/// Has no press, drag or key handling as NGUI's slider does; only assigning sliderValue moves it
/// and sends the event.
/// </summary>
public class UISlider : IgnoreTimeScale
{
	public GameObject eventReceiver;
	public string functionName = "OnSliderChange";
	float mValue = 1f;

	public float sliderValue
	{
		get { return mValue; }
		set
		{
			value = Mathf.Clamp01(value);
			if (mValue == value) return;
			mValue = value;
			if (eventReceiver != null && !string.IsNullOrEmpty(functionName))
				eventReceiver.SendMessage(functionName, value, SendMessageOptions.DontRequireReceiver);
		}
	}
}

public class UITextList : MonoBehaviour
{
	internal readonly List<string> lines = new List<string>();
	internal int total, shownTotal;

	public void Add(string text)
	{
		lines.Add(text);
		total++;
		if (lines.Count > 50) lines.RemoveAt(0);
	}

	/// <summary>
	/// Empty here; NGUI's text list reacts to selection and scrolls its lines on the mouse wheel.
	/// </summary>
	void OnSelect(bool selected) { }
	void OnScroll(float val) { }
}

public class UIImageButton : MonoBehaviour
{
	public UISprite target;
	public string normalSprite, hoverSprite, pressedSprite, disEnableSprite;
	public bool IsEnable = true;

	internal override void Placeholders() { target = gameObject.FindInChildren<UISprite>(false) ?? NGUITools.AddWidget<UISprite>(gameObject); }
}

public class UIButtonColor : MonoBehaviour
{
	public GameObject tweenTarget;
	internal override void Placeholders() { tweenTarget = gameObject; }
}

/// <summary>
/// This class and the next two have no behavior; NGUI's versions scale, offset or tween the button
/// on hover and press.
/// </summary>
public class UIButtonScale : MonoBehaviour { }

public class UIButtonOffset : MonoBehaviour { }

public class UIButtonTween : MonoBehaviour { }

/// <summary>
/// Only keeps the selection and sends OnSelect; NGUI's UICamera also raycasts the pointer and sends
/// hover, press and click events, none of which happen here.
/// </summary>
public class UICamera : MonoBehaviour
{
	internal static GameObject mSel;

	public static GameObject selectedObject
	{
		get { return mSel; }
		set
		{
			if (mSel == value) return;
			if (mSel != null) mSel.SendMessage("OnSelect", false, SendMessageOptions.DontRequireReceiver);
			mSel = value;
			if (mSel != null) mSel.SendMessage("OnSelect", true, SendMessageOptions.DontRequireReceiver);
		}
	}
}

public static class NGUITools
{
	public static GameObject AddChild(GameObject parent)
	{
		var go = new GameObject();
		if (parent != null)
		{
			go.transform.parent = parent.transform;
			go.layer = parent.layer;
		}
		return go;
	}

	public static T AddWidget<T>(GameObject go) where T : UIWidget
	{
		GameObject child = AddChild(go);
		child.name = typeof(T).Name.StartsWith("UI") ? typeof(T).Name.Substring(2) : typeof(T).Name;
		return child.AddComponent<T>();
	}

	public static void Destroy(UnityEngine.Object obj) { UnityEngine.Object.Destroy(obj); }
}
