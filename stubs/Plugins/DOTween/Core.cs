// Stand-in for DOTween (DG.Tweening.Core): the getter/setter delegates, the tweener of one value,
// the ease curves, and TweenManager, which advances every playing tween once a frame on
// UnityPlayerLoop.onUpdate, by Time.deltaTime or (SetUpdate(true)) Time.unscaledDeltaTime, and
// kills a tween whose target has been destroyed.
using System;
using System.Collections.Generic;
using DG.Tweening.Core.Enums;
using UnityEngine;

namespace DG.Tweening.Core.Enums
{
	/// <summary>Update: a frame of play, with the callbacks; Goto: a jump (rewind), without them.</summary>
	internal enum UpdateMode
	{
		Update,
		Goto
	}
}

namespace DG.Tweening.Core
{
	public delegate T DOGetter<out T>();

	public delegate void DOSetter<in T>(T pNewValue);

	internal sealed class TweenerCore<T> : Tweener
	{
		readonly DOGetter<T> getter;
		readonly DOSetter<T> setter;
		readonly Func<T, T, float, T> lerp;
		readonly Func<T, T, float> distance;
		T startValue;
		T endValue;
		bool isFrom;

		/// <summary>distance (for speed-based tweens) may be null where speed means nothing.</summary>
		internal TweenerCore(DOGetter<T> getter, DOSetter<T> setter, T endValue, float duration, Func<T, T, float, T> lerp, Func<T, T, float> distance)
		{
			this.getter = getter;
			this.setter = setter;
			this.endValue = endValue;
			this.duration = duration;
			this.lerp = lerp;
			this.distance = distance;
		}

		internal override void Startup()
		{
			base.Startup();
			if (!isFrom)
				startValue = getter();
			if (isSpeedBased && distance != null)
				duration = duration > 0f ? distance(startValue, endValue) / duration : 0f;
		}

		internal override void SetFrom()
		{
			isFrom = true;
			startValue = endValue;
			endValue = getter();
			setter(startValue);
		}

		internal override void Apply(float f, UpdateMode mode)
		{
			setter(lerp(startValue, endValue, EaseManager.Evaluate(ease, f)));
		}
	}

	/// <summary>The ease curves (Robert Penner's equations) over t in 0..1.</summary>
	internal static class EaseManager
	{
		internal static float Evaluate(Ease ease, float t)
		{
			switch (ease)
			{
				case Ease.OutQuad:
					return -t * (t - 2f);
				case Ease.InOutQuad:
					t *= 2f;
					if (t < 1f)
						return 0.5f * t * t;
					t -= 1f;
					return -0.5f * (t * (t - 2f) - 1f);
				case Ease.OutBack:
					const float s = 1.70158f;
					t -= 1f;
					return t * t * ((s + 1f) * t + s) + 1f;
				case Ease.OutElastic:
					if (t <= 0f || t >= 1f)
						return t <= 0f ? 0f : 1f;
					const float period = 0.3f;
					return (float)(Math.Pow(2, -10 * t) * Math.Sin((t - period / 4f) * (2 * Math.PI) / period) + 1);
				default:
					return t;
			}
		}
	}

	internal static class TweenManager
	{
		static readonly List<Tween> tweens = new List<Tween>();
		static bool hooked;

		internal static void Add(Tween t)
		{
			if (!hooked)
			{
				UnityPlayerLoop.onUpdate += Update;
				hooked = true;
			}
			tweens.Add(t);
		}

		internal static void Remove(Tween t)
		{
			tweens.Remove(t);
		}

		static void Update()
		{
			foreach (Tween t in tweens.ToArray())
			{
				if (!t.active)
					continue;
				if (t.target is UnityEngine.Object o && o == null)
				{
					t.Kill(false);
					continue;
				}
				try
				{
					t.Update(t.isIndependentUpdate ? Time.unscaledDeltaTime : Time.deltaTime);
				}
				catch (Exception e)
				{
					Debug.LogException(e);
				}
			}
		}

		/// <summary>The tweens whose target or id is targetOrId (an engine object by identity, other
		/// ids by value); all of them when targetOrId is null.</summary>
		internal static List<Tween> Find(object targetOrId, bool playingOnly)
		{
			List<Tween> found = new List<Tween>();
			foreach (Tween t in tweens)
			{
				bool match = targetOrId == null || ReferenceEquals(t.target, targetOrId) || ReferenceEquals(t.id, targetOrId)
					|| (!(targetOrId is UnityEngine.Object) && targetOrId.Equals(t.id));
				if (match && (!playingOnly || t.playing))
					found.Add(t);
			}
			return found;
		}
	}
}
