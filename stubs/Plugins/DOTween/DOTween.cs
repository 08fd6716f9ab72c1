// Stand-in for DOTween (DG.Tweening): the static entry points DOTween (sequences, generic float
// tweens, kill and find by target or id) and DOVirtual (virtual float tweens, delayed calls).
using System.Collections.Generic;
using DG.Tweening.Core;
using UnityEngine;

namespace DG.Tweening
{
	public static class DOTween
	{
		internal static Tweener To<T>(DOGetter<T> getter, DOSetter<T> setter, T endValue, float duration, System.Func<T, T, float, T> lerp, System.Func<T, T, float> distance, object target)
		{
			TweenerCore<T> t = new TweenerCore<T>(getter, setter, endValue, duration, lerp, distance);
			t.target = target;
			TweenManager.Add(t);
			return t;
		}

		public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
		{
			return To(getter, setter, endValue, duration, Mathf.LerpUnclamped, (a, b) => Mathf.Abs(b - a), null);
		}

		public static Sequence Sequence()
		{
			Sequence s = new Sequence();
			TweenManager.Add(s);
			return s;
		}

		/// <summary>Kills the tweens whose target or id is targetOrId (completing them first when
		/// complete); answers how many.</summary>
		public static int Kill(object targetOrId, bool complete = false)
		{
			if (targetOrId == null)
				return 0;
			List<Tween> found = TweenManager.Find(targetOrId, false);
			foreach (Tween t in found)
				t.Kill(complete);
			return found.Count;
		}

		public static int KillAll(bool complete = false)
		{
			List<Tween> found = TweenManager.Find(null, false);
			foreach (Tween t in found)
				t.Kill(complete);
			return found.Count;
		}

		/// <summary>The tweens with this id (added to fillableList when given), or null when none.</summary>
		public static List<Tween> TweensById(object id, bool playingOnly = false, List<Tween> fillableList = null)
		{
			if (id == null)
				return null;
			List<Tween> found = new List<Tween>();
			foreach (Tween t in TweenManager.Find(id, playingOnly))
			{
				if (ReferenceEquals(t.id, id) || (!(id is UnityEngine.Object) && id.Equals(t.id)))
					found.Add(t);
			}
			if (found.Count == 0)
				return null;
			if (fillableList == null)
				return found;
			fillableList.AddRange(found);
			return fillableList;
		}
	}

	public static class DOVirtual
	{
		/// <summary>Tweens a value from from to to, handing each new value to onVirtualUpdate.</summary>
		public static Tweener Float(float from, float to, float duration, TweenCallback<float> onVirtualUpdate)
		{
			float value = from;
			return DOTween.To(() => value, x =>
			{
				value = x;
				onVirtualUpdate(x);
			}, to, duration);
		}

		/// <summary>Calls callback once delay seconds have passed (by default unscaled time).</summary>
		public static Tween DelayedCall(float delay, TweenCallback callback, bool ignoreTimeScale = true)
		{
			Sequence s = DOTween.Sequence();
			s.AppendInterval(delay);
			s.onStepComplete = callback;
			s.isIndependentUpdate = ignoreTimeScale;
			return s;
		}
	}
}
