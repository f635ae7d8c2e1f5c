/*
 * Base for button handlers: Awake unloads unused assets and adds a handler to UIActionHandler,
 * which plays the click sound and hands the UIEvent to the subclass's ButtonClick, returning its
 * result.
 */
using UnityEngine;
using Jalrinor.UI;
using Jalrinor.Cs;
using Privedex.Constant;
public abstract class UIButtonListenner : MonoBehaviour
{
    public virtual void Awake()
    {
	Resources.UnloadUnusedAssets();
        UIActionHandler.Instance.onHandleAction += delegate(UIAction uiAction, string actionValue, UIEvent uiEvent)
        {
            return HandleClick(uiEvent);
        };
    }
    public virtual void OnDestroy()
    {
    }
    public bool HandleClick(UIEvent button)
    {
	    SingletonScript<AudioManager>.Instance.click();
        return ButtonClick(button);
    }
    public abstract bool ButtonClick(UIEvent button);
}
