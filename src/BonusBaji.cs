/*
 * Runs a timed balloon round: it spawns balloon prefabs at an even pace under the game's range and
 * ends the game when the countdown reaches zero. The first enable reads level info from
 * GameController, divides its count by three unless getHigh is true, and builds a shuffled order
 * of balloon kinds. Every enable resets the timers and counts, and Reduce lowers the remaining
 * count that end checks.
 */
using System;
using System.Collections.Generic;
using Privedex.Constant;
using UnityEngine;

public class BonusBaji : MonoBehaviour
{
	public GameObject[] qiqiu;

	public float shijian;

	private float time;

	private GameController game;

	private int t;

	private int tt;

	private int num;

	private int[] qq;

	private Level_Info l;

	private List<qiqiu> targets = new List<qiqiu>();

	public void refresh()
	{
		for (int i = 0; i < this.targets.Count; i++)
		{
			UnityEngine.Object.Destroy(this.targets[i].gameObject);
		}
		this.targets.Clear();
	}

	public bool end()
	{
		return this.tt == 0;
	}

	public void Reduce(qiqiu p)
	{
		this.tt--;
		this.targets.Remove(p);
		UnityEngine.Object.Destroy(p.gameObject);
	}

	private void OnEnable()
	{
		if (this.game == null)
		{
			this.game = GameController.instance;
			this.l = this.game.l;
			if (!MyEnvironment.GetInstance().getHigh())
			{
				// Integer division, so a count of 10 becomes 3.
				this.l.num /= 3;
			}
			this.suiji();
		}
		this.time = 0f;
		this.t = 0;
		this.shijian = this.l.time;
		this.tt = this.l.num;
		this.num = this.l.num;
	}

	private void suiji()
	{
		this.qq = new int[this.l.num];
		// Each kind gets floor(num × weight ÷ total weight) slots, and leftover slots are drawn at
		// random by weight. With num 10, weights 2, 3 and 5 fill exactly, while 1, 1, 1 gives 3
		// each plus one random slot.
		float share = (float)this.l.num / (this.l.qiqiu[2] + this.l.qiqiu[0] + this.l.qiqiu[1]);
		int count0 = Mathf.FloorToInt(share * this.l.qiqiu[0]);
		int count1 = Mathf.FloorToInt(share * this.l.qiqiu[1]);
		int count2 = Mathf.FloorToInt(share * this.l.qiqiu[2]);
		for (int i = 0; i < this.l.num; i++)
		{
			if (i < count0)
			{
				this.qq[i] = 0;
			}
			else if (i < count0 + count1)
			{
				this.qq[i] = 1;
			}
			else if (i < count0 + count1 + count2)
			{
				this.qq[i] = 2;
			}
			else
			{
				int roll = UnityEngine.Random.Range(0, this.l.qiqiu[2] + this.l.qiqiu[0] + this.l.qiqiu[1]);
				if (roll < this.l.qiqiu[0])
				{
					this.qq[i] = 0;
				}
				else if (roll < this.l.qiqiu[1] + this.l.qiqiu[0])
				{
					this.qq[i] = 1;
				}
				else
				{
					this.qq[i] = 2;
				}
			}
		}
		// Swaps num random pairs to shuffle the order; a pair may be the same index.
		for (int j = 0; j < this.l.num; j++)
		{
			int a = UnityEngine.Random.Range(0, this.l.num);
			int b = UnityEngine.Random.Range(0, this.l.num);
			int swap = this.qq[a];
			this.qq[a] = this.qq[b];
			this.qq[b] = swap;
		}
	}

	private void Update()
	{
		if (this.game.time == 0f || this.game.game_status == GameStatus.wait)
		{
			return;
		}
		if (this.shijian <= 0f)
		{
			base.enabled = false;
			this.game.GameOver();
			return;
		}
		this.time += Time.deltaTime;
		this.shijian -= Time.deltaTime;
		this.game.ui.setTime(this.shijian, this.l.time);
		// One balloon is due every (l.time − 4) ÷ num seconds, so 24 s and 10 balloons give one
		// every 2 s. Because time resets after each spawn, this loops more than once in a frame
		// only when l.time is 4 or less.
		while (this.t < this.num && this.time >= (this.l.time - 4f) / this.num)
		{
			int kind = this.qq[this.t];
			GameObject balloon = UnityEngine.Object.Instantiate(this.qiqiu[kind]) as GameObject;
			balloon.transform.parent = this.game.range;
			balloon.transform.localPosition = new Vector3(UnityEngine.Random.Range(-this.l.x, this.l.x), 0f, UnityEngine.Random.Range(0f, this.l.z));
			balloon.transform.localEulerAngles = Vector3.zero;
			this.targets.Add(balloon.GetComponent<qiqiu>());
			this.t++;
			this.time = 0f;
		}
	}
}
