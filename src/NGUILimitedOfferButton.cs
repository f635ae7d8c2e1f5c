/*
 * Shows a countdown for a limited offer that lasts two days from environment.Limited_offer_time.
 * On enable, it hides its whole subtree unless limited_buy is set, the window has not passed and
 * Star is at least one. Each frame it writes the remaining time as hh:mm:ss, and it hides itself
 * once the window ends.
 */
using UnityEngine;
using System ;
using Privedex.Constant;

public class NGUILimitedOfferButton : MonoBehaviour
{//限时优惠倒计时按钮的UI，表示剩余多久内购限时优惠礼包结束，
    //当倒计时为0时，礼包消失无法购买
    public UILabel time;



    private GameController game;

    private MyEnvironment environment;
    private void find(Transform t)
    {

        for (int i = 0; i < t.GetChildCount(); i++)
        {
            find(t.GetChild(i));
        }
        if (t.name.Equals("Time"))
        {
            time = t.GetComponent<UILabel>();
        }
        
    }

    void Awake()
    {
        find(transform);
        environment = MyEnvironment.GetInstance();
    }

    void OnEnable()
    {


        // The 2*60*60*24 threshold treats DateDiff's result as seconds, which makes two days equal
        // to 172800.
        int diff = (int)MyUtil.DateDiff(DateTime.Now, environment.Limited_offer_time);

        if (!environment.limited_buy || diff >= 2 * 60 * 60 * 24 || environment.Star < 1)
        {
            this.gameObject.SetActiveRecursively(false);
        }
        else
        {
            this.gameObject.SetActiveRecursively(true);
        }


        
    }
    void Update()
    {

        //显示倒计时，如果倒计时为0，则隐藏礼包
        int diff = (int)MyUtil.DateDiff(DateTime.Now, environment.Limited_offer_time);

        if (diff >= 2 * 60 * 60 * 24)
        {
            this.gameObject.SetActiveRecursively(false);
            return;
        }
     
        // Elapsed time becomes remaining time here. For example, 172800 - 3725 = 169075 seconds
        // left gives h 46, m 57 and s 55, shown as 46:57:55.
        diff = 2 * 60 * 60 * 24 - diff;

        int h, m, s;


        s = diff % 60;
        m = diff / 60 % 60;
        h = diff / 3600;

        string str, sm, ss;
        str = "" + h;
        sm = "" + m;
        ss = "" + s;

        // Each part is zero-padded to two digits. Hours are not reduced modulo 24, so values up to
        // 48 can appear.
        if (s < 10)
        {
            ss = "0" + s;
        }
        if (m < 10)
        {
            sm = "0" + m;
        }
        if (h < 10)
        {
            str = "0" + h;
        }

        time.text = str + ":" + sm + ":" + ss;
    }
}
