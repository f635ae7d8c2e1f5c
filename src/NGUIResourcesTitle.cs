/*
 * Keeps the Cash label, and the star_num label if present, in step with the environment. Start
 * shows the current values and subscribes refresh to onResourcesChange. OnDestroy unsubscribes, so
 * the environment stops calling into the destroyed object.
 */
using UnityEngine;
using Privedex.Info;
using Privedex.Constant;

public class NGUIResourcesTitle : MonoBehaviour {
	//每关资源的显示
	private UILabel cash;
	private UILabel star_num;

	private MyEnvironment environment;

	void OnDestroy () {
		if (environment != null) {
			environment.onResourcesChange -= refresh;
		}
	}
	
	void Start () {
		find (transform);
		environment = MyEnvironment.GetInstance();
		environment.onResourcesChange += refresh;

		cash.text = ""+environment.Cash;
		// star_num is optional, but a child named exactly Cash must exist because cash is written
		// without a check.
		if (star_num != null) {
			star_num.text = ""+environment.Star;
		}
	}
	
	private void find(Transform t){

		
		if (t.name.Equals("Cash")) {
			cash = t.GetComponent<UILabel>();		
		}
        if (t.name.Equals("star_num"))
        {
            star_num = t.GetComponent<UILabel>();
        }
		for(int i = 0;i<t.GetChildCount();i++){
			find(t.GetChild(i));
		}
		
	}


	//资源改变
	private void refresh(){
		cash.text = ""+environment.Cash;
		if (star_num != null) {
			star_num.text = ""+environment.Star;
		}
	}
}
