// Stand-in for DOTween (DG.Tweening): the tween types. A Tween runs after its delay for
// duration x loops seconds (Restart or Yoyo loops, -1 = for ever), eased, and calls back on start,
// update, each loop and completion; a Tweener drives one value from a getter/setter pair; a
// Sequence plays tweens and intervals one after another. TweenManager advances them every frame.
using System;
using System.Collections.Generic;
using DG.Tweening.Core;
using DG.Tweening.Core.Enums;

namespace DG.Tweening
{
	public delegate void TweenCallback();

	public delegate void TweenCallback<in T>(T value);

	public enum Ease
	{
		Linear,
		OutQuad,
		InOutQuad,
		OutBack,
		OutElastic
	}

	public enum LoopType
	{
		Restart,
		Yoyo
	}

	public enum RotateMode
	{
		/// <summary>Each axis turns the short way round.</summary>
		Fast
	}

	public abstract class Tween
	{
		internal object id;
		internal object target;
		internal float delay;
		internal float delayLeft;
		/// <summary>Seconds of one loop (for a speed-based tweener: units per second until it starts).</summary>
		internal float duration;
		internal int loops = 1;
		internal LoopType loopType = LoopType.Restart;
		internal Ease ease;
		internal bool autoKill = true;
		internal bool isIndependentUpdate;
		internal bool isSpeedBased;
		internal TweenCallback onStart, onUpdate, onStepComplete, onComplete;

		internal bool active = true;
		internal bool playing = true;
		internal bool started;
		internal bool isComplete;
		internal double elapsed;
		int completedLoops;

		internal double fullDuration
		{
			get { return loops < 0 ? double.PositiveInfinity : (double)duration * loops; }
		}

		/// <summary>Takes the start values (a tweener reads its target here).</summary>
		internal virtual void Startup()
		{
			started = true;
		}

		/// <summary>Sets the values for fraction f (0..1) of one loop, before easing.</summary>
		internal abstract void Apply(float f, UpdateMode mode);

		/// <summary>Sends the tween to time (seconds after its delay); answers whether it completed
		/// just now. In Update mode the loop callbacks are made.</summary>
		internal bool Goto(double time, UpdateMode mode)
		{
			bool wasComplete = isComplete;
			int loop;
			float f;
			if (duration <= 0f)
			{
				loop = loops < 0 ? 0 : loops;
				f = 1f;
			}
			else
			{
				loop = (int)Math.Floor(time / duration);
				if (loops >= 0 && loop >= loops)
					loop = loops;
				f = loop == loops ? 1f : (float)((time - (double)loop * duration) / duration);
			}
			isComplete = loops >= 0 && loop >= loops;
			int current = isComplete ? loops - 1 : loop;
			bool backwards = loopType == LoopType.Yoyo && current % 2 == 1;
			Apply(backwards ? 1f - f : f, mode);
			if (mode == UpdateMode.Update)
			{
				for (; completedLoops < loop; completedLoops++)
				{
					if (onStepComplete != null)
						onStepComplete();
				}
			}
			completedLoops = loop;
			return isComplete && !wasComplete;
		}

		/// <summary>One frame of dt seconds: the delay first, then the tween itself.</summary>
		internal void Update(float dt)
		{
			if (!playing || isComplete)
				return;
			if (delayLeft > 0f)
			{
				delayLeft -= dt;
				if (delayLeft > 0f)
					return;
				dt = -delayLeft;
				delayLeft = 0f;
			}
			if (!started)
			{
				Startup();
				if (onStart != null)
					onStart();
			}
			elapsed += dt;
			bool done = Goto(elapsed, UpdateMode.Update);
			if (onUpdate != null)
				onUpdate();
			if (done && active)
				Finish();
		}

		void Finish()
		{
			if (onComplete != null)
				onComplete();
			if (autoKill)
				Kill(false);
		}

		internal void Complete()
		{
			if (!active || isComplete || loops < 0)
				return;
			if (!started)
				Startup();
			elapsed = fullDuration;
			delayLeft = 0f;
			if (Goto(elapsed, UpdateMode.Update))
				Finish();
		}

		internal void Kill(bool complete)
		{
			if (!active)
				return;
			if (complete)
				Complete();
			active = false;
			playing = false;
			TweenManager.Remove(this);
		}

		internal void Rewind(bool includeDelay)
		{
			if (started)
				Goto(0, UpdateMode.Goto);
			completedLoops = 0;
			elapsed = 0;
			isComplete = false;
			playing = false;
			delayLeft = includeDelay ? delay : 0f;
		}
	}

	public abstract class Tweener : Tween
	{
		internal Tweener()
		{
			ease = Ease.OutQuad;
		}

		/// <summary>Makes the set end value the start, the current value the end, and goes to the start.</summary>
		internal abstract void SetFrom();
	}

	public sealed class Sequence : Tween
	{
		class Part
		{
			public Tween tween;
			public double start;
			public double length;
			public double at = -1;
		}

		readonly List<Part> parts = new List<Part>();

		internal Sequence()
		{
			ease = Ease.Linear;
		}

		internal void Append(Tween t)
		{
			TweenManager.Remove(t);
			Part p = new Part { tween = t, start = duration + t.delay };
			p.length = t.loops < 0 ? t.duration : t.fullDuration;
			parts.Add(p);
			duration = (float)(p.start + p.length);
		}

		internal void AppendInterval(float interval)
		{
			duration += interval;
		}

		/// <summary>Moves each part to its own time: those going back first, from the last one, then
		/// those going forward, from the first one, so that earlier parts win on the way back.</summary>
		internal override void Apply(float f, UpdateMode mode)
		{
			double time = EaseManager.Evaluate(ease, f) * duration;
			for (int i = parts.Count - 1; i >= 0; i--)
			{
				Part p = parts[i];
				double local = Math.Clamp(time - p.start, 0, p.length);
				if (p.tween.started && local < p.at)
				{
					p.at = local;
					p.tween.Goto(local, UpdateMode.Goto);
				}
			}
			for (int i = 0; i < parts.Count; i++)
			{
				Part p = parts[i];
				if (time < p.start)
					continue;
				Tween t = p.tween;
				if (!t.started)
				{
					t.Startup();
					if (mode == UpdateMode.Update && t.onStart != null)
						t.onStart();
				}
				double local = Math.Clamp(time - p.start, 0, p.length);
				if (local <= p.at)
					continue;
				p.at = local;
				bool done = t.Goto(local, mode);
				if (mode == UpdateMode.Update)
				{
					if (t.onUpdate != null)
						t.onUpdate();
					if (done && t.onComplete != null)
						t.onComplete();
				}
			}
		}
	}
}
