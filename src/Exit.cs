/*
 * Lays out the exit dialog's four anchors around an ad. When AddFree is set, Awake disables the
 * script and uses the no-ad layout. Otherwise OnEnable picks a layout from testAndroid.isReady().
 * Update then hides the whole dialog once a ready ad is no longer showing.
 */
using UnityEngine;
using Privedex.Constant;

public class Exit : MonoBehaviour {

	public UIAnchor a;
	public UIAnchor b;
	public UIAnchor c;
	public UIAnchor d;

	private bool ready;

	// Use this for initialization
	void Start () {
		
	}

	private Vector2 gg(Vector2 a,float y){
		return new Vector2(a.x,y);
	}

	private void Awake(){

		if(MyEnvironment.GetInstance().AddFree){
			this.enabled = false;

			a.relativeOffset = gg(a.relativeOffset,0);
			b.relativeOffset = gg(b.relativeOffset,0);
			c.relativeOffset = gg(c.relativeOffset,0);
			d.relativeOffset = gg(d.relativeOffset,0.15f);
			
		}
	}

	void OnEnable(){
		ready = testAndroid.isReady();

		if(!ready){
			a.relativeOffset = gg(a.relativeOffset,0);
			b.relativeOffset = gg(b.relativeOffset,0);
			c.relativeOffset = gg(c.relativeOffset,0);
			d.relativeOffset = gg(d.relativeOffset,0.15f);
		}else{
			// With an ad ready, a, b and c move to y -0.4 and d moves to y 0.4, with x unchanged.
			a.relativeOffset = gg(a.relativeOffset,-0.4f);
			b.relativeOffset = gg(b.relativeOffset,-0.4f);
			c.relativeOffset = gg(c.relativeOffset,-0.4f);
			d.relativeOffset = gg(d.relativeOffset,0.4f);
		}
	}
	
	// Update is called once per frame
	void Update () {

		if(ready && !testAndroid.isAdsShowing()){
			gameObject.SetActiveRecursively(false);
		}

	}
}
