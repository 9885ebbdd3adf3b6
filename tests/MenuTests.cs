/*
 * Exercises the main-menu scene and its controllers. Each test loads and builds the scene, steps
 * frames with Engine, then asserts on GameState, the saved game, audio sources and the loaded
 * level name. Most tests start with OpenMainMenu and call it again to return to the menu.
 * GameState is reached through the type, so its values carry over between loads within a test, and
 * several assertions rely on that to show a value was not reset. Buttons are pressed through Click
 * or by calling UI handler methods directly, and frames are stepped wherever the effect appears
 * only after an update.
 */
using System;
using System.Linq;
using Controllers;
using Controllers.UI;
using Factories;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : HostTest
{
	/// <summary>
	/// Loads the MainMenu scene and lets a frame pass, then builds its objects and steps one more
	/// frame so their start-up code has run before any assertion.
	/// </summary>
	private static void OpenMainMenu()
	{
		Application.LoadLevel("MainMenu");
		Engine.Frame();
		MainMenuScene.Build();
		Engine.Frame();
	}

	[Fact]
	public void StartLoadsANewGameOncePerRunAndRequestsTheAds()
	{
		// On the first opening, a new game starts at 1A with full health and both audio settings
		// on. It allows 18 levels ending at 6C and requests both banners, with the game-over
		// banner left hidden.
		OpenMainMenu();

		Assert.Equal("1A", GameState.Level.Name);
		Assert.Equal(GameConfig.MaxHealth, GameState.Player.Health);
		Assert.True(GameState.Game.MusicEnabled && GameState.Game.SoundEnabled);
		Assert.Equal("1A", GameState.Game.Levels.Single().Name);
		Assert.Equal(18, GameState.AllowedLevels.Count);
		Assert.Equal("6C", GameState.AllowedLevels.Last().Name);
		Assert.NotNull(GameState.bannerExit.Request);
		Assert.NotNull(GameState.bannerGameOver.Request);
		Assert.False(GameState.bannerGameOver.Visible);

		// Opening the menu again must not start a new game, so the health of 2 set here is still 2
		// afterwards.
		GameState.Player.Health = 2;
		OpenMainMenu();
		Assert.Equal(2, GameState.Player.Health);
	}

	[Fact]
	public void MusicSettingIsSavedShownAndPlayed()
	{
		OpenMainMenu();
		var music = Find<AudioSource>("UIMusic");
		Assert.True(music.isPlaying);

		Click("BtnMusic");
		Assert.False(GameState.Game.MusicEnabled);
		Assert.False(music.isPlaying);
		Assert.Equal("BtnMusicOff", Find<SpriteRenderer>("BtnMusic").sprite.name);
		// Clearing the in-memory game and loading it back shows the toggle was written to storage,
		// not only to GameState.
		GameState.Game = null;
		GameFactory.Load();
		Assert.False(GameState.Game.MusicEnabled);

		// With music off, the new toggle starts with its ImageDisable overlay findable. One click
		// turns music on, restarts playback and makes the overlay no longer findable.
		var toggle = ToggleButton("ButtonMusic");
		Assert.True(GameObject.Find("ImageDisable") != null);
		toggle.onClick.Invoke();
		Engine.Frame();
		Assert.True(GameState.Game.MusicEnabled);
		Assert.True(music.isPlaying);
		Assert.Null(GameObject.Find("ImageDisable"));

		// UIMain.MusicGame flips the same saved setting, here from on back to off.
		GameObject.Find("UIMain").GetComponent<UIMain>().MusicGame();
		Assert.False(GameState.Game.MusicEnabled);

		// The menu music survives a scene change, a second copy goes, and a level removes it.
		Application.LoadLevel("GameMap");
		Engine.Frame();
		// Build here adds a second UIMusic object. After two frames one tagged object is left and
		// the original still exists, so the new copy is the one removed.
		MainMenuScene.Build();
		Engine.Frames(2);
		Assert.Single(GameObject.FindGameObjectsWithTag("UIMusic"));
		Assert.True(music);
		// A destroyed UnityEngine.Object converts to false, which is how the next assertion shows
		// the menu music is gone.
		new GameObject("GameMusic", typeof(AudioSource), typeof(MusicGameController));
		Engine.Frames(2);
		Assert.False(music);
	}

	[Fact]
	public void SoundSettingIsSavedAndGatesTheGameSounds()
	{
		OpenMainMenu();
		// Clearing the recorded plays leaves only what the steps below cause.
		AudioSource.played.Clear();

		Click("BtnSound");
		Assert.False(GameState.Game.SoundEnabled);
		Assert.Empty(AudioSource.played);
		GameState.Game = null;
		GameFactory.Load();
		Assert.False(GameState.Game.SoundEnabled);

		// With sound off, exploding a bubble records no play.
		var bubble = Make("Bubble", 0, 0, typeof(Rigidbody2D), typeof(BubbleController));
		Engine.Frame();
		bubble.GetComponent<BubbleController>().Explode();
		Assert.Empty(AudioSource.played);

		// Turning sound back on records exactly one play, of the clip named bubble.
		Click("BtnSound");
		Assert.True(GameState.Game.SoundEnabled);
		Assert.Equal("bubble", AudioSource.played.Single().name);

		// The toggle button and UIMain.SoundGame each flip the same saved sound setting.
		ToggleButton("ButtonSound").onClick.Invoke();
		Assert.False(GameState.Game.SoundEnabled);
		GameObject.Find("UIMain").GetComponent<UIMain>().SoundGame();
		Assert.True(GameState.Game.SoundEnabled);
	}

	/// <summary>
	/// A ButtonSoundMusic toggle with its ImageDisable overlay, started.
	/// </summary>
	private static Button ToggleButton(string name)
	{
		var button = new GameObject(name, typeof(Button), typeof(Image), typeof(ButtonSoundMusic));
		Child(button, "ImageDisable", 0, 0, typeof(Image));
		// Stepping a frame before returning lets the new components start, so the caller sees the
		// toggle's initial overlay state.
		Engine.Frame();
		return button.GetComponent<Button>();
	}

	[Fact]
	public void MenuButtonsMoveTheCameraAndLoadTheirScenes()
	{
		OpenMainMenu();
		// Hiding the game-over banner first makes the later Visible checks depend only on the
		// buttons.
		GameState.bannerGameOver.Hide();

		// After the submenu button, the camera sits at x = 20 and the game-over banner shows. The
		// levels button hides the banner again and loads GameMap.
		Click("BtnGoSubmenu", 60);
		Assert.Equal(20f, Camera.main.transform.position.x);
		Assert.True(GameState.bannerGameOver.Visible);

		Click("BtnLevels");
		Assert.False(GameState.bannerGameOver.Visible);
		Assert.Equal("GameMap", Application.loadedLevelName);

		OpenMainMenu();
		// Play with lives left loads 1A and flags score and time for reset. With health 0, the
		// same button loads GameOver instead.
		Click("BtnPlay");
		Assert.Equal("1A", Application.loadedLevelName);
		Assert.True(GameState.ResetScore && GameState.ResetTime);

		OpenMainMenu();
		GameState.Player.Health = 0;
		Click("BtnPlay");
		Assert.Equal("GameOver", Application.loadedLevelName);

		OpenMainMenu();
		Click("BtnQuit");
		Assert.Equal("QuitGame", Application.loadedLevelName);

		// A menu button outside the main menu gets a label child before it starts, and clicking it
		// returns to MainMenu.
		Make("BtnMenu", 0, 0, typeof(BtnMenuController));
		Child(GameObject.Find("BtnMenu"), "label", 0, 0, typeof(TextMesh));
		Engine.Frame();
		Click("BtnMenu");
		Assert.Equal("MainMenu", Application.loadedLevelName);
	}

	[Fact]
	public void MenuAnimationDropsTheLogoShowsShareAndPlays()
	{
		OpenMainMenu();
		// Right after opening, the logo is above y = 7 and the share button is inactive. After 150
		// frames the logo rests at exactly 2.5 and BtnShare exists.
		var logo = GameObject.FindGameObjectWithTag("Logo");
		Assert.True(logo.transform.position.y > 7f);
		Assert.False(GameObject.Find("UIMainMenuAnimation").GetComponent<UIMainMenuAnimation>()._shareButton.activeSelf);

		Engine.Frames(150);
		Assert.Equal(2.5f, logo.transform.position.y);
		Assert.NotNull(GameObject.Find("BtnShare"));

		var animation = GameObject.Find("UIMainMenuAnimation").GetComponent<UIMainMenuAnimation>();
		// PlayGame takes effect within 60 frames, loading 1A with life, score and time flagged for
		// reset. ExitGame likewise ends with Application.isQuitting set.
		animation.PlayGame();
		Engine.Frames(60);
		Assert.Equal("1A", Application.loadedLevelName);
		Assert.True(GameState.ResetLife && GameState.ResetScore && GameState.ResetTime);

		OpenMainMenu();
		GameObject.Find("UIMainMenuAnimation").GetComponent<UIMainMenuAnimation>().ExitGame();
		Engine.Frames(60);
		Assert.True(Application.isQuitting);
	}

	[Fact]
	public void LabelsArePortugueseOnAPortugueseSystem()
	{
		// The language is set before Build, so every label, including the one on the separately
		// added menu button, is in Portuguese.
		Application.systemLanguage = SystemLanguage.Portuguese;
		MainMenuScene.Build();
		Make("BtnMenu", 0, 0, typeof(BtnMenuController));
		Child(GameObject.Find("BtnMenu"), "label", 0, 0, typeof(TextMesh));
		Engine.Frame();

		Assert.Equal("Jogar", Find<TextMesh>("BtnPlayLabel").text);
		Assert.Equal("Fases", Find<TextMesh>("BtnLevelsLabel").text);
		Assert.Equal("Sair", Find<TextMesh>("BtnQuitLabel").text);
		Assert.Equal("Menu", Find<TextMesh>("label").text);
		// The share label is checked only after 110 frames, once the share button exists.
		Engine.Frames(110);
		var share = Find<TextMesh>("BtnShareLabel");
		Assert.Equal("Compartilhar", share.text);
		Assert.Equal(6f, share.characterSize);
	}

	[Fact]
	public void ShareStartsTheSendIntentWithTheStoreLink()
	{
		OpenMainMenu();
		Engine.Frames(150);
		var activity = new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity");
		// Clearing the activity's recorded calls leaves only those made by the share click.
		activity.calls.Clear();

		Click("BtnShare");

		// The click makes exactly one call, startActivity, with an Intent configured in a fixed
		// order: the SEND action, the plain-text type, the subject, and then the store link as the
		// text extra.
		var call = activity.calls.Single();
		Assert.Equal("startActivity", call[0]);
		var intent = (AndroidJavaObject)call[1];
		Assert.Equal("android.content.Intent", intent.className);
		Assert.Equal(new object[] { "setAction", "android.intent.action.SEND" }, intent.calls[0]);
		Assert.Equal(new object[] { "setType", "text/plain" }, intent.calls[1]);
		Assert.Equal(new object[] { "putExtra", "android.intent.extra.SUBJECT", "Star Boy" }, intent.calls[2]);
		Assert.Equal(new object[] { "putExtra", "android.intent.extra.TEXT", GameConfig.GooglePlayUrl }, intent.calls[3]);
	}

	[Fact]
	public void NoticesShowOnceAndEscapeTogglesTheQuitPrompt()
	{
		// The message and confirm boxes are wired into UIMain's public fields by hand before the
		// first frame. With a PauseGameController present, opening a box stops the menu music and
		// closing it restarts it.
		MainMenuScene.Build();
		new GameObject("PauseGame", typeof(PauseGameController));
		var ui = GameObject.Find("UIMain").GetComponent<UIMain>();
		ui.messageBox = Box("MessageBox", out ui.messageBoxTitle, out ui.messageBoxMessage);
		ui.confirmBox = Box("ConfirmBox", out ui.confirmBoxTitle, out ui.confirmBoxMessage);
		ui.confirmBoxYes = Child(ui.confirmBox.gameObject, "Yes", 0, 0, typeof(Button), typeof(Text)).GetComponent<Button>();
		ui.confirmBoxNo = Child(ui.confirmBox.gameObject, "No", 0, 0, typeof(Button), typeof(Text)).GetComponent<Button>();
		var music = Find<AudioSource>("UIMusic");
		Engine.Frame();

		// A message is shown once: the next frame opens the message box with a Notification title
		// and empties GameState.Message, so it does not appear again.
		GameState.Message = "Saved";
		Engine.Frame();
		Assert.True(ui.messageBox.gameObject.activeSelf);
		Assert.Equal("Notification", ui.messageBoxTitle.text);
		Assert.Equal("Saved", ui.messageBoxMessage.text);
		Assert.Empty(GameState.Message);
		Assert.False(music.isPlaying);
		ui.ButtonCancel();
		Engine.Frame();
		Assert.False(ui.messageBox.gameObject.activeSelf);
		Assert.True(music.isPlaying);

		// Escape opens the quit confirmation and a second Escape closes it again.
		Engine.KeyDown(KeyCode.Escape);
		Engine.Frame();
		Assert.True(ui.confirmBox.gameObject.activeSelf);
		Assert.Equal("Are you sure you want to quit?", ui.confirmBoxMessage.text);
		Assert.Equal("Yes", ui.confirmBoxYes.GetComponentInChildren<Text>().text);
		Assert.False(music.isPlaying);
		Engine.KeyDown(KeyCode.Escape);
		Engine.Frame();
		Assert.False(ui.confirmBox.gameObject.activeSelf);
		Assert.True(music.isPlaying);

		// After the language changes, the next boxes shown use Portuguese titles and text.
		Application.systemLanguage = SystemLanguage.Portuguese;
		GameState.Message = "Salvo";
		Engine.Frame();
		Assert.Equal("Notificação", ui.messageBoxTitle.text);
		Engine.KeyDown(KeyCode.Escape);
		Engine.Frame();
		Assert.Equal("Tem certeza que deseja sair?", ui.confirmBoxMessage.text);
		ui.QuitGame();
		Engine.Frame();
		Assert.Equal("QuitGame", Application.loadedLevelName);

		ui.MainMenu();
		Engine.Frame();
		Assert.Equal("MainMenu", Application.loadedLevelName);
		// After the scene change, a UIMain created with no boxes assigned answers Escape by
		// loading QuitGame.
		var bare = new GameObject("UIMain", typeof(UIMain));
		Engine.Frame();
		Engine.KeyDown(KeyCode.Escape);
		Engine.Frame();
		Assert.Equal("QuitGame", Application.loadedLevelName);
	}

	/// <summary>
	/// Builds an inactive panel with Title and Message text children and returns both texts through
	/// out parameters, so the caller can assign them straight into UIMain's fields.
	/// </summary>
	private static RectTransform Box(string name, out Text title, out Text message)
	{
		var box = new GameObject(name, typeof(RectTransform));
		title = Child(box, "Title", 0, 0, typeof(Text)).GetComponent<Text>();
		message = Child(box, "Message", 0, 0, typeof(Text)).GetComponent<Text>();
		box.SetActive(false);
		return (RectTransform)box.transform;
	}
}
