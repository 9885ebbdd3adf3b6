/*
 * Drives the in-game notice box and the quit prompt. Each frame it shows any pending GameState
 * message in the message box, closing the confirm box and silently pausing, and then clears that
 * message. Button handlers resume play, quit through the QuitGame scene, toggle the music or sound
 * flag, or load the main menu. Texts are Portuguese when the system language is Portuguese and
 * English otherwise.
 */
using UnityEngine;

using UnityEngine.UI;

public class UIMain : MonoBehaviour
{
	public RectTransform messageBox;
	public Text messageBoxTitle;
	public Text messageBoxMessage;

	public RectTransform confirmBox;
	public Text confirmBoxTitle;
	public Text confirmBoxMessage;
	public Button confirmBoxYes;
	public Button confirmBoxNo;

	private static bool loaded;

	private Controllers.PauseGameController   _pauseGame;
	private Controllers.UI.WaitPanelController waitPanel;

	private void Start()
	{
		// Looked up once at Start; when no such controller exists, every pause and resume call
		// below is skipped.
		_pauseGame = GameObject.FindObjectOfType<Controllers.PauseGameController>();
		waitPanel  = GameObject.FindObjectOfType<Controllers.UI.WaitPanelController>();
	}

	private void Update()
	{
		// The message is cleared even when no message box is assigned, so each notice is handled
		// at most once and is dropped without a box.
		if(!string.IsNullOrEmpty(GameState.Message))
		{
			if(messageBox)
			{
				if(confirmBox && confirmBox.gameObject.activeSelf)
				{
					confirmBox.gameObject.SetActive(false);
				}

				messageBox.gameObject.SetActive(true);

				if(Application.systemLanguage == SystemLanguage.Portuguese)
				{
					messageBoxTitle.text   = "Notificação";
					messageBoxMessage.text = GameState.Message;
				}
				else
				{
					messageBoxTitle.text   = "Notification";
					messageBoxMessage.text = GameState.Message;
				}

				if(_pauseGame)
				{
					_pauseGame.PauseSilent();
				}
			}

			GameState.Message = string.Empty;
		}

		// Escape opens the prompt, and a second press closes it and resumes play unless a notice
		// is still open; it quits directly only when no confirm box is assigned.
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			if(confirmBox && !confirmBox.gameObject.activeSelf)
			{
				if(_pauseGame)
				{
					_pauseGame.PauseSilent();
				}

				confirmBox.gameObject.SetActive(true);

				if(Application.systemLanguage == SystemLanguage.Portuguese)
				{
					confirmBoxTitle.text   = "Atençao";
					confirmBoxMessage.text = "Tem certeza que deseja sair?";
					confirmBoxYes.GetComponentInChildren<Text>().text = "Sim";
					confirmBoxNo.GetComponentInChildren<Text>().text  = "Não";
				}
				else
				{
					confirmBoxTitle.text   = "Atention";
					confirmBoxMessage.text = "Are you sure you want to quit?";
					confirmBoxYes.GetComponentInChildren<Text>().text = "Yes";
					confirmBoxNo.GetComponentInChildren<Text>().text  = "No";
				}
			}
			else if(confirmBox && confirmBox.gameObject.activeSelf)
			{
				if(_pauseGame && !(messageBox && messageBox.gameObject.activeSelf))
				{
					_pauseGame.ResumeSilent();
				}

				confirmBox.gameObject.SetActive(false);
			}
			else
			{
				QuitGame();
			}
		}
	}

	/// <summary>
	/// Resumes and closes both boxes, even when a notice paused the game before the prompt opened.
	/// </summary>
	public void ButtonCancel()
	{
		if(_pauseGame)
		{
			_pauseGame.ResumeSilent();
		}

		if(confirmBox)
		{
			confirmBox.gameObject.SetActive(false);
		}

		if(messageBox)
		{
			messageBox.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Closes any open box before loading the scene named QuitGame; play is not resumed here.
	/// </summary>
	public void QuitGame()
	{
		if(confirmBox && confirmBox.gameObject.activeSelf)
		{
			confirmBox.gameObject.SetActive(false);
		}

		if(messageBox && messageBox.gameObject.activeSelf)
		{
			messageBox.gameObject.SetActive(false);
		}

		Application.LoadLevel("QuitGame");
	}

	/// <summary>
	/// Flips the flag on the shared game model; the sound toggle below works the same way.
	/// </summary>
	public void MusicGame()
	{
		GameState.Game.MusicEnabled = !GameState.Game.MusicEnabled;
	}

	public void SoundGame()
	{
		GameState.Game.SoundEnabled = !GameState.Game.SoundEnabled;
	}

	public void MainMenu()
	{
		Application.LoadLevel("MainMenu");
	}
}
