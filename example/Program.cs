using System;
using System.IO;
using UnityEngine;

/// <summary>
/// The start: the host's part of the engine. It loads the MainMenu scene, runs its frames and
/// clicks the named objects in turn.
/// </summary>
public static class Program
{
	public static void Main(string[] args)
	{
		Application.persistentDataPath = Path.Combine(AppContext.BaseDirectory, "data");
		Directory.CreateDirectory(Application.persistentDataPath);

		Application.LoadLevel("MainMenu");
		Engine.Frame();
		MainMenuScene.Build();
		// The logo lands and the share button shows after 2 s.
		Engine.Frames(150);
		Print("start");

		foreach (var name in args.Length > 0 ? args : new[] { "BtnSound", "BtnPlay" })
		{
			var target = GameObject.Find(name);
			if (target == null)
			{
				Console.WriteLine("{0}: not in scene {1}", name, Application.loadedLevelName);
				continue;
			}
			target.SendMessage("OnMouseDown");
			// The button's punch and what follows it end within a second.
			Engine.Frames(60);
			Print(name);
		}
	}

	private static void Print(string step)
	{
		Console.WriteLine("{0}: scene {1}, music {2}, sound {3}, level {4}, health {5}",
			step, Application.loadedLevelName, GameState.Game.MusicEnabled, GameState.Game.SoundEnabled,
			GameState.Level.Name, GameState.Player.Health);
	}
}
