// Stand-in for the phone behind Unity's Android bridge (AndroidJavaClass, AndroidJavaObject):
// no Java runs here, so each object records the calls made on it, and the statics the game reads
// (Intent's constants, UnityPlayer's current activity) are given, so a share can be read back.
using System.Collections.Generic;

namespace UnityEngine
{
	public class AndroidJavaObject : System.IDisposable
	{
		private static readonly Dictionary<string, object> statics = new Dictionary<string, object>
		{
			{ "android.content.Intent.ACTION_SEND", "android.intent.action.SEND" },
			{ "android.content.Intent.EXTRA_SUBJECT", "android.intent.extra.SUBJECT" },
			{ "android.content.Intent.EXTRA_TEXT", "android.intent.extra.TEXT" },
			{ "com.unity3d.player.UnityPlayer.currentActivity", new AndroidJavaObject("android.app.Activity") }
		};

		/// <summary>
		/// Each call made on this object: the method name followed by its arguments.
		/// </summary>
		public readonly List<object[]> calls = new List<object[]>();

		public AndroidJavaObject(string className, params object[] args)
		{
			this.className = className;
		}

		public string className { get; private set; }

		public void Call(string methodName, params object[] args)
		{
			var call = new List<object> { methodName };
			call.AddRange(args);
			calls.Add(call.ToArray());
		}

		/// <summary>
		/// A call typed as an object returns this object, as the Intent's builder calls do.
		/// </summary>
		public ReturnType Call<ReturnType>(string methodName, params object[] args)
		{
			Call(methodName, args);
			return this is ReturnType self ? self : default(ReturnType);
		}

		/// <summary>
		/// No Java reference is held here, so there is nothing to release.
		/// </summary>
		public void Dispose()
		{
		}

		public FieldType GetStatic<FieldType>(string fieldName)
		{
			return statics.TryGetValue(className + "." + fieldName, out var value) ? (FieldType)value : default(FieldType);
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className)
		{
		}
	}
}
