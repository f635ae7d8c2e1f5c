/*
 * Once a saved "diyici" record exists, removes the scale tween and this script.
 */
using UnityEngine;

public class diyici : MonoBehaviour {
	public TweenScale t;
	void Start () {
	if(FileUtils.getInstance().ReadFile("diyici")!=null){
			Destroy(GetComponent<TweenScale>());
			Destroy(this);
		}
	}
}
