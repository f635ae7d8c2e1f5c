/*
 * Each time it is enabled, fades a UILabel and drifts its UIAnchor offset over two seconds of real
 * time, which Time.timeScale does not affect. OnEnable resets alpha to 1 and records the start
 * time and offset, and end() stops the fade early.
 */
using UnityEngine;

public class dispear : MonoBehaviour {
	float time=2;
	UILabel l;
	float tt;
		public Vector2 speed=new Vector2(0,1);
		Vector2 p;
		public UIAnchor a;
	// Use this for initialization
	void Awake () {
		l=GetComponent<UILabel>();
		a=GetComponent<UIAnchor>();
		a.runOnlyOnce=false;
	}
	void OnEnable(){
		l.color=new Color(l.color.r,l.color.g,l.color.b,1);
		tt=Time.realtimeSinceStartup;
		p=a.relativeOffset;
	}
	public void end(){
		l.color=new Color(l.color.r,l.color.g,l.color.b,0);
		a.relativeOffset=p;
		enabled=false;
	}
	/// <summary>
	/// At 0.5 s the alpha is (2 - 0.25) / 2 = 0.875 and the offset is p + (0, 0.5); at 1.5 s the
	/// alpha is (2 - 1.5) / 2 = 0.25.
	/// </summary>
	void Update () {
				if(Time.realtimeSinceStartup-tt<time){
					if(Time.realtimeSinceStartup-tt<time/2){
						l.color=new Color(l.color.r,l.color.g,l.color.b,(time-(Time.realtimeSinceStartup-tt)/2)/time);
					}else{
						l.color=new Color(l.color.r,l.color.g,l.color.b,(time-Time.realtimeSinceStartup+tt)/time);
					}
				a.relativeOffset=p+speed*(Time.realtimeSinceStartup-tt);
				}else{
						// At the end the label stays transparent and its offset is reset. Only
						// clones named popup_clone are destroyed.
						l.color=new Color(l.color.r,l.color.g,l.color.b,0);
						a.relativeOffset=p;
					if(name.Contains("popup_clone"))
					Destroy(gameObject);
				}
	}
}
