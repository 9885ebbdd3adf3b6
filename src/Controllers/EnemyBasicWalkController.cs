using UnityEngine;

namespace Controllers
{
	/// <summary>
	/// Walks the enemy on x only, from the left marker to the right and back, with a linear iTween.
	/// Its x scale flips to face its direction, and on contact it calls KilledBy on the player's
	/// PlayerController.
	/// </summary>
	public class EnemyBasicWalkController : BaseController
	{
		public float score;
        public GameObject left;
        public GameObject right;
        public float moveSpeed;

		private Vector3 target;
		private bool moved;

		void Start ()
		{
            // The first leg starts at left because the zeroed target makes ChangeTarget pick
            // right, unless right's x is 0.
            gameObject.transform.position = left.transform.position;
            ChangeTarget();
		}

		void Update ()
		{
			if (!paused && !moved)
			{				
				iTween.MoveTo(gameObject, iTween.Hash("x", target.x, "time", moveSpeed, "easetype", iTween.EaseType.linear, "looptype", iTween.LoopType.pingPong, "oncomplete", "ChangeTarget", "oncompletetarget", gameObject));
				moved = true;
			}
		}

		void ChangeTarget()
		{
			var newScale = transform.localScale;
			// Only x is compared because the tween moves only x, and y keeps its placed value.
			if(target.x == right.transform.position.x)
			{
				target = left.transform.position;
				newScale.x = -1;
			}
			else
			{
                target = right.transform.position;
                newScale.x = 1;
            }

            transform.localScale = newScale;

			moved = false;
		}

        //Detecta a colisão com a personagem
        void OnCollisionEnter2D(Collision2D collision)
		{
			if(collision.transform.tag == "Player")
			{
				// The object tagged Player must carry a PlayerController for this call.
				collision.gameObject.GetComponent<PlayerController>().KilledBy();
			}
		}

        void OnPauseGame(bool status)
        {
            paused = status;
            if (paused)
            {
                iTween.Pause(gameObject);
            }else
            {
                iTween.Resume(gameObject);
            }
        }

    }
}
