using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Controllers;
using Controllers.Services;
using UnityEngine;
using Xunit;

// The game's state is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts with a fresh engine, a fresh data folder and a fresh game state.
/// </summary>
public abstract class HostTest
{
	protected HostTest()
	{
		Engine.Reset();
		Application.persistentDataPath = Directory.CreateTempSubdirectory("game").FullName;
		Application.systemLanguage = SystemLanguage.English;
		Screen.width = 1920;
		Screen.height = 1080;
		Time.deltaTime = 0.02f;
		foreach (var property in typeof(GameState).GetProperties().Where(p => p.Name != "Player" && p.Name != "Level"))
			property.SetValue(null, property.PropertyType.IsValueType ? Activator.CreateInstance(property.PropertyType) : null);
		typeof(MainMenuLoader).GetField("loaded", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
	}

	protected static GameObject Make(string name, float x, float y, params Type[] components)
	{
		var gameObject = new GameObject(name, components);
		gameObject.transform.position = new Vector3(x, y, 0f);
		return gameObject;
	}

	protected static GameObject Child(GameObject parent, string name, float x, float y, params Type[] components)
	{
		var child = Make(name, x, y, components);
		child.transform.parent = parent.transform;
		return child;
	}

	/// <summary>
	/// The services every scene that saves holds: the cloud service and the sound manager.
	/// </summary>
	protected static SoundManagerController Services()
	{
		new GameObject("CognitoService", typeof(CognitoServiceController));
		var sound = new GameObject("SoundManager", typeof(SoundManagerController)).GetComponent<SoundManagerController>();
		sound.bubble = new AudioClip { name = "bubble" };
		sound.hit = new AudioClip { name = "hit" };
		sound.item = new AudioClip { name = "item" };
		return sound;
	}

	/// <summary>
	/// The services, started, and the game loaded: a new one where nothing is saved.
	/// </summary>
	protected static void NewGame()
	{
		Services();
		Engine.Frame();
		Factories.GameFactory.Load();
	}

	protected static Camera MainCamera(float x, float y)
	{
		var camera = Make("Main Camera", x, y, typeof(Camera));
		camera.tag = "MainCamera";
		return camera.GetComponent<Camera>();
	}

	/// <summary>
	/// A click on an object, then the frames for its tween and what follows it.
	/// </summary>
	protected static void Click(string name, int frames = 40)
	{
		GameObject.Find(name).SendMessage("OnMouseDown");
		Engine.Frames(frames);
	}

	protected static T Find<T>(string name)
	{
		return GameObject.Find(name).GetComponent<T>();
	}
}
