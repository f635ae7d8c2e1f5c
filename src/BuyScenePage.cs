/*
 * Asks whether to unlock a scene for coins and buys it. show must be called first: it finds the
 * "cash" label once and stores the scene. Buy then charges for that scene, marks it owned, saves
 * it, selects it and logs the spending.
 */
using UnityEngine;
using Privedex.Constant;

public class BuyScenePage : MonoBehaviour {

	public UILabel cash;
	bool has_init = false;

	MyEnvironment environment;

	Privedex.Info.Scene s;

	private void find(Transform t) {
		for(int i = 0 ; i < t.GetChildCount() ; i++) {
			find(t.GetChild(i));
		}

		if(t.name.Equals("cash")) {
			cash = t.GetComponent<UILabel>();
		}
	}

	private void init() {
		if(has_init) {
			return;
		}

		find(transform);

		has_init = true;
	}

	void Awake() {
		environment = MyEnvironment.GetInstance();
	}

	public void show(Privedex.Info.Scene s) {
		init();

		this.s = s;

		cash.text = "Do you want to spend "+s.cost_coin+"           to \nunlock this scene right now ?";
	}

	public bool Buy() {
		// Without enough coins nothing changes and false is returned.
		if(environment.Cash>=s.cost_coin){
			environment.Cash -= s.cost_coin;
			s.have = 1;
			s.save();

			environment.Scene = s.num;

			Jalrinor.Cs.Singleton<FlurryLogger>.Instance.Coins_Consume(
				MyEnvironment.GetInstance().game_days,
				environment.Level_record , "buy", s.cost_coin);

			return true;
		}

		return false;
	}
}
