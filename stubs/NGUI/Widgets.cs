// Stand-in for NGUI: the widgets, anchors and buttons that the game's menus set; they keep what is
// set so the console player can show it, and draw nothing.
using UnityEngine;

public class UIWidget : MonoBehaviour {
	public Color color = Color.white;
}

public class UILabel : UIWidget {
	public string text = "";
}

public class UISprite : UIWidget {
	public string spriteName = "";
	public float fillAmount = 1;
}

public class UITexture : UIWidget {
}

public class UIPanel : MonoBehaviour {
}

public class UIAnchor : MonoBehaviour {
	public enum Side { BottomLeft, Left, TopLeft, Top, TopRight, Right, BottomRight, Bottom, Center }

	public Camera uiCamera;
	public GameObject container;
	public Side side = Side.Center;
	public Vector2 relativeOffset;
	public bool runOnlyOnce = true;
}

public class UIStretch : MonoBehaviour {
	public enum Style { None, Horizontal, Vertical, Both, BasedOnHeight }

	public Camera uiCamera;
	public GameObject container;
	public Style style = Style.None;
	public Vector2 relativeSize = Vector2.one;
}

public class UIButton : MonoBehaviour {
	public GameObject tweenTarget;
}

public class UIDragCamera : MonoBehaviour {
	public UIDraggableCamera draggableCamera;
}

/// <summary>
/// The level list's paging camera: each page is one screen width to the right of the last.
/// </summary>
public class UIDraggableCamera : MonoBehaviour {
	public int choosed;

	public void ScrollTo(int page) {
		choosed = page;
		transform.localPosition = new Vector3(page * Screen.width, transform.localPosition.y, transform.localPosition.z);
		NGUITools.FindInParents<UIPanel>(gameObject).GetComponentInChildren<NGUIDragPointPage>().show(page);
	}
}

public static class NGUITools {
	public static T FindInParents<T>(GameObject go) where T : Component {
		for (Transform t = go.transform; t != null; t = t.parent) {
			T c = t.GetComponent<T>();
			if (c != null) {
				return c;
			}
		}
		return null;
	}
}
