/*
 * After a 0.5-second punch-scale tween on click, returns to the MainMenu scene and plays the
 * bubble sound when sound is enabled and a sound manager exists; clicks are ignored while paused,
 * and the label is translated on Portuguese systems.
 */
using Controllers;
using UnityEngine;

namespace Controllers.UI
{
    public class BtnMenuController : BaseController
    {
        private SoundManagerController soundManager;

        private void Start()
        {
            this.soundManager = FindObjectOfType<SoundManagerController>();

            if (Application.systemLanguage == SystemLanguage.Portuguese)
                this.gameObject.GetComponentInChildren<TextMesh>().text = "Menu";
        }

        private void OnMouseDown()
        {
            if (this.paused)
                return;

            iTween.PunchScale(this.gameObject, iTween.Hash("amount", new Vector3(0.2f, 0.2f, 0f), "time", 0.5f,
                "oncomplete", "OnMenu", "oncompletetarget", this.gameObject));

            if (GameState.Game.SoundEnabled && this.soundManager)
                this.soundManager.PlayBubble();
        }

        private void OnMenu()
        {
            // Called by name through iTween's oncomplete, so renaming it means changing the Hash
            // string too.
            Application.LoadLevel("MainMenu");
        }
    }
}
