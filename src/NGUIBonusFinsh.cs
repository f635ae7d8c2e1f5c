/*
 * Fills in the end-of-level reward labels. Awake walks its own transform tree to collect the cash
 * label and three num labels. Each time the object is enabled, it copies the game controller's
 * three qiqiu counts into the num labels. It writes the money total only when the controller's UI
 * state is succeed.
 */
using UnityEngine;
using Privedex.Info;
using Privedex.Constant;

public class NGUIBonusFinsh : MonoBehaviour {

    //关卡结束时显示获得的奖励数量和金币
    private GameController game;

	private MyEnvironment environment;
    public UILabel cash;
    public UILabel[] num;
    /// <summary>
    /// Children are visited before their parent, so if several objects match, the last one visited
    /// wins.
    /// </summary>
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
        if (t.name.Contains("num_0"))
        {
            // The last character of the name picks a zero-based slot, so num_02 fills num[1]. A
            // final digit outside 1 to 3 would index outside the array.
            int k = int.Parse(t.name.Substring(t.name.Length - 1)) - 1;
            num[k] = t.GetComponent<UILabel>();
        }
    }
	void Awake () {
        
		// The array is sized here, before find runs, because find writes into it by index.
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
            if (game.ui.now == GameUistatus.succeed)
            {
                cash.text = "X " + game.money;
            }
        }
		
	}
}
