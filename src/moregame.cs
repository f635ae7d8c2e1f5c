/*
 * Deactivates its GameObject on enable whenever the environment's moregame flag is set.
 */
using UnityEngine;
using Privedex.Constant;
public class moregame : MonoBehaviour {
	MyEnvironment en;
	void Awake(){
		en=MyEnvironment.GetInstance();
	}
	void OnEnable(){
	if (en.moregame)
			gameObject.active = false;
	}
	
}
