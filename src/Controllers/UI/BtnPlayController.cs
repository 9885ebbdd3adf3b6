/*
 * Play button: after the punch animation it sends the player to the GameOver scene when health is
 * 0 or less, and otherwise flags score and time for reset and loads the scene named after the
 * current level.
 */
using Controllers;
using UnityEngine;

namespace Controllers.UI
{
    public class BtnPlayController : BaseController
    {
        private SoundManagerController soundManager;

        private void Start()
        {
            this.soundManager = FindObjectOfType<SoundManagerController>();

            if (Application.systemLanguage == SystemLanguage.Portuguese)
                this.gameObject.GetComponentInChildren<TextMesh>().text = "Jogar";
        }

        private void OnMouseDown()
        {
            if (this.paused)
                return;
            iTween.PunchScale(this.gameObject, iTween.Hash("amount", new Vector3(0.2f, 0.2f, 0f), "time", 0.5f,
                "oncomplete", "OnPlay", "oncompletetarget", this.gameObject));

            if (GameState.Game.SoundEnabled && this.soundManager)
                this.soundManager.PlayBubble();
        }

        private void OnPlay()
        {
			if (GameState.Player.Health <= 0) {
				Application.LoadLevel("GameOver");
			}
			else {
	            GameState.ResetScore = true;
	            GameState.ResetTime = true;
	            // Level names come from LevelModel as number plus period, so level 2 period 'B'
	            // loads the scene "2B".
	            Application.LoadLevel(GameState.Level.Name);
			}
        }
    }
}
