/*
 * Singleton component that turns string callbacks into calls on the MyEnvironment instance: coin
 * purchases, video bonus and fetch results, quitting, and a numeric time forwarded to
 * onHandleAction subscribers.
 */
using System;
using Privedex.Constant;
using UnityEngine;

public class AndroidReceiver : MonoBehaviour
{
	public delegate void OnHandleAction(long ticks);

	private MyEnvironment environment;

	public static AndroidReceiver instance;

	public event AndroidReceiver.OnHandleAction onHandleAction;

	private void Awake()
	{
		this.environment = MyEnvironment.GetInstance();
		// The first instance becomes the static instance, and any later copy destroys its own
		// GameObject.
		if (AndroidReceiver.instance == null)
		{
			AndroidReceiver.instance = this;
		}
		else
		{
			UnityEngine.Object.Destroy(base.gameObject);
		}
	}

	private void Purchase(string id)
	{
		// Id "0" buys getCoin(1) only, while id "2" buys getCoin(3) and also calls ChangeAddFree.
		int num = int.Parse(id);
		this.environment.buyCoin(this.environment.getCoin(num + 1));
		if (num != 0)
		{
			this.environment.ChangeAddFree();
		}
	}

	private void onVideoCompleted()
	{
		this.environment.getVideoBonus();
	}

	private void onVideoFetchFailed()
	{
		this.environment.VideoInit(false);
	}

	private void onVideoFetchCompleted()
	{
		this.environment.VideoInit(true);
	}

	private void Quit(string id)
	{
		Application.Quit();
	}

	private void shijian(string time)
	{
		if (this.onHandleAction != null)
		{
			this.onHandleAction(long.Parse(time));
		}
	}
}
