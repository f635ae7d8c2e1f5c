/*
 * Writes time t to one decimal place and fills jindutiao to t divided by z, clamping negative t to
 * zero.
 */
using UnityEngine;

public class NGUITime : MonoBehaviour {
	//显示玩家游戏时间的UI
	public UISprite jindutiao;
	public UILabel text;
	public void setTime(float t,float z){
		if (t < 0) {
			t = 0;		
		}
		text.text = t.ToString("F1");
		jindutiao.fillAmount = t / z;
		
	}
}
