/*
 * Toggle for background music: a click flips GameState.Game.MusicEnabled and saves it through
 * GameFactory.Save, while the sprite shows spriteOff whenever music is off and the sprite the
 * renderer started with otherwise.
 */
using Controllers;
using Factories;
using UnityEngine;

namespace Controllers.UI
{
    public class BtnMusicController : BaseController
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
            // Remembers the sprite assigned in the editor as the "on" image, so this must run
            // before any swap.
            this.spriteOn = this.spriteRenderer.sprite;

            if (!GameState.Game.MusicEnabled && this.spriteOff)
                this.gameObject.GetComponent<SpriteRenderer>().sprite = this.spriteOff;
        }

        /// <summary>
        /// Rechecked every frame so the icon also follows changes made elsewhere; with no spriteOff
        /// assigned, it always shows the on sprite.
        /// </summary>
        private void Update()
        {
            if (!GameState.Game.MusicEnabled && this.spriteOff)
                this.spriteRenderer.sprite = this.spriteOff;
            else
                this.spriteRenderer.sprite = this.spriteOn;
        }

        private void OnMouseDown()
        {
            if (this.paused)
                return;

            iTween.PunchScale(this.gameObject, new Vector3(0.2f, 0.2f, 0f), 0.5f);
            GameState.Game.MusicEnabled = !GameState.Game.MusicEnabled;

            if (GameState.Game.SoundEnabled && this.soundManager)
                this.soundManager.PlayBubble();

            GameFactory.Save();
        }
    }
}
