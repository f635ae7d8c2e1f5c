/*
 * Generic singleton sound manager that looks up registered AudioSources by GameObject name and
 * plays them as music or effects. Started sources are tracked in currentMusics and currentEffects,
 * each capped at ten, and adding past the cap stops and drops the oldest. Non-looping sources
 * played directly are scheduled to stop and leave their list after one clip length. Delayed and
 * queued variants are coroutines that wait and then take the same play paths, while positional
 * effects play a clone parented to the manager that is destroyed after the clip length.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Jalrinor.Cs;

namespace Jalrinor.Sounds
{
	public class AbsSoundManager<TInstance> : SingletonScript<TInstance> where TInstance : AbsSoundManager<TInstance>
	{
		/// <summary>
		/// Registry searched by GetAudioSource; every name-based method in this class treats a name
		/// not found here as a no-op, or as not playing.
		/// </summary>
		public List<AudioSource> audioSources = new List<AudioSource>();

		public List<AudioSource> currentMusics = new List<AudioSource>();

		public List<AudioSource> currentEffects = new List<AudioSource>();

		private int musicCount = 10;

		private int effectCount = 10;

		public virtual bool IsPlaying(string name)
		{
			return this.IsPlaying(this.GetAudioSource(name));
		}

		public virtual void PlayMusic(string name)
		{
			this.PlayMusic(this.GetAudioSource(name));
		}

		public virtual void StopMusic(string name)
		{
			this.StopMusic(this.GetAudioSource(name));
		}

		public virtual void PauseMusic(string name)
		{
			this.PauseMusic(this.GetAudioSource(name));
		}

		public virtual void StopAllMusic()
		{
			// Stops each tracked source but leaves it listed; entries leave currentMusics only
			// through StopMusic, its delayed form or eviction.
			for (int i = 0; i < this.currentMusics.Count; i++)
			{
				this.currentMusics[i].Stop();
			}
		}

		public virtual void PlayEffect(string name)
		{
			this.PlayEffect(this.GetAudioSource(name));
		}

		/// <summary>
		/// This overload plays the registered source itself after the delay, not a positioned
		/// clone.
		/// </summary>
		public virtual void PlayEffect(string name, float delay)
		{
			this.PlayEffectDelay(this.GetAudioSource(name), delay);
		}

		public virtual void PlayEffectQueue(params string[] names)
		{
			AudioSource[] sources = new AudioSource[names.Length];
			for (int i = 0; i < names.Length; i++)
			{
				sources[i] = this.GetAudioSource(names[i]);
			}
			this.PlayEffectQueue(sources);
		}

		public virtual void StopEffect(string name)
		{
			this.StopEffect(this.GetAudioSource(name));
		}

		public virtual void PauseEffect(string name)
		{
			this.PauseEffect(this.GetAudioSource(name));
		}

		public virtual void StopAllEffect()
		{
			// As with music, effects are stopped here but stay in currentEffects.
			for (int i = 0; i < this.currentEffects.Count; i++)
			{
				this.currentEffects[i].Stop();
			}
		}

		public virtual void PlayEffect(string name, Vector3 position)
		{
			this.PlayEffect(this.GetAudioSource(name), position);
		}

		public virtual void PlayEffect(string name, Vector3 position, float delay)
		{
			this.PlayEffect(this.GetAudioSource(name), position, delay);
		}

		public virtual void PlayEffect(AudioSource audioSource, Vector3 position)
		{
			base.StartCoroutine(this.PlayEffectC(audioSource, position));
		}

		public virtual IEnumerator PlayEffectC(AudioSource audioSource, Vector3 position)
		{
			if (audioSource != null)
			{
				GameObject go = UnityEngine.Object.Instantiate(audioSource.gameObject) as GameObject;
				go.transform.parent = base.transform;
				go.transform.position = position;
				AudioSource newAudioSource = go.GetComponent<AudioSource>();
				newAudioSource.Play();
				this.Enqueue(newAudioSource, this.currentEffects, this.effectCount);
				// Each call makes its own clone, so positional plays can overlap. The clone leaves
				// the list and is destroyed after one clip length even if eviction stopped it
				// earlier.
				yield return new WaitForSeconds(audioSource.clip.length);
				this.Dequeue(newAudioSource, this.currentEffects);
				UnityEngine.Object.Destroy(go);
			}
			yield break;
		}

		public virtual void PlayEffect(AudioSource audioSource, Vector3 position, float delay)
		{
			base.StartCoroutine(this.PlayEffectC(audioSource, position, delay));
		}

		public virtual IEnumerator PlayEffectC(AudioSource audioSource, Vector3 position, float delay)
		{
			yield return new WaitForSeconds(delay);
			this.PlayEffect(audioSource, position);
			yield break;
		}

		public AudioSource GetAudioSource(string name)
		{
			// Matches the GameObject name exactly and returns the first hit.
			for (int i = 0; i < this.audioSources.Count; i++)
			{
				AudioSource audioSource = this.audioSources[i];
				if (audioSource.name.Equals(name))
				{
					return audioSource;
				}
			}
			return null;
		}

		private bool IsPlaying(AudioSource audioSource)
		{
			if (audioSource == null)
			{
				return false;
			}
			return audioSource.isPlaying;
		}

		private void PlayMusic(AudioSource audioSource)
		{
			if (audioSource == null)
			{
				return;
			}
			// A source already listed is not added again, so replaying keeps its original place in
			// the eviction order.
			this.Enqueue(audioSource, this.currentMusics, this.musicCount);
			audioSource.Play();
			if (!audioSource.loop)
			{
				// Non-looping music stops and leaves the list after one clip length, so a 3 s clip
				// stops after 3 s; looping music stays listed until StopMusic or eviction.
				this.StopMusicDelay(audioSource, audioSource.clip.length);
			}
		}

		private void PlayMusicDelay(AudioSource audioSource, float delay)
		{
			base.StartCoroutine(this.PlayMusicDelayC(audioSource, delay));
		}

		private IEnumerator PlayMusicDelayC(AudioSource audioSource, float delay)
		{
			yield return new WaitForSeconds(delay);
			this.PlayMusic(audioSource);
			yield break;
		}

		private void StopMusic(AudioSource audioSource)
		{
			if (audioSource == null)
			{
				return;
			}
			audioSource.Stop();
			this.Dequeue(audioSource, this.currentMusics);
		}

		private void StopMusicDelay(AudioSource audioSource, float delay)
		{
			base.StartCoroutine(this.StopMusicDelayC(audioSource, delay));
		}

		private IEnumerator StopMusicDelayC(AudioSource audioSource, float delay)
		{
			yield return new WaitForSeconds(delay);
			this.StopMusic(audioSource);
			yield break;
		}

		private void PauseMusic(AudioSource audioSource)
		{
			if (audioSource == null)
			{
				return;
			}
			audioSource.Pause();
		}

		private void PlayEffectQueue(params AudioSource[] audioSources)
		{
			float totalDelay = 0f;
			for (int i = 0; i < audioSources.Length; i++)
			{
				AudioSource audioSource = audioSources[i];
				if (audioSource == null)
				{
					continue;
				}
				// Each effect starts 0.2 s after the total length of the clips before it, so clips
				// of 1 s and 2 s start at 0.2 s and 1.2 s; nulls are skipped and add no time.
				this.PlayEffectDelay(audioSource, totalDelay + 0.2f);
				totalDelay += audioSource.clip.length;
			}
		}

		private void PlayEffectDelay(AudioSource audioSource, float delay)
		{
			base.StartCoroutine(this.PlayEffectDelayC(audioSource, delay));
		}

		private IEnumerator PlayEffectDelayC(AudioSource audioSource, float delay)
		{
			yield return new WaitForSeconds(delay);
			this.PlayEffect(audioSource);
			yield break;
		}

		private void PlayEffect(AudioSource audioSource)
		{
			// An already playing source is left alone, so calls during its clip are ignored rather
			// than restarting it.
			if (audioSource == null || audioSource.isPlaying)
			{
				return;
			}
			this.Enqueue(audioSource, this.currentEffects, this.effectCount);
			audioSource.Play();
			if (!audioSource.loop)
			{
				this.StopEffectDelay(audioSource, audioSource.clip.length);
			}
		}

		private void StopEffect(AudioSource audioSource)
		{
			if (audioSource == null)
			{
				return;
			}
			audioSource.Stop();
			this.Dequeue(audioSource, this.currentEffects);
		}

		private void StopEffectDelay(AudioSource audioSource, float delay)
		{
			base.StartCoroutine(this.StopEffectDelayC(audioSource, delay));
		}

		private IEnumerator StopEffectDelayC(AudioSource audioSource, float delay)
		{
			yield return new WaitForSeconds(delay);
			this.StopEffect(audioSource);
			yield break;
		}

		private void PauseEffect(AudioSource audioSource)
		{
			if (audioSource == null)
			{
				return;
			}
			audioSource.Pause();
		}

		private void Enqueue(AudioSource audioSource, List<AudioSource> list, int maxCount)
		{
			if (audioSource != null && list != null && !list.Contains(audioSource))
			{
				// At the cap the oldest entry, list[0], is stopped and removed first; with ten
				// slots the eleventh distinct source stops the first one.
				if (list.Count >= maxCount)
				{
					AudioSource oldest = list[0];
					oldest.Stop();
					list.Remove(oldest);
				}
				list.Add(audioSource);
			}
		}

		private void Dequeue(AudioSource audioSource, List<AudioSource> list)
		{
			if (audioSource != null && list != null && list.Contains(audioSource))
			{
				list.Remove(audioSource);
			}
		}
	}
}
