using UnityEngine;
using UnityEngine.UI;

namespace Controllers
{
	/// <summary>
	/// The level's score panel and clock. Start takes the reset flags that the menu, the map and
	/// Play set, and sums the level's MaxScore; the clock counts down once the run is on, and the
	/// pauses, added to FixTime, are not counted.
	/// </summary>
	public class ScoreManagerController : BaseController
	{
		public Text Score;
		public Text Health;
		public Text Time;
		/// <summary>
		/// Seconds the level allows, set in the scene.
		/// </summary>
		public float levelTime;

		void Start()
		{
			Factories.GameFactory.Reload();

			if (GameState.ResetScore)
			{
				GameState.Player.Score = 0;
				GameState.MarketScore = 0;
				GameState.ResetScore = false;
			}

			if (GameState.ResetLife)
			{
				GameState.Player.Health = GameConfig.MaxHealth;
				GameState.ResetLife = false;
			}

			if (GameState.ResetTime)
			{
				GameState.StartTime = levelTime;
				GameState.ResetTime = false;
			}

			GameState.CurrentTime = GameState.StartTime;

			// The star meter reads MarketScore as the percent of every bubble's and item's score.
			GameState.MaxScore = 0;
			foreach (BubbleController bubble in FindObjectsOfType(typeof(BubbleController)))
				GameState.MaxScore += bubble.score;
			foreach (GameItemController item in FindObjectsOfType(typeof(GameItemController)))
				GameState.MaxScore += item.score;
			GameState.MarketSlice = 100f / GameState.MaxScore;
		}

		void Update()
		{
			if (!paused && GameState.FaseStatus == FaseStatus.Run)
				GameState.CurrentTime = GameState.StartTime - (UnityEngine.Time.timeSinceLevelLoad - GameState.FixTime);

			this.Score.text = GameState.Player.Score.ToString();
			this.Health.text = GameState.Player.Health.ToString();
			this.Time.text = ((int)GameState.CurrentTime).ToString();
		}

		public void OnPauseGame(bool status)
		{
			paused = status;
		}
	}
}
