using UnityEngine;
using Jalrinor.Cs;

namespace Jalrinor.UI
{
	public enum UIAction
	{
		Click,
	}

	/// <summary>
	/// Hands each UI action to the scene's listeners in turn until one of them takes it.
	/// </summary>
	public class UIActionHandler : SingletonScript<UIActionHandler>
	{
		public delegate bool OnHandleAction(UIAction uiAction, string actionValue, UIEvent uiEvent);

		public event OnHandleAction onHandleAction;

		/// <summary>
		/// Listeners belong to their scene, so this handler is not kept through a load and the next
		/// scene starts with a new one.
		/// </summary>
		public override void Awake()
		{
			instance = this;
		}

		public bool HandleAction(UIAction uiAction, string actionValue, UIEvent uiEvent)
		{
			if (onHandleAction == null)
			{
				return false;
			}
			foreach (OnHandleAction listener in onHandleAction.GetInvocationList())
			{
				if (listener(uiAction, actionValue, uiEvent))
				{
					return true;
				}
			}
			return false;
		}
	}
}
