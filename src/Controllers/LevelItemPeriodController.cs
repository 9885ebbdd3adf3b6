/*
 * Controls one period marker (A, B or C) under a level item on the level map. It becomes enabled
 * only if its parent is enabled and a saved level with the same number and period is enabled. An
 * enabled marker swaps in the parent's matching sprite and unlocks the parent's padlock. A marker
 * is selected by a click, or because it matches the saved current level. Selecting it drops its
 * siblings to their start height, raises this marker, writes its period into the parent and moves
 * the focus object to the parent.
 */
using UnityEngine;
using Models;

namespace Controllers
{
	public class LevelItemPeriodController : BaseController
	{
		LevelItemController levelItem;
		public float startY;
		public bool enabled;
		public bool selected;
		public char period = 'A';
		public int number;

		void Start()
		{
			Factories.GameFactory.Reload();
			levelItem = gameObject.GetComponentInParent<LevelItemController> ();
			number = levelItem.number;
			// startY keeps the resting height, which SelectPeriod compares against to tell a
			// raised marker from a resting one.
			startY = transform.position.y;

			if (levelItem.enabled)
			{
				int qtdLevels = GameState.Game.Levels.Count;
				for (int i = 0; i < qtdLevels; i++)
				{
					if (GameState.Game.Levels[i].GetNumber() == levelItem.number &&
						GameState.Game.Levels[i].GetPeriod() == this.period &&
						GameState.Game.Levels[i].Enabled)
					{
						enabled = true;
						break;
					}
				}
			}

			if (enabled)
			{
				switch (period)
				{
					case 'A':
						transform.GetComponent<SpriteRenderer>().sprite = levelItem.morningEnabled;
						break;

					case 'B':
						transform.GetComponent<SpriteRenderer>().sprite = levelItem.afternoonEnabled;
						break;

					case 'C':
						transform.GetComponent<SpriteRenderer>().sprite = levelItem.nightEnabled;
						break;
					
					default:
						break;
				}

				if (GameState.Game.Level.GetNumber() == levelItem.number &&
					GameState.Game.Level.GetPeriod() == this.period)
				{
					this.selected = true;
					SelectPeriod();
				}

				levelItem.Allow (true);
			}
		}

		void SelectPeriod()
		{
			Transform[] childTransforms = levelItem.GetComponentsInChildren<Transform> ();
			foreach (Transform sibling in childTransforms)
			{
				// Siblings are found by name, so each marker must be named morning, afternoon or
				// night and carry this component.
				if (transform.name != sibling.name &&
					(sibling.name == "morning" ||
					sibling.name == "afternoon" ||
					sibling.name == "night"))
				{
					sibling.GetComponent<LevelItemPeriodController>().selected = false;
					if (sibling.transform.position.y != this.startY)
						iTween.MoveTo(
							sibling.gameObject,
							iTween.Hash("y", this.startY, "time", .2f)
						);
				}
			}

			// The raise runs only from the resting height, so a marker that has already moved is
			// not raised twice.
			if (transform.position.y == this.startY && this.selected)
			{
				levelItem.period = this.period;
				Focus ();

				iTween.MoveTo(
					transform.gameObject,
					iTween.Hash("y", this.startY + .15f, "time", .5f)
				);
			}
		}

		void OnMouseDown()
		{
			if (!levelItem.enabled || !enabled || selected)
				return;

			this.selected = true;
			SelectPeriod ();
		}

		private void Focus()
		{
			GameObject obj = GameObject.Find("LevelItemFocus");
			if (obj && obj.transform.position != levelItem.transform.position)
			{
				iTween.MoveTo(
					obj,
					iTween.Hash("position", levelItem.transform.position, "time", 1f)
				);
			}
		}
	}
}
