// Stand-in for the iTween tween library: the tweens that the scripts start (move, scale, rotate,
// punch and value tweens) advance each frame with their ease, send "onupdate" with the value and
// "oncomplete" at the end by name to the tweened object, and loop when asked.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class iTween
{
	internal sealed class Tween
	{
		internal GameObject target;
		internal string type;
		internal float time = 1f, delay, elapsed;
		internal Func<float, float> ease = Ease("easeOutExpo");
		internal string loopType = "none", onupdate, oncomplete;
		internal bool started, reverse;
		internal Action begin;
		internal Func<float, object> apply;
	}

	internal static readonly List<Tween> tweens = new List<Tween>();

	public static Hashtable Hash(params object[] args)
	{
		Hashtable table = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2)
			table[args[i]] = args[i + 1];
		return table;
	}

	// Tweens need no preparation here.
	public static void Init(GameObject target) { }

	public static void Stop(GameObject target) { tweens.RemoveAll(t => t.target == target); }

	// The type may be cut short: "mov" counts every move tween.
	public static int Count(GameObject target, string type)
	{
		return tweens.Count(t => t.target == target && t.type.StartsWith(type, StringComparison.OrdinalIgnoreCase));
	}

	public static void ValueTo(GameObject target, Hashtable args)
	{
		object from = args["from"], to = args["to"];
		Add(target, "value", args, null, t => Lerp(from, to, t));
	}

	public static void MoveTo(GameObject target, Hashtable args) { Move(target, "moveto", args, false, false); }
	public static void MoveFrom(GameObject target, Hashtable args) { Move(target, "movefrom", args, true, false); }
	public static void MoveBy(GameObject target, Hashtable args) { Move(target, "moveby", args, false, true); }

	static void Move(GameObject target, string type, Hashtable args, bool fromArgs, bool by)
	{
		bool local = args["islocal"] is bool isLocal && isLocal;
		Transform transform = target.transform;
		Func<Vector3> get = () => local ? transform.localPosition : transform.position;
		Action<Vector3> set = v => { if (local) transform.localPosition = v; else transform.position = v; };
		Vector3 start = Vector3.zero, end = Vector3.zero;
		Action begin = () =>
		{
			Vector3 current = get();
			Vector3 given = by ? current + Axes(args, Vector3.zero) : Axes(args, current);
			start = fromArgs ? given : current;
			end = fromArgs ? current : given;
		};
		if (fromArgs)
		{
			// A "from" tween puts the object at its start at once.
			begin();
			set(start);
			Vector3 original = end;
			begin = () => { start = get(); end = original; };
		}
		Add(target, type, args, begin, t => { set(Lerp(start, end, t)); return null; });
	}

	public static void ScaleTo(GameObject target, Hashtable args)
	{
		Transform transform = target.transform;
		Vector3 start = Vector3.zero, end = Vector3.zero;
		Add(target, "scaleto", args, () => { start = transform.localScale; end = Axes(args, start); },
			t => { transform.localScale = Lerp(start, end, t); return null; });
	}

	public static void RotateTo(GameObject target, Hashtable args)
	{
		Transform transform = target.transform;
		Vector3 start = Vector3.zero, end = Vector3.zero;
		Add(target, "rotateto", args, () =>
		{
			start = transform.localRotation.eulerAngles;
			end = Axes(args, start);
			// The shorter way round on each axis.
			end = new Vector3(Nearest(start.x, end.x), Nearest(start.y, end.y), Nearest(start.z, end.z));
		}, t => { transform.localRotation = Quaternion.Euler(Lerp(start, end, t)); return null; });
	}

	// The amounts are turns: 0.25 is a quarter turn.
	public static void RotateBy(GameObject target, Hashtable args)
	{
		Transform transform = target.transform;
		Quaternion start = Quaternion.identity;
		Vector3 turns = Axes(args, Vector3.zero) * 360f;
		Add(target, "rotateby", args, () => start = transform.localRotation,
			t => { transform.localRotation = start * Quaternion.Euler(turns * t); return null; });
	}

	/// <summary>
	/// The punch here is a plain dying sine over linear time, not the library's own punch curve, so
	/// its shape and peak sizes differ.
	/// </summary>
	public static void PunchScale(GameObject target, Vector3 amount, float time)
	{
		Transform transform = target.transform;
		Vector3 start = Vector3.zero;
		Add(target, "punchscale", Hash("time", time, "easeType", "linear"), () => start = transform.localScale,
			t => { transform.localScale = start + amount * Punch(t); return null; });
	}

	public static void PunchRotation(GameObject target, Vector3 amount, float time)
	{
		Transform transform = target.transform;
		Quaternion start = Quaternion.identity;
		Add(target, "punchrotation", Hash("time", time, "easeType", "linear"), () => start = transform.localRotation,
			t => { transform.localRotation = start * Quaternion.Euler(amount * Punch(t)); return null; });
	}

	static void Add(GameObject target, string type, Hashtable args, Action begin, Func<float, object> apply)
	{
		Tween tween = new Tween { target = target, type = type, begin = begin, apply = apply };
		// Of the timing keys only "time" and "delay" are read; the library's "speed" key is
		// ignored here, so such a tween runs for the one-second default.
		if (args.ContainsKey("time")) tween.time = Convert.ToSingle(args["time"]);
		if (args.ContainsKey("delay")) tween.delay = Convert.ToSingle(args["delay"]);
		if (args.ContainsKey("easeType")) tween.ease = Ease((string)args["easeType"]);
		if (args.ContainsKey("loopType")) tween.loopType = (string)args["loopType"];
		// Only the method names are read. The library's "onstart", "oncompletetarget" and
		// "oncompleteparams" keys are ignored here, so messages always go to the tweened object
		// and oncomplete carries no argument.
		tween.onupdate = args["onupdate"] as string;
		tween.oncomplete = args["oncomplete"] as string;
		tweens.Add(tween);
	}

	internal static void Advance(float delta)
	{
		foreach (Tween tween in tweens.ToArray())
		{
			if (tween.target == null)
			{
				tweens.Remove(tween);
				continue;
			}
			if (!tween.target.activeInHierarchy || !tweens.Contains(tween))
				continue;
			tween.elapsed += delta;
			if (tween.elapsed < tween.delay)
				continue;
			if (!tween.started)
			{
				tween.started = true;
				// A newer tween of the same kind takes the object over.
				if (tween.type != "value")
					tweens.RemoveAll(t => t != tween && t.started && t.target == tween.target && t.type == tween.type);
				tween.begin?.Invoke();
			}
			float done = tween.time <= 0f ? 1f : Math.Min(1f, (tween.elapsed - tween.delay) / tween.time);
			Step(tween, tween.ease(tween.reverse ? 1f - done : done));
			if (done < 1f)
				continue;
			if (tween.loopType == "none")
			{
				tweens.Remove(tween);
				if (tween.oncomplete != null)
					Engine.SendMessage(tween.target, tween.oncomplete);
				continue;
			}
			// Each loop waits the delay again, holding the end it reached.
			tween.elapsed = 0f;
			if (tween.loopType == "pingPong")
				tween.reverse = !tween.reverse;
		}
	}

	static void Step(Tween tween, float t)
	{
		object value = null;
		if (!Engine.Guard(() => value = tween.apply(t)))
			return;
		if (tween.onupdate != null)
			Engine.SendMessage(tween.target, tween.onupdate, value);
	}

	/// <summary>
	/// Only the x, y and z keys are read. The vectors that the library also takes under "position",
	/// "scale", "rotation" or "amount" are ignored here.
	/// </summary>
	static Vector3 Axes(Hashtable args, Vector3 current)
	{
		return new Vector3(
			args.ContainsKey("x") ? Convert.ToSingle(args["x"]) : current.x,
			args.ContainsKey("y") ? Convert.ToSingle(args["y"]) : current.y,
			args.ContainsKey("z") ? Convert.ToSingle(args["z"]) : current.z);
	}

	static float Nearest(float from, float to)
	{
		float d = ((to - from) % 360f + 540f) % 360f - 180f;
		return from + d;
	}

	static float Lerp(float a, float b, float t) { return a + (b - a) * t; }
	static Vector3 Lerp(Vector3 a, Vector3 b, float t) { return new Vector3(Lerp(a.x, b.x, t), Lerp(a.y, b.y, t), Lerp(a.z, b.z, t)); }

	static object Lerp(object from, object to, float t)
	{
		if (from is Vector3 v)
			return Lerp(v, (Vector3)to, t);
		if (from is Color c)
		{
			Color d = (Color)to;
			return new Color(Lerp(c.r, d.r, t), Lerp(c.g, d.g, t), Lerp(c.b, d.b, t), Lerp(c.a, d.a, t));
		}
		return Lerp(Convert.ToSingle(from), Convert.ToSingle(to), t);
	}

	// Out and back twice, dying away, ending where it began.
	static float Punch(float t) { return (float)(Math.Sin(t * Math.PI * 4.0) * (1.0 - t)); }

	static Func<float, float> Ease(string name)
	{
		const double c1 = 1.70158, c2 = c1 * 1.525;
		switch (name)
		{
			case "linear": return t => t;
			case "easeInQuad": return t => t * t;
			case "easeOutQuad": return t => 1f - (1f - t) * (1f - t);
			case "easeInOutQuad": return t => t < 0.5f ? 2f * t * t : 1f - (float)Math.Pow(-2.0 * t + 2.0, 2) / 2f;
			case "easeInCubic": return t => t * t * t;
			case "easeOutCubic": return t => 1f - (float)Math.Pow(1.0 - t, 3);
			case "easeInOutCubic": return t => t < 0.5f ? 4f * t * t * t : 1f - (float)Math.Pow(-2.0 * t + 2.0, 3) / 2f;
			case "easeOutQuart": return t => 1f - (float)Math.Pow(1.0 - t, 4);
			case "easeInOutQuart": return t => t < 0.5f ? 8f * t * t * t * t : 1f - (float)Math.Pow(-2.0 * t + 2.0, 4) / 2f;
			case "easeInOutQuint": return t => t < 0.5f ? 16f * (float)Math.Pow(t, 5) : 1f - (float)Math.Pow(-2.0 * t + 2.0, 5) / 2f;
			case "easeInSine": return t => 1f - (float)Math.Cos(t * Math.PI / 2.0);
			case "easeOutSine": return t => (float)Math.Sin(t * Math.PI / 2.0);
			case "easeInOutSine": return t => -((float)Math.Cos(Math.PI * t) - 1f) / 2f;
			case "easeInOutExpo": return t => t <= 0f ? 0f : t >= 1f ? 1f : t < 0.5f ? (float)Math.Pow(2.0, 20.0 * t - 10.0) / 2f : (2f - (float)Math.Pow(2.0, -20.0 * t + 10.0)) / 2f;
			case "easeOutExpo": return t => t >= 1f ? 1f : 1f - (float)Math.Pow(2.0, -10.0 * t);
			case "easeInBack": return t => (float)((c1 + 1.0) * t * t * t - c1 * t * t);
			case "easeOutBack": return t => (float)(1.0 + (c1 + 1.0) * Math.Pow(t - 1.0, 3) + c1 * Math.Pow(t - 1.0, 2));
			case "easeInOutBack": return t => (float)(t < 0.5 ? Math.Pow(2.0 * t, 2) * ((c2 + 1.0) * 2.0 * t - c2) / 2.0 : (Math.Pow(2.0 * t - 2.0, 2) * ((c2 + 1.0) * (t * 2.0 - 2.0) + c2) + 2.0) / 2.0);
			case "easeOutElastic": return t => t <= 0f ? 0f : t >= 1f ? 1f : (float)(Math.Pow(2.0, -10.0 * t) * Math.Sin((t * 10.0 - 0.75) * (2.0 * Math.PI / 3.0)) + 1.0);
			case "easeOutBounce": return t => Bounce(t);
			default: throw new ArgumentException("no ease type " + name);
		}
	}

	static float Bounce(float t)
	{
		const float n = 7.5625f, d = 2.75f;
		if (t < 1f / d) return n * t * t;
		if (t < 2f / d) { t -= 1.5f / d; return n * t * t + 0.75f; }
		if (t < 2.5f / d) { t -= 2.25f / d; return n * t * t + 0.9375f; }
		t -= 2.625f / d;
		return n * t * t + 0.984375f;
	}
}
