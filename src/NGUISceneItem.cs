/*
 * Shows one scene card with its star total or unlock requirement. On click it selects the scene
 * and opens either its levels or the purchase page. The Scene is fetched once in init and reused
 * by every show and Click.
 */
using UnityEngine;
using Privedex.Constant;
using Privedex.Info;

public class NGUISceneItem : MonoBehaviour
{
	public int num;
	public GameObject all_page;
	public GameObject lock_page;
	public GameObject unlock_page;
	public UILabel star_num;
	public UILabel unlock_num;
	public UITexture icon;
	private bool has_init = false;

	private int p;

	private MainButton main;

	private MyEnvironment environment;

	private Scene s;

	void findf (Transform t)
	{
		if (t.GetComponent<MainButton> () != null) {
			main = t.GetComponent<MainButton> ();
			return;
		}
		findf (t.parent);
	}

	void find (Transform t)
	{
		for (int i = 0; i < t.GetChildCount (); i++) {
			find(t.GetChild(i));
		}

		if (t.name.Equals ("all_page")) {
			all_page = t.gameObject;
		}
		
		if (t.name.Equals ("lock_page")) {
			lock_page = t.gameObject;
		}
		
		if (t.name.Equals ("unlock_page")) {
			unlock_page = t.gameObject;
		}

		if (t.name.Equals ("star_num")) {
			star_num = t.GetComponent<UILabel> ();
		}
		
		if (t.name.Equals ("unlock_num")) {
			unlock_num = t.GetComponent<UILabel> ();
		}

		if (t.name.Equals ("icon"))
		{
			icon = t.GetComponent<UITexture> ();
		}
	}

	void init ()
	{
		if (has_init) {
			return;
		}
		environment = MyEnvironment.GetInstance ();

		findf (transform);
		find (transform);

		has_init = true;
		// Only the last character of the name is read, so cards go up to 9.
		num = int.Parse (name.Substring (name.Length - 1));
		s = environment.getScene (num);
	}

	public void OnEnable()
	{
		show ();
	}

	public void Click ()
	{
		// Switching to a different scene resets the level to 1. Clicking the current scene keeps
		// the chosen level.
		if (environment.Scene != num) {
			environment.Lv=1;
			environment.Scene = num;
		}
		if (s.have == 1)
		{
			main.Change (UIStatus.level);
		} else {
			// Loads this scene into the purchase page before switching, so the page buys the card
			// that was clicked.
			main.buy_scene.show (s);
			main.Change (UIStatus.buy_scene);
		}
	}

	public void show ()
	{
		init ();
		
		gameObject.active = true;
		all_page.SetActiveRecursively (true);

		if (s.have == 1) {
			unlock_page.SetActiveRecursively (true);
			// Example: star 45 shows "45/90".
			star_num.text = s.star + "/" + 90;
			icon.color=Color.white;
		} else {
			lock_page.SetActiveRecursively (true);
			icon.color=new Color(0.6f,0.6f,0.6f);
			// Example: star_request 30 shows "30 to Unlock".
			unlock_num.text = s.star_request + " to Unlock";
		}
	}
}
