/*
 * Shows one day of the daily reward strip. init reads the day from the last character of the name
 * and fills the labels. Each OnEnable marks days up to environment.dd as received and later days
 * as not received. When daily is set and this day equals dd, it plays the receive animation and
 * grants the award after half a second.
 */
using UnityEngine;
using System.Collections;
using Privedex.Constant;
using Privedex.Info;

public class NGUIDailyRewardItem : MonoBehaviour
{
	public int num;
	public UILabel cash;
	public UILabel day;
	public GameObject unrecieve;
	public GameObject recieve;
	public GameObject all;
	private bool has_init = false;
	private MyEnvironment environment;
	private DateAward c;

	void find (Transform t)
	{
		for (int i = 0; i < t.GetChildCount (); i++) {
			find(t.GetChild(i));
		}
		
		if (t.name.Equals ("cash")) {
			cash = t.GetComponent<UILabel> ();
		}
		
		// Contains, not Equals, so any child whose name includes "day" binds the label; the last
		// one found wins.
		if (t.name.Contains ("day")) {
			day = t.GetComponent<UILabel> ();
		}

		if (t.name.Equals ("recieve")) {
			recieve = t.gameObject;
		}
		
		if (t.name.Equals ("unrecieve")) {
			unrecieve = t.gameObject;
		}

		if (t.name.Equals ("all")) {
			all = t.gameObject;
		}
	}

	void init ()
	{
		if (has_init) {
			return;
		}
		has_init = true;

		num= int.Parse(name.Substring(name.Length-1));
		c = environment.getDateAward (num);

		find (transform);
		if (cash != null) {
			cash.text = "X  " + c.cash;
		}

		if (day != null) {
			day.text = "Day " + num;
		}
	}
	void get()
	{
		recieve.active = true;
		recieve.GetComponent<TweenAlpha> ().ResetToBeginning ();
		recieve.GetComponent<TweenAlpha> ().enabled = true;
	}
	
	IEnumerator WaitAndAward(float waitTime)
	{
		// Waits one frame before replaying the fade-in tween.
		yield return 0;
		get ();
		yield return new WaitForSeconds (waitTime);
		environment.getAward (c);
	}

	void OnDisable()
	{
		// Closing the panel before the wait ends stops the coroutine, so getAward is not called
		// for that showing.
		StopAllCoroutines ();
	}

	void OnEnable()
	{
		all.SetActiveRecursively (true);
		recieve.GetComponent<TweenAlpha> ().enabled = false;

		// Example: with dd = 3, items 1 to 3 show received and items 4 and up show unreceived.
		if (environment.dd >= num) {
			recieve.active = true;
			recieve.GetComponent<TweenAlpha> ().enabled = false;
		} else {
			unrecieve.active = true;
			recieve.active = false;
		}

		if (environment.daily && environment.dd == num) {
			// Today's item hides its received mark so get() can fade it in from the tween's start.
			recieve.active = false;
			StartCoroutine(WaitAndAward(0.5f));
		}
	}

	public void Awake ()
	{
		environment = MyEnvironment.GetInstance ();
		init ();
	}
}
