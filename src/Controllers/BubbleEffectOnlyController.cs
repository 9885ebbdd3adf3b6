using UnityEngine;
using System;

namespace Controllers
{
	/// <summary>
	/// Decorative bubble that rises until it reaches limitTop. It then re-enters at limitBottom at
	/// a random x between limitLeft and limitRight. A click plays the bubble sound and respawns it,
	/// and touching a collider tagged "Button" also respawns it.
	/// </summary>
	public class BubbleEffectOnlyController : MonoBehaviour
	{
		public GameObject limitTop, limitBottom, limitLeft, limitRight;
        private SoundManagerController soundManager;
        
		void Start()
		{
            soundManager = FindObjectOfType<SoundManagerController>();			
		}

		void FixedUpdate()
		{
			if (gameObject.activeSelf)
			{
				if (gameObject.transform.position.y >= limitTop.transform.position.y)
				{
					ResetPosition();
				}
			}
		}

		void OnMouseDown()
		{
            if (GameState.Game.SoundEnabled && soundManager)
                soundManager.PlayBubble(gameObject.transform.position);

            // ResetPosition switches the object back on at the bottom, so a click reads as a pop
            // followed by a fresh bubble.
            gameObject.SetActive(false);
            ResetPosition();
		}

        void ResetPosition()
        {
            gameObject.GetComponent<Rigidbody2D>().isKinematic = true;
            var position = gameObject.transform.position;
            position.y = limitBottom.transform.position.y;
            position.x = UnityEngine.Random.Range(limitLeft.transform.position.x, limitRight.transform.position.x);
            gameObject.transform.position = position;
            gameObject.GetComponent<Rigidbody2D>().isKinematic = false;
            gameObject.SetActive(true);
        }

        void OnCollisionEnter2D(Collision2D coll)
        {
            if(coll.collider.tag == "Button")
            {
                ResetPosition();
            }
        }

	}
}
