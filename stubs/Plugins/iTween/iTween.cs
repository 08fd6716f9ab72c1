// Stand-in for the iTween plug-in (global class iTween): each tween is an iTween component on the
// GameObject it moves, set up from a Hashtable (iTween.Hash) and advanced in its Update. Keys:
// time (1 s), delay, easetype (easeOutExpo), looptype, ignoretimescale, islocal, space, position,
// x/y/z, from/to; the callbacks onstart/onupdate/oncomplete name a method that is sent like
// SendMessage to the GameObject (or to "<name>target", with "<name>params" as its argument;
// ValueTo's onupdate gets the current value).
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType
	{
		easeOutExpo,
		linear
	}

	public enum LoopType
	{
		none,
		loop
	}

	static readonly List<iTween> running = new List<iTween>();

	Hashtable args;
	float time;
	float delayLeft;
	EaseType easeType;
	LoopType loopType;
	bool ignoreTimeScale;
	float runningTime;
	bool started;
	bool stopped;
	/// <summary>Reads the start values when the tween starts (after its delay); answers the
	/// setter of an eased fraction.</summary>
	Func<Action<float>> startup;
	Action<float> apply;
	/// <summary>ValueTo: the current value, sent to onupdate.</summary>
	float value;
	bool sendsValue;
	/// <summary>RotateBy/RotateAdd: the degrees turned so far in this loop.</summary>
	Vector3 turned;

	public static Hashtable Hash(params object[] args)
	{
		if (args.Length % 2 != 0)
		{
			Debug.LogError("Tween Error: Hash requires an even number of arguments!");
			return null;
		}
		Hashtable h = new Hashtable(args.Length / 2);
		for (int i = 0; i < args.Length; i += 2)
			h[args[i]] = args[i + 1];
		return h;
	}

	static float Float(Hashtable args, string key, float fallback)
	{
		return args.Contains(key) ? Convert.ToSingle(args[key]) : fallback;
	}

	static bool Flag(Hashtable args, string key)
	{
		return args.Contains(key) && (bool)args[key];
	}

	/// <summary>v with the axes named in args ("x", "y", "z") replaced.</summary>
	static Vector3 Axes(Vector3 v, Hashtable args)
	{
		return new Vector3(Float(args, "x", v.x), Float(args, "y", v.y), Float(args, "z", v.z));
	}

	static float Ease(EaseType ease, float t)
	{
		if (ease == EaseType.linear)
			return t;
		return t >= 1f ? 1f : 1f - Mathf.Pow(2f, -10f * t);
	}

	static void Launch(GameObject target, Hashtable args, Func<iTween, Func<Action<float>>> setup)
	{
		iTween t = target.AddComponent<iTween>();
		t.args = args;
		t.time = Float(args, "time", 1f);
		t.delayLeft = Float(args, "delay", 0f);
		t.easeType = args.Contains("easetype") ? (EaseType)args["easetype"] : EaseType.easeOutExpo;
		t.loopType = args.Contains("looptype") ? (LoopType)args["looptype"] : LoopType.none;
		t.ignoreTimeScale = Flag(args, "ignoretimescale");
		t.startup = setup(t);
		running.Add(t);
	}

	static Vector3 Lerp(Vector3 a, Vector3 b, float f)
	{
		return a + (b - a) * f;
	}

	/// <summary>Tweens a float from "from" to "to", sending each value to "onupdate".</summary>
	public static void ValueTo(GameObject target, Hashtable args)
	{
		Launch(target, args, t =>
		{
			float from = Convert.ToSingle(args["from"]), to = Convert.ToSingle(args["to"]);
			t.sendsValue = true;
			t.value = from;
			return () => f => t.value = Mathf.LerpUnclamped(from, to, f);
		});
	}

	/// <summary>Moves to "position" (and/or "x", "y", "z"); "islocal" moves the local position.</summary>
	public static void MoveTo(GameObject target, Hashtable args)
	{
		Transform tr = target.transform;
		bool local = Flag(args, "islocal");
		Launch(target, args, t => () =>
		{
			Vector3 start = local ? tr.localPosition : tr.position;
			Vector3 end = Axes(args.Contains("position") ? (Vector3)args["position"] : start, args);
			return f => SetPosition(tr, local, Lerp(start, end, f));
		});
	}

	/// <summary>Puts the object at "position" at once and moves it back to where it was.</summary>
	public static void MoveFrom(GameObject target, Hashtable args)
	{
		Transform tr = target.transform;
		bool local = Flag(args, "islocal");
		Vector3 end = local ? tr.localPosition : tr.position;
		Vector3 start = Axes(args.Contains("position") ? (Vector3)args["position"] : end, args);
		SetPosition(tr, local, start);
		Launch(target, args, t => () => f => SetPosition(tr, local, Lerp(start, end, f)));
	}

	static void SetPosition(Transform tr, bool local, Vector3 p)
	{
		if (local)
			tr.localPosition = p;
		else
			tr.position = p;
	}

	/// <summary>Scales to "x", "y", "z" (the axes not named keep their scale).</summary>
	public static void ScaleTo(GameObject target, Hashtable args)
	{
		Transform tr = target.transform;
		Launch(target, args, t => () =>
		{
			Vector3 start = tr.localScale, end = Axes(start, args);
			return f => tr.localScale = Lerp(start, end, f);
		});
	}

	/// <summary>Multiplies the scale by "x", "y", "z".</summary>
	public static void ScaleBy(GameObject target, Hashtable args)
	{
		Transform tr = target.transform;
		Launch(target, args, t => () =>
		{
			Vector3 start = tr.localScale;
			Vector3 end = Vector3.Scale(start, Axes(Vector3.one, args));
			return f => tr.localScale = Lerp(start, end, f);
		});
	}

	/// <summary>Turns to the euler angles "x", "y", "z" ("islocal": local angles), the short way round.</summary>
	public static void RotateTo(GameObject target, Hashtable args)
	{
		Transform tr = target.transform;
		bool local = Flag(args, "islocal");
		Launch(target, args, t => () =>
		{
			Vector3 start = local ? tr.localEulerAngles : tr.eulerAngles, end = Axes(start, args);
			return f =>
			{
				Vector3 e = new Vector3(start.x + Mathf.DeltaAngle(start.x, end.x) * f,
					start.y + Mathf.DeltaAngle(start.y, end.y) * f,
					start.z + Mathf.DeltaAngle(start.z, end.z) * f);
				if (local)
					tr.localEulerAngles = e;
				else
					tr.eulerAngles = e;
			};
		});
	}

	/// <summary>Turns by "x", "y", "z" whole turns (x 360 degrees) in "space" (default world).</summary>
	public static void RotateBy(GameObject target, Hashtable args)
	{
		Launch(target, args, t => Turn(t, Axes(Vector3.zero, args) * 360f));
	}

	/// <summary>Turns by "x", "y", "z" degrees in "space" (default world).</summary>
	public static void RotateAdd(GameObject target, Hashtable args)
	{
		Launch(target, args, t => Turn(t, Axes(Vector3.zero, args)));
	}

	static Func<Action<float>> Turn(iTween t, Vector3 amount)
	{
		Space space = t.args.Contains("space") ? (Space)t.args["space"] : Space.World;
		Transform tr = t.transform;
		return () => f =>
		{
			Vector3 want = amount * f;
			tr.Rotate(want - t.turned, space);
			t.turned = want;
		};
	}

	/// <summary>How many tweens run on target.</summary>
	public static int Count(GameObject target)
	{
		int n = 0;
		foreach (iTween t in running)
		{
			if (t.gameObject == target)
				n++;
		}
		return n;
	}

	/// <summary>Stops every tween on target.</summary>
	public static void Stop(GameObject target)
	{
		foreach (iTween t in running.ToArray())
		{
			if (t.gameObject == target)
				t.Dispose();
		}
	}

	/// <summary>Stops every tween.</summary>
	public static void Stop()
	{
		foreach (iTween t in running.ToArray())
			t.Dispose();
	}

	void Dispose()
	{
		stopped = true;
		running.Remove(this);
		Destroy(this);
	}

	void OnDestroy()
	{
		stopped = true;
		running.Remove(this);
	}

	void Callback(string name, object value)
	{
		if (!args.Contains(name))
			return;
		GameObject receiver = args.Contains(name + "target") ? (GameObject)args[name + "target"] : gameObject;
		if (args.Contains(name + "params"))
			value = args[name + "params"];
		receiver.SendMessage((string)args[name], value, SendMessageOptions.DontRequireReceiver);
	}

	void Update()
	{
		if (stopped)
			return;
		float dt = ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
		if (!started)
		{
			delayLeft -= dt;
			if (delayLeft > 0f)
				return;
			dt = -delayLeft;
			started = true;
			apply = startup();
			Callback("onstart", null);
			if (stopped)
				return;
		}
		runningTime += dt;
		bool done = loopType == LoopType.none && runningTime >= time;
		if (!done && time > 0f && runningTime >= time)
		{
			apply(1f);
			turned = Vector3.zero;
			runningTime %= time;
		}
		apply(done || time <= 0f ? 1f : Ease(easeType, runningTime / time));
		Callback("onupdate", sendsValue ? value : null);
		if (done && !stopped)
		{
			Callback("oncomplete", null);
			if (!stopped)
				Dispose();
		}
	}
}
