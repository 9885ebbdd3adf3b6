// Stand-in for the Unity engine's 2D physics: bodies, colliders and the two queries the game
// makes. Nothing is simulated; the host moves bodies and delivers contacts with SendMessage.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Rigidbody2D : Component
	{
		public bool isKinematic { get; set; }

		public float gravityScale { get; set; } = 1f;

		public Vector2 velocity { get; set; }

		public bool sleeping { get; private set; }

		/// <summary>
		/// The force is kept as velocity; bodies do not move by themselves.
		/// </summary>
		public void AddForce(Vector2 force)
		{
			velocity = velocity + force;
		}

		public void Sleep()
		{
			sleeping = true;
		}

		public void WakeUp()
		{
			sleeping = false;
		}
	}

	public class Collider2D : Behaviour
	{
		internal Vector2 center
		{
			get { return transform.position; }
		}

		/// <summary>
		/// Distance from the point to the collider's area, 0 inside it.
		/// </summary>
		internal virtual float Distance(Vector2 point)
		{
			return ((Vector3)(point - center)).magnitude;
		}
	}

	public class CircleCollider2D : Collider2D
	{
		public float radius { get; set; } = 0.5f;

		internal override float Distance(Vector2 point)
		{
			return Math.Max(0f, base.Distance(point) - radius * Math.Abs(transform.localScale.x));
		}
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size { get; set; } = new Vector2(1f, 1f);

		internal override float Distance(Vector2 point)
		{
			var dx = Math.Max(0f, Math.Abs(point.x - center.x) - size.x * Math.Abs(transform.localScale.x) / 2);
			var dy = Math.Max(0f, Math.Abs(point.y - center.y) - size.y * Math.Abs(transform.localScale.y) / 2);
			return (float)Math.Sqrt(dx * dx + dy * dy);
		}
	}

	/// <summary>
	/// A contact with another object, as the host delivers it.
	/// </summary>
	public class Collision2D
	{
		public Collision2D(GameObject other)
		{
			gameObject = other;
		}

		public GameObject gameObject { get; private set; }

		public Transform transform
		{
			get { return gameObject.transform; }
		}

		public Collider2D collider
		{
			get { return gameObject.GetComponent<Collider2D>(); }
		}
	}

	public struct RaycastHit2D
	{
		public Collider2D collider { get; internal set; }

		public Transform transform
		{
			get { return collider ? collider.transform : null; }
		}
	}

	public static class Physics2D
	{
		/// <summary>
		/// The first enabled collider on the mask's layers that the circle touches.
		/// </summary>
		public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask)
		{
			return Colliders().FirstOrDefault(c => (layerMask & (1 << c.gameObject.layer)) != 0 && c.Distance(point) <= radius);
		}

		/// <summary>
		/// Only the zero direction is used: the hit is the collider that contains the point.
		/// </summary>
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction)
		{
			return new RaycastHit2D { collider = Colliders().FirstOrDefault(c => c.Distance(origin) == 0f) };
		}

		private static IEnumerable<Collider2D> Colliders()
		{
			return Object.FindObjectsOfType(typeof(Collider2D)).Cast<Collider2D>().Where(c => c.enabled);
		}
	}

	public static class LayerMask
	{
		private static readonly List<string> names = new List<string> { "Default" };

		/// <summary>
		/// Each name keeps the number it was first given.
		/// </summary>
		public static int NameToLayer(string layerName)
		{
			if (!names.Contains(layerName))
				names.Add(layerName);
			return names.IndexOf(layerName);
		}
	}
}
