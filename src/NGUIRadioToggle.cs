/*
 * Two-state switch bound to one environment setting chosen by type: 0 is Voice, 1 is Vibrate and 2
 * is Notifacation. The first child shows the off state. Click flips the cached value, writes it
 * back and updates that child.
 */
using UnityEngine;
using Privedex.Constant;

public class NGUIRadioToggle : MonoBehaviour {

	private GameObject off;
	public int type;
	private bool on;
	private MyEnvironment environment;
	void Awake () {
		environment = MyEnvironment.GetInstance();
		off = transform.GetChild(0).gameObject;
		// Any other type leaves on at false and changes no setting.
		if (type == 0) {
			on = environment.Voice;
		}
		if (type == 1) {
			on = environment.Vibrate ;
		}
        if (type == 2)
        {
            on = environment.Notifacation;
        }
	}


	void OnEnable () {
		off.active = !on;
	}


	public void Click(){
        on = !on;
		if (type == 0) {
			environment.Voice = on;
		}
		if (type == 1) {
			environment.Vibrate = on;
		}
        if (type == 2)
        {
            environment.Notifacation = on;
        }
		off.active =!on;
	}
}
