/*
 * Panel version of the same two-day countdown. Each frame it writes the remaining time as hh:mm:ss
 * into the label named Time. Once the window has passed, it calls back on the assigned MainButton
 * instead.
 */
using UnityEngine;
using System;
using Privedex.Constant;

public class NGUILimitedOfferPanel : MonoBehaviour {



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
	/// <summary>
	/// This class never sets this field, yet Update calls its back method as soon as the offer time
	/// runs out.
	/// </summary>
	public MainButton ui ;

	void Awake () {
        find(transform);
		environment = MyEnvironment.GetInstance();
	}
	
	void Update () {
		
		int diff = (int)MyUtil.DateDiff(DateTime.Now, environment.Limited_offer_time);
		if(diff>= 2*60*60*24){
			ui.back ();
			return;
		}
		
		diff = 2*60*60*24 - diff;
		
		int h,m,s;
		
		
		s = diff%60;
		m = diff/60%60;
		h = diff/3600;
		
		string str,sm,ss;
		str = ""+h;
		sm = ""+m;
		ss = ""+s;
		
		if(s<10){
			ss = "0"+s;
		}
		if(m<10){
			sm = "0"+m;
		}
		if(h<10){
			str = "0"+h;
		}
		
		time.text = str+":"+sm+":"+ss;
	}

}
