/*
 * Fills the level-success page. Awake collects five arrays of three widgets by the digit ending
 * their names, then writes task text and targets from the current level. Each OnEnable shows the
 * achieve mark for every completed task. It reveals one star per completed task, starting from the
 * first, and shows hei in place of each star not earned. The cash label shows the controller's
 * Money().
 */
using UnityEngine;
using System.Collections;
using Privedex.Info;
using Privedex.Constant;
using System.Collections.Generic;

public class NGUISucceedPanel : MonoBehaviour
{
    //关卡成功的页面，使用NGUI进行显示，目前的UI有获得的成就和彩蛋
    //当成就达成时，成就前面会出现一个勾，后面方块会消失
    public UILabel[] text;
    public UILabel[] num;
    public GameObject[] gou;
    public GameObject[] star;
    public GameObject[] hei;

    public GameController game;

    private MyEnvironment environment;

    private Level level;

    private Task task;

	public UILabel cash ;
    private void find(Transform t)
    {

        for (int i = 0; i < t.GetChildCount(); i++)
        {
            find(t.GetChild(i));
        }
        if (t.name.Contains("achieve_0"))
        {
            gou[int.Parse(t.name.Substring(t.name.Length - 1)) - 1] = t.gameObject;
        }
        if (t.name.Contains("star_0"))
        {
            star[int.Parse(t.name.Substring(t.name.Length - 1)) - 1] = t.gameObject;
        }
        if (t.name.Contains("hei_0"))
        {
            hei[int.Parse(t.name.Substring(t.name.Length - 1)) - 1] = t.gameObject;
        }

        if (t.name.Contains("task_0"))
        {
            text[int.Parse(t.name.Substring(t.name.Length - 1)) - 1] = t.GetComponent<UILabel>();
        }
        if (t.name.Contains("num_0"))
        {
            num[int.Parse(t.name.Substring(t.name.Length - 1)) - 1] = t.GetComponent<UILabel>();
        }
		if(t.name.Contains("cash")){
			cash = t.GetComponent<UILabel>();		
		}
    }
	
	
	
	
	
    void Awake()
    {
        text = new UILabel[3];
        num = new UILabel[3];
        gou = new GameObject[3];
        star = new GameObject[3];
        hei = new GameObject[3];

        find(transform);
        environment = MyEnvironment.GetInstance();
        task = Task.GetInstance();
        level = environment.getCurrentLevel();

        for (int i = 0; i < 3; i++)
        {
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
    }
	/// <summary>
	/// Activates a after waitTime seconds. OnDisable stops any that are still pending.
	/// </summary>
	private IEnumerator WaitAndShow(float waitTime,GameObject a) {
        yield return new WaitForSeconds(waitTime);
        a.active = true;
    }
    void OnEnable()
    {
        if (game == null)
        {
            game = GameController.instance;
        }


        // k counts how many tasks are complete, not which ones, so completing only task 3 still
        // lights star 1.
        int k = 0;

        for (int i = 0; i < 3; i++)
        {
            if (task.complete(i))
            {
                gou[i].active = true;
                k++;
            }


        }

        for (int i = 0; i < 3; i++)
        {
            if (i < k)
            {
                // Star i appears after i times 0.5 seconds, so earned stars show at 0, 0.5 and 1
                // second.
                StartCoroutine(WaitAndShow((i*0.5f),star[i]));
                // The tween is rewound and re-enabled on each enable so the scale animation
                // replays.
                star[i].GetComponent<TweenScale>().ResetToBeginning();
                star[i].GetComponent<TweenScale>().enabled = true;
                hei[i].active = false;
            }
            else
            {
                hei[i].active = true;
            }
        }
		
		if (game != null) {
			
			cash.text = "X "+game.Money();
		}
		
    }

    void OnDisable()
    {
        // Stopping the coroutines keeps a delayed star from switching on after the page has
        // closed.
        StopAllCoroutines();
    }
}
