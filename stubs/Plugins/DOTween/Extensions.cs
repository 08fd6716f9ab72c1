// Stand-in for DOTween (DG.Tweening): the chained settings (TweenSettingsExtensions), the controls
// (TweenExtensions) and the shortcut tweens on engine objects (ShortcutExtensions, ShortcutExtensions46,
// DOTweenModuleSprite). Like DOTween, each of them does nothing on a null or killed tween.
using DG.Tweening.Core;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
	public static class TweenSettingsExtensions
	{
		static bool Valid(Tween t)
		{
			return t != null && t.active;
		}

		/// <summary>isIndependentUpdate: the tween runs on unscaled time.</summary>
		public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween
		{
			if (Valid(t))
				t.isIndependentUpdate = isIndependentUpdate;
			return t;
		}

		public static T SetTarget<T>(this T t, object target) where T : Tween
		{
			if (Valid(t))
				t.target = target;
			return t;
		}

		public static T SetId<T>(this T t, object id) where T : Tween
		{
			if (Valid(t))
				t.id = id;
			return t;
		}

		public static T SetDelay<T>(this T t, float delay) where T : Tween
		{
			if (Valid(t))
			{
				t.delay = delay;
				t.delayLeft = delay;
			}
			return t;
		}

		public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween
		{
			if (Valid(t))
			{
				// This stub stores loops as given, while DOTween turns 0 into 1 and anything below
				// -1 into -1; here 0 gives a zero full duration, so Goto marks the tween complete
				// on its first update.
				t.loops = loops;
				t.loopType = loopType;
			}
			return t;
		}

		public static T SetEase<T>(this T t, Ease ease) where T : Tween
		{
			if (Valid(t))
				t.ease = ease;
			return t;
		}

		public static T SetAutoKill<T>(this T t, bool autoKillOnCompletion) where T : Tween
		{
			if (Valid(t))
				t.autoKill = autoKillOnCompletion;
			return t;
		}

		/// <summary>The duration given to the tween becomes a speed, in units per second.</summary>
		public static T SetSpeedBased<T>(this T t) where T : Tween
		{
			if (Valid(t))
				t.isSpeedBased = true;
			return t;
		}

		/// <summary>The tween runs from the given value to the current one, and jumps to the given value now.</summary>
		public static T From<T>(this T t) where T : Tweener
		{
			if (Valid(t) && !t.started)
				t.SetFrom();
			return t;
		}

		public static T OnStart<T>(this T t, TweenCallback action) where T : Tween
		{
			if (Valid(t))
				t.onStart = action;
			return t;
		}

		public static T OnUpdate<T>(this T t, TweenCallback action) where T : Tween
		{
			if (Valid(t))
				t.onUpdate = action;
			return t;
		}

		public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
		{
			if (Valid(t))
				t.onComplete = action;
			return t;
		}

		public static Sequence Append(this Sequence s, Tween t)
		{
			if (Valid(s) && Valid(t))
				s.Append(t);
			return s;
		}

		public static Sequence AppendInterval(this Sequence s, float interval)
		{
			if (Valid(s))
				s.AppendInterval(interval);
			return s;
		}
	}

	public static class TweenExtensions
	{
		/// <summary>Pauses the tween and sends it back to its start.</summary>
		public static void Rewind(this Tween t, bool includeDelay = true)
		{
			if (t != null && t.active)
				t.Rewind(includeDelay);
		}

		public static void Restart(this Tween t, bool includeDelay = true, float changeDelayTo = -1f)
		{
			if (t == null || !t.active)
				return;
			if (changeDelayTo >= 0f)
				t.delay = changeDelayTo;
			t.Rewind(includeDelay);
			t.playing = true;
		}

		public static T Pause<T>(this T t) where T : Tween
		{
			if (t != null && t.active)
				t.playing = false;
			return t;
		}

		public static int Loops(this Tween t)
		{
			return t != null && t.active ? t.loops : 0;
		}
	}

	public static class ShortcutExtensions
	{
		static float Distance(Vector3 a, Vector3 b)
		{
			return Vector3.Distance(a, b);
		}

		internal static float Round(float v)
		{
			return (float)System.Math.Round(v);
		}

		static float Snap(float v, bool snapping)
		{
			return snapping ? Round(v) : v;
		}

		static Vector3 Lerp(Vector3 a, Vector3 b, float t)
		{
			return a + (b - a) * t;
		}

		internal static Tweener FloatTween(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration, object target)
		{
			return DOTween.To(getter, setter, endValue, duration, Mathf.LerpUnclamped, (a, b) => Mathf.Abs(b - a), target);
		}

		internal static Tweener ColorTween(DOGetter<Color> getter, DOSetter<Color> setter, Color endValue, float duration, object target)
		{
			return DOTween.To(getter, setter, endValue, duration, (a, b, t) => a + (b - a) * t, null, target);
		}

		/// <summary>A tween of the alpha of a colour, leaving red, green and blue as they are at each step.</summary>
		internal static Tweener AlphaTween(DOGetter<Color> getter, DOSetter<Color> setter, float endValue, float duration, object target)
		{
			return FloatTween(() => getter().a, a =>
			{
				Color c = getter();
				c.a = a;
				setter(c);
			}, endValue, duration, target);
		}

		public static Tweener DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
		{
			return DOTween.To(() => target.position, v => target.position = snapping ? new Vector3(Round(v.x), Round(v.y), Round(v.z)) : v,
				endValue, duration, Lerp, Distance, target);
		}

		public static Tweener DOMoveY(this Transform target, float endValue, float duration, bool snapping = false)
		{
			return FloatTween(() => target.position.y, y =>
			{
				Vector3 p = target.position;
				p.y = Snap(y, snapping);
				target.position = p;
			}, endValue, duration, target);
		}

		public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
		{
			return DOTween.To(() => target.localPosition, v => target.localPosition = snapping ? new Vector3(Round(v.x), Round(v.y), Round(v.z)) : v,
				endValue, duration, Lerp, Distance, target);
		}

		public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration, bool snapping = false)
		{
			return FloatTween(() => target.localPosition.x, x =>
			{
				Vector3 p = target.localPosition;
				p.x = Snap(x, snapping);
				target.localPosition = p;
			}, endValue, duration, target);
		}

		public static Tweener DOScale(this Transform target, float endValue, float duration)
		{
			return DOTween.To(() => target.localScale, v => target.localScale = v, new Vector3(endValue, endValue, endValue), duration,
				Lerp, Distance, target);
		}

		/// <summary>Turns to the euler angles endValue, each axis the short way round.</summary>
		public static Tweener DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
		{
			return DOTween.To(() => target.eulerAngles, v => target.eulerAngles = v, endValue, duration, (a, b, f) => new Vector3(
				a.x + Mathf.DeltaAngle(a.x, b.x) * f,
				a.y + Mathf.DeltaAngle(a.y, b.y) * f,
				a.z + Mathf.DeltaAngle(a.z, b.z) * f), null, target);
		}

		public static Tweener DOOrthoSize(this Camera target, float endValue, float duration)
		{
			return FloatTween(() => target.orthographicSize, v => target.orthographicSize = v, endValue, duration, target);
		}

		public static Tweener DOFade(this Material target, float endValue, float duration)
		{
			return AlphaTween(() => target.color, c => target.color = c, endValue, duration, target);
		}

		/// <summary>Kills the tweens whose target (or id) is this component.</summary>
		public static int DOKill(this Component target, bool complete = false)
		{
			return DOTween.Kill(target, complete);
		}

		/// <summary>Kills the tweens whose target (or id) is this material.</summary>
		public static int DOKill(this Material target, bool complete = false)
		{
			return DOTween.Kill(target, complete);
		}
	}

	public static class ShortcutExtensions46
	{
		public static Tweener DOFade(this Image target, float endValue, float duration)
		{
			return ShortcutExtensions.AlphaTween(() => target.color, c => target.color = c, endValue, duration, target);
		}

		public static Tweener DOFade(this Text target, float endValue, float duration)
		{
			return ShortcutExtensions.AlphaTween(() => target.color, c => target.color = c, endValue, duration, target);
		}

		public static Tweener DOFade(this CanvasGroup target, float endValue, float duration)
		{
			return ShortcutExtensions.FloatTween(() => target.alpha, a => target.alpha = a, endValue, duration, target);
		}

		public static Tweener DOColor(this Image target, Color endValue, float duration)
		{
			return ShortcutExtensions.ColorTween(() => target.color, c => target.color = c, endValue, duration, target);
		}

		public static Tweener DOAnchorPosX(this RectTransform target, float endValue, float duration, bool snapping = false)
		{
			return ShortcutExtensions.FloatTween(() => target.anchoredPosition.x, x =>
			{
				Vector2 p = target.anchoredPosition;
				p.x = snapping ? ShortcutExtensions.Round(x) : x;
				target.anchoredPosition = p;
			}, endValue, duration, target);
		}

		public static Tweener DOAnchorPosY(this RectTransform target, float endValue, float duration, bool snapping = false)
		{
			return ShortcutExtensions.FloatTween(() => target.anchoredPosition.y, y =>
			{
				Vector2 p = target.anchoredPosition;
				p.y = snapping ? ShortcutExtensions.Round(y) : y;
				target.anchoredPosition = p;
			}, endValue, duration, target);
		}

		public static Tweener DOVerticalNormalizedPos(this ScrollRect target, float endValue, float duration, bool snapping = false)
		{
			return ShortcutExtensions.FloatTween(() => target.verticalNormalizedPosition,
				v => target.verticalNormalizedPosition = snapping ? ShortcutExtensions.Round(v) : v, endValue, duration, target);
		}
	}

	public static class DOTweenModuleSprite
	{
		public static Tweener DOColor(this SpriteRenderer target, Color endValue, float duration)
		{
			return ShortcutExtensions.ColorTween(() => target.color, c => target.color = c, endValue, duration, target);
		}

		public static Tweener DOFade(this SpriteRenderer target, float endValue, float duration)
		{
			return ShortcutExtensions.AlphaTween(() => target.color, c => target.color = c, endValue, duration, target);
		}
	}
}
