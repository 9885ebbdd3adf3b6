// Stand-in for the Unity engine's plain components: camera, audio, renderers, sprites, text mesh,
// canvas and animator. They hold what the scripts set, so it can be read back.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float orthographicSize { get; set; } = 5f;

		public Rect rect { get; set; } = new Rect(0, 0, 1, 1);

		/// <summary>
		/// The active camera tagged MainCamera.
		/// </summary>
		public static Camera main
		{
			get { return GameObject.FindGameObjectsWithTag("MainCamera").Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c); }
		}

		/// <summary>
		/// Width over height of the camera's viewport on the screen.
		/// </summary>
		public float aspect
		{
			get { return Screen.width * rect.width / (Screen.height * rect.height); }
		}

		/// <summary>
		/// Orthographic: the viewport spans 2 * orthographicSize in height around the camera.
		/// </summary>
		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			var nx = (position.x - rect.x * Screen.width) / (rect.width * Screen.width) - 0.5f;
			var ny = (position.y - rect.y * Screen.height) / (rect.height * Screen.height) - 0.5f;
			var camera = transform.position;
			return new Vector3(camera.x + nx * 2 * orthographicSize * aspect, camera.y + ny * 2 * orthographicSize, camera.z + position.z);
		}
	}

	public class AudioClip : Object
	{
	}

	public class AudioSource : Behaviour
	{
		/// <summary>
		/// Every clip played, in order, by any source.
		/// </summary>
		public static readonly List<AudioClip> played = new List<AudioClip>();

		public AudioClip clip { get; set; }

		public bool isPlaying { get; private set; }

		public void Play()
		{
			isPlaying = true;
			played.Add(clip);
		}

		public void Pause()
		{
			isPlaying = false;
		}

		public void PlayOneShot(AudioClip clip)
		{
			played.Add(clip);
		}

		public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
		{
			played.Add(clip);
		}
	}

	public class Material : Object
	{
		private readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();

		public Color color { get; set; } = Color.white;

		public void SetTextureOffset(string name, Vector2 offset)
		{
			offsets[name] = offset;
		}

		public Vector2 GetTextureOffset(string name)
		{
			return offsets.TryGetValue(name, out var offset) ? offset : Vector2.zero;
		}
	}

	public class Renderer : Component
	{
		public Material material { get; set; } = new Material();
	}

	public class Sprite : Object
	{
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite { get; set; }
	}

	public class TextMesh : Component
	{
		public string text { get; set; }

		public float characterSize { get; set; } = 1f;
	}

	public class Canvas : Behaviour
	{
	}

	public class Animator : Behaviour
	{
		private readonly Dictionary<string, object> values = new Dictionary<string, object>();

		/// <summary>
		/// Every trigger set, in order.
		/// </summary>
		public readonly List<string> triggers = new List<string>();

		public void SetTrigger(string name)
		{
			triggers.Add(name);
		}

		public void SetFloat(string name, float value)
		{
			values[name] = value;
		}

		public void SetBool(string name, bool value)
		{
			values[name] = value;
		}

		public float GetFloat(string name)
		{
			return values.TryGetValue(name, out var value) ? (float)value : 0f;
		}

		public bool GetBool(string name)
		{
			return values.TryGetValue(name, out var value) && (bool)value;
		}
	}
}
