/*
 * Shows one level button. init finds the parent MainButton and the child parts, reads the level
 * number from the name's last two characters, and attaches drag scrolling. show runs on every
 * enable and sets the icon, stars and lock from the current Level. Click starts play only for
 * owned levels.
 */
using UnityEngine;
using Privedex.Constant;
using Privedex.Info;

public class NGUILevelItem : MonoBehaviour
{
	public int num;
	public GameObject dark_star_group;
	public GameObject lock_page;
	public GameObject star_group;
	public UILabel id;
	public UISprite icon;
	public GameObject[] stars;
	private bool has_init = false;
	private int p;
	private MainButton main;
	private MyEnvironment environment;
	private Level l;

	/// <summary>
	/// Walks up the parents until it finds the MainButton that Click reports to.
	/// </summary>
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
		
		if (t.name.Equals ("dark_star_group")) {
			dark_star_group = t.gameObject;
		}
		
		if (t.name.Equals ("lock")) {
			lock_page = t.gameObject;
		}

		if (t.name.Equals ("star_group")) {
			star_group = t.gameObject;
		}
		
		if (t.name.Equals ("num")) {
			id = t.GetComponent<UILabel> ();
		}

		if (t.name.Equals ("icon"))
		{
			icon = t.GetComponent<UISprite> ();
		}

		if (t.name.Contains ("star_0")) {
			// "star_01" fills slot 0, so stars must be allocated before find runs.
			stars[int.Parse(t.name.Substring(t.name.Length-1))-1]= t.gameObject;
		}
	}
	void init ()
	{
		if (has_init) {
			return;
		}

		environment = MyEnvironment.GetInstance ();
		stars = new GameObject[3];
		findf (transform);
		find (transform);

		has_init = true;
		// A name ending in "07" gives num 7, and the label shows "7".
		num = int.Parse (name.Substring (name.Length - 2));
		// Binds to the UIDraggableCamera found under the great-grandparent, so dragging on a level
		// button scrolls the level pages.
		gameObject.AddComponent<UIDragCamera> ().draggableCamera=transform.parent.parent.parent.GetComponentInChildren<UIDraggableCamera>();
		id.text = num + string.Empty;
		GetComponent<UIButton> ().tweenTarget = icon.gameObject;
	}

	public void OnEnable()
	{
		show ();
	}
	public void Click ()
	{
		if (l.have == 1) {
			environment.Lv = num;
			main.Change (UIStatus.playing);
			FileUtils.getInstance().WriteFile("diyici","1");
		}
	}

	public void show ()
	{
		init ();

		l = environment.getLevel (num);
		// Bonus levels swap the icon by completion and hide both star groups.
		if (l.bonus == 1) {
			if(l.complete==1)
			{
				icon.spriteName="jiangli02";
			}
			else
			{
				icon.spriteName="jiangli01";
			}

			dark_star_group.SetActiveRecursively(false);
			star_group.SetActiveRecursively(false);
		}
		else
		{
			icon.spriteName="xiaoguanqia01";
			dark_star_group.SetActiveRecursively(true);
			star_group.active=true;
			// Example: l.star = 2 turns stars 0 and 1 on and star 2 off.
			for(int t=0;t<l.star;t++)
			{
				stars[t].active=true;
			}
			for(int t=l.star;t<3;t++)
			{
				stars[t].active=false;
			}
		}

		icon.gameObject.active = true;

		// Locked levels disable the button, and Click also checks have before playing.
		if (l.have == 1) {
			id.gameObject.active = true;
			
			lock_page.active = false;
			GetComponent<UIButton> ().enabled = true;
		} else {
			lock_page.active = true;
			id.gameObject.active = false;
			GetComponent<UIButton> ().enabled = false;
		}
	}
}
