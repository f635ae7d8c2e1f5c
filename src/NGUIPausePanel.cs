/*
 * Task list on the pause page. Awake collects three task labels, three number labels and three gou
 * objects by the digit that ends their names. It then fills the labels from the current level's
 * task_a, task_b and task_c through Task.Text. Because this happens only in Awake, the text
 * reflects the level that was current when the panel first woke. Each OnEnable switches on the gou
 * object for every task that task.complete reports as done.
 */
using UnityEngine;
using Privedex.Info;
using Privedex.Constant;

public class NGUIPausePanel : MonoBehaviour
{//当游戏暂停的时候，播放的暂停页面，显示任务的UI，显示任务达成情况使用勾的显示，
    //任务数目和任务的显示
    public UILabel[] text;
    public UILabel[] num;
    public GameObject[] gou;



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
        if (t.name.Contains("playing_duihao_0"))
        {
            gou[int.Parse(t.name.Substring(t.name.Length - 1)) - 1] = t.gameObject;
        }
        if (t.name.Contains("task_0"))
        {
            text[int.Parse(t.name.Substring(t.name.Length - 1)) - 1] = t.GetComponent<UILabel>();
        }
        if (t.name.Contains("num_0"))
        {
            num[int.Parse(t.name.Substring(t.name.Length - 1)) - 1] = t.GetComponent<UILabel>();
        }
    }

    void Awake()
    {
        text = new UILabel[3];
        num = new UILabel[3];
        gou = new GameObject[3];

        find(transform);
        environment = MyEnvironment.GetInstance();
        task = Task.GetInstance();
        level = environment.getCurrentLevel();


        for (int i = 0; i < 3; i++)
        {
            // A task_c of zero is passed to Task.Text as an empty string rather than as 0.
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

    void OnEnable()
    {
        for (int i = 0; i < 3; i++)
        {
            // Marks are switched on here but never off, so once a mark is shown it stays visible
            // through later enables.
            if (task.complete(i))
            {
                gou[i].active = true;

            }

        }




    }

    void Update()
    {
    }
}
