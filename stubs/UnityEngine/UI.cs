// Stand-in for Unity's UI components and events (UnityEngine.UI, UnityEngine.Events): plain
// holders of what the scripts set, and a button whose onClick the host invokes for a click.
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	public class UnityEvent
	{
		private readonly List<UnityAction> listeners = new List<UnityAction>();

		public void AddListener(UnityAction call)
		{
			listeners.Add(call);
		}

		public void Invoke()
		{
			foreach (var call in listeners.ToArray())
				call();
		}
	}
}

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text { get; set; }
	}

	public class Image : Behaviour
	{
		public Sprite sprite { get; set; }
	}

	public class Button : Behaviour
	{
		public class ButtonClickedEvent : Events.UnityEvent
		{
		}

		public ButtonClickedEvent onClick { get; } = new ButtonClickedEvent();
	}
}
