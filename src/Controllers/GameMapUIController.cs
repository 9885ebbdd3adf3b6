/*
 * Shows the saved score history once at start, and rewrites the health text each frame after
 * PlayerFactory updates it.
 */
using UnityEngine;
using UnityEngine.UI;
using Models;

namespace Controllers
{
	public class GameMapUIController : BaseController
	{
		public Text Score;
		public Text Health;

		void Start()
		{
			Factories.GameFactory.Reload();
			this.Score.text = GameState.Game.GetScoreHistory().ToString();
		}

		void Update()
		{
			Factories.PlayerFactory.UpdateHealth();
			this.Health.text = GameState.Player.Health.ToString();
		}
	}
}
