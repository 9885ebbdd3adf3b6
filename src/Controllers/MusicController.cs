/*
 * Keeps an attached AudioSource in step with the music setting each frame, playing it when music
 * is enabled and pausing it when disabled. While the game is paused, OnPauseGame pauses the source
 * and Update leaves it alone until resume.
 */
using UnityEngine;
using Models;

namespace Controllers
{
	public class MusicController : BaseController
	{
		AudioSource audioSource;

		void Start()
		{
			Factories.GameFactory.Reload();
			this.audioSource = gameObject.GetComponent<AudioSource>();
		}

		void Update()
		{
			if (!paused && this.audioSource)
			{
				if (GameState.Game.MusicEnabled)
				{
					if (!audioSource.isPlaying)
						audioSource.Play();
				}
				else if (!GameState.Game.MusicEnabled && audioSource.isPlaying)
					audioSource.Pause();
			}
		}

		void OnPauseGame(bool status)
		{
			this.paused = status;

			if (this.audioSource)
			{
				if (paused)
				{
					if (audioSource.isPlaying)
						audioSource.Pause();
				}
				else if (!audioSource.isPlaying)
					audioSource.Play();
			}
		}
	}
}
