/*
 * Runs the scale tween on enable only while the UI state is failed.
 */
using UnityEngine;

public class failed : MonoBehaviour {
	public PlayingButton ui;
	TweenScale p;
	// Use this for initialization
	void Awake () {
		p=GetComponent<TweenScale>();
	}
	void OnEnable(){
		if(ui.now==GameUistatus.failed)
		p.enabled=true;
		else
			p.enabled=false;
	}
}
