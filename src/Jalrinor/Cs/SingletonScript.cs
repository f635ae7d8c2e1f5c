using UnityEngine;

namespace Jalrinor.Cs
{
	/// <summary>
	/// A script that lives once across scenes: Instance finds it or makes it, the first one to wake
	/// is kept through scene loads, and a later copy removes its own object.
	/// </summary>
	public class SingletonScript<T> : MonoBehaviour where T : MonoBehaviour
	{
		protected static T instance;

		public static T Instance
		{
			get
			{
				if (instance == null)
				{
					instance = Object.FindObjectOfType(typeof(T)) as T;
					if (instance == null)
					{
						instance = new GameObject(typeof(T).Name).AddComponent<T>();
					}
				}
				return instance;
			}
		}

		public virtual void Awake()
		{
			if (instance == null || instance == this)
			{
				instance = this as T;
				Object.DontDestroyOnLoad(gameObject);
			}
			else
			{
				Object.Destroy(gameObject);
			}
		}
	}
}
