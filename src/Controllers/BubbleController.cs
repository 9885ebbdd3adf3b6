/*
 * Drives a bubble that may carry a child "item". It starts frozen and is released to gravity once
 * its x is inside the camera view. If it drifts 5 units past the top or bottom of the view, it is
 * parked at its start point for good. Explode plays a sound, removes the "bubble" child and
 * credits score. It then either tweens the item to a score icon, where DestroyItem pulses the
 * icon, or destroys the whole bubble. OnPauseGame sleeps or wakes the body.
 */
using UnityEngine;

namespace Controllers
{
	public class BubbleController : BaseController
	{
		public long score;
        public float speed;

		private Rigidbody2D bubbleRigidbody2D;
		private Transform item;
		private Vector3 positionStart;
		private bool used;
		private bool destroyItem;
        private SoundManagerController soundManager;

		void Start()
		{
            soundManager = FindObjectOfType<SoundManagerController>();
			item = transform.Find("item");
			positionStart = transform.position;
			bubbleRigidbody2D = gameObject.GetComponent<Rigidbody2D>();
            if (bubbleRigidbody2D)
            {
                // Pushes gravity scale away from zero by Difficulty*0.1. With difficulty 3, speed
                // -1 gives -1.3 and speed 2 gives 2.3; a negative scale makes the bubble rise.
                bubbleRigidbody2D.gravityScale = (speed < 0) ? (speed - GameState.Level.Difficulty * 0.1f) : (speed + GameState.Level.Difficulty * 0.1f);
                // Kept kinematic so the bubble holds still until FixedUpdate finds it on screen.
                bubbleRigidbody2D.isKinematic = true;
            }
		}

		void FixedUpdate()
		{
            if (!paused && GameState.FaseStatus == FaseStatus.Run)
            {
                // The screen corners converted to world space give the visible rectangle: "bottom"
                // is the bottom-left corner and "top" the top-right.
                var cameraBottom = Camera.main.ScreenToWorldPoint(new Vector3(0, 0, 0));
                var cameraTop = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, Screen.height, 0));

                if (!used)
                {
                    if (gameObject.transform.position.x > cameraBottom.x)
                    {
                        if (gameObject.transform.position.x < cameraTop.x)
                        {
                            // A heart bubble stays frozen while the score history is below
                            // MaxScore; any other bubble is released.
                            if (item && item.tag == "ItemHeart" && GameState.Game.GetScoreHistory() < GameState.MaxScore)
                            {
                                bubbleRigidbody2D.isKinematic = true;
                            }
                            else
                            {
                                bubbleRigidbody2D.isKinematic = false;
                            }
                        }
                    }
                }

                if (!used)
                {
                    // The 5-unit margin lets the bubble leave the view fully first. Setting used
                    // to true then blocks any further release, reset or item rotation.
                    if (gameObject.transform.position.y > cameraTop.y + 5 || gameObject.transform.position.y < cameraBottom.y - 5)
                    {
                        gameObject.transform.position = positionStart;
                        bubbleRigidbody2D.isKinematic = true;
                        used = true;
                    }
                }
                if (!used && item != null)
                {
                    item.Rotate(0, 5, 0);
                }
            }
		}

		public void Explode()
		{
            //Reproduz som de estrela ou bolha
            if (GameState.Game.SoundEnabled && soundManager)
            {
                if (item != null)
                    soundManager.PlayHit(gameObject.transform.position);
                else
                    soundManager.PlayBubble(gameObject.transform.position);
            }

            Transform fx = transform.Find("bubble");
            if(fx != null)
            {
                Destroy(fx.gameObject);
            }

			if(item != null)
			{
				GameObject targetGo = null;

				if(item.tag == "ItemHeart")
				{
                    GameState.Game.Player.Score += score;
                    targetGo = GameObject.Find ("heartScore");
				}
				else
				{
                    // Non-heart items also add MarketSlice*score to MarketScore; hearts only add
                    // to the player score.
                    GameState.MarketScore += GameState.MarketSlice*score;
                    targetGo = GameObject.Find ("starScore");
                    GameState.Game.Player.Score += score;
				}

                // If the score icon exists, the item flies to it in 0.1 s and DestroyItem is
                // called on this bubble when it arrives. Otherwise the item is destroyed at once.
                if (targetGo != null)
                {
                    //Mostrar o efeito de pontuação e destruir o itme coletável
                    iTween.MoveTo(item.gameObject, iTween.Hash("x", targetGo.transform.position.x, "y", targetGo.transform.position.y, "time", 0.1f, "oncomplete", "DestroyItem", "oncompletetarget", gameObject, "easetype", iTween.EaseType.linear));
                }
                else
                {
                    Destroy(item.gameObject);
                }
            }
			else
			{
				// A bubble without an item is destroyed whole and credits both scores.
				Destroy(gameObject);
                GameState.MarketScore += GameState.MarketSlice*score;
                GameState.Game.Player.Score += score;
            }
		}

		void DestroyItem()
		{
			if(item != null)
			{
				// Destroy takes effect at the end of the frame, so item.tag can still be read
				// below.
				Destroy (item.gameObject);
				GameObject targetGo = null;

				if(item.tag == "ItemHeart")
				{
					targetGo = GameObject.Find ("heartScore");
				}
				else
				{
					targetGo = GameObject.Find ("starScore");
				}

				if(targetGo != null)
				{
					iTween.PunchScale(targetGo, new Vector3(0.15f, 0.15f, 0), 1);
					// Star icons get an extra full turn on top of the pulse.
					if(item.tag != "ItemHeart")
					{
						iTween.RotateAdd(targetGo, new Vector3(0, 0, 360) , 5);
					}
				}
			}

		}

		void OnPauseGame(bool status)
		{
			paused = status;
			if (paused)
			{
                //Dorme o corpo para não executar a gravidade
				if(bubbleRigidbody2D)
				{
					bubbleRigidbody2D.Sleep();
				}
			}else
			{
                //Ativa o corpo e deixa a gravidade livre
				if(bubbleRigidbody2D)
				{
					bubbleRigidbody2D.WakeUp();
				}
			}
		}
	}
}
