/*
 * Handles a collectible item. The first time an object tagged Player enters its trigger, it adds
 * the item's score to the player and to the market score and plays a sound. It then flies the
 * child named "item" to the starScore object and destroys both when that move ends. Start must run
 * first to find the child, the collider and the sound manager.
 */
using UnityEngine;
using Models;

namespace Controllers
{
	public class GameItemController : BaseController
	{
		public long score;

		Transform item;
		bool collided;
		CircleCollider2D circleCollider;
		SoundManagerController soundManager;

		void Start()
		{
			soundManager = FindObjectOfType<SoundManagerController>();
			item = transform.Find("item");
			circleCollider = gameObject.GetComponent<CircleCollider2D>();
		}

		void OnTriggerEnter2D(Collider2D collider)
		{
			if (collider.gameObject.tag != "Player")
				return;

			// Destroying the circle collider keeps later contacts from scoring the item again.
			if (circleCollider)
				Destroy(circleCollider);

			if (GameState.Game.SoundEnabled && soundManager)
				soundManager.PlayItem(gameObject.transform.position);

			// MarketScore grows by MarketSlice times score; e.g. a slice of 2 and a score of 5 add
			// 10.
			GameState.MarketScore += GameState.MarketSlice * score;
			GameState.Player.Score += score;

			GameObject starScore = GameObject.Find("starScore");
			if (starScore != null)
			{
				// iTween calls DestroyItem on this object when the 0.1 s linear move ends. With no
				// starScore object, nothing moves or destroys the item.
				iTween.MoveTo(
					this.item.gameObject,
					iTween.Hash("x", starScore.transform.position.x, "y", starScore.transform.position.y, "time", .1f, "oncomplete", "DestroyItem", "oncompletetarget", this.gameObject, "easetype", iTween.EaseType.linear)
				);
			}
		}

		void OnPauseGame(bool status)
		{
			this.paused = status;
		}

		void DestroyItem()
		{
			if (item != null)
			{
				// Removes both the flown child and this object, then pulses the starScore icon and
				// spins it a full turn.
				Destroy(item.gameObject);
				Destroy(gameObject);
				GameObject starScore = GameObject.Find("starScore");
				if (starScore != null)
				{
					iTween.PunchScale(starScore, new Vector3(0.15f, 0.15f, 0f), 1f);
					iTween.RotateAdd(starScore, new Vector3(0f, 0f, 360f), 5f);
				}
			}
		}
	}
}
