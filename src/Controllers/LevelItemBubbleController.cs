/*
 * Starts the parent level item's level when its bubble is clicked. It falls back to period A
 * unless a selected period marker carries this level number. It then sets the three reset flags,
 * stores the level and difficulty in GameState and saves. Finally it loads GameOver if health is
 * zero, or the level's own scene otherwise.
 */
using UnityEngine;
using Models;

namespace Controllers
{
	public class LevelItemBubbleController : BaseController
	{
		LevelItemController levelItem;

		void Start()
		{
			Factories.GameFactory.Reload();
			levelItem = gameObject.GetComponentInParent<LevelItemController>();
		}

		void OnMouseDown()
		{
			if (!levelItem.enabled)
				return;

			GameObject[] periodItens = GameObject.FindGameObjectsWithTag("PeriodItem");
			bool selected = false;
			foreach (GameObject itemPeriod in periodItens)
			{
				if (itemPeriod.GetComponent<LevelItemPeriodController>().selected == true)
				{
					if (itemPeriod.GetComponent<LevelItemPeriodController>().number == levelItem.number)
					{
						selected = true;
						break;
					}
				}
			}

			if(!selected)
				levelItem.period = 'A';

			GameState.ResetLife = true;
			GameState.ResetScore = true;
			GameState.ResetTime = true;

			// GameState.Level is created on first use and updated in place after that.
			if(GameState.Level==null)
				GameState.Level = new LevelModel (levelItem.number, levelItem.period, true);
			else
				GameState.Level.Set (levelItem.number, levelItem.period, true);

			GameState.Level.Difficulty = levelItem.difficulty;
			Factories.GameFactory.Save();

			if(GameState.Player.Health==0)
				UnityEngine.Application.LoadLevel ("GameOver");
			else
				UnityEngine.Application.LoadLevel (GameState.Level.Name);
		}
	}
}
