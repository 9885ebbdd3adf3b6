using UnityEngine;
using System.Collections.Generic;
using Models;

namespace Controllers
{
	/// <summary>
	/// One level tile on the map: padlock, one star per period (A, B, C) and the period sprites.
	/// </summary>
	public class LevelItemController : BaseController
	{
		Transform padlock;
		Transform star1;
		Transform star2;
		Transform star3;
		Transform morning;
		Transform afternoon;
		Transform night;
		public int number;
		public char period;
		public int difficulty;
		public Sprite padlockEnabled;
		public Sprite starYellow;
		public Sprite starGreen;
		public Sprite starBlue;
		public Sprite morningEnabled;
		public Sprite afternoonEnabled;
		public Sprite nightEnabled;
		public bool enabled;
		private static Dictionary<string,int> hp;

		void Start()
		{
			Factories.GameFactory.Reload();
			// Children are bound by name, so renaming one in the scene leaves its field null.
			// "morning" is not matched here.
			Transform[] transforms = gameObject.GetComponentsInChildren<Transform> ();
			foreach (Transform item in transforms)
			{
				switch (item.name)
				{
					case "padlock":
						padlock = item;
						break;

					case "star1":
						star1 = item;
						break;

					case "star2":
						star2 = item;
						break;

					case "star3":
						star3 = item;
						break;

					case "afternoon":
						afternoon = item;
						break;

					case "night":
						night = item;
						break;

					default:
						break;
				}
			}

			// Locked tiles are drawn at 70% alpha.
			if(!enabled)
			{
				SpriteRenderer[] spriteRenderers = gameObject.GetComponentsInChildren<SpriteRenderer>();
				foreach(SpriteRenderer sprite in spriteRenderers)
					sprite.material.color = new Color(sprite.material.color.r, sprite.material.color.g, sprite.material.color.b, .7f);
			}

			// Each star shows the best ratio of a period's ScoreHistory to its Score. Green means
			// at least that level's threshold 1, yellow at least 2, blue at least 3, and below 1
			// leaves the sprite unchanged.
			LevelModel levelA, levelB, levelC;
			float percentScoreA = GetPercentScore('A', out levelA);
			float percentScoreB = GetPercentScore('B', out levelB);
			float percentScoreC = GetPercentScore('C', out levelC);

			// Star 1
			if (percentScoreA >= levelA.GetMinScore(1) && percentScoreA < levelA.GetMinScore(2))
			{
				star1.GetComponent<SpriteRenderer>().sprite = starGreen;
			}
			else if (percentScoreA >= levelA.GetMinScore(2) && percentScoreA < levelA.GetMinScore(3))
			{
				star1.GetComponent<SpriteRenderer>().sprite = starYellow;
			}
			else if (percentScoreA >= levelA.GetMinScore(3))
			{
				star1.GetComponent<SpriteRenderer>().sprite = starBlue;
			}

			// Star 2
			if (percentScoreB >= levelB.GetMinScore(1) && percentScoreB < levelB.GetMinScore(2))
			{
				star2.GetComponent<SpriteRenderer>().sprite = starGreen;
			}
			else if (percentScoreB >= levelB.GetMinScore(2) && percentScoreB < levelB.GetMinScore(3))
			{
				star2.GetComponent<SpriteRenderer>().sprite = starYellow;
			}
			else if (percentScoreB >= levelB.GetMinScore(3))
			{
				star2.GetComponent<SpriteRenderer>().sprite = starBlue;
			}

			// Star 3
			if (percentScoreC >= levelC.GetMinScore(1) && percentScoreC < levelC.GetMinScore(2))
			{
				star3.GetComponent<SpriteRenderer>().sprite = starGreen;
			}
			else if (percentScoreC >= levelC.GetMinScore(2) && percentScoreC < levelC.GetMinScore(3))
			{
				star3.GetComponent<SpriteRenderer>().sprite = starYellow;
			}
			else if (percentScoreC >= levelC.GetMinScore(3))
			{
				star3.GetComponent<SpriteRenderer>().sprite = starBlue;
			}
		}

		/// <summary>
		/// Returns ScoreHistory / Score * 100 for the matching saved level, e.g. 450/600 gives 75.
		/// It returns 0 when there is no match or Score is 0, which avoids dividing by zero. If
		/// several entries match, the last one wins. The matching level, whose thresholds grade
		/// the star, is given back; with no match, a new level of this number and period.
		/// </summary>
		private float GetPercentScore(char period, out LevelModel graded)
		{
			float percentScore = 0f;
			graded = new LevelModel(this.number, period);

			foreach (LevelModel level in GameState.Game.Levels)
			{
				if (level.GetNumber() == this.number &&
					level.GetPeriod() == period &&
					level.Score > 0)
				{
					percentScore = ((float)level.ScoreHistory / level.Score) * 100;
					graded = level;
				}
			}

			return percentScore;
		}

		/// <summary>
		/// Only true changes the padlock sprite; false leaves it as it is.
		/// </summary>
		public void Allow (bool allowed)
		{
			if (allowed)
			{
				padlock.GetComponent<SpriteRenderer>().sprite = this.padlockEnabled;
			}
		}
	}
}
