/*
 * Moves the player character forward by itself and makes it jump on a tap or click that hits
 * nothing or a non-Bubble object; a hit on a Bubble explodes it. FixedUpdate probes the Ground and
 * Right points against the Platform layer. The first grounded frame in the Entry phase switches
 * the phase to Run. During Run, Update moves the player, pulses the heart icon and checks for
 * death. A fall below LimitBottom costs a saved life and loads GameOver or GameRetry. A timeout or
 * KilledBy only plays a death pop and turns off the colliders.
 */
using UnityEngine;
using Models;

namespace Controllers
{
	public class PlayerController : BaseController
	{
		PlayerModel player;
		public float moveSpeed;
		public float jumpForce;
		public float jumpSpeed = .1f;
		public float jumpDelay = .1f;
		public Transform spritePlayer;
		Transform ground;
		Transform right;
		Vector3 lastPosition;
		Animator animator;
		public bool grounded;
		bool touchedRight;
		bool facingRight = true;
		bool jumped;
		bool dead;
		GameObject heartScore;
		bool waiting;
		GameObject _limitBottom;

		void Start()
		{
			Factories.GameFactory.Reload();
			this.animator = this.spritePlayer.GetComponent<Animator> ();
			this.right = GameObject.Find("Right").transform;
			this.ground = GameObject.Find("Ground").transform;
			this.heartScore = GameObject.Find("heartScore");
			GameState.Player.Status = CharacterStatus.Idle;
			if (facingRight)
				GameState.Player.Direction = CharacterDirection.Right;
			else
				GameState.Player.Direction = CharacterDirection.Left;

			_limitBottom = GameObject.Find("LimitBottom");
		}

		void FixedUpdate()
		{
			if (!paused)
			{
				// Both probes are 0.1-unit circles that see only the Platform layer; touchedRight
				// stops Run from moving the player.
				this.grounded = Physics2D.OverlapCircle(
					this.ground.position, .1f, 1 << LayerMask.NameToLayer("Platform")
				);

				this.touchedRight = Physics2D.OverlapCircle(
					this.right.position, .1f, 1 << LayerMask.NameToLayer("Platform")
				);

				if (GameState.FaseStatus == FaseStatus.Entry && grounded)
				{
					GameState.FaseStatus = FaseStatus.Run;
					// FixTime takes the level time at this first landing.
					GameState.FixTime = Time.timeSinceLevelLoad;
				}
			}
		}

		void Update()
		{
			if (!paused)
			{
				if (GameState.FaseStatus == FaseStatus.Run)
				{
					Movement();
					iTween.PunchScale(this.heartScore, new Vector3(.03f, .03f, 0f), 1);
					CheckDead();
				}
				else if (GameState.FaseStatus == FaseStatus.Entry && !grounded)
				{
					animator.SetTrigger("entry");
				}
				else if (GameState.FaseStatus == FaseStatus.Exit && !grounded)
				{
					animator.SetTrigger("exit");
				}
			}
		}

		void OnPauseGame(bool status)
		{
			this.paused = status;

			if (this.paused)
			{
				// Sleeping the body holds it still while paused, and a grounded player also gets
				// Stop so the run animation ends.
				transform.gameObject.GetComponent<Rigidbody2D>().Sleep();
				if (grounded)
					Stop();
			} else
			{
				transform.gameObject.GetComponent<Rigidbody2D>().WakeUp();
			}
		}

		void Movement()
		{
			Run();

			//After delaying jumpTime seconds, which will give the player character
			//time to reach it's jump apex, then set the jumped status to false
			this.jumpSpeed -= Time.deltaTime;
			// A landing clears jumped only once the countdown is below zero and the feet touch a
			// platform, e.g. with jumpDelay 0.1 no landing counts sooner than 0.1 s after Jump.
			if (this.jumpSpeed < 0 && this.jumped == true && this.grounded)
			{
				animator.SetTrigger("ground");
				this.jumped = false;
			}

			// Mobile
			int touchCount = Input.touchCount;
			if (touchCount > 0)
			{
				for (int i = 0; i < touchCount; i++)
				{
					Touch touch = Input.GetTouch(i);
					if (touch.phase == TouchPhase.Began)
					{
						Vector3 worldPoint = Camera.main.ScreenToWorldPoint (touch.position);
						RaycastHit2D hitInformation = Physics2D.Raycast(worldPoint, Vector2.zero);
						// A zero-length raycast at the touch point finds what lies under the
						// finger; nothing, or anything not tagged Bubble, means jump.
						if(hitInformation.transform==null || (hitInformation.transform!=null && hitInformation.transform.tag != "Bubble"))
						{
							Jump();
						}
						else if(hitInformation.transform!=null && hitInformation.transform.tag == "Bubble")
						{
							BubbleController bubble = hitInformation.transform.gameObject.GetComponent<BubbleController>();
							bubble.Explode();
						}
					}
				}
			}
			else {
				if (Input.GetMouseButtonDown(0))
				{
					Vector3 worldPoint = Camera.main.ScreenToWorldPoint (Input.mousePosition);
					RaycastHit2D hitInformation = Physics2D.Raycast(worldPoint, Vector2.zero);
					// The mouse path also ignores hits tagged ButtonConfig; touches have no such
					// exception.
					if(hitInformation.transform==null || (hitInformation.transform!=null && hitInformation.transform.tag != "Bubble" && hitInformation.transform.tag != "ButtonConfig"))
					{
						Jump();
					}
					else if(hitInformation.transform!=null && hitInformation.transform.tag == "Bubble")
					{
						BubbleController bubble = hitInformation.transform.gameObject.GetComponent<BubbleController>();
						bubble.Explode();
					}
				}
			}
		}

		public void Run()
		{
			if (!dead && !touchedRight && !waiting)
			{
				if (grounded && !jumped)
					animator.SetFloat("run", 1);

				GameState.Player.Status = CharacterStatus.Run;
				if (facingRight)
				{
					transform.Translate(Vector2.right * moveSpeed * Time.deltaTime);
					transform.eulerAngles = new Vector2 (0, 0);
					GameState.Player.Direction = CharacterDirection.Right;
				}
				else
				{
					// Both directions move along local right, and the 180-degree yaw turns local
					// right to face left.
					transform.Translate(Vector2.right * moveSpeed * Time.deltaTime);
					transform.eulerAngles = new Vector2 (0, 180);
					GameState.Player.Direction = CharacterDirection.Left;
				}
			}
		}

		public void Wait()
		{
			this.waiting = true;
			this.Stop ();
		}

		public void Stop()
		{
			animator.SetFloat("run", 0);
			transform.Translate(Vector2.zero);
			GameState.Player.Status = CharacterStatus.Idle;
		}

		public void Jump()
		{
			this.waiting = false;
			// Jump always clears waiting, so a tap resumes running even when no jump happens.
			if (!dead && !jumped && grounded)
			{
				GetComponent<Rigidbody2D>().AddForce(transform.up * jumpForce);
				animator.SetTrigger("jump");
				this.jumped = true;
				grounded = false;
				jumpSpeed = jumpDelay; //Jump Speed
				GameState.Player.Status = CharacterStatus.Jump;
			}
		}

		private void CheckDead()
		{
			// The fall is checked before the time, so a player below the limit takes the fall path
			// even after time has run out.
			if (transform.position.y < this._limitBottom.transform.position.y)
			{
				DeadByFall();
			}
			else if (GameState.CurrentTime < 0)
			{
				DeadByTime();
			}
		}

		private void DeadByFall()
		{
			if (!this.dead)
			{
				this.dead = true;
				Stop();
			}

			Dead();
		}

		public void DeadByTime()
		{
			if (!this.dead)
			{
				this.dead = true;
				Stop ();
				animator.SetBool ("dead", true);
				transform.Translate(Vector2.zero);
				GameState.Player.Status = CharacterStatus.Idle;
				// The body pops up 2 units over one second and both colliders are turned off. If
				// it then drops below LimitBottom, CheckDead goes through DeadByFall, whose dead
				// guard skips Stop and calls Dead.
				iTween.MoveAdd(
					this.gameObject,
					iTween.Hash(
						"y", 2f,
						"time", 1,
						"easetype", iTween.EaseType.easeOutBack
					)
				);

				GetComponent<BoxCollider2D>().enabled = false;
				GetComponent<CircleCollider2D>().enabled = false;
			}
		}

		private void Dead()
		{
			// Perder uma vida
			if (GameState.Player.Health > 0)
			{
				// A life is taken and saved only while health is above zero, so health never drops
				// below zero here.
				GameState.Player.Health--;
				Factories.GameFactory.Save();
			}

			GameState.Player.Status = CharacterStatus.Dead;
			// Zero health loads GameOver, where the refill wait starts; otherwise GameRetry loads.
			if (GameState.Player.Health <= 0)
				UnityEngine.Application.LoadLevel("GameOver");
			else
				UnityEngine.Application.LoadLevel("GameRetry");
		}

		/// <summary>
		/// A public entry for other objects that plays the same death pop as DeadByTime.
		/// </summary>
		public void KilledBy()
		{
			if (!this.dead)
			{
				this.dead = true;
				Stop();
				animator.SetBool("dead", true);
				transform.Translate(Vector2.zero);
				GameState.Player.Status = CharacterStatus.Idle;
				iTween.MoveAdd(
					this.gameObject,
					iTween.Hash(
						"y", 2f,
						"time", 1,
						"easetype", iTween.EaseType.easeOutBack
					)
				);

				GetComponent<BoxCollider2D>().enabled = false;
				GetComponent<CircleCollider2D>().enabled = false;
			}
		}
	}
}
