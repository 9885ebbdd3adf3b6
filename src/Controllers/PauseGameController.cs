/*
 * Pauses and resumes play by sending OnPauseGame to every GameObject and by moving
 * GameState.FixTime forward by the real time spent paused. Pause(true) swaps the score panels for
 * the pause panel, which slides in from 1000 units above. Pause(false) slides the panel back up,
 * and HideCanvas hides and resets it when the tween ends. The silent variants only send the
 * message and leave the panels alone. A pause must come before its resume, because the resume
 * reads the timeDiff the pause stored.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Controllers
{
	public class PauseGameController : BaseController
	{
		private float timeDiff;
		private GameObject panelScore;
		private RectTransform canvasPause;
		private RectTransform canvasScore;

		public void ResumeSilent()
		{
			// Adds the real time since the pause, e.g. paused at 40.0 s and resumed at 52.5 s adds
			// 12.5 s to FixTime.
			GameState.FixTime += Time.realtimeSinceStartup - timeDiff;
			Object[] objs = FindObjectsOfType(typeof(GameObject));
			foreach (GameObject obj in objs)
			{
				if (obj.name == "Panel")
				{
					panelScore = obj;
				}
				
				// PanelScore gets a direct call and is left out of the broadcast, so its handler
				// runs only once.
				if (obj.name == "PanelScore")
				{
					obj.GetComponent<ScoreManagerController>().OnPauseGame(false);
				}
				else
				{
					obj.SendMessage("OnPauseGame", false, SendMessageOptions.DontRequireReceiver);
				}
			}
		}

		public void Resume()
		{
			GameState.Paused = false;
			this.Pause(GameState.Paused);
		}

		private void Load()
		{
			// The panels are searched on every Pause call, inactive children included, because the
			// pause panel is inactive while hidden.
			Canvas[] canvases = (FindObjectsOfType(typeof(Canvas))) as Canvas[];
			Canvas canvasGame = null;
			foreach (Canvas canvas in canvases)
			{
				if (canvas.name == "CanvasGame")
				{
					canvasGame = canvas;
				}
			}
			
			if (canvasGame != null)
			{
				RectTransform[] objs = canvasGame.GetComponentsInChildren<RectTransform>(true);
				foreach (RectTransform obj in objs)
				{
					if (obj.name == "PanelPause")
					{
						canvasPause = obj;
					}
					else if (obj.name == "PanelScore")
					{
						this.canvasScore = obj;
					}
				}
			}
		}

		public void PauseSilent()
		{
			timeDiff = Time.realtimeSinceStartup;
			Object[] objs = FindObjectsOfType(typeof(GameObject));
			foreach (GameObject obj in objs)
			{
				if (obj.name == "Panel")
				{
					this.panelScore = obj;
				}
				
				obj.SendMessage("OnPauseGame", true, SendMessageOptions.DontRequireReceiver);
			}
		}

		public void Pause(bool status)
		{
			this.Load ();
			// With no PanelPause under CanvasGame the call does nothing, not even the broadcast.
			if (this.canvasPause)
			{
				Object[] objs = FindObjectsOfType(typeof(GameObject));
				
				if (this.canvasScore)
				{
					this.canvasScore.GetComponent<ScoreManagerController>().OnPauseGame(status);
				}
				
				if(status)
				{
					timeDiff = Time.realtimeSinceStartup;
					foreach (GameObject obj in objs)
					{
						if (obj.name == "Panel")
						{
							this.panelScore = obj;
						}
						
						obj.SendMessage("OnPauseGame", true, SendMessageOptions.DontRequireReceiver);
					}

					ShowPause ();

					// MoveFrom starts the panel 1000 units higher and brings it down to where it
					// already sits.
					iTween.MoveFrom(
						this.canvasPause.gameObject,
						new Vector3(
							this.canvasPause.gameObject.transform.position.x,
							this.canvasPause.gameObject.transform.position.y + 1000f,
							this.canvasPause.gameObject.transform.position.z
						),
						1f
					);
				}
				else
				{
					GameState.FixTime += Time.realtimeSinceStartup - timeDiff;
					foreach (GameObject obj in objs)
					{
						if (obj.name == "Panel")
						{
							this.panelScore = obj;
						}

						obj.SendMessage("OnPauseGame", false, SendMessageOptions.DontRequireReceiver);
					}
					
					iTween.MoveTo(
						this.canvasPause.gameObject,
						iTween.Hash(
							"y", this.canvasPause.gameObject.transform.position.y + 1000f,
							"time", 1f,
							"oncomplete", "HideCanvas", "oncompletetarget", this.gameObject)
					);

					// The panel stays up for its slide; the HideCanvas completion callback sets it
					// inactive.
					HidePause ();
				}
			}
		}

		private void ShowPause()
		{
			this.panelScore.SetActive (false);
			this.canvasScore.gameObject.SetActive (false);
			this.canvasPause.gameObject.SetActive (true);
		}

		private void HidePause()
		{
			this.panelScore.SetActive (true);
			this.canvasScore.gameObject.SetActive (true);
		}

		/// <summary>
		/// Hides the slid-out panel and puts it back in place, where the next pause slides it in.
		/// </summary>
		private void HideCanvas()
		{
			this.canvasPause.gameObject.SetActive (false);
			this.canvasPause.position -= new Vector3(0f, 1000f, 0f);
		}
	}
}
