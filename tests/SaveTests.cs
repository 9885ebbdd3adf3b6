/*
 * Checks how the game is saved and restored. Storage writes and reads the game model in the
 * persistent data folder, GameFactory and LevelFactory update GameState and persist it, and
 * PlayerFactory times the health refill. Tests change GameState directly and read it back through
 * Storage.LoadGame, so each assertion covers what was written.
 */
using System;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using Factories;
using Models;
using UnityEngine;
using Xunit;

public class SaveTests : HostTest
{
	/// <summary>
	/// A save file naming this type, which is not the game's own, must not load.
	/// </summary>
	[Serializable]
	public class Tampered : GameModel
	{
	}

	[Fact]
	public void LocalSaveReadsBackAndRefusesForeignTypes()
	{
		// Every changed field gets a non-default value, so the round trip shows it was stored
		// rather than defaulted.
		var game = new GameModel { SoundEnabled = false };
		game.Level.Set(2, 'B', true);
		game.Levels.Add(new LevelModel(2, 'B') { ScoreHistory = 70 });
		game.Player.WaitHealth = new DateTime(2026, 1, 2);
		Storage.SaveGame(game);

		var loaded = Storage.LoadGame();
		Assert.False(loaded.SoundEnabled);
		Assert.Equal("2B", loaded.Level.Name);
		Assert.Equal(70, loaded.Levels.Single().ScoreHistory);
		Assert.Equal(new DateTime(2026, 1, 2), loaded.Player.WaitHealth);

		// Overwriting the save file with a serialized subclass makes LoadGame return null instead
		// of the object.
		using (var file = File.Create(Path.Combine(Application.persistentDataPath, GameConfig.FileNameData)))
			new BinaryFormatter().Serialize(file, new Tampered());
		Assert.Null(Storage.LoadGame());

		// A NewGame after the refused load starts over at 1A with full health.
		NewGame();
		Assert.Equal("1A", GameState.Level.Name);
		Assert.Equal(GameConfig.MaxHealth, GameState.Player.Health);
		// The refused file was closed, so the new game's first save replaces it.
		GameState.Game.MusicEnabled = false;
		GameFactory.Save();
		Assert.False(Storage.LoadGame().MusicEnabled);
	}

	[Fact]
	public void CloudCopyIsSavedPreferredAndSynchronizedOnlyWhenAllowed()
	{
		NewGame();
		GameFactory.Save();
		GameState.Player.Health = 1;
		// Health 1 is written straight to Storage. NewGame after the scene change still reports
		// MaxHealth.
		Storage.SaveGame(GameState.Game);

		Application.LoadLevel("GameMap");
		Engine.Frame();
		NewGame();
		Assert.Equal(GameConfig.MaxHealth, GameState.Player.Health);

		var remote = Path.Combine(Application.persistentDataPath, "cognito-remote");
		var completed = 0;
		// While AllowedSyncData is false, SyncData neither calls the callback nor creates the
		// remote folder. Once allowed, it calls the callback once, clears the flag and writes one
		// file mentioning Health.
		LevelFactory.SyncData(() => completed++);
		Assert.False(Directory.Exists(remote));

		GameState.AllowedSyncData = true;
		LevelFactory.SyncData(() => completed++);
		Assert.Equal(1, completed);
		Assert.False(GameState.AllowedSyncData);
		Assert.Contains("Health", File.ReadAllText(Directory.GetFiles(remote).Single()));
	}

	[Fact]
	public void LevelResultsKeepTheBestScoreAndAllowSyncOnlyWhenBeaten()
	{
		NewGame();
		LevelFactory.Save(new LevelModel(1, 'A') { ScoreHistory = 50 });
		GameState.AllowedSyncData = false;

		// Only a higher score replaces the stored best and sets AllowedSyncData. A lower score of
		// 40 against 50, or a new level 1B with the default score, leaves the flag false. Levels
		// keep insertion order.
		LevelFactory.Save(new LevelModel(1, 'A') { ScoreHistory = 40 });
		Assert.Equal(50, GameState.Game.Levels.Single().ScoreHistory);
		Assert.False(GameState.AllowedSyncData);

		LevelFactory.Save(new LevelModel(1, 'B'));
		Assert.Equal(new[] { "1A", "1B" }, GameState.Game.Levels.Select(l => l.Name));
		Assert.False(GameState.AllowedSyncData);

		LevelFactory.Save(new LevelModel(1, 'A') { ScoreHistory = 70 });
		Assert.Equal(70, GameState.Game.Levels[0].ScoreHistory);
		Assert.True(GameState.AllowedSyncData);
	}

	[Fact]
	public void NextLevelAndStarThresholds()
	{
		// GetSimulateNext steps to the next period and wraps from C to the next stage's A, so 2C
		// becomes 3A. For 1A, two stars need 80, while 0 and 4 stars give 0.
		Assert.Equal("1B", new LevelModel(1, 'A').GetSimulateNext().Name);
		Assert.Equal("3A", new LevelModel(2, 'C').GetSimulateNext().Name);
		Assert.Equal(80f, new LevelModel(1, 'A').GetMinScore(2));
		Assert.Equal(0f, new LevelModel(1, 'A').GetMinScore(0));
		Assert.Equal(0f, new LevelModel(1, 'A').GetMinScore(4));
	}

	[Fact]
	public void HealthRefillsOnlyOnceTheWaitHasPassed()
	{
		NewGame();
		GameState.Player.Health = 0;
		// AddWaitTime sets a refill time in the future. UpdateHealth keeps health at 0 until that
		// time has passed, then restores MaxHealth and saves WaitHealth reset to
		// DateTime.MinValue.
		PlayerFactory.AddWaitTime();
		Assert.True(GameState.Player.WaitHealth > DateTime.Now);

		PlayerFactory.UpdateHealth();
		Assert.Equal(0, GameState.Player.Health);

		GameState.Player.WaitHealth = DateTime.Now.AddSeconds(-1);
		PlayerFactory.UpdateHealth();
		Assert.Equal(GameConfig.MaxHealth, GameState.Player.Health);
		Assert.Equal(DateTime.MinValue, Storage.LoadGame().Player.WaitHealth);
	}
}
