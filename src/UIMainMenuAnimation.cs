/*
 * Animates the main menu's cloud, logo and tagged bubbles. At Start they fly in from y 7.5 over
 * two or three seconds while the share button is hidden, and the button appears after two seconds.
 * HideLogo sends them back up to y 7.5 and cancels a pending reveal. PlayGame and ExitGame pass a
 * method name that iTween calls on this object when the logo's one-second move ends: one sets the
 * reset flags and loads the current level, the other quits.
 */
using UnityEngine;

public class UIMainMenuAnimation : MonoBehaviour
{
	private GameObject _cloud_logo;
	private GameObject _logo;
	private GameObject[] _bubbles;

	public GameObject _shareButton;

	private void Start()
	{
		_shareButton = GameObject.Find("BtnShare");

		_cloud_logo = GameObject.FindGameObjectWithTag("Cloud");
		_logo       = GameObject.FindGameObjectWithTag("Logo");

		_bubbles    = GameObject.FindGameObjectsWithTag("Bubble");

		_shareButton.SetActive(false);

		ShowLogo();
	}

	public void ShowLogo()
	{
		iTween.MoveFrom(_cloud_logo, iTween.Hash("y", 7.5f, "time", 2));
		iTween.MoveFrom(_logo, iTween.Hash("y", 7.5f, "time", 3));

		foreach(GameObject bubble in _bubbles)
		{
			iTween.MoveFrom(bubble, iTween.Hash("y", 7.5f, "time", 2));
		}

		// Invoked by name, so renaming ShowShareButton stops the reveal without any compile error.
		Invoke("ShowShareButton", 2f);
	}

	public void VisibilityLogo(bool visible)
	{
		_cloud_logo.SetActive(visible);
		_logo.SetActive(visible);

		_shareButton.SetActive(visible);

		foreach(GameObject bubble in _bubbles)
		{
			bubble.SetActive(visible);
		}
	}

	public void ShowShareButton()
	{
		if(_shareButton)
		{
			_shareButton.SetActive(true);
		}
	}

	public void HideShareButton()
	{
		if(_shareButton)
		{
			_shareButton.SetActive(false);
		}
	}

	public void HideLogo(string callback = "")
	{
		iTween.MoveTo(_cloud_logo, iTween.Hash("y", 7.5f, "time", 1f, "easetype", iTween.EaseType.linear));

		if(string.IsNullOrEmpty(callback))
		{
			iTween.MoveTo(_logo, iTween.Hash("y", 7.5f, "time", 1f, "easetype", iTween.EaseType.linear));

			foreach(GameObject bubble in _bubbles)
			{
				iTween.MoveTo(bubble, iTween.Hash("y", 7.5f, "time", 2));
			}
		}
		else
		{
			// Only the logo's move carries the callback, so the scene changes after one second
			// while the two-second bubble moves are still running.
			iTween.MoveTo(_logo, iTween.Hash("y", 7.5f, "time", 1f, "easetype", iTween.EaseType.linear, "oncomplete", callback, "oncompletetarget", this.gameObject));

			foreach(GameObject bubble in _bubbles)
			{
				iTween.MoveTo(bubble, iTween.Hash("y", 7.5f, "time", 2));
			}
		}

		// Stops a reveal still pending from ShowLogo from showing the button again while the menu
		// leaves.
		CancelInvoke("ShowShareButton");

		if(_shareButton)
		{
			_shareButton.SetActive(false);
		}
	}

	public void PlayGame()
	{
		HideLogo("StartPlayGame");
	}

	private void StartPlayGame()
	{
		// All three flags are set before loading the level named by GameState.Level.
		GameState.ResetLife  = true;
		GameState.ResetScore = true;
		GameState.ResetTime  = true;

		Application.LoadLevel(GameState.Level.Name);
	}

	public void ExitGame()
	{
		HideLogo("StartQuitGame");
	}

	private void StartQuitGame()
	{
		Application.Quit();
	}
}
