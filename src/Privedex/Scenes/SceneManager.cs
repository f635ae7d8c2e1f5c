/*
 * A lazily created single instance keeps one parameter object per scene name in a Hashtable and
 * reports the current level index and name through Unity's Application.
 */
using UnityEngine;
using System.Collections;
using Privedex;

namespace Privedex.Scenes
{
	public class SceneManager
	{
		private static SceneManager sSceneManager;
		
		protected Hashtable sceneParams = new Hashtable();
		
		public string targetLevelName;
		protected AsyncOperation asyncOperation;
		
		public static SceneManager GetInstance()
		{
			if(sSceneManager == null)
			{
				sSceneManager = new SceneManager();
			}
			return sSceneManager;
		}
		
		/// <summary>
		/// Removing first lets a second call replace the value, because Hashtable.Add throws on an
		/// existing key.
		/// </summary>
		public void SetSceneParams(string sceneName, object sceneParam)
		{
			if(sceneParams.ContainsKey(sceneName))
				sceneParams.Remove(sceneName);
			
			sceneParams.Add(sceneName, sceneParam);	
		}
		
		/// <summary>
		/// A missing name and a stored null both come back as null.
		/// </summary>
		public object GetSceneParams(string sceneName)
		{
			if(sceneParams.ContainsKey(sceneName) == true)
				return sceneParams[sceneName];
			else
				return null;
		}
		
		public int CurrentScene()
		{
			return Application.loadedLevel;
		}
		
		public string CurrentSceneName()
		{
			return Application.loadedLevelName;
		}
	}
}
