/*
 * Modal wait overlay: Show moves the panel in front of the main camera, optionally shows a
 * spinning image and a text line, and silently pauses the game; Hide deactivates all three parts
 * and silently resumes. The visible flag drives the spin in FixedUpdate.
 */
using UnityEngine;
using Controllers;

namespace Controllers.UI
{
    public class WaitPanelController : BaseController
    {
        public GameObject loadingPanel;
        public GameObject loadingImage;
        public GameObject loadingText;
        private PauseGameController pauseGame;
        private bool visible;

        private void Start()
        {
            this.pauseGame = FindObjectOfType<PauseGameController>();
            // Starts hidden, which also calls ResumeSilent at scene start when a
            // PauseGameController is found.
            Hide();
        }

        private void FixedUpdate()
        {
            // While visible, each physics step queues another short RotateAdd tween on the loading
            // image.
            if (this.visible)
                iTween.RotateAdd(this.loadingImage, iTween.Hash(
                    "z", this.loadingImage.transform.position.z - 7f, "time", 0.01f));
        }

        public void Show()
        {
            Show(true);
        }

        public void Show(bool loading)
        {
            Show(string.Empty, loading);
        }

        public void Show(string text, bool loading)
        {
            // Copies the camera's x and y but keeps this object's own z, so the panel follows the
            // view without changing its depth.
            var position = Camera.main.transform.position;
            position.z = this.transform.position.z;
            this.transform.position = position;
            this.loadingPanel.SetActive(true);
            this.loadingImage.SetActive(loading);

            if (!string.IsNullOrEmpty(text)) {
                this.loadingText.GetComponent<TextMesh>().text = text;
                this.loadingText.SetActive(true);
            }
            else
                this.loadingText.SetActive(false);

            this.visible = true;

			if (this.pauseGame)
				this.pauseGame.PauseSilent();
        }

        public void Hide()
        {
            this.loadingPanel.SetActive(false);
            this.loadingImage.SetActive(false);
            this.loadingText.SetActive(false);
            this.visible = false;

			if (this.pauseGame)
				this.pauseGame.ResumeSilent();
        }
    }
}
