/*
 * Starts a game in the mode chosen by the pressed button, and quits the app on Escape, which is
 * also the Android back key. Each known button gives the Loading scene a table naming Playing as
 * the next scene and gives Playing the mode number. It then loads Loading.
 */
using UnityEngine;
using System.Collections;
using Privedex.Scenes;

public class ChooseModeButton : UIButtonListenner {

	SceneManager sceneManager;

	public override void Awake()
	{
		sceneManager = SceneManager.GetInstance();
		base.Awake();
	}

	void LateUpdate() {
		if(Input.GetKeyDown(KeyCode.Escape)){
			
			Application.Quit();
		}
	}

	/// <summary>
	/// Returns true once a button is handled, and false for any other name.
	/// </summary>
	public override bool ButtonClick(Jalrinor.UI.UIEvent button)
	{
		if(button.name.Equals("btn_clay_pigeon_shooting")){
			
			Hashtable hashtable = new Hashtable();
			hashtable.Add("Scene","Playing");
			
			//Loading参数设置
			sceneManager.SetSceneParams("Loading",hashtable);
			//Playing参数设置
			sceneManager.SetSceneParams("Playing",3);
			
			Application.LoadLevel("Loading");
			return true;
		}

		// The name, including its space, must match the button object's name exactly.
		if(button.name.Equals("btn_plural _target")){
			
			Hashtable hashtable = new Hashtable();
			hashtable.Add("Scene","Playing");
			
			//Loading参数设置
			sceneManager.SetSceneParams("Loading",hashtable);
			//Playing参数设置
			sceneManager.SetSceneParams("Playing",2);
			
			Application.LoadLevel("Loading");
			return true;
		}

		if(button.name.Equals("btn_single_target")){
			
			Hashtable hashtable = new Hashtable();
			hashtable.Add("Scene","Playing");
			
			//Loading参数设置
			sceneManager.SetSceneParams("Loading",hashtable);
			//Playing参数设置
			sceneManager.SetSceneParams("Playing",1);
			
			Application.LoadLevel("Loading");
			return true;
		}

		return false;
	}


}
