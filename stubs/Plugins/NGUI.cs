// Stand-in for the NGUI asset's widgets, buttons, toggles, sliders, grid, scroll view, event delegates and NGUITools, written for this project's scripts.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

public class EventDelegate {
	public class Parameter {
		public Type expectedType;
		public object value { get; set; }
	}

	public delegate void Callback();

	MonoBehaviour mTarget;
	string mMethodName;
	MethodInfo mMethod;
	Callback mCallback;

	public Parameter[] parameters { get; private set; }

	public EventDelegate(Callback call) {
		mCallback = call;
		parameters = new Parameter[0];
	}

	public EventDelegate(MonoBehaviour target, string methodName) {
		mTarget = target;
		mMethodName = methodName;
		mMethod = target.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
		parameters = new Parameter[mMethod == null ? 0 : mMethod.GetParameters().Length];
	}

	// Calls the method with the parameter values (an unset parameter passes null or the default).
	public bool Execute() {
		if (mCallback != null) {
			mCallback();
			return true;
		}
		if (mMethod == null || mTarget == null) return false;
		object[] args = new object[parameters.Length];
		for (int i = 0; i < args.Length; i++) args[i] = parameters[i] != null ? parameters[i].value : null;
		mMethod.Invoke(mTarget, args);
		return true;
	}

	bool SameAs(EventDelegate other) {
		return other != null && (object)other.mTarget == mTarget && other.mMethodName == mMethodName && other.mCallback == mCallback;
	}

	public static void Execute(List<EventDelegate> list) {
		if (list == null) return;
		// A handler may change the list it was called from.
		foreach (EventDelegate del in list.ToArray()) del.Execute();
	}

	public static EventDelegate Add(List<EventDelegate> list, EventDelegate ev) {
		EventDelegate same = list.Find(d => d.SameAs(ev));
		if (same != null) return same;
		list.Add(ev);
		return ev;
	}

	public static bool Remove(List<EventDelegate> list, EventDelegate ev) {
		return list.RemoveAll(d => d.SameAs(ev)) > 0;
	}
}

public static class NGUITools {
	public static GameObject AddChild(GameObject parent, GameObject prefab) {
		GameObject go = Object.Instantiate(prefab);
		go.transform.parent = parent.transform;
		go.transform.localPosition = Vector3.zero;
		go.transform.localScale = Vector3.one;
		return go;
	}

	public static void Destroy(Object obj) {
		if (obj == null) return;
		GameObject go = obj as GameObject;
		if (go != null) go.transform.parent = null;
		Object.Destroy(obj);
	}
}

public class UIRect : MonoBehaviour {
}

public class UIWidget : UIRect {
	public Color color { get; set; } = Color.white;
	public int width { get; set; } = 100;
	public int height { get; set; } = 100;
	public Vector2 localSize { get { return new Vector2(width, height); } }
}

public class UILabel : UIWidget {
	public string text { get; set; } = string.Empty;
}

public class UIBasicSprite : UIWidget {
}

public class UISprite : UIBasicSprite {
	public string spriteName { get; set; }
}

public class UIWidgetContainer : MonoBehaviour {
}

public class UIButtonColor : UIWidgetContainer {
	public enum State { Normal, Hover, Pressed, Disabled }

	State mState;

	public void SetState(State state, bool immediate) {
		mState = state;
	}
}

public class UIButton : UIButtonColor {
	public List<EventDelegate> onClick = new List<EventDelegate>();
	public virtual bool isEnabled { get; set; } = true;

	// Sent by the touch/click input.
	void OnClick() {
		if (isEnabled) EventDelegate.Execute(onClick);
	}
}

public class UIToggle : UIWidgetContainer {
	public bool startsActive;
	// Runs when the value changes.
	public List<EventDelegate> onChange = new List<EventDelegate>();
	bool mSet;
	bool mValue;

	// Until set, the toggle shows startsActive.
	public bool value { get { return mSet ? mValue : startsActive; } set { Set(value); } }

	public void Set(bool state, bool notify = true) {
		bool changed = state != value;
		mSet = true;
		mValue = state;
		if (changed && notify) EventDelegate.Execute(onChange);
	}

	void OnClick() {
		if (enabled) value = !value;
	}
}

public class UIProgressBar : UIWidgetContainer {
	public int numberOfSteps;
	float mValue;

	// Kept within 0..1; with two or more steps it snaps to the nearest step.
	public float value {
		get { return numberOfSteps > 1 ? Mathf.Round(mValue * (numberOfSteps - 1)) / (numberOfSteps - 1) : mValue; }
		set { mValue = Mathf.Clamp01(value); }
	}
}

public class UISlider : UIProgressBar {
}

public class UIScrollBar : UISlider {
}

public class UICamera : MonoBehaviour {
	// The camera that carries the UICamera, else the main camera.
	public static Camera mainCamera {
		get {
			UICamera ui = Object.FindObjectOfType<UICamera>();
			Camera cam = ui != null ? ui.GetComponent<Camera>() : null;
			return cam != null ? cam : Camera.main;
		}
	}
}

public class UIGrid : UIWidgetContainer {
	public float cellWidth = 200f;
	public float cellHeight = 200f;
	// 0 puts every child on one row.
	public int maxPerLine;

	// Lays the active children out left to right, then row below row.
	public virtual void Reposition() {
		int i = 0;
		for (int c = 0; c < transform.childCount; c++) {
			Transform t = transform.GetChild(c);
			if (!t.gameObject.activeSelf) continue;
			int col = maxPerLine > 0 ? i % maxPerLine : i;
			int row = maxPerLine > 0 ? i / maxPerLine : 0;
			t.localPosition = new Vector3(col * cellWidth, -row * cellHeight, t.localPosition.z);
			i++;
		}
	}
}

public class UIScrollView : MonoBehaviour {
	bool mStarted;
	Vector3 mStart;

	void Start() {
		Remember();
	}

	// The start is where the view stood at its first frame (or first reset, if earlier).
	void Remember() {
		if (mStarted) return;
		mStarted = true;
		mStart = transform.localPosition;
	}

	public void ResetPosition() {
		Remember();
		transform.localPosition = mStart;
	}
}
