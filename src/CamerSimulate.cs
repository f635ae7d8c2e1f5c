/*
 * Moves the target back and forth between the left and right bounds, alternating random pauses
 * with runs at random speed. After the first pause, each phase lasts 1 to 5 seconds.
 */
using System;
using UnityEngine;

public class CamerSimulate : MonoBehaviour
{
	public Transform left;

	public Transform right;

	public Transform target;

	public Vector3 speed;

	public float time;

	private bool stop;

	private GameController game;

	private void Start()
	{
		// Starts at a random x kept 2 units inside each bound, in the paused phase, with the
		// inspector's time as the first pause.
		this.target.position = new Vector3(UnityEngine.Random.Range(this.left.position.x + 2f, this.right.position.x - 2f), this.target.position.y, this.target.position.z);
		this.stop = true;
		this.game = GameController.instance;
	}

	private void randomTime()
	{
		this.time = UnityEngine.Random.Range(1f, 5f);
	}

	private void Update()
	{
		// Frozen while the game time is zero; with no GameController it runs freely.
		if (this.game != null && this.game.time == 0f)
		{
			return;
		}
		if (this.stop)
		{
			this.time -= Time.deltaTime;
			if (this.time <= 0f)
			{
				this.stop = !this.stop;
				this.randomTime();
				this.speed.x = UnityEngine.Random.Range(-5f, 5f);
			}
		}
		else
		{
			if (this.speed.x > 0f)
			{
				this.target.position += this.speed * Time.deltaTime;
				// Within 2 units of a bound the target is placed 2 units inside it. Time is zeroed
				// before the countdown, so the run ends this frame.
				if (Vector3.Distance(this.target.position, this.right.position) < 2f)
				{
					this.target.position = this.right.position - new Vector3(2f, 0f, 0f);
					this.time = 0f;
				}
			}
			else
			{
				this.target.position += this.speed * Time.deltaTime;
				if (Vector3.Distance(this.target.position, this.left.position) < 2f)
				{
					this.target.position = this.left.position + new Vector3(2f, 0f, 0f);
					this.time = 0f;
				}
			}
			this.time -= Time.deltaTime;
			if (this.time <= 0f)
			{
				this.stop = !this.stop;
				this.randomTime();
			}
		}
	}
}
