// Stand-in for NGUI: tweens that run for their duration once enabled, and the event listener that
// hands drag and press messages to delegates.
using UnityEngine;

public class UITweener : MonoBehaviour {
	public float duration = 1;
	public float tweenFactor;

	public void ResetToBeginning() {
		tweenFactor = 0;
	}

	void Update() {
		tweenFactor = Mathf.Min(1, tweenFactor + Time.deltaTime / duration);
	}
}

public class TweenScale : UITweener {
}

public class TweenAlpha : UITweener {
}

public class TweenRotation : UITweener {
}

public class UIEventListener : MonoBehaviour {
	public delegate void VectorDelegate(GameObject go, Vector2 delta);
	public delegate void BoolDelegate(GameObject go, bool state);

	public VectorDelegate onDrag;
	public BoolDelegate onPress;

	public static UIEventListener Get(GameObject go) {
		UIEventListener listener = go.GetComponent<UIEventListener>();
		if (listener == null) {
			listener = go.AddComponent<UIEventListener>();
		}
		return listener;
	}

	void OnDrag(Vector2 delta) {
		if (onDrag != null) {
			onDrag(gameObject, delta);
		}
	}

	void OnPress(bool isPressed) {
		if (onPress != null) {
			onPress(gameObject, isPressed);
		}
	}
}
