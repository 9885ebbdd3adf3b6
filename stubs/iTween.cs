// Stand-in for iTween, the tweening library the game's scripts call: a small working replacement
// on the frame loop of the Unity stand-in. Each tween runs over its time, ends on its exact target
// and then sends its oncomplete message; easing is linear.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class iTween
{
	public enum EaseType
	{
		linear,
		easeInElastic,
		easeOutBack
	}

	public enum LoopType
	{
		none,
		loop,
		pingPong
	}

	internal class Tween
	{
		public GameObject target;
		public string kind;
		public Vector3 from;
		public Vector3 to;
		public float time;
		public float elapsed;
		public bool paused;
		public LoopType loop;
		public Hashtable args;
	}

	internal static readonly List<Tween> tweens = new List<Tween>();

	public static Hashtable Hash(params object[] args)
	{
		var hash = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2)
			hash[args[i]] = args[i + 1];
		return hash;
	}

	public static void MoveTo(GameObject target, Hashtable args)
	{
		var current = target.transform.position;
		Start(target, "move", args, current, Values(current, args, "position"));
	}

	/// <summary>
	/// The object jumps to the given values and moves back to where it was.
	/// </summary>
	public static void MoveFrom(GameObject target, Hashtable args)
	{
		var current = target.transform.position;
		var from = Values(current, args, "position");
		target.transform.position = from;
		Start(target, "move", args, from, current);
	}

	public static void MoveFrom(GameObject target, Vector3 position, float time)
	{
		MoveFrom(target, Hash("position", position, "time", time));
	}

	public static void MoveAdd(GameObject target, Hashtable args)
	{
		var current = target.transform.position;
		Start(target, "move", args, current, current + Values(Vector3.zero, args, "amount"));
	}

	public static void RotateAdd(GameObject target, Hashtable args)
	{
		var current = target.transform.eulerAngles;
		Start(target, "rotate", args, current, current + Values(Vector3.zero, args, "amount"));
	}

	public static void RotateAdd(GameObject target, Vector3 amount, float time)
	{
		RotateAdd(target, Hash("amount", amount, "time", time));
	}

	/// <summary>
	/// The scale swings by the amount and settles back where it started.
	/// </summary>
	public static void PunchScale(GameObject target, Hashtable args)
	{
		var running = tweens.FirstOrDefault(t => t.target == target && t.kind == "punch");
		var rest = running != null ? running.from : target.transform.localScale;
		Start(target, "punch", args, rest, Values(Vector3.zero, args, "amount"));
	}

	public static void PunchScale(GameObject target, Vector3 amount, float time)
	{
		PunchScale(target, Hash("amount", amount, "time", time));
	}

	public static void Pause(GameObject target)
	{
		foreach (var tween in tweens.Where(t => t.target == target))
			tween.paused = true;
	}

	public static void Resume(GameObject target)
	{
		foreach (var tween in tweens.Where(t => t.target == target))
			tween.paused = false;
	}

	private static Vector3 Values(Vector3 start, Hashtable args, string vectorKey)
	{
		var value = args.ContainsKey(vectorKey) ? (Vector3)args[vectorKey] : start;
		if (args.ContainsKey("x")) value.x = Convert.ToSingle(args["x"]);
		if (args.ContainsKey("y")) value.y = Convert.ToSingle(args["y"]);
		if (args.ContainsKey("z")) value.z = Convert.ToSingle(args["z"]);
		return value;
	}

	/// <summary>
	/// A new tween of the same kind on an object replaces the one running there.
	/// </summary>
	private static void Start(GameObject target, string kind, Hashtable args, Vector3 from, Vector3 to)
	{
		tweens.RemoveAll(t => t.target == target && t.kind == kind);
		tweens.Add(new Tween
		{
			target = target,
			kind = kind,
			from = from,
			to = to,
			time = args.ContainsKey("time") ? Convert.ToSingle(args["time"]) : 1f,
			loop = args.ContainsKey("looptype") ? (LoopType)args["looptype"] : LoopType.none,
			args = args
		});
	}

	/// <summary>
	/// Advances every running tween; called by the frame loop.
	/// </summary>
	internal static void Tick(float deltaTime)
	{
		foreach (var tween in tweens.ToList())
		{
			if (!tween.target)
			{
				tweens.Remove(tween);
				continue;
			}
			if (tween.paused || !tweens.Contains(tween))
				continue;

			tween.elapsed += deltaTime;
			var t = tween.time <= 0 ? 1f : Math.Min(1f, tween.elapsed / tween.time);
			Apply(tween, t);
			if (t < 1f)
				continue;

			if (tween.loop == LoopType.pingPong)
			{
				tween.elapsed = 0;
				var from = tween.from;
				tween.from = tween.to;
				tween.to = from;
			}
			else
			{
				tweens.Remove(tween);
			}

			if (tween.args.ContainsKey("oncomplete"))
			{
				var receiver = tween.args.ContainsKey("oncompletetarget") ? (GameObject)tween.args["oncompletetarget"] : tween.target;
				if (receiver)
					receiver.SendMessage((string)tween.args["oncomplete"], null, SendMessageOptions.DontRequireReceiver);
			}
		}
	}

	private static void Apply(Tween tween, float t)
	{
		var transform = tween.target.transform;
		if (tween.kind == "punch")
			transform.localScale = t >= 1f ? tween.from : tween.from + tween.to * (float)(Math.Sin(t * Math.PI * 2) * (1 - t));
		else if (tween.kind == "rotate")
			transform.eulerAngles = t >= 1f ? tween.to : Vector3.Lerp(tween.from, tween.to, t);
		else
			transform.position = t >= 1f ? tween.to : Vector3.Lerp(tween.from, tween.to, t);
	}
}
