/*
 * Spins the Items object about its vertical axis. While this widget is not pressed, it turns at 28
 * degrees per second. A horizontal drag rotates it by the drag distance scaled to screen width,
 * and change resets the rotation to zero.
 */
using UnityEngine;

public class NGUIItemSroll : MonoBehaviour {

    private bool press;
    private bool end;
    public GameObject Items;
    public GameObject dd;

    void onDrag(GameObject t, Vector2 p)
    {//左右拖动区域，使Item旋转

        // A drag across the full screen width turns the items by 200 degrees. Dragging right gives
        // a negative turn.
        Items.transform.eulerAngles += new Vector3(0, -p.x * 200 / Screen.width, 0);
    }

    void onPress(GameObject t, bool isPressed)
    {//按下和松开的状态改变
        press = isPressed;
    }

	void Awake () {
        press = false;

        UIEventListener.Get(this.gameObject).onDrag += onDrag;
        UIEventListener.Get(this.gameObject).onPress += onPress;

	}

    void OnEnable()
    {
        press = false;
    }

    void OnDisable()
    {
        press = false;
    }
    public void change()
    {
        Items.transform.eulerAngles = Vector3.zero;
    }
	void Update () {
        if (!press)
        {
            Items.transform.eulerAngles += new Vector3(0, -28 * Time.deltaTime, 0);
        }
	
	}

}
