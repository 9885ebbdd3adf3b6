/*
 * First-play tutorial: once the phase reaches Run and the current level's ShowHelp is still false,
 * Update shows the jump tip, hides the Player object and silently pauses. TipJump, TipPoint,
 * TipStar and TipTime each hide one panel and show the next; the last one marks help as seen,
 * saves, restores the player and resumes. Tip texts switch to Portuguese on Portuguese systems.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Controllers
{
    public class WelcomeTipUIController : BaseController
    {
        public RectTransform tipJump;
        public Text tipJumpText;
        public RectTransform tipPoint;
        public Text tipPointText;
        public RectTransform tipStar;
        public Text tipStarText;
        public RectTransform tipTime;
        public Text tipTimeText;

        /// <summary>
        /// Set as soon as the sequence starts, so Update does not restart it in the same scene
        /// before the last tip saves ShowHelp.
        /// </summary>
        private bool showHelp;
        private GameObject player;

        private void Start()
        {
            Factories.GameFactory.Reload();
            this.player = GameObject.Find("Player");

            if (Application.systemLanguage == SystemLanguage.Portuguese)
            {
                this.tipJumpText.text = "Toque na tela e fora das bolhas para pular.";
                this.tipPointText.text = "Toque nas bolhas para estourar e marcar pontos.";
                this.tipStarText.text = "Faça pontos até sua estrela mudar de cor, você precisa no mínimo da estrela verde.";
                this.tipTimeText.text = "Nunca pare, você tem pouco tempo.";
            }
        }

        private void Update()
        {
            if (!GameState.Level.ShowHelp && !this.showHelp && 
                GameState.FaseStatus == FaseStatus.Run)
            {
                this.showHelp = true;

                if (this.tipJump)
                {
                    this.tipJump.gameObject.SetActive(true);
                    var pause = FindObjectOfType<PauseGameController>();

                    // The player is hidden only when a pause controller exists, so hiding and
                    // pausing stay paired with the restore and resume in TipTime.
                    if (pause)
                    {
                        if (this.player)
                            this.player.SetActive(false);
                        pause.PauseSilent();
                    }
                }
            }
        }

        public void TipJump()
        {
            if (this.tipJump)
                this.tipJump.gameObject.SetActive(false);
            if (this.tipPoint)
                this.tipPoint.gameObject.SetActive(true);
        }

        public void TipPoint()
        {
            if (this.tipPoint)
                this.tipPoint.gameObject.SetActive(false);
            if (this.tipStar)
                this.tipStar.gameObject.SetActive(true);
        }

        public void TipStar()
        {
            if (this.tipStar)
                this.tipStar.gameObject.SetActive(false);
            if (this.tipTime)
                this.tipTime.gameObject.SetActive(true);
        }

        public void TipTime()
        {
            if (this.tipTime)
            {
                this.tipTime.gameObject.SetActive(false);
                // Setting ShowHelp on GameState.Level and saving keeps Update from starting the
                // tips again for as long as that flag stays set.
                GameState.Level.ShowHelp = true;
                Factories.GameFactory.Save();
                var pause = FindObjectOfType<PauseGameController>();

                if (pause)
                {
                    if (this.player)
                        this.player.SetActive(true);
                    pause.ResumeSilent();
                }
            }
        }
    }
}
