// Stand-in for the Unity engine's object model (UnityEngine.Object, GameObject, Component,
// Behaviour, MonoBehaviour, Transform, RectTransform). Unity itself does not run here; this keeps
// its names and the behaviour the game's scripts rely on, driven by the frame loop in Engine.cs.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public enum SendMessageOptions
	{
		RequireReceiver,
		DontRequireReceiver
	}

	/// <summary>
	/// Base of everything the engine owns. A destroyed object compares equal to null and converts
	/// to false.
	/// </summary>
	public class Object
	{
		private string _name;

		internal bool destroyed;

		public virtual string name
		{
			get { return _name; }
			set { _name = value; }
		}

		public static implicit operator bool(Object value)
		{
			return !ReferenceEquals(value, null) && !value.destroyed;
		}

		public static bool operator ==(Object a, Object b)
		{
			if (!a || !b)
				return !a && !b;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public override bool Equals(object other)
		{
			return other is Object && this == (Object)other;
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		/// <summary>
		/// Takes effect at the end of the frame; a GameObject takes its children with it.
		/// </summary>
		public static void Destroy(Object value)
		{
			if (value)
				Engine.destroyQueue.Add(value);
		}

		public static void DontDestroyOnLoad(Object value)
		{
			var gameObject = value as GameObject ?? (value as Component)?.gameObject;
			if (gameObject)
				gameObject.keptOnLoad = true;
		}

		public static T FindObjectOfType<T>() where T : Object
		{
			return (T)FindObjectsOfType(typeof(T)).FirstOrDefault();
		}

		/// <summary>
		/// Active objects only; the array is typed as the type asked for.
		/// </summary>
		public static Object[] FindObjectsOfType(Type type)
		{
			var found = new List<Object>();
			foreach (var gameObject in Engine.objects.Where(o => o && o.activeInHierarchy))
			{
				if (type.IsAssignableFrom(typeof(GameObject)))
					found.Add(gameObject);
				else
					found.AddRange(gameObject.components.Where(c => c && type.IsInstanceOfType(c)));
			}
			var array = (Object[])Array.CreateInstance(type, found.Count);
			found.CopyTo(array);
			return array;
		}
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool keptOnLoad;
		private bool active = true;

		/// <summary>
		/// A RectTransform among the components takes the place of the Transform.
		/// </summary>
		public GameObject(string name, params Type[] components)
		{
			this.name = name;
			tag = "Untagged";
			var transformType = components.FirstOrDefault(t => typeof(Transform).IsAssignableFrom(t)) ?? typeof(Transform);
			AddComponent(transformType);
			foreach (var type in components.Where(t => t != transformType))
				AddComponent(type);
			Engine.objects.Add(this);
		}

		public string tag { get; set; }

		public int layer { get; set; }

		public Transform transform
		{
			get { return (Transform)components[0]; }
		}

		public GameObject gameObject
		{
			get { return this; }
		}

		public bool activeSelf
		{
			get { return active; }
		}

		public bool activeInHierarchy
		{
			get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			active = value;
		}

		public Component AddComponent(Type type)
		{
			var component = (Component)Activator.CreateInstance(type);
			component.gameObject = this;
			components.Add(component);
			if (component is MonoBehaviour)
				Engine.pending.Add((MonoBehaviour)component);
			return component;
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public T GetComponent<T>()
		{
			return components.Where(c => c).OfType<T>().FirstOrDefault();
		}

		public T GetComponentInChildren<T>()
		{
			return GetComponentsInChildren<T>().FirstOrDefault();
		}

		public T[] GetComponentsInChildren<T>()
		{
			return GetComponentsInChildren<T>(false);
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			if (!includeInactive && !activeInHierarchy)
				return new T[0];
			var found = components.Where(c => c).OfType<T>().ToList();
			foreach (var child in transform.children)
				found.AddRange(child.gameObject.GetComponentsInChildren<T>(includeInactive));
			return found.ToArray();
		}

		public T GetComponentInParent<T>()
		{
			for (var current = transform; current != null; current = current.parent)
			{
				var component = current.gameObject.GetComponent<T>();
				if (component != null)
					return component;
			}
			return default(T);
		}

		public static GameObject Find(string name)
		{
			return Engine.objects.FirstOrDefault(o => o && o.activeInHierarchy && o.name == name);
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			return FindGameObjectsWithTag(tag).FirstOrDefault();
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			return Engine.objects.Where(o => o && o.activeInHierarchy && o.tag == tag).ToArray();
		}

		public void SendMessage(string methodName)
		{
			SendMessage(methodName, null, SendMessageOptions.RequireReceiver);
		}

		public void SendMessage(string methodName, object value)
		{
			SendMessage(methodName, value, SendMessageOptions.RequireReceiver);
		}

		/// <summary>
		/// Calls the named method, private ones too, on each MonoBehaviour of this object, looked
		/// up from the most derived class up.
		/// </summary>
		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			if (!this || !activeInHierarchy)
				return;
			var received = false;
			foreach (var behaviour in components.OfType<MonoBehaviour>().ToList())
				received |= behaviour && Engine.Call(behaviour, methodName, value);
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.Log("SendMessage " + methodName + " has no receiver!");
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform
		{
			get { return gameObject.transform; }
		}

		public override string name
		{
			get { return gameObject.name; }
			set { gameObject.name = value; }
		}

		public string tag
		{
			get { return gameObject.tag; }
			set { gameObject.tag = value; }
		}

		public T GetComponent<T>()
		{
			return gameObject.GetComponent<T>();
		}

		public T GetComponentInChildren<T>()
		{
			return gameObject.GetComponentInChildren<T>();
		}

		public T[] GetComponentsInChildren<T>()
		{
			return gameObject.GetComponentsInChildren<T>();
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			return gameObject.GetComponentsInChildren<T>(includeInactive);
		}

		public T GetComponentInParent<T>()
		{
			return gameObject.GetComponentInParent<T>();
		}
	}

	public class Behaviour : Component
	{
		public bool enabled { get; set; } = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken;
		internal bool started;

		/// <summary>
		/// Calls the named method of this behaviour after the delay, in seconds of game time.
		/// </summary>
		public void Invoke(string methodName, float time)
		{
			Engine.invokes.Add(new Engine.Timer { behaviour = this, method = methodName, due = Time.time + time });
		}

		/// <summary>
		/// Drops this behaviour's pending calls of the named method.
		/// </summary>
		public void CancelInvoke(string methodName)
		{
			Engine.invokes.RemoveAll(t => t.behaviour == this && t.method == methodName);
		}
	}

	/// <summary>
	/// Position in the world, following the parent; rotation as Euler angles, applied z, x then y.
	/// </summary>
	public class Transform : Component
	{
		internal readonly List<Transform> children = new List<Transform>();
		private Transform _parent;
		private Vector3 localPosition;

		public Vector3 localScale { get; set; } = Vector3.one;

		public Vector3 eulerAngles { get; set; }

		public Vector3 position
		{
			get { return _parent == null ? localPosition : _parent.position + localPosition; }
			set { localPosition = _parent == null ? value : value - _parent.position; }
		}

		/// <summary>
		/// Setting the parent keeps the world position.
		/// </summary>
		public Transform parent
		{
			get { return _parent; }
			set
			{
				var world = position;
				if (_parent != null)
					_parent.children.Remove(this);
				_parent = value;
				if (value != null)
					value.children.Add(this);
				position = world;
			}
		}

		public Vector3 up
		{
			get { return Rotated(Vector3.up); }
		}

		public Transform Find(string name)
		{
			return children.FirstOrDefault(c => c && c.name == name);
		}

		/// <summary>
		/// Moves along the object's own axes.
		/// </summary>
		public void Translate(Vector3 translation)
		{
			position = position + Rotated(translation);
		}

		public void Rotate(float xAngle, float yAngle, float zAngle)
		{
			eulerAngles = eulerAngles + new Vector3(xAngle, yAngle, zAngle);
		}

		private Vector3 Rotated(Vector3 v)
		{
			double x = eulerAngles.x * Math.PI / 180, y = eulerAngles.y * Math.PI / 180, z = eulerAngles.z * Math.PI / 180;
			// z
			double x1 = v.x * Math.Cos(z) - v.y * Math.Sin(z), y1 = v.x * Math.Sin(z) + v.y * Math.Cos(z), z1 = v.z;
			// x
			double y2 = y1 * Math.Cos(x) - z1 * Math.Sin(x), z2 = y1 * Math.Sin(x) + z1 * Math.Cos(x);
			// y
			double x3 = x1 * Math.Cos(y) + z2 * Math.Sin(y), z3 = -x1 * Math.Sin(y) + z2 * Math.Cos(y);
			return new Vector3((float)Math.Round(x3, 6), (float)Math.Round(y2, 6), (float)Math.Round(z3, 6));
		}
	}

	public class RectTransform : Transform
	{
	}
}
