/*
 * On each enable, shows the tip at a random index from l to r - 1, since the int Random.Range
 * excludes r.
 */
using UnityEngine;
using Privedex.Constant;
public class randomtips : MonoBehaviour {
	MyEnvironment en;
	UILabel text;
	public int l=0;
	public int r;
	void Awake(){
		en=MyEnvironment.GetInstance();
		text=GetComponent<UILabel>();
	}
	void OnEnable(){
		int t=Random.Range(l,r);
		text.text=en.getTips(t).text;;
	}
}
