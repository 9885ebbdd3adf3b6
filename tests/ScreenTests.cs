/*
 * Exercises the level map, map panel, game-over, retry, final and wait screens. Each test creates
 * the screen's controllers on bare GameObjects, fills their serialized fields in code and steps
 * frames. It then asserts on sprites, positions, texts, the saved game and the loaded level name.
 * Tile builds a full level tile whose children SpriteOf finds again by name.
 */
using System;
using System.IO;
using System.Linq;
using Controllers;
using Controllers.UI;
using Factories;
using Models;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ScreenTests : HostTest
{
	/// <summary>
	/// Creates a level tile at x with one sprite for each state. Its children are a padlock and
	/// three stars at y = 1, three period buttons tagged PeriodItem at y = -1, and a bubble.
	/// </summary>
	private static LevelItemController Tile(string name, int number, bool enabled, float x)
	{
		var tile = Make(name, x, 0, typeof(LevelItemController), typeof(SpriteRenderer));
		var item = tile.GetComponent<LevelItemController>();
		item.number = number;
		item.enabled = enabled;
		item.difficulty = 2;
		item.padlockEnabled = new Sprite();
		item.starGreen = new Sprite();
		item.starYellow = new Sprite();
		item.starBlue = new Sprite();
		item.morningEnabled = new Sprite();
		item.afternoonEnabled = new Sprite();
		item.nightEnabled = new Sprite();
		foreach (var part in new[] { "padlock", "star1", "star2", "star3" })
			Child(tile, part, x, 1, typeof(SpriteRenderer));
		var period = 'A';
		foreach (var part in new[] { "morning", "afternoon", "night" })
		{
			// The period buttons get A, B and C in turn and sit at x + period - 'B', which puts
			// them at x - 1, x and x + 1.
			var button = Child(tile, part, x + period - 'B', -1, typeof(SpriteRenderer), typeof(LevelItemPeriodController));
			button.tag = "PeriodItem";
			button.GetComponent<LevelItemPeriodController>().period = period++;
		}
		Child(tile, "bubble", x, 0, typeof(LevelItemBubbleController));
		return item;
	}

	private static Sprite SpriteOf(GameObject tile, string part)
	{
		return tile.transform.Find(part).GetComponent<SpriteRenderer>().sprite;
	}

	[Fact]
	public void LevelMapShowsStarsPeriodsAndStartsTheChosenLevel()
	{
		NewGame();
		// Stage 1 gets best scores 60, 80 and 100 (60 + 20 * i), and the current level is set to
		// 1B.
		GameState.Game.Levels = new[] { 'A', 'B', 'C' }.Select((p, i) => new LevelModel(1, p) { Score = 100, ScoreHistory = 60 + 20 * i }).ToList();
		GameState.Level.Set(1, 'B', true);
		GameFactory.Save();

		var open = Tile("level1", 1, true, 0);
		var locked = Tile("level2", 2, false, 10);
		var focus = Make("LevelItemFocus", 10, 0);
		Engine.Frames(60);

		// The open tile shows green, yellow and blue stars and enabled morning and night sprites.
		// The locked tile fades to alpha 0.7 and has no period sprite. The current period B raises
		// afternoon to -0.85, and the focus marker moves to the open tile's x of 0.
		Assert.Same(open.starGreen, SpriteOf(open.gameObject, "star1"));
		Assert.Same(open.starYellow, SpriteOf(open.gameObject, "star2"));
		Assert.Same(open.starBlue, SpriteOf(open.gameObject, "star3"));
		Assert.Same(open.padlockEnabled, SpriteOf(open.gameObject, "padlock"));
		Assert.Same(open.morningEnabled, SpriteOf(open.gameObject, "morning"));
		Assert.Same(open.nightEnabled, SpriteOf(open.gameObject, "night"));
		Assert.Equal(0.7f, locked.GetComponent<SpriteRenderer>().material.color.a);
		Assert.Null(SpriteOf(locked.gameObject, "morning"));
		var afternoon = open.transform.Find("afternoon");
		Assert.Equal(-0.85f, afternoon.position.y, 4);
		Assert.Equal(0f, focus.transform.position.x);

		// Clicking morning moves the raise to it and drops afternoon back to -1 within 30 frames.
		open.transform.Find("morning").gameObject.SendMessage("OnMouseDown");
		Engine.Frames(30);
		Assert.Equal(-0.85f, open.transform.Find("morning").position.y, 4);
		Assert.Equal(-1f, afternoon.position.y, 4);

		// Clicking the bubble loads the selected level 1A, saves the tile's difficulty of 2 and
		// flags life, score and time for reset.
		open.transform.Find("bubble").gameObject.SendMessage("OnMouseDown");
		Engine.Frame();
		Assert.Equal("1A", Application.loadedLevelName);
		Assert.Equal(2, Storage.LoadGame().Level.Difficulty);
		Assert.True(GameState.ResetLife && GameState.ResetScore && GameState.ResetTime);

		Services();
		Tile("level1", 1, true, 0);
		// With health 0 the same bubble click loads GameOver instead.
		GameState.Player.Health = 0;
		Engine.Frame();
		GameObject.Find("bubble").SendMessage("OnMouseDown");
		Engine.Frame();
		Assert.Equal("GameOver", Application.loadedLevelName);
	}

	[Fact]
	public void MapPanelShowsScoresAndRefilledHealthAndSlidesTheClouds()
	{
		NewGame();
		GameState.Game.Levels.Add(new LevelModel(1, 'B') { ScoreHistory = 30 });
		// Best scores 40 and 30 sum to the 70 shown. Health 0 with an expired wait shows as 5 once
		// refilled.
		GameState.Game.Levels[0].ScoreHistory = 40;
		GameState.Player.Health = 0;
		GameState.Player.WaitHealth = DateTime.Now.AddSeconds(-1);
		var ui = new GameObject("UI", typeof(GameMapUIController)).GetComponent<GameMapUIController>();
		ui.Score = new GameObject("Score", typeof(Text)).GetComponent<Text>();
		ui.Health = new GameObject("Health", typeof(Text)).GetComponent<Text>();
		new GameObject("Clouds", typeof(GameMapAnimation));
		var cloud1 = Make("cloud_1", -5, 3);
		var cloud2 = Make("cloud_2", 5, 3);
		// With deltaTime fixed at 1, the clouds have swapped their x positions of -5 and 5 after
		// 601 frames.
		Time.deltaTime = 1f;
		Engine.Frames(601);

		Assert.Equal("70", ui.Score.text);
		Assert.Equal("5", ui.Health.text);
		Assert.Equal(5f, cloud1.transform.position.x);
		Assert.Equal(-5f, cloud2.transform.position.x);
	}

	[Fact]
	public void GameOverWaitsForLivesThenOffersPlay()
	{
		NewGame();
		GameState.Player.Health = 0;
		GameState.bannerGameOver = AdsFactory.RequestBannerGameOver();
		GameState.bannerGameOver.Hide();
		new GameObject("GameOver", typeof(GameOverController));
		var play = new GameObject("BtnPlay");
		var title = new GameObject("TextTitle", typeof(TextMesh)).GetComponent<TextMesh>();
		new GameObject("TextWait", typeof(TextMesh));
		var time = new GameObject("TextTime", typeof(TextMesh)).GetComponent<TextMesh>();
		new GameObject("ImageTime");
		Engine.Frames(2);

		// With no lives, the banner shows, Play is hidden and the countdown reads mm:ss no higher
		// than 01:59, while the saved wait lies in the future.
		Assert.True(GameState.bannerGameOver.Visible);
		Assert.False(play.activeSelf);
		Assert.Equal("No more lives!", title.text);
		Assert.Matches("^0[01]:[0-5][0-9]$", time.text);
		Assert.True(Storage.LoadGame().Player.WaitHealth > DateTime.Now);

		// Once the wait has passed, the next frame restores and saves full health, clears the wait
		// and shows Play.
		GameState.Player.WaitHealth = DateTime.Now.AddSeconds(-1);
		Engine.Frame();
		Assert.Equal("You won 5 lifetimes", title.text);
		Assert.True(play.activeSelf);
		Assert.Equal(GameConfig.MaxHealth, Storage.LoadGame().Player.Health);
		Assert.Equal(DateTime.MinValue, Storage.LoadGame().Player.WaitHealth);

		// A new run that loses the last life again waits again.
		GameFactory.Load();
		GameState.Player.Health = 0;
		PlayerFactory.AddWaitTime();
		Assert.True(GameState.Player.WaitHealth > DateTime.Now.AddMinutes(GameConfig.HealthPerMinute - 1));

		// Loading the main menu hides the game-over banner.
		Application.LoadLevel("MainMenu");
		Engine.Frame();
		Assert.False(GameState.bannerGameOver.Visible);
	}

	[Fact]
	public void RetryScreenAnimatesAndOffersPlayLevelsAndMenu()
	{
		NewGame();
		new GameObject("Retry", typeof(UIRetryAnimation));
		var star = new GameObject("star");
		new GameObject("heart");
		new GameObject("clock");
		// The star's scale is still changing after 20 frames. By 260 frames it has settled at 1,
		// with a full turn to 360 degrees.
		Engine.Frames(20);
		Assert.NotEqual(1f, star.transform.localScale.x);
		Engine.Frames(240);
		Assert.Equal(1f, star.transform.localScale.x);
		Assert.Equal(360f, star.transform.eulerAngles.z);

		// Each button controller gets a label child and starts for one frame before it is clicked,
		// then the loaded scene is checked in turn against 1A, GameMap and MainMenu.
		foreach (var (button, scene) in new[] { (typeof(BtnPlayController), "1A"), (typeof(BtnLevelsController), "GameMap"), (typeof(BtnMenuController), "MainMenu") })
		{
			Child(new GameObject("Btn", button), "label", 0, 0, typeof(TextMesh));
			Engine.Frame();
			Click("Btn");
			Assert.Equal(scene, Application.loadedLevelName);
		}
	}

	[Fact]
	public void FinalScreenMarksTheGameFinishedOnceInPortuguese()
	{
		Application.systemLanguage = SystemLanguage.Portuguese;
		NewGame();
		new GameObject("Loader", typeof(FinalGameLoaderController));
		var ui = new GameObject("UI", typeof(FinalGameUIController)).GetComponent<FinalGameUIController>();
		ui.textTitle = new GameObject("Title", typeof(Text)).GetComponent<Text>();
		ui.textSubtitle = new GameObject("Subtitle", typeof(Text)).GetComponent<Text>();
		ui.textMessage = new GameObject("Message", typeof(Text)).GetComponent<Text>();
		Engine.Frame();

		// The first run saves Finished, writes one remote file, clears AllowedSyncData, shows
		// Portuguese texts and loads no scene.
		Assert.True(Storage.LoadGame().Finished);
		Assert.False(GameState.AllowedSyncData);
		Assert.Single(Directory.GetFiles(Path.Combine(Application.persistentDataPath, "cognito-remote")));
		Assert.Equal("Parabéns", ui.textTitle.text);
		Assert.StartsWith("Você finalizou", ui.textSubtitle.text);
		Assert.EndsWith("Nos vemos em breve.", ui.textMessage.text);
		Assert.Null(Application.loadedLevelName);

		Application.systemLanguage = SystemLanguage.English;
		ui.textTitle.text = "Well done";
		// A second loader, with the game already finished, loads GameMap and leaves the title as
		// it was.
		new GameObject("Loader", typeof(FinalGameLoaderController));
		new GameObject("UI", typeof(FinalGameUIController)).GetComponent<FinalGameUIController>().textTitle = ui.textTitle;
		Engine.Frame();
		Assert.Equal("GameMap", Application.loadedLevelName);
		Assert.Equal("Well done", ui.textTitle.text);
	}

	[Fact]
	public void WaitPanelShowsOnTheCameraAndPausesSilently()
	{
		NewGame();
		// The camera sits at (3, 4). Show moves the panel to the camera's x and y and keeps the
		// panel's own z of 5.
		MainCamera(3, 4);
		new GameObject("PauseGame", typeof(PauseGameController));
		var music = new GameObject("UIMusic", typeof(AudioSource), typeof(MusicController)).GetComponent<AudioSource>();
		var wait = Make("WaitPanel", 0, 0, typeof(WaitPanelController)).GetComponent<WaitPanelController>();
		wait.transform.position = new Vector3(0, 0, 5);
		wait.loadingPanel = new GameObject("Panel");
		wait.loadingImage = new GameObject("Spinner");
		wait.loadingText = new GameObject("Text", typeof(TextMesh));
		Engine.Frame();
		Assert.False(wait.loadingPanel.activeSelf);
		Assert.True(music.isPlaying);

		// Showing with text turns on the panel, spinner and text, spins the spinner over frames
		// and stops the music.
		wait.Show("Aguarde", true);
		Engine.Frames(3);
		Assert.Equal(new Vector3(3, 4, 5), wait.transform.position);
		Assert.True(wait.loadingPanel.activeSelf && wait.loadingImage.activeSelf && wait.loadingText.activeSelf);
		Assert.Equal("Aguarde", wait.loadingText.GetComponent<TextMesh>().text);
		Assert.NotEqual(0f, wait.loadingImage.transform.eulerAngles.z);
		Assert.False(music.isPlaying);

		// Show without arguments hides the text. Hide turns off the panel and spinner, and the
		// music resumes after the next frame.
		wait.Show();
		Assert.False(wait.loadingText.activeSelf);
		wait.Hide();
		Engine.Frame();
		Assert.False(wait.loadingPanel.activeSelf || wait.loadingImage.activeSelf);
		Assert.True(music.isPlaying);
	}
}
