using UnityEngine;

namespace Jalrinor.UI
{
	/// <summary>
	/// Sits on each clickable object; NGUI's OnClick raises the object's action with this component.
	/// </summary>
	public class UIEvent : MonoBehaviour
	{
		public UIAction action = UIAction.Click;

		public string actionValue;

		void OnClick()
		{
			UIActionHandler.Instance.HandleAction(action, actionValue, this);
		}
	}
}
