/*
 * Spawns flying targets round by round from game.l.feidies, where each round gives a target count,
 * a bullet count and spawn entries with a time and a position slot. OnEnable loads the first
 * round, Update spawns up to two targets on schedule and calls game.Reload once all are out and
 * none remain or 15 s pass, and next loads the following round or ends the game. In guide status
 * untracked demo targets alternate between two slots. Each spawn shows a side arrow, hidden 1.5 s
 * later.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Feidieji : MonoBehaviour 
{
	private float time = 0;
	public int t ;
	public feidie ffff;
	public int num;
	private GameController game;
	private Level_Info l;
	private feidie_i[] dds;
	private feidie_d[] ds;
	public int x ;
	private int tt;
	private int guide_point;

	List<feidie> feidies = new List<feidie>();

	/// <summary>
	/// True on the last round once every target is spawned and none remain.
	/// </summary>
	public bool end()
	{
		return num == l.num && feidies.Count == 0 && x == t;
	}

	public void refresh()
	{
		for(int i=0;i<feidies.Count;i++)
		{
			Destroy(feidies[i].gameObject);
		}
		feidies.Clear();
	}

	void OnEnable()
	{
		if (game == null)
		{
			game = GameController.instance;
			l = game.l;
			dds = l.feidies;
		}
		for(int i=0;i<feidies.Count;i++)
		{
			Destroy(feidies[i].gameObject);
		}
		feidies.Clear();
		time = 0;
		t =0;
		num = 1;
		x = dds[0].num;
		ds = dds [0].ds;
		game.Zidan = dds[0].bullet;
	}

	/// <summary>
	/// True on the last round when live targets equal a plus those not yet spawned (x - t).
	/// </summary>
	public bool last(int a)
	{
		if (num == l.num && feidies.Count == a + x - t)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Two passes: count targets whose luodi is false, then copy their objects into an array of
	/// that size.
	/// </summary>
	public GameObject[] MagicBullet()
	{
		int c = 0;
		for (int i=0;i<feidies.Count;i++)
		{
			if (!feidies[i].luodi)
				c++;
		}
		int j=0;
		GameObject[] g = new GameObject[c];
		for (int i=0;i<feidies.Count;i++)
		{
			if (!feidies[i].luodi)
			g[j++] = feidies[i].gameObject;
		}
		return g;
	}

	public void Reduce(feidie f)
	{
		feidies.Remove (f);
		Destroy(f.gameObject);
	}
	
	/// <summary>
	/// num is 1-based, so dds[num] is the next round: after OnEnable num is 1, and the first next
	/// loads dds[1] and sets num to 2.
	/// </summary>
	public int next()
	{
		game.ui.left.active = false;
		game.ui.right.active = false;
		if (num == l.num)
		{
			this.enabled = false;
			game.GameOver();
			return 0;
		}
		for(int i=0;i<feidies.Count;i++)
		{
			Destroy(feidies[i].gameObject);
		}
		feidies.Clear();
		game.Zidan = dds[num].bullet;
		time = 0;
		t = 0;
		x = dds[num].num;
		ds = dds [num].ds;
		num++;
		return x;
	}
	
	void Update () 
	{
		if (game.game_status == GameStatus.guide)
		{
			// Setting time to -4 after a demo spawn makes the next one come 4.5 s of scaled time
			// later.
			time +=Time.deltaTime * game.time;
			if (time >=0.5f)
			{
				fei2();
				time = -4;
			}
			return;
		}
		if(game.game_status != GameStatus.aim && game.game_status != GameStatus.aim_up)
		return;
		time +=Time.deltaTime * game.time;
		if (t==x)
		{
			if(feidies.Count == 0 ||time >15)
			{
				game.Reload();
				return;
			}
		}
		if (time >=ds[0].time && t==0)
		{
			StartCoroutine(WaitAndHideArrow(1.5f,1));
			fei(ds[0]);
			t++;
		}
		// A second target spawns only in rounds of exactly two.
		if (t==1&&x==2 && time >= ds[1].time)
		{
			fei(ds[1]);
			t++;
		}
	}
	
	/// <summary>
	/// t is the argument, not the field: 1 hides the right arrow, any other value the left.
	/// </summary>
	IEnumerator WaitAndHideArrow(float waitTime,int t) {
		yield return new WaitForSeconds(waitTime);
		if (t==1)
			game.ui.right.active = false;
		else
			game.ui.left.active = false;
	}

	void fei2()
	{
		GameObject a = Instantiate(ffff.gameObject) as GameObject;
		a.transform.parent = game.player_position;
		a.transform.position = game.bg.feidie_positions[guide_point++].position;
		guide_point %=2;
		if (a.transform.localPosition.x >0)
		{
			game.ui.right.active = true;
			StartCoroutine(WaitAndHideArrow(1.5f,1));
			a.GetComponent<feidie>().fei2(-1);
		}
		else
		{
			game.ui.left.active = true;
			StartCoroutine(WaitAndHideArrow(1.5f,0));
			a.GetComponent<feidie>().fei2(1);
		}
	}

	void fei(feidie_d d)
	{
		GameObject a = Instantiate(ffff.gameObject) as GameObject;
		a.transform.parent = game.player_position;
		a.transform.position = game.bg.feidie_positions[d.position].position;
		if (a.transform.localPosition.x >0)
		{
			game.ui.right.active = true;
			StartCoroutine(WaitAndHideArrow(1.5f,1));
		}
		else
		{
			game.ui.left.active = true;
			StartCoroutine(WaitAndHideArrow(1.5f,0));
		}
		a.GetComponent<feidie>().fei(d);
		feidies.Add(a.GetComponent<feidie>());
	}
}
