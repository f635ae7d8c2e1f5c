/*
 * Game-specific sound layer over AbsSoundManager. Its first Awake registers the named audio
 * prefabs and ties muting to MyEnvironment's Voice setting, and every Awake then has the singleton
 * instance choose background music for the loaded scene through Begin. Effects play on throwaway
 * clones that AuidoDelete removes, while music goes through the base class's tracked list. The
 * toggle field gates the play methods defined here, and Toggle also pauses the AudioListener
 * globally.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Privedex.Constant;
using UnityEngine;
using Jalrinor.Cs;
using Jalrinor.Sounds;

public class AudioManager : AbsSoundManager<AudioManager>
{
	private MyEnvironment environment;

	private string win = "Music_Win";

	private string fail = "Music_Fail";

	private string button = "Effect_button";

	private string metal = "Effect_metal";

	private string balloon = "Effect_balloon";

	private string clay = "Effect_clay";

	private string bgm = "Music_Menu";

	private string reward = "Effect_reward";

	private string scene = "Music_";

	private string shoot = "Effect_shoot";

	public bool toggle = true;

	public void Balloon()
	{
		this.PlayEffect(this.balloon);
	}

	private IEnumerator WaitAndPlayMetal()
	{
		// Outside the fly status the metal effect is delayed by 0.2 seconds; in flight it plays at
		// once.
		if (GameController.instance.game_status != GameStatus.fly)
		{
			yield return new WaitForSeconds(0.2f);
		}
		this.PlayEffect(this.metal);
		yield break;
	}

	public void Metal()
	{
		base.StartCoroutine(this.WaitAndPlayMetal());
	}

	public override void Awake()
	{
		base.Awake();
		// Setup runs only while the instance's list is empty. It registers thirteen sources, the
		// last four being Music_1 to Music_4.
		if (SingletonScript<AudioManager>.Instance.audioSources.Count == 0)
		{
			this.environment = MyEnvironment.GetInstance();
			// toggle starts true, so a muted Voice setting flips it off and pauses the listener.
			if (!this.environment.Voice)
			{
				this.Toggle();
			}
			// Every Voice change flips toggle whatever value it carries, so toggle tracks the
			// setting only because it was aligned just above.
			this.environment.onVoiceChange += this.voice;
			SingletonScript<AudioManager>.Instance.audioSources.Add(this.getAudio(this.shoot));
			SingletonScript<AudioManager>.Instance.audioSources.Add(this.getAudio(this.button));
			SingletonScript<AudioManager>.Instance.audioSources.Add(this.getAudio(this.metal));
			SingletonScript<AudioManager>.Instance.audioSources.Add(this.getAudio(this.clay));
			SingletonScript<AudioManager>.Instance.audioSources.Add(this.getAudio(this.reward));
			SingletonScript<AudioManager>.Instance.audioSources.Add(this.getAudio(this.balloon));
			SingletonScript<AudioManager>.Instance.audioSources.Add(this.getAudio(this.win));
			SingletonScript<AudioManager>.Instance.audioSources.Add(this.getAudio(this.fail));
			SingletonScript<AudioManager>.Instance.audioSources.Add(this.getAudio("Music_Menu"));
			for (int i = 1; i <= 4; i++)
			{
				SingletonScript<AudioManager>.Instance.audioSources.Add(this.getAudio(this.scene + i));
			}
		}
		SingletonScript<AudioManager>.Instance.Begin();
	}

	private void voice(bool voice)
	{
		this.Toggle();
	}

	public void Clay()
	{
		this.PlayEffect(this.clay);
	}

	public void Shoot()
	{
		this.PlayEffect(this.shoot);
	}

	public void Reward()
	{
		this.PlayEffect(this.reward);
	}

	public void Toggle()
	{
		this.toggle = !this.toggle;
		AudioListener.pause = !this.toggle;
		if (this.toggle)
		{
			this.BGM();
		}
	}

	public void click()
	{
		this.PlayEffect(this.button);
	}

	public new void PlayEffect(string name)
	{
		if (!this.toggle)
		{
			return;
		}
		// A clone of the registered source plays, so repeated calls overlap instead of restarting
		// one source; AuidoDelete destroys each clone once it stops.
		AudioSource audioSource = UnityEngine.Object.Instantiate(base.GetAudioSource(name)) as AudioSource;
		audioSource.gameObject.AddComponent<AuidoDelete>();
		audioSource.Play();
	}

	public void Begin()
	{
		// Loading scenes keep the current music and menu scenes use Music_Menu. Playing and Guide
		// scenes use Music_1 for a freshman, otherwise Music_ plus environment.Scene, so Scene 3
		// gives Music_3.
		if (Application.loadedLevelName.Contains("Loading"))
		{
			return;
		}
		base.StopAllMusic();
		if (!Application.loadedLevelName.Contains("Playing") && !Application.loadedLevelName.Contains("Guide"))
		{
			this.bgm = "Music_Menu";
			if (!base.IsPlaying(this.bgm))
			{
				this.BGM();
			}
			return;
		}
		if (GameController.instance.freshman)
		{
			this.bgm = this.scene + 1;
		}
		else
		{
			this.bgm = this.scene + this.environment.Scene;
		}
		if (!base.IsPlaying(this.bgm))
		{
			this.BGM();
		}
	}

	public void BGM()
	{
		if (this.toggle)
		{
			base.PlayMusic(this.bgm);
		}
	}

	public void Win()
	{
		if (this.toggle)
		{
			base.StopAllEffect();
			base.PlayMusic(this.win);
		}
	}

	public void Fail()
	{
		if (this.toggle)
		{
			base.StopAllEffect();
			base.PlayMusic(this.fail);
		}
	}

	public AudioSource getAudio(string fileName)
	{
		GameObject go = GameObject.Find(fileName);
		// A found object is reused. Otherwise the prefab is loaded from Resources under
		// Audio/prefeb/, renamed to drop the clone suffix, and kept across scene loads so later
		// lookups by name find it.
		if (go == null)
		{
			go = UnityEngine.Object.Instantiate(Resources.Load("Audio/prefeb/" + fileName)) as GameObject;
			go.name = fileName;
			UnityEngine.Object.DontDestroyOnLoad(go);
		}
		return go.GetComponent<AudioSource>();
	}
}
