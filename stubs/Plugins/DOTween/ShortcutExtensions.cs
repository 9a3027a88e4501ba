// Stand-in for DOTween (see README): the tween shortcuts and settings the game calls.
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
	public static class ShortcutExtensions
	{
		public static Tweener DOValue(this Slider target, float endValue, float duration, bool snapping = false)
		{
			return new Tweener(target, () => target.value, v => target.value = snapping ? Mathf.Round(v) : v, endValue, duration);
		}

		public static Tweener DOFloat(this Material target, float endValue, string property, float duration)
		{
			return new Tweener(target, () => target.GetFloat(property), v => target.SetFloat(property, v), endValue, duration);
		}
	}

	public static class TweenSettingsExtensions
	{
		/// <summary>
		/// -1 loops forever.
		/// </summary>
		public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tweener
		{
			// Applies even to a started tween, unlike DOTween, which ignores SetLoops once the
			// tween starts.
			t.loops = loops;
			t.loopType = loopType;
			return t;
		}

		public static T SetEase<T>(this T t, Ease ease) where T : Tweener
		{
			t.ease = ease;
			return t;
		}
	}
}
