using UnityEngine;

namespace Controllers
{
	/// <summary>
	/// Exit sequence: the player touches the door and is tweened onto it over 1 s, then parented,
	/// and the door is released to physics. At the top limit, the result is stored.
	/// </summary>
	public class ExitDoorController : BaseController
	{
		private GameObject exitDoor;
		private GameObject player;
		private bool collided;
        private GameObject limitTop;

        void Start()
		{
			exitDoor = GameObject.Find("ExitDoor");
            player = GameObject.Find("Player");
            limitTop = GameObject.Find("LimitTop");
            collided = false;
        }
		
		void FixedUpdate()
		{
			// The first Exit frame only sets collided, so the top-limit check starts on the next
			// frame.
			if(!collided && GameState.FaseStatus == FaseStatus.Exit)
			{
				collided = true;
			}else
				if(GameState.FaseStatus == FaseStatus.Exit)
				{
                    if (gameObject.transform.position.y >= limitTop.transform.position.y)
                    {
                        PlayerExitEnd();
                    }
                }
		}

		void PlayerExitStart()
		{
            iTween.MoveTo(player, iTween.Hash("position", exitDoor.transform.position, "time", 1, "oncomplete", "OnDoorAnimation", "oncompletetarget", gameObject));
		}

		void OnDoorAnimation()
		{
			player.transform.parent = transform;
			player.GetComponent<PlayerController>().Stop();
            GameState.FaseStatus = FaseStatus.Exit; 
            // A non-kinematic door is moved by physics and carries the parented player with it.
            gameObject.GetComponent<Rigidbody2D>().isKinematic = false;
		}

		/// <summary>
		/// Stores the result; at the green star the next allowed level is unlocked and made
		/// current, or, past the last one, FinalGame loads instead of GameRetry.
		/// </summary>
		void PlayerExitEnd()
		{
            var scene = "GameRetry";
            GameState.Level.Score = GameState.MaxScore;
            GameState.Level.ScoreHistory = GameState.Player.Score;
            Factories.LevelFactory.Save();

            if (GameState.MarketScore >= GameState.Level.GetMinScore(1))
            {
                var next = GameState.AllowedLevels.Find(level => level.Name == GameState.Level.GetSimulateNext().Name);
                if (next != null)
                {
                    Factories.LevelFactory.Save(next);
                    GameState.Level.LoadNext();
                    GameState.Level.Difficulty = next.Difficulty;
                    Factories.GameFactory.Save();
                }
                else
                    scene = "FinalGame";
            }

            Factories.LevelFactory.SyncData();
            Application.LoadLevel(scene);
        }

		void OnCollisionEnter2D(Collision2D collision)
		{
			// collided also keeps later contacts from restarting the exit.
			if (!collided && collision.gameObject.name == "Player")
			{
				// Disable colisions
				GameState.FaseStatus = FaseStatus.Exiting;
                collision.gameObject.GetComponent<CircleCollider2D>().enabled = false;
				collision.gameObject.GetComponent<BoxCollider2D>().enabled = false;
				collision.gameObject.GetComponent<Rigidbody2D>().isKinematic = true;
				// Start animation : rotates to center door and door starts down
                PlayerExitStart();
            }
		}
		
        void OnPauseGame(bool status)
        {
            paused = status;
            if (paused)
            {
                gameObject.GetComponent<Rigidbody2D>().Sleep();
            }else
            {
                gameObject.GetComponent<Rigidbody2D>().WakeUp();
            }
        }


	}
}
