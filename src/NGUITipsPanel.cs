/*
 * Fills the level intro page. Awake finds three task labels, three number labels, the lv label and
 * the icon sprite by name. It writes each task's text and target from the current level, plus the
 * environment's Lv. Start then sets the icon's sprite name from the game controller's game_mode.
 */
using UnityEngine;
using Privedex.Info;
using Privedex.Constant;

public class NGUITipsPanel : MonoBehaviour {
	//进入关卡的页面。显示任务的UI，
	//任务数目，关卡等级和任务的显示
    public UILabel[] text;
    public UILabel[] num;
	public UILabel lv;
	public UISprite icon ;





    private GameController game;

	private MyEnvironment environment;
    
	private Level level;

    private Task task;

    private void find(Transform t)
    {

        for (int i = 0; i < t.GetChildCount(); i++)
        {
            find(t.GetChild(i));
        }
        if (t.name.Contains("task_0"))
        {
            text[int.Parse(t.name.Substring(t.name.Length - 1)) - 1] = t.GetComponent<UILabel>();
        }
        if (t.name.Contains("num_0"))
        {
            num[int.Parse(t.name.Substring(t.name.Length - 1)) - 1] = t.GetComponent<UILabel>();
        }
		if(t.name.Equals("lv")){
			lv= t.GetComponent<UILabel>();
		}
		if(t.name.Equals("icon")){
			icon = t.GetComponent<UISprite>();
		}
    }

    void Awake()
    {
        text = new UILabel[3];
        num = new UILabel[3];

        find(transform);
        environment = MyEnvironment.GetInstance();
        task = Task.GetInstance();
        level = environment.getCurrentLevel();

        for (int i = 0; i < 3; i++)
        {
            // A zero task_c becomes an empty parameter for Task.Text instead of the digit 0.
            if (level.task_c[i] != 0)
            {
                text[i].text = task.Text(level.task_a[i], "" + level.task_c[i]);
            }
            else
            {
                text[i].text = task.Text(level.task_a[i], "");
            }
            num[i].text = "" + level.task_b[i];
        }
		lv.text = ""+environment.Lv;
    }
	void Start () {
		
		game = GameController.instance;
		
		// Any mode other than the three checked leaves the sprite name as it was set in the scene.
		if(game.game_mode == GameMode.clay_pigeon_shooting){
			
			icon.spriteName = "feidie";
			
		}if(game.game_mode == GameMode.single_target){
			
			icon.spriteName = "huanba";
			
		}if(game.game_mode == GameMode.plural_target){
			
			icon.spriteName = "liba";
			
		}
	}
}
