// Stand-in for DOTween: a tween moves its value from where it starts to its end over its duration on the frame clock
// (linearly: the ease is kept, not applied), runs its loops and fires its callbacks.
using System;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening.Core
{
	public delegate T DOGetter<out T>();

	public delegate void DOSetter<in T>(T pNewValue);

	public abstract class ABSequentiable
	{
	}

	public class TweenerCore<T1, T2, TPlugOptions> : Tweener where TPlugOptions : struct
	{
		internal TweenerCore(object target, float duration, Func<(Action<float> apply, float distance)> begin) : base(target, duration, begin)
		{
		}
	}
}

namespace DG.Tweening.Plugins.Options
{
	public struct FloatOptions
	{
	}

	public struct VectorOptions
	{
	}

	public struct ColorOptions
	{
	}

	public struct QuaternionOptions
	{
	}

	public struct NoOptions
	{
	}
}

namespace DG.Tweening
{
	public delegate void TweenCallback();

	public enum Ease
	{
		Unset,
		Linear,
		InSine,
		OutSine,
		InOutSine,
		InQuad,
		OutQuad,
		InOutQuad,
		InCubic,
		OutCubic,
		InOutCubic,
		InQuart,
		OutQuart,
		InOutQuart
	}

	public enum LoopType
	{
		Restart,
		Yoyo,
		/// <summary>
		/// Incremental loops replay the same start-to-end span here, just like Restart; in DOTween
		/// each Incremental loop adds that span again on top of the last end value.
		/// </summary>
		Incremental
	}

	public enum RotateMode
	{
		Fast,
		FastBeyond360,
		WorldAxisAdd,
		LocalAxisAdd
	}

	public abstract class Tween : ABSequentiable
	{
		internal object target;

		internal float duration;

		internal float delay;

		internal int loops = 1;

		internal LoopType loopType;

		/// <summary>
		/// The ease is stored but never read, so values always move linearly here; DOTween shapes
		/// each tween's progress with this ease, which is OutQuad by default.
		/// </summary>
		internal Ease ease = Ease.OutQuad;

		internal bool speedBased;

		internal bool playing = true;

		internal bool killed;

		internal TweenCallback onComplete;

		private readonly Func<(Action<float> apply, float distance)> begin;

		private Action<float> apply;

		private float elapsed;

		private int loopsDone;

		internal Tween(object target, float duration, Func<(Action<float> apply, float distance)> begin)
		{
			this.target = target;
			this.duration = duration;
			this.begin = begin;
			DOTween.Add(this);
		}

		// Advances by dt seconds; answers whether the tween has ended.
		internal bool Advance(float dt)
		{
			if (target is UnityEngine.Object o && o == null)
			{
				return true;
			}
			if (!playing)
			{
				return false;
			}
			if (delay > 0f)
			{
				delay -= dt;
				if (delay > 0f)
				{
					return false;
				}
				dt = -delay;
			}
			if (apply == null)
			{
				var started = begin();
				apply = started.apply;
				if (speedBased)
				{
					duration = duration > 0f ? started.distance / duration : 0f;
				}
			}
			elapsed += dt;
			while (duration <= 0f || elapsed >= duration)
			{
				apply(loopType == LoopType.Yoyo && loopsDone % 2 == 1 ? 0f : 1f);
				loopsDone++;
				if (loops >= 0 && loopsDone >= Math.Max(loops, 1))
				{
					Complete();
					return true;
				}
				elapsed = duration <= 0f ? 0f : elapsed - duration;
				if (duration <= 0f)
				{
					return false;
				}
			}
			float t = elapsed / duration;
			apply(loopType == LoopType.Yoyo && loopsDone % 2 == 1 ? 1f - t : t);
			return false;
		}

		internal void Complete()
		{
			killed = true;
			onComplete?.Invoke();
		}

		internal void Finish()
		{
			if (apply == null)
			{
				apply = begin().apply;
			}
			apply(loopType == LoopType.Yoyo && loops > 0 && loops % 2 == 0 ? 0f : 1f);
			Complete();
		}
	}

	public abstract class Tweener : Tween
	{
		internal Tweener(object target, float duration, Func<(Action<float> apply, float distance)> begin) : base(target, duration, begin)
		{
		}
	}

	public sealed class Sequence : Tween
	{
		/// <summary>
		/// Nothing can be added to this stub's Sequence, unlike DOTween's Sequence, which takes
		/// appended and inserted tweens.
		/// </summary>
		internal Sequence() : base(null, 0f, () => (t => { }, 0f))
		{
		}
	}

	public static class DOTween
	{
		private static readonly List<Tween> tweens = new List<Tween>();

		private static bool hooked;

		internal static void Add(Tween tween)
		{
			if (!hooked)
			{
				hooked = true;
				PlayerLoop.onFrame += Update;
			}
			tweens.Add(tween);
		}

		private static void Update()
		{
			foreach (Tween tween in tweens.ToArray())
			{
				if (tween.killed || tween.Advance(Time.deltaTime))
				{
					tweens.Remove(tween);
				}
			}
		}

		public static Sequence Sequence()
		{
			return new Sequence();
		}

		public static TweenerCore<float, float, FloatOptions> To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
		{
			return new TweenerCore<float, float, FloatOptions>(setter.Target, duration, () =>
			{
				float start = getter();
				return (t => setter(start + (endValue - start) * t), Math.Abs(endValue - start));
			});
		}

		public static TweenerCore<int, int, NoOptions> To(DOGetter<int> getter, DOSetter<int> setter, int endValue, float duration)
		{
			return new TweenerCore<int, int, NoOptions>(setter.Target, duration, () =>
			{
				int start = getter();
				return (t => setter((int)Math.Round(start + (endValue - start) * (double)t)), Math.Abs(endValue - start));
			});
		}

		public static TweenerCore<long, long, NoOptions> To(DOGetter<long> getter, DOSetter<long> setter, long endValue, float duration)
		{
			return new TweenerCore<long, long, NoOptions>(setter.Target, duration, () =>
			{
				long start = getter();
				return (t => setter((long)Math.Round(start + (endValue - start) * (double)t)), Math.Abs(endValue - start));
			});
		}

		public static int Kill(object targetOrId, bool complete = false)
		{
			int n = 0;
			foreach (Tween tween in tweens.Where(t => !t.killed && Equals(t.target, targetOrId)).ToArray())
			{
				if (complete)
				{
					tween.Finish();
				}
				tween.killed = true;
				n++;
			}
			return n;
		}

		public static bool IsTweening(object targetOrId, bool alsoCheckIfIsPlaying = false)
		{
			return tweens.Any(t => !t.killed && Equals(t.target, targetOrId) && (!alsoCheckIfIsPlaying || t.playing));
		}

		internal static int SetPlaying(object target, bool playing)
		{
			int n = 0;
			foreach (Tween tween in tweens.Where(t => !t.killed && Equals(t.target, target)))
			{
				tween.playing = playing;
				n++;
			}
			return n;
		}
	}

	public static class TweenSettingsExtensions
	{
		public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
		{
			t.onComplete = action;
			return t;
		}

		public static T SetDelay<T>(this T t, float delay) where T : Tween
		{
			t.delay = delay;
			return t;
		}

		public static T SetTarget<T>(this T t, object target) where T : Tween
		{
			t.target = target;
			return t;
		}

		public static T SetEase<T>(this T t, Ease ease) where T : Tween
		{
			t.ease = ease;
			return t;
		}

		public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween
		{
			t.loops = loops;
			t.loopType = loopType;
			return t;
		}

		public static T SetSpeedBased<T>(this T t) where T : Tween
		{
			return t.SetSpeedBased(true);
		}

		public static T SetSpeedBased<T>(this T t, bool isSpeedBased) where T : Tween
		{
			t.speedBased = isSpeedBased;
			return t;
		}
	}

	public static class TweenExtensions
	{
		public static void Kill(this Tween t, bool complete = false)
		{
			if (complete && !t.killed)
			{
				t.Finish();
			}
			t.killed = true;
		}
	}

	public static class ShortcutExtensions
	{
		private static TweenerCore<Vector3, Vector3, VectorOptions> Vector(Transform target, float duration, Func<Vector3> get, Action<Vector3> set, Func<Vector3, Vector3> end)
		{
			return new TweenerCore<Vector3, Vector3, VectorOptions>(target, duration, () =>
			{
				Vector3 start = get();
				Vector3 to = end(start);
				return (t => set(start + (to - start) * t), (to - start).magnitude);
			});
		}

		/// <summary>
		/// The snapping argument is ignored here and in the other shortcuts that take it, whereas
		/// DOTween rounds the tweened values to whole numbers when snapping is true.
		/// </summary>
		public static TweenerCore<Vector3, Vector3, VectorOptions> DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
		{
			return Vector(target, duration, () => target.position, v => target.position = v, s => endValue);
		}

		public static TweenerCore<Vector3, Vector3, VectorOptions> DOMoveX(this Transform target, float endValue, float duration, bool snapping = false)
		{
			return Vector(target, duration, () => target.position, v => target.position = v, s => new Vector3(endValue, s.y, s.z));
		}

		public static TweenerCore<Vector3, Vector3, VectorOptions> DOScale(this Transform target, Vector3 endValue, float duration)
		{
			return Vector(target, duration, () => target.localScale, v => target.localScale = v, s => endValue);
		}

		public static TweenerCore<Vector3, Vector3, VectorOptions> DOScale(this Transform target, float endValue, float duration)
		{
			return target.DOScale(new Vector3(endValue, endValue, endValue), duration);
		}

		/// <summary>
		/// The mode argument is ignored and the Euler angles move straight from start to end; in
		/// DOTween, RotateMode.Fast turns by the shortest way.
		/// </summary>
		public static TweenerCore<Quaternion, Vector3, QuaternionOptions> DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
		{
			return new TweenerCore<Quaternion, Vector3, QuaternionOptions>(target, duration, () =>
			{
				Vector3 start = target.eulerAngles;
				return (t => target.eulerAngles = start + (endValue - start) * t, (endValue - start).magnitude);
			});
		}

		private static Tweener By(Transform target, Vector3 byValue, float duration, bool local)
		{
			return new TweenerCore<Vector3, Vector3, VectorOptions>(target, duration, () =>
			{
				Vector3 done = Vector3.zero;
				return (t =>
				{
					Vector3 now = byValue * t;
					if (local)
					{
						target.localPosition += now - done;
					}
					else
					{
						target.position += now - done;
					}
					done = now;
				}, byValue.magnitude);
			});
		}

		public static Tweener DOBlendableMoveBy(this Transform target, Vector3 byValue, float duration, bool snapping = false)
		{
			return By(target, byValue, duration, false);
		}

		public static Tweener DOBlendableLocalMoveBy(this Transform target, Vector3 byValue, float duration, bool snapping = false)
		{
			return By(target, byValue, duration, true);
		}

		public static int DOKill(this Component target, bool complete = false)
		{
			return DOTween.Kill(target, complete);
		}

		public static int DOPause(this Component target)
		{
			return DOTween.SetPlaying(target, false);
		}

		public static int DOPlay(this Component target)
		{
			return DOTween.SetPlaying(target, true);
		}
	}

	public static class DOTweenModuleUI
	{
		public static TweenerCore<Vector2, Vector2, VectorOptions> DOAnchorPosY(this RectTransform target, float endValue, float duration, bool snapping = false)
		{
			return new TweenerCore<Vector2, Vector2, VectorOptions>(target, duration, () =>
			{
				float start = target.anchoredPosition.y;
				return (t => target.anchoredPosition = new Vector2(target.anchoredPosition.x, start + (endValue - start) * t), Math.Abs(endValue - start));
			});
		}

		public static TweenerCore<Color, Color, ColorOptions> DOFade(this Image target, float endValue, float duration)
		{
			return new TweenerCore<Color, Color, ColorOptions>(target, duration, () =>
			{
				float start = target.color.a;
				return (t => target.color = new Color(target.color.r, target.color.g, target.color.b, start + (endValue - start) * t), Math.Abs(endValue - start));
			});
		}

		public static TweenerCore<float, float, FloatOptions> DOFade(this CanvasGroup target, float endValue, float duration)
		{
			return new TweenerCore<float, float, FloatOptions>(target, duration, () =>
			{
				float start = target.alpha;
				return (t => target.alpha = start + (endValue - start) * t, Math.Abs(endValue - start));
			});
		}
	}
}
