using UnityEngine;
using Privedex.Constant;
using Privedex.Info;
using System;
using Dev;
/// <summary>
/// Shows a tip text from MyEnvironment in a UILabel.
/// </summary>
public class tip : MonoBehaviour {

	private MyEnvironment en;
	private UILabel text;
	public int num;
	// Use this for initialization
	void Start () {
		en = MyEnvironment.GetInstance ();
		text = GetComponent<UILabel> ();
		// Outside Guide scenes, num is forced by game mode; Guide scenes keep the inspector value.
		if(!Application.loadedLevelName.Contains("Guide"))
		{
			if(GameController.instance.game_mode==GameMode.clay_pigeon_shooting)
				num=6;
			else
				num=5;
		}
		text.text = en.getTips (num).text;
	}
}
