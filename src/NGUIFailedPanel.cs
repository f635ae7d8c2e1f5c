/*
 * Fills the failure page. Awake finds the labels whose names contain cash and score anywhere in
 * the subtree. OnEnable copies the game's score board text and a cash value from the running
 * controller.
 */
using UnityEngine;
using Privedex.Info;
using Privedex.Constant;

public class NGUIFailedPanel : MonoBehaviour {
	//关卡失败页面的UI，显示分数和获得的金币
    public UILabel cash;
    public UILabel score;
	private GameController game;
	
	private MyEnvironment environment;
    private void find(Transform t)
    {

        for (int i = 0; i < t.GetChildCount(); i++)
        {
            find(t.GetChild(i));
        }
        if (t.name.Contains("cash"))
        {
            cash = t.GetComponent<UILabel>();
        }
        if (t.name.Contains("score"))
        {
            score = t.GetComponent<UILabel>();
        }
    }
	void Awake () {
        find(transform);
		
		environment = MyEnvironment.GetInstance();
		
	}
	
	void OnEnable () {
		if (game == null) {
			game = GameController.instance;		
		}
		if (game != null) {
            score.text = game.ui.score_board.text;
            // This page shows only a fifth of Money(), not the full amount.
            cash.text = "X " + game.Money() / 5;
		}
		
	}
}
