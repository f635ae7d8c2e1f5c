/*
 * Destroys its own GameObject as soon as its audio source is missing or no longer playing.
 */
using System;
using UnityEngine;

public class AuidoDelete : MonoBehaviour
{
	private AudioSource a;

	private void Start()
	{
	}

	private void Update()
	{
		if (base.audio == null || !base.audio.isPlaying)
		{
			UnityEngine.Object.Destroy(base.gameObject);
		}
	}
}
