using UnityEngine;

namespace Controllers
{
	/// <summary>
	/// Flies the enemy between the left and right markers with an elastic iTween, flipping its x
	/// scale to face its direction. Touching the player subtracts score.
	/// </summary>
	public class EnemyBasicFlightController : BaseController
	{
		public long score;
		public GameObject left;
		public GameObject right;
		public float moveSpeed;

		private Vector3 target;
		private bool moved;

		void Start ()
		{
			ChangeTarget();
		}

		void Update ()
		{
			if (!paused && !moved)
			{
                // A tween starts only while moved is false. ChangeTarget runs when the tween
                // completes, picks the other marker and clears moved, so each leg starts exactly
                // one tween.
                iTween.MoveTo(gameObject, iTween.Hash("position", target, "time", moveSpeed, "easetype", iTween.EaseType.easeInElastic, "looptype", iTween.LoopType.pingPong, "oncomplete", "ChangeTarget", "oncompletetarget", gameObject));
				moved = true;
			}
		}

		void ChangeTarget()
		{
			var newScale = transform.localScale;
			// On the first call, target is still zero, so right is chosen unless the right marker
			// sits at the origin.
			if(target == right.transform.position)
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
                GameState.Player.Score -= score;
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
