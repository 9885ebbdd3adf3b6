/*
 * Runs the game-over screen. It shows the game-over banner, adds a health wait time, and counts
 * down each frame to the player's WaitHealth moment. While time remains, the play button stays
 * hidden and a localized MM:SS timer is shown. When the wait has passed, or none is set, health is
 * refilled to the maximum if it was zero and saved, and the play button appears. The banner is
 * hidden again when this object is destroyed.
 */
using UnityEngine;
using GoogleMobileAds.Api;
using System;
using Models;

namespace Controllers
{
	public class GameOverController : BaseController
	{
		private BannerView banner;
		private GameObject buttonPlay;
		private GameObject textTitle;
		private GameObject textWait;
		private GameObject textTime;
		private GameObject imageTime;

		void Start()
		{
			Factories.GameFactory.Reload();
			if(GameState.bannerGameOver!=null)
				GameState.bannerGameOver.Show();
			Factories.PlayerFactory.AddWaitTime();
			this.buttonPlay = GameObject.Find("BtnPlay");
			this.textTitle = GameObject.Find("TextTitle");
			this.textWait = GameObject.Find("TextWait");
			this.textTime = GameObject.Find("TextTime");
			this.imageTime = GameObject.Find("ImageTime");
			// The play button stays hidden until Reload finds the wait over.
			this.buttonPlay.SetActive (false);
		}

		void Update()
		{
			Reload ();
		}

		void Reload()
		{
			if (GameState.Player.WaitHealth != DateTime.MinValue)
			{
				this.buttonPlay.SetActive(false);
				this.imageTime.SetActive(true);
				TimeSpan diffs = GameState.Player.WaitHealth.Subtract(DateTime.Now);
				// D2 pads each part to two digits, e.g. 3 min 7 s left shows 03:07. Minutes leaves
				// out whole hours.
				if (diffs >= new TimeSpan(0, 0, 0))
				{
					this.textTime.GetComponent<TextMesh>().text = String.Format("{0:D2}:{1:D2}", diffs.Minutes, diffs.Seconds);
					if (UnityEngine.Application.systemLanguage == UnityEngine.SystemLanguage.Portuguese)
					{
						this.textTitle.GetComponent<TextMesh>().text = "Suas vidas acabaram!";
						this.textWait.GetComponent<TextMesh>().text = "Tempo para proximas vidas:";
					}
					else {
						this.textTitle.GetComponent<TextMesh>().text = "No more lives!";
						this.textWait.GetComponent<TextMesh>().text = "Time to next lives:";
					}
					return;
				}
			}
			// Clearing WaitHealth, before the refill is saved, makes later frames skip the countdown
			// branch.
			GameState.Player.WaitHealth = DateTime.MinValue;
			// Health is refilled only from zero, so a player who still has lives is not topped up.
			if (GameState.Player.Health == 0)
			{
				GameState.Player.Health = GameConfig.MaxHealth;
				Factories.GameFactory.Save();
			}
			if (UnityEngine.Application.systemLanguage == UnityEngine.SystemLanguage.Portuguese)
			{
				this.textTitle.GetComponent<TextMesh>().text = String.Format("Voce ganhou {0} vidas", GameConfig.MaxHealth);
			}
			else {
				this.textTitle.GetComponent<TextMesh>().text = String.Format("You won {0} lifetimes", GameConfig.MaxHealth);
			}
			this.textWait.SetActive(false);
			this.imageTime.SetActive(false);
			this.buttonPlay.SetActive(true);
		}

		void OnDestroy()
		{
			if(GameState.bannerGameOver!=null)
				GameState.bannerGameOver.Hide ();
		}
	}
}
