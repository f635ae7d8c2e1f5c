using UnityEngine;

namespace Jalrinor.Components
{
	public static class ComponentHelper
	{
		/// <summary>
		/// Returns the object's component of type T, adding one when it has none.
		/// </summary>
		public static T Get<T>(GameObject go) where T : Component
		{
			T component = go.GetComponent<T>();
			if (component == null)
			{
				component = go.AddComponent<T>();
			}
			return component;
		}
	}
}
