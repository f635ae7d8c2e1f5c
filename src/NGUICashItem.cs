/*
 * Fills one recharge entry from the coin whose number is the last character of the object's name,
 * and starts that purchase when clicked.
 */
using UnityEngine;
using Privedex.Constant;
using Privedex.Info;

public class NGUICashItem : MonoBehaviour
{
	public int num;
	public UILabel cash;
	public UILabel dollar;
	private bool has_init = false;
	private MyEnvironment environment;
	private Coin c;

	/// <summary>
	/// Depth-first search; a later match overwrites an earlier one.
	/// </summary>
	void find (Transform t)
	{
		for (int i = 0; i < t.GetChildCount (); i++) {
			find(t.GetChild(i));
		}
		
		if (t.name.Equals ("cash")) {
			cash = t.GetComponent<UILabel> ();
		}
		
		if (t.name.Equals ("dollar")) {
			dollar = t.GetComponent<UILabel> ();
		}
	}

	void init ()
	{
		if (has_init) {
			return;
		}
		has_init = true;

		// A name ending in "3" gives num 3 and getCoin(3). Only one digit is read, so entries go
		// up to 9.
		num= int.Parse(name.Substring(name.Length-1));
		c = environment.getCoin (num);

		find (transform);
		if (cash != null) {
			cash.text = c.tips;
		}

		if (dollar != null) {
			dollar.text = c.dollar;
		}
	}

	public void Awake ()
	{
		environment = MyEnvironment.GetInstance ();
		init ();
	}

	public void Click ()
	{
		// The purchase index is zero-based, so entry 1 buys index 0.
		testAndroid.purchase (num-1);
	}
}
