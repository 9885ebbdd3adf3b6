/*
 * Brings the player into the level on an entry door. Start turns off the player's colliders, makes
 * it kinematic and parents it to the door. It then raises the door to the LimitTop y and sets the
 * phase to Entry. A click on the door or any collision calls EntryDoorDestroy. That method
 * unparents the player, plays the bubble sound, hides the door and gives the player back its
 * colliders and physics.
 */
using UnityEngine;
using Controllers;
using Factories;

namespace Controllers
{
	public class EntryDoorController : BaseController
	{
		private GameObject entryDoor;
		private GameObject player;
        private GameObject limitTop;
        private SoundManagerController soundManager;

		void Start()
		{
            GameFactory.Reload();
            soundManager = FindObjectOfType<SoundManagerController>();
		    entryDoor = GameObject.Find("EntryDoor");
            player = GameObject.Find("Player");
            limitTop = GameObject.Find("LimitTop");

			//Bloqueia as colisões
			player.GetComponent<CircleCollider2D>().enabled = false;
			player.GetComponent<BoxCollider2D>().enabled = false;
			player.GetComponent<Rigidbody2D>().isKinematic = true;
			//Adiciona um pai ao player para subir e descer junto com a porta de entrada
			player.transform.parent = transform;
            //Posiciona a porta fora da tela
            var posTmp = transform.position;
            // The player is already parented, so raising the door to LimitTop lifts the player
            // with it.
            posTmp.y = limitTop.transform.position.y;
            transform.position = posTmp;
            //Modifica o status a tela
            GameState.FaseStatus = FaseStatus.Entry;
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

		void OnMouseDown()
		{
            EntryDoorDestroy();
		}

		void OnCollisionEnter2D(Collision2D collision)
		{
            EntryDoorDestroy();
        }

        void EntryDoorDestroy()
        {
            // Unparenting comes first so that SetActive(false) on the door does not also
            // deactivate the player as its child.
            player.transform.parent = null;
            if (GameState.Game.SoundEnabled && soundManager)
                soundManager.PlayBubble(gameObject.transform.position);

            gameObject.SetActive(false);
			player.GetComponent<CircleCollider2D>().enabled = true;
			player.GetComponent<BoxCollider2D>().enabled = true;
			player.GetComponent<Rigidbody2D>().isKinematic = false;
		}
	}
}
