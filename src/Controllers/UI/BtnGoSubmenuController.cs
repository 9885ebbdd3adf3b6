/*
 * Button that, when clicked while not paused, punches its scale and plays a bubble sound, then
 * chains two iTween callbacks: once the punch ends, the main camera slides along x to the
 * SubmenuArea object, and once that move ends, the stored game-over banner is shown if one exists.
 */
using Controllers;
using Factories;
using UnityEngine;

namespace Controllers.UI
{
    public class BtnGoSubmenuController : BaseController
    {
        private SoundManagerController soundManager;

        private void Start()
        {
            // Makes sure GameState.Game is loaded before OnMouseDown reads its SoundEnabled flag.
            GameFactory.Reload();
            this.soundManager = FindObjectOfType<SoundManagerController>();
        }

        private void OnMouseDown()
        {
            if (this.paused)
                return;

            iTween.PunchScale(this.gameObject, iTween.Hash("amount", new Vector3(0.2f, 0.2f, 0f), "time", 0.5f,
                "oncomplete", "OnGoSubmenu", "oncompletetarget", this.gameObject));

            if (GameState.Game.SoundEnabled && this.soundManager)
                this.soundManager.PlayBubble();
        }

        private void OnGoSubmenu()
        {
            var submenuPos = GameObject.Find("SubmenuArea").transform.position;

            iTween.MoveTo(Camera.main.gameObject, iTween.Hash("x", submenuPos.x, "time", 0.5f,
                "oncomplete", "OnBanner", "oncompletetarget", this.gameObject));
        }

        private void OnBanner()
        {
			if (GameState.bannerGameOver != null)
				GameState.bannerGameOver.Show();
        }
    }
}
