/*
 * Quit button that loads the QuitGame scene after its 0.5-second punch tween completes; clicks
 * while paused are ignored, the bubble plays only with sound enabled, and Portuguese systems see a
 * translated label.
 */
using Controllers;
using Factories;
using UnityEngine;

namespace Controllers.UI
{
    public class BtnQuitController : BaseController
    {
        private SoundManagerController soundManager;

        private void Start()
        {
            this.soundManager = FindObjectOfType<SoundManagerController>();

            if (Application.systemLanguage == SystemLanguage.Portuguese)
                this.gameObject.GetComponentInChildren<TextMesh>().text = "Sair";
        }

        private void OnMouseDown()
        {
            if (this.paused)
                return;

            iTween.PunchScale(this.gameObject, iTween.Hash("amount", new Vector3(0.2f, 0.2f, 0f), "time", 0.5f,
                "oncomplete", "OnQuitGame", "oncompletetarget", this.gameObject));

            if (GameState.Game.SoundEnabled && this.soundManager)
                this.soundManager.PlayBubble();
        }

        /// <summary>
        /// Invoked only through the tween's oncomplete message.
        /// </summary>
        private void OnQuitGame()
        {
            Application.LoadLevel("QuitGame");
        }
    }
}
