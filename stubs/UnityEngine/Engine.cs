// Stand-in for the Unity engine's host side: the frame loop, time, input, screen and the
// application. Engine is the one class Unity does not have: the host (a test or the start in
// example/) builds a scene from the game's classes, sets the input and runs frames with it.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal class Timer
		{
			public MonoBehaviour behaviour;
			public string method;
			public float due;
		}

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> pending = new List<MonoBehaviour>();
		internal static readonly List<Object> destroyQueue = new List<Object>();
		internal static readonly List<Timer> invokes = new List<Timer>();
		internal static string levelToLoad;

		/// <summary>
		/// Runs one frame: Awake then Start of the behaviours added since the last frame,
		/// FixedUpdate and Update, tweens, Invoke timers; then the destroys and a pending
		/// LoadLevel.
		/// </summary>
		public static void Frame()
		{
			Time.time += Time.deltaTime;
			Time.realtimeSinceStartup += Time.deltaTime;

			var ready = pending.Where(b => b && b.gameObject.activeInHierarchy).ToList();
			foreach (var behaviour in ready.Where(b => !b.awoken))
			{
				behaviour.awoken = true;
				Call(behaviour, "Awake", null);
			}
			foreach (var behaviour in ready.Where(b => b && b.enabled && b.gameObject.activeInHierarchy))
			{
				pending.Remove(behaviour);
				behaviour.started = true;
				Call(behaviour, "Start", null);
			}

			RunAll("FixedUpdate");
			RunAll("Update");
			iTween.Tick(Time.deltaTime);

			foreach (var timer in invokes.Where(t => t.due <= Time.time).ToList())
			{
				invokes.Remove(timer);
				if (timer.behaviour)
					Call(timer.behaviour, timer.method, null);
			}

			Input.Clear();
			DestroyQueued();

			if (levelToLoad != null)
			{
				foreach (var gameObject in objects.Where(o => o && !o.keptOnLoad && o.transform.parent == null).ToList())
					Object.Destroy(gameObject);
				DestroyQueued();
				Application.loadedLevelName = levelToLoad;
				Time.levelLoadTime = Time.time;
				levelToLoad = null;
			}
		}

		public static void Frames(int count)
		{
			for (int i = 0; i < count; i++)
				Frame();
		}

		/// <summary>
		/// Clears objects, time, input, timers and tweens, so each test starts fresh.
		/// </summary>
		public static void Reset()
		{
			foreach (var gameObject in objects)
			{
				gameObject.destroyed = true;
				gameObject.components.ForEach(c => c.destroyed = true);
			}
			objects.Clear();
			pending.Clear();
			destroyQueue.Clear();
			invokes.Clear();
			levelToLoad = null;
			iTween.tweens.Clear();
			Input.Clear();
			Time.time = Time.realtimeSinceStartup = Time.levelLoadTime = 0;
			Application.loadedLevelName = null;
			Application.isQuitting = false;
			AudioSource.played.Clear();
		}

		/// <summary>
		/// Presses a key for the next frame.
		/// </summary>
		public static void KeyDown(KeyCode key)
		{
			Input.keys.Add(key);
		}

		/// <summary>
		/// Presses the left mouse button at a screen position for the next frame.
		/// </summary>
		public static void MouseDown(Vector3 screenPosition)
		{
			Input.mouseDown = true;
			Input.mousePosition = screenPosition;
		}

		/// <summary>
		/// Begins a touch at a screen position for the next frame.
		/// </summary>
		public static void Touch(Vector2 screenPosition)
		{
			Input.touches.Add(new Touch { phase = TouchPhase.Began, position = screenPosition });
		}

		internal static bool Call(MonoBehaviour behaviour, string methodName, object value)
		{
			for (var type = behaviour.GetType(); type != null && type != typeof(MonoBehaviour); type = type.BaseType)
			{
				var method = type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(m => m.Name == methodName && m.GetParameters().Length <= 1);
				if (method != null)
				{
					method.Invoke(behaviour, method.GetParameters().Length == 1 ? new[] { value } : null);
					return true;
				}
			}
			return false;
		}

		private static void RunAll(string methodName)
		{
			foreach (var gameObject in objects.ToList())
				foreach (var behaviour in gameObject.components.OfType<MonoBehaviour>().ToList())
					if (behaviour && behaviour.started && behaviour.enabled && gameObject.activeInHierarchy)
						Call(behaviour, methodName, null);
		}

		private static void DestroyQueued()
		{
			while (destroyQueue.Count > 0)
			{
				var value = destroyQueue[0];
				destroyQueue.RemoveAt(0);
				if (!value)
					continue;
				var gameObject = value as GameObject;
				if (gameObject)
				{
					foreach (var child in gameObject.transform.children.ToList())
						destroyQueue.Add(child.gameObject);
					foreach (var component in gameObject.components.ToList())
						DestroyComponent(component);
					gameObject.destroyed = true;
					objects.Remove(gameObject);
				}
				else
				{
					((Component)value).gameObject.components.Remove((Component)value);
					DestroyComponent((Component)value);
				}
			}
		}

		private static void DestroyComponent(Component component)
		{
			var behaviour = component as MonoBehaviour;
			if (behaviour && behaviour.started)
				Call(behaviour, "OnDestroy", null);
			component.destroyed = true;
		}
	}

	public static class Time
	{
		internal static float levelLoadTime;

		public static float deltaTime { get; set; } = 0.02f;

		public static float time { get; internal set; }

		public static float realtimeSinceStartup { get; internal set; }

		public static float timeSinceLevelLoad
		{
			get { return time - levelLoadTime; }
		}
	}

	public enum KeyCode
	{
		None,
		Escape
	}

	public enum TouchPhase
	{
		Began,
		Moved,
		Stationary,
		Ended,
		Canceled
	}

	public struct Touch
	{
		public TouchPhase phase { get; set; }

		public Vector2 position { get; set; }
	}

	/// <summary>
	/// Input of the current frame, set by the host through Engine.
	/// </summary>
	public static class Input
	{
		internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
		internal static readonly List<Touch> touches = new List<Touch>();
		internal static bool mouseDown;

		public static Vector3 mousePosition { get; internal set; }

		public static int touchCount
		{
			get { return touches.Count; }
		}

		public static Touch GetTouch(int index)
		{
			return touches[index];
		}

		public static bool GetKeyDown(KeyCode key)
		{
			return keys.Contains(key);
		}

		public static bool GetMouseButtonDown(int button)
		{
			return button == 0 && mouseDown;
		}

		internal static void Clear()
		{
			keys.Clear();
			touches.Clear();
			mouseDown = false;
		}
	}

	public static class Screen
	{
		public static int width { get; set; } = 1920;

		public static int height { get; set; } = 1080;
	}

	public enum SystemLanguage
	{
		English,
		Portuguese
	}

	public static class Application
	{
		public static string loadedLevelName { get; internal set; }

		public static bool isQuitting { get; internal set; }

		public static SystemLanguage systemLanguage { get; set; } = SystemLanguage.English;

		public static string persistentDataPath { get; set; } = ".";

		/// <summary>
		/// The scene changes at the end of the frame.
		/// </summary>
		public static void LoadLevel(string name)
		{
			Engine.levelToLoad = name;
		}

		public static void Quit()
		{
			isQuitting = true;
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.Error.WriteLine(message);
		}
	}
}
