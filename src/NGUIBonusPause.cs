/*
 * Shows the three reward counts on the pause page. Awake gathers the labels whose names contain
 * num_0 from its subtree, and every OnEnable reads the controller's qiqiu counts into them.
 * Nothing is updated while no controller instance exists.
 */
using UnityEngine;
using Privedex.Info;
using Privedex.Constant;

public class NGUIBonusPause : MonoBehaviour {
	//暂停页面显示获得的奖励数量

    private GameController game;
	
	private MyEnvironment environment;
    public UILabel[] num;
    private void find(Transform t)
    {

        for (int i = 0; i < t.GetChildCount(); i++)
        {
            find(t.GetChild(i));
        }
        if (t.name.Contains("num_0"))
        {
            // The final character selects the slot, so num_03 lands in num[2].
            int k = int.Parse(t.name.Substring(t.name.Length - 1)) - 1;
            num[k] = t.GetComponent<UILabel>();
        }
    }
	void Awake () {
        
        num = new UILabel[3];
	
		find (transform);
		
		environment = MyEnvironment.GetInstance();
		
	}
	
	void OnEnable () {
		if (game == null) {
			game = GameController.instance;		
		}
		if (game != null) {
            for (int i = 0; i < 3; i++)
            {
                num[i].text = "x " + game.qiqiu[i];
            }
		}
		
	}
}
