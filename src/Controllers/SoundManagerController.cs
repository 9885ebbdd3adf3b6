using UnityEngine;

namespace Controllers
{
	/// <summary>
	/// Plays the game's sound effects with the clips the scene gives it. Callers check
	/// SoundEnabled before they call.
	/// </summary>
	public class SoundManagerController : BaseController
	{
		public AudioClip bubble;
		public AudioClip hit;
		public AudioClip item;

		public void PlayBubble()
		{
			PlayBubble(transform.position);
		}

		public void PlayBubble(Vector3 position)
		{
			AudioSource.PlayClipAtPoint(bubble, position);
		}

		public void PlayHit(Vector3 position)
		{
			AudioSource.PlayClipAtPoint(hit, position);
		}

		public void PlayItem(Vector3 position)
		{
			AudioSource.PlayClipAtPoint(item, position);
		}
	}
}
