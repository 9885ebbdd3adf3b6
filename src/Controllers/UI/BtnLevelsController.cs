/*
 * Button that, once its punch-scale tween finishes, hides the game-over banner if present and
 * loads the GameMap scene; its label turns Portuguese on Portuguese systems and clicks are ignored
 * while paused.
 */
using Controllers;
using UnityEngine;

namespace Controllers.UI
{
    public class BtnLevelsController : BaseController
    {
        private SoundManagerController soundManager;

        private void Start()
        {
            this.soundManager = FindObjectOfType<SoundManagerController>();

            if (Application.systemLanguage == SystemLanguage.Portuguese)
                this.gameObject.GetComponentInChildren<TextMesh>().text = "Fases";
        }

        private void OnMouseDown()
        {
            if (this.paused)
                return;

            // The scene change runs from the tween's oncomplete callback, so it happens only after
            // the 0.5-second punch.
            iTween.PunchScale(this.gameObject, iTween.Hash("amount", new Vector3(0.2f, 0.2f, 0f), "time", 0.5f,
                "oncomplete", "OnMenu", "oncompletetarget", this.gameObject));

            if (GameState.Game.SoundEnabled && this.soundManager)
                this.soundManager.PlayBubble();
        }

        private void OnMenu()
        {
			if (GameState.bannerGameOver != null)
				GameState.bannerGameOver.Hide();
			
            Application.LoadLevel("GameMap");
        }
    }
}
