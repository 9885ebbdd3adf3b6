/*
 * Toggle for sound effects: a click flips GameState.Game.SoundEnabled and saves through
 * GameFactory.Save, and the sprite shows spriteOff while sound is off and the starting sprite
 * otherwise, refreshed every frame.
 */
using Controllers;
using Factories;
using UnityEngine;

namespace Controllers.UI
{
    public class BtnSoundController : BaseController
    {
        private SoundManagerController soundManager;
        public Sprite spriteOff;
        private Sprite spriteOn;
        private SpriteRenderer spriteRenderer;

        private void Start()
        {
            GameFactory.Reload();
            this.soundManager = FindObjectOfType<SoundManagerController>();
            this.spriteRenderer = this.gameObject.GetComponent<SpriteRenderer>();
            // The renderer's initial sprite becomes the "on" image, captured before any swap
            // happens.
            this.spriteOn = this.spriteRenderer.sprite;

            if (!GameState.Game.SoundEnabled && this.spriteOff)
                this.gameObject.GetComponent<SpriteRenderer>().sprite = this.spriteOff;
        }

        private void Update()
        {
            if (!GameState.Game.SoundEnabled && this.spriteOff)
                this.spriteRenderer.sprite = this.spriteOff;
            else
                this.spriteRenderer.sprite = this.spriteOn;
        }

        private void OnMouseDown()
        {
            if (this.paused)
                return;

            iTween.PunchScale(this.gameObject, new Vector3(0.2f, 0.2f, 0f), 0.5f);
            GameState.Game.SoundEnabled = !GameState.Game.SoundEnabled;

            // Checked after the toggle, so the bubble plays when sound is turned on and stays
            // silent when it is turned off.
            if (GameState.Game.SoundEnabled && this.soundManager)
                this.soundManager.PlayBubble();

            GameFactory.Save();
        }
    }
}
