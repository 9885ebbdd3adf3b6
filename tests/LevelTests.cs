using System.Linq;
using Controllers;
using Factories;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelTests : HostTest
{
	/// <summary>
	/// Loads a level scene as it holds its objects: camera, limits, a platform, the player, the
	/// doors, two bubbles (a star and a heart), an item, the score canvas and the pause.
	/// </summary>
	private static GameObject Level()
	{
		// The level is loaded and one frame run before any object is made, so everything below is
		// created after the load.
		Application.LoadLevel("1A");
		Engine.Frame();
		// As the Play button leaves it.
		GameState.ResetTime = true;
		// The level saves its results, as the falling and finishing tests read back through
		// Storage, so the scene needs the services HostTest makes.
		Services();
		var camera = MainCamera(0, 0).gameObject;
		camera.AddComponent<CameraController>();
		camera.AddComponent<CameraConfigController>();
		// LimitBottom at -10 is what the falling test drops below by moving the player to y -11.
		// LimitTop at 10 is where Exit lifts the door.
		Make("LimitTop", 0, 10);
		Make("LimitBottom", 0, -10);
		Make("LimitLeft", -10, 0);
		Make("LimitRight", 100, 0);
		var platform = Make("Platform", 0, 0, typeof(BoxCollider2D));
		// NameToLayer numbers a name once and keeps it, so the platform gets the same layer in
		// every test.
		platform.layer = LayerMask.NameToLayer("Platform");
		// Centred at 0 and 200 wide, the platform spans x -100 to 100 with its top edge at y 0.5.
		// For the Ground point (0, 0.5), BoxCollider2D.Distance gives dy = max(0, 0.5 - 1/2) = 0,
		// so a circle query on this layer touches it.
		platform.GetComponent<BoxCollider2D>().size = new Vector2(200, 1);

		// Both colliders are on the player because the tests check them apart: the box is off
		// while the player rides the entry door, the circle is on once released, and death turns
		// both off.
		var player = Make("Player", 0, 1, typeof(Rigidbody2D), typeof(CircleCollider2D), typeof(BoxCollider2D), typeof(PlayerController));
		player.tag = "Player";
		// Child sets the world position before parenting, so Ground sits half a unit below the
		// player's centre, on the platform's top edge.
		Child(player, "Ground", 0, 0.5f);
		Child(player, "Right", 0.6f, 1);
		var controller = player.GetComponent<PlayerController>();
		// The tests read the death flag through GetComponentInChildren<Animator>, which finds this
		// sprite's Animator.
		controller.spritePlayer = Child(player, "Sprite", 0, 1, typeof(Animator)).transform;
		// With 0.02 s frames, 50 frames are 1 s, so speed 2 gives the x of about 2 that the first
		// test expects. The jump force shows up unchanged as velocity.y, because AddForce adds the
		// force to the velocity.
		controller.moveSpeed = 2;
		controller.jumpForce = 300;
		Make("EntryDoor", 0, 3, typeof(Rigidbody2D), typeof(BoxCollider2D), typeof(EntryDoorController));
		// The exit door starts kinematic; Exit expects it to be dynamic once the player is on it.
		Make("ExitDoor", 50, 1, typeof(Rigidbody2D), typeof(BoxCollider2D), typeof(ExitDoorController)).GetComponent<Rigidbody2D>().isKinematic = true;
		Make("heartScore", -4, 4);
		Make("starScore", 4, 4);

		// The star bubble is worth 40, the score the first test expects after bursting it. The
		// heart is worth 0 and is expected to stay kinematic.
		Bubble("Bubble", 5, "ItemStar", 40);
		Bubble("Heart", 6, "ItemHeart", 0);
		// Child returns the child, so .transform.parent reaches back to Item to set the 60 points
		// the item test expects.
		Child(Make("Item", 8, 1, typeof(CircleCollider2D), typeof(GameItemController)), "item", 8, 1).transform.parent.GetComponent<GameItemController>().score = 60;
		// The first test expects this texture offset at 0 during entry and above 0 after running.
		Make("Background", 0, 0, typeof(Renderer), typeof(OffsetScroller)).GetComponent<OffsetScroller>().speed = 1;
		new GameObject("GameMusic", typeof(AudioSource), typeof(MusicGameController));

		var canvas = new GameObject("CanvasGame", typeof(RectTransform), typeof(Canvas));
		var score = Child(canvas, "PanelScore", 0, 0, typeof(RectTransform), typeof(ScoreManagerController)).GetComponent<ScoreManagerController>();
		score.Score = Child(canvas, "Score", 0, 0, typeof(Text)).GetComponent<Text>();
		score.Health = Child(canvas, "Health", 0, 0, typeof(Text)).GetComponent<Text>();
		score.Time = Child(canvas, "Time", 0, 0, typeof(Text)).GetComponent<Text>();
		// With a 60 s level, 100 frames of 0.02 s leave about 58 s on the clock, as the
		// score-panel test checks.
		score.levelTime = 60;
		// The pause panel starts hidden; the pause test expects pausing to show it and resuming to
		// hide it again.
		Child(canvas, "PanelPause", 0, 0, typeof(RectTransform)).SetActive(false);
		Child(canvas, "Panel", 0, 0, typeof(RectTransform));
		new GameObject("PauseGame", typeof(PauseGameController));
		return player;
	}

	private static void Bubble(string name, float x, string item, long score)
	{
		// Each bubble is tagged and scored; its "item" child carries the tag of what it holds, and
		// the first test expects both children gone after a burst.
		var bubble = Make(name, x, 2, typeof(Rigidbody2D), typeof(CircleCollider2D), typeof(BubbleController));
		bubble.tag = "Bubble";
		bubble.GetComponent<BubbleController>().score = score;
		Child(bubble, "item", x, 2).tag = item;
		Child(bubble, "bubble", x, 2);
	}

	/// <summary>
	/// The level up to the run: the entry door is tapped and the player lands on the platform.
	/// </summary>
	private static GameObject Run()
	{
		var player = Level();
		Engine.Frame();
		// Tapping the door frees the player; the position is then reset to (0, 1) so Ground is on
		// the platform top and the next frame switches GameState.FaseStatus to Run.
		Click("EntryDoor", 1);
		player.transform.position = new Vector3(0, 1, 0);
		Engine.Frame();
		return player;
	}

	/// <summary>
	/// A mouse click at a world point, through the camera, and the frame that takes it.
	/// </summary>
	private static void Tap(Vector3 world)
	{
		var camera = Camera.main;
		var position = camera.transform.position;
		var rect = camera.rect;
		// Inverts an orthographic camera: the offset from the camera over the view size (2 *
		// orthographicSize * aspect wide, 2 * orthographicSize high) plus 0.5 is the fraction
		// across the camera's view, placed inside its rect and scaled to pixels. With the camera
		// at x 0 and rect x 0.21875, width 0.5625, a point at x 0 maps to (0.21875 + 0.5625 * 0.5)
		// * 1920 = 960.
		Engine.MouseDown(new Vector3(
			(rect.x + rect.width * ((world.x - position.x) / (2 * camera.orthographicSize * camera.aspect) + 0.5f)) * Screen.width,
			(rect.y + rect.height * ((world.y - position.y) / (2 * camera.orthographicSize) + 0.5f)) * Screen.height));
		Engine.Frame();
	}

	[Fact]
	public void PlayerEntersRunsJumpsAndBurstsBubbles()
	{
		var player = Level();
		var body = player.GetComponent<Rigidbody2D>();
		var background = Find<Renderer>("Background").material;
		Engine.Frames(5);
		Assert.Same(GameObject.Find("EntryDoor").transform, player.transform.parent);
		Assert.Equal(8f, player.transform.position.y);
		Assert.True(body.isKinematic && !player.GetComponent<BoxCollider2D>().enabled);
		Assert.Equal(FaseStatus.Entry, GameState.FaseStatus);
		Assert.Equal(0f, background.GetTextureOffset("_MainTex").x);
		// A 0.5625-wide view centred on the 1920 by 1080 screen starts at (1 - 0.5625) / 2 =
		// 0.21875.
		Assert.Equal(0.5625f, Camera.main.rect.width);
		Assert.Equal(0.21875f, Camera.main.rect.x);

		Click("EntryDoor", 1);
		Assert.Null(player.transform.parent);
		Assert.False(body.isKinematic || !player.GetComponent<CircleCollider2D>().enabled);
		player.transform.position = new Vector3(0, 1, 0);
		Engine.Frame();
		Assert.Equal(FaseStatus.Run, GameState.FaseStatus);
		Engine.Frames(50);
		Assert.Equal(2f, player.transform.position.x, 1);
		Assert.Equal(player.transform.position.x, Camera.main.transform.position.x, 1);
		Assert.True(background.GetTextureOffset("_MainTex").x > 0);
		Assert.False(Find<Rigidbody2D>("Bubble").isKinematic);
		Assert.True(Find<Rigidbody2D>("Heart").isKinematic);

		// Raycast with a zero direction hits the collider holding the point, so this tap lands on
		// a box tagged ButtonConfig, and the player is expected not to jump.
		Make("Config", 1, 3, typeof(BoxCollider2D)).tag = "ButtonConfig";
		Tap(new Vector3(1, 3));
		Assert.Equal(0f, body.velocity.y);

		var bubble = GameObject.Find("Bubble");
		// The bubble's circle of radius 0.5 contains its own centre, so the tap hits it.
		Tap(bubble.transform.position);
		Assert.Equal(40, GameState.Player.Score);
		Assert.Equal(40f, GameState.MarketScore);
		Engine.Frames(10);
		Assert.Null(bubble.transform.Find("item"));
		Assert.Null(bubble.transform.Find("bubble"));

		// A tap on empty space above the player is expected to jump.
		Tap(new Vector3(player.transform.position.x, 4));
		Assert.Equal(300f, body.velocity.y);
	}

	[Fact]
	public void ItemsEnemiesAndEffectBubblesDoTheirPart()
	{
		var player = Run();
		GameObject.Find("Item").SendMessage("OnTriggerEnter2D", player.GetComponent<CircleCollider2D>());
		Engine.Frames(10);
		Assert.Equal(60, GameState.Player.Score);
		Assert.Equal(60f, GameState.MarketScore);
		Assert.Null(GameObject.Find("Item"));

		var flight = Make("Flight", 0, 3, typeof(EnemyBasicFlightController));
		var flying = flight.GetComponent<EnemyBasicFlightController>();
		flying.left = Make("FlightLeft", -2, 3);
		flying.right = Make("FlightRight", 2, 3);
		flying.moveSpeed = 1;
		flying.score = 10;
		Engine.Frames(53);
		Assert.InRange(flight.transform.position.x, 1.5f, 2f);
		Assert.Equal(-1f, flight.transform.localScale.x);
		Engine.Frames(51);
		Assert.InRange(flight.transform.position.x, -2f, -1.5f);
		Assert.Equal(1f, flight.transform.localScale.x);
		// Touching the flying enemy costs its 10 points: 60 becomes 50.
		flight.SendMessage("OnCollisionEnter2D", new Collision2D(player));
		Assert.Equal(50, GameState.Player.Score);

		var effect = Make("Effect", 0, 5, typeof(Rigidbody2D), typeof(BubbleEffectOnlyController));
		var bubble = effect.GetComponent<BubbleEffectOnlyController>();
		bubble.limitTop = Make("Top", 0, 9);
		bubble.limitBottom = Make("Bottom", 0, -4);
		bubble.limitLeft = Make("Left", -3, 0);
		bubble.limitRight = Make("Right", 3, 0);
		Engine.Frame();
		// Moved above the top limit at 9, the effect bubble is expected to wrap to the bottom
		// limit at -4.
		effect.transform.position = new Vector3(0, 9.5f, 0);
		Engine.Frame();
		Assert.Equal(-4f, effect.transform.position.y);
		Assert.InRange(effect.transform.position.x, -3f, 3f);
		effect.transform.position = new Vector3(1, 2, 0);
		// A click on the effect bubble is also expected to send it to the bottom and keep it
		// active.
		effect.SendMessage("OnMouseDown");
		Assert.Equal(-4f, effect.transform.position.y);
		Assert.True(effect.activeSelf);

		var walker = Make("Walker", 0, 1, typeof(EnemyBasicWalkController)).GetComponent<EnemyBasicWalkController>();
		walker.left = Make("WalkLeft", 10, 1);
		walker.right = Make("WalkRight", 14, 1);
		walker.moveSpeed = 1;
		Engine.Frames(55);
		Assert.InRange(walker.transform.position.x, 13.5f, 14f);
		Assert.Equal(-1f, walker.transform.localScale.x);
		// Touching a walker kills the player: the dead flag is set and both colliders are off.
		walker.gameObject.SendMessage("OnCollisionEnter2D", new Collision2D(player));
		Assert.True(player.GetComponentInChildren<Animator>().GetBool("dead"));
		Assert.False(player.GetComponent<BoxCollider2D>().enabled || player.GetComponent<CircleCollider2D>().enabled);
	}

	[Fact]
	public void ScorePanelTakesTheResetsAndTheClockRunsOut()
	{
		NewGame();
		GameState.Player.Score = 99;
		GameState.Player.Health = 2;
		GameState.MarketScore = 30;
		// Run is expected to apply all three resets and then clear the flags.
		GameState.ResetScore = GameState.ResetLife = GameState.ResetTime = true;
		var player = Run();

		Assert.Equal(0, GameState.Player.Score);
		Assert.Equal(0f, GameState.MarketScore);
		Assert.Equal(GameConfig.MaxHealth, GameState.Player.Health);
		Assert.Equal(100, GameState.MaxScore);
		Assert.Equal(1f, GameState.MarketSlice);
		Assert.False(GameState.ResetScore || GameState.ResetLife || GameState.ResetTime);
		Engine.Frames(100);
		Assert.InRange(GameState.CurrentTime, 57.9f, 58.1f);
		Assert.Equal(((int)GameState.CurrentTime).ToString(), Find<Text>("Time").text);
		Assert.Equal("5", Find<Text>("Health").text);
		Assert.Equal("0", Find<Text>("Score").text);

		// With the start time at 1, the clock runs out within two frames and the player is
		// expected to die.
		GameState.StartTime = 1;
		Engine.Frames(2);
		Assert.True(player.GetComponentInChildren<Animator>().GetBool("dead"));
		Assert.False(player.GetComponent<BoxCollider2D>().enabled);
	}

	[Fact]
	public void PauseStopsEverythingAndTheClock()
	{
		var player = Run();
		var flight = Make("Flight", 0, 3, typeof(EnemyBasicFlightController)).GetComponent<EnemyBasicFlightController>();
		flight.left = Make("FlightLeft", -2, 3);
		flight.right = Make("FlightRight", 2, 3);
		flight.moveSpeed = 5;
		Engine.Frames(50);
		var music = Find<AudioSource>("GameMusic");
		var pause = Find<PauseGameController>("PauseGame");
		var time = GameState.CurrentTime;
		var at = flight.transform.position;

		// While paused, 100 frames change nothing: the enemy, the clock and the music stay still
		// and the other panels are gone.
		pause.Pause(true);
		Engine.Frames(100);
		var panel = GameObject.Find("PanelPause");
		Assert.True(panel.activeSelf);
		var home = panel.transform.position;
		Assert.Null(GameObject.Find("PanelScore"));
		Assert.Null(GameObject.Find("Panel"));
		Assert.True(player.GetComponent<Rigidbody2D>().sleeping);
		Assert.False(music.isPlaying);
		Assert.Equal(at, flight.transform.position);
		Assert.Equal(time, GameState.CurrentTime);

		pause.Resume();
		// The panel is still shown 25 frames after resuming and gone by 55, so it takes some
		// frames to leave.
		Engine.Frames(25);
		Assert.True(panel.activeSelf);
		Engine.Frames(30);
		Assert.False(panel.activeSelf);
		Assert.NotNull(GameObject.Find("PanelScore"));
		Assert.NotNull(GameObject.Find("Panel"));
		Assert.False(player.GetComponent<Rigidbody2D>().sleeping);
		Assert.True(music.isPlaying);
		Assert.NotEqual(at, flight.transform.position);
		// The clock runs only after resuming: 55 frames of 0.02 s are 1.1 s, inside the range
		// checked.
		Assert.InRange(GameState.CurrentTime, time - 1.2f, time - 1f);
		pause.Pause(true);
		Engine.Frames(60);
		// A second pause brings the panel back to where the first one left it.
		Assert.Equal(home, panel.transform.position);
		pause.Resume();
		Engine.Frames(60);

		// The silent pause puts the player to sleep without showing any panel.
		pause.PauseSilent();
		Assert.Null(GameObject.Find("PanelPause"));
		Assert.True(player.GetComponent<Rigidbody2D>().sleeping);
		pause.ResumeSilent();
		Assert.False(player.GetComponent<Rigidbody2D>().sleeping);
	}

	[Fact]
	public void TipsShowOnceInOrderAndAreSaved()
	{
		// The system language selects the tip texts, as the Portuguese time tip checked below
		// shows.
		Application.systemLanguage = SystemLanguage.Portuguese;
		var player = Level();
		var tips = new GameObject("Tips", typeof(WelcomeTipUIController)).GetComponent<WelcomeTipUIController>();
		var boxes = new[] { "Jump", "Point", "Star", "Time" }.Select(name =>
		{
			var box = new GameObject("tip" + name, typeof(RectTransform), typeof(Text));
			box.SetActive(false);
			return box;
		}).ToArray();
		tips.tipJump = (RectTransform)boxes[0].transform;
		tips.tipPoint = (RectTransform)boxes[1].transform;
		tips.tipStar = (RectTransform)boxes[2].transform;
		tips.tipTime = (RectTransform)boxes[3].transform;
		tips.tipJumpText = boxes[0].GetComponent<Text>();
		tips.tipPointText = boxes[1].GetComponent<Text>();
		tips.tipStarText = boxes[2].GetComponent<Text>();
		tips.tipTimeText = boxes[3].GetComponent<Text>();
		Engine.Frame();
		Click("EntryDoor", 1);
		player.transform.position = new Vector3(0, 1, 0);
		Engine.Frames(2);

		Assert.True(boxes[0].activeSelf);
		Assert.False(player.activeSelf);
		Assert.Equal("Nunca pare, você tem pouco tempo.", tips.tipTimeText.text);
		// Each tip call hides the current tip and shows the next; the last one brings the player
		// back and saves ShowHelp.
		tips.TipJump();
		tips.TipPoint();
		tips.TipStar();
		Assert.Equal(new[] { false, false, false, true }, boxes.Select(b => b.activeSelf));
		tips.TipTime();
		Assert.False(boxes[3].activeSelf);
		Assert.True(player.activeSelf);
		Assert.True(Storage.LoadGame().Level.ShowHelp);

		Application.systemLanguage = SystemLanguage.English;
		// On a reload with ShowHelp saved, the first tip is expected to stay hidden.
		Application.LoadLevel("1A");
		Engine.Frame();
		new GameObject("Tips", typeof(WelcomeTipUIController)).GetComponent<WelcomeTipUIController>().tipJump = (RectTransform)boxes[0].transform;
		Engine.Frames(2);
		Assert.False(boxes[0].activeSelf);
	}

	[Fact]
	public void FallingCostsALifeThenTheLastOneEndsTheGame()
	{
		var player = Run();
		// With 2 lives, a fall below LimitBottom sends the game to GameRetry with 1 life saved;
		// the next fall takes the last life and leads to GameOver.
		GameState.Player.Health = 2;
		player.transform.position = new Vector3(0, -11, 0);
		Engine.Frame();
		Assert.Equal("GameRetry", Application.loadedLevelName);
		Assert.Equal(1, Storage.LoadGame().Player.Health);

		player = Run();
		player.transform.position = new Vector3(0, -11, 0);
		Engine.Frame();
		Assert.Equal("GameOver", Application.loadedLevelName);
		Assert.Equal(0, GameState.Player.Health);
	}

	/// <summary>
	/// The player reaches the exit door with its score, and the door carries it to the top.
	/// </summary>
	private static void Exit(long score)
	{
		var player = Run();
		GameState.Player.Score = score;
		// Both scores are set because the level result is judged on them.
		GameState.MarketScore = score;
		var door = GameObject.Find("ExitDoor");
		door.SendMessage("OnCollisionEnter2D", new Collision2D(player));
		Assert.Equal(FaseStatus.Exiting, GameState.FaseStatus);
		Assert.False(player.GetComponent<CircleCollider2D>().enabled);
		// 55 frames let the door finish its exiting phase before it is moved to the top limit.
		Engine.Frames(55);
		Assert.Equal(FaseStatus.Exit, GameState.FaseStatus);
		Assert.Same(door.transform, player.transform.parent);
		Assert.False(door.GetComponent<Rigidbody2D>().isKinematic);
		door.transform.position = new Vector3(50, 10, 0);
		Engine.Frames(2);
	}

	[Fact]
	public void FinishingALevelStoresTheResultAndUnlocksTheNext()
	{
		Exit(70);
		Assert.Equal("GameRetry", Application.loadedLevelName);
		var level = GameState.Game.Levels.Single(l => l.Name == "1A");
		// A score of 70 is expected to store a level score of 100, keep 70 as its history, unlock
		// 1B and save 1B as the current level.
		Assert.Equal(100, level.Score);
		Assert.Equal(70, level.ScoreHistory);
		Assert.True(GameState.Game.Levels.Single(l => l.Name == "1B").Enabled);
		Assert.Equal("1B", Storage.LoadGame().Level.Name);
		Assert.False(GameState.AllowedSyncData);

		// With only 30 points, 1C is not unlocked and the game goes to GameRetry again.
		Exit(30);
		Assert.Equal("1B", GameState.Level.Name);
		Assert.DoesNotContain(GameState.Game.Levels, l => l.Name == "1C");
		Assert.Equal("GameRetry", Application.loadedLevelName);

		// The unlocked level keeps the difficulty that the allowed levels give it.
		GameState.Level.Set(2, 'C', true);
		Exit(70);
		Assert.Equal("3A", Storage.LoadGame().Level.Name);
		Assert.Equal(2, Storage.LoadGame().Level.Difficulty);

		GameState.Level.Set(6, 'C', true);
		// From this level, finishing leads to the FinalGame scene.
		Exit(70);
		Assert.Equal("FinalGame", Application.loadedLevelName);
	}
}
