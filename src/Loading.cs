/*
 * Loads the next scene asynchronously. With no parameters stored for "Loading", it waits one
 * second and loads Main or Main_Low, depending on the high setting. Otherwise it loads the
 * Hashtable's "Scene" name and passes any "Data" entry on as that scene's parameters.
 */
using UnityEngine;
using System.Collections;
using System;
using Privedex.Scenes;
using Privedex.Constant;

public class Loading : MonoBehaviour
{
	private SceneManager sceneManager;
	private AsyncOperation async;
	private float t;
	private bool jia;

	void Start ()
	{
		sceneManager = SceneManager.GetInstance ();
		Resources.UnloadUnusedAssets ();
		string s;
		int f=UnityEngine.Random.Range(1,10);
			testAndroid.getServerTime();
		if (sceneManager.GetSceneParams ("Loading") == null) {
			if(MyEnvironment.GetInstance().getHigh()){
			    s = "Main";
			}else{
				s="Main_Low";
			}
			jia=true;
			StartCoroutine (WaitAndLoad ( 1.0f,s));
		} else {	
			Hashtable o = (Hashtable)sceneManager.GetSceneParams ("Loading");
			s=(string) o["Scene"];
			if (o.ContainsKey ("Data")) {		
				sceneManager.SetSceneParams (s, o ["Data"]);
			}
		StartCoroutine (loadScene (s));
		
	}
	}
	private IEnumerator WaitAndLoad (float waitTime,string s)
	{
		yield return new WaitForSeconds (waitTime);
		StartCoroutine (loadScene (s));
	}
	
	private IEnumerator loadScene(string s){
			async=Application.LoadLevelAsync(s);
			yield return async;
	}
}
