// Stand-in for DOTween (see README): only the members the game calls; tweens run on the engine stand-in's frame loop.
using System;
using UnityEngine;

namespace DG.Tweening
{
	public enum Ease
	{
		Linear,
		InCubic,
		InOutCubic
	}

	public enum LoopType
	{
		Restart,
		Yoyo
	}

	/// <summary>
	/// Moves a float from the value its target has when the tween starts to an end value; it is
	/// killed when its target is destroyed.
	/// </summary>
	public class Tweener
	{
		readonly Func<float> getter;
		readonly Action<float> setter;
		readonly float endValue;
		readonly float duration;
		readonly UnityEngine.Object target;
		internal int loops = 1;
		internal LoopType loopType;
		internal Ease ease = Ease.Linear;
		float startValue;
		float elapsed;
		bool started;

		internal Tweener(UnityEngine.Object target, Func<float> getter, Action<float> setter, float endValue, float duration)
		{
			this.target = target;
			this.getter = getter;
			this.setter = setter;
			this.endValue = endValue;
			this.duration = duration;
			DG.Tweening.Core.DOTweenComponent.Add(this);
		}

		/// <summary>
		/// Advances the tween; false once it has finished or its target is gone.
		/// </summary>
		internal bool Update(float deltaTime)
		{
			if (target == null)
				return false;
			if (!started)
			{
				startValue = getter();
				started = true;
			}
			elapsed += deltaTime;
			bool done = loops >= 0 && elapsed >= duration * loops;
			int loop = done ? loops - 1 : (int)(elapsed / duration);
			float t = done ? 1f : (elapsed - loop * duration) / duration;
			if (loopType == LoopType.Yoyo && loop % 2 == 1)
				t = 1f - t;
			setter(startValue + (endValue - startValue) * Evaluate(ease, t));
			return !done;
		}

		static float Evaluate(Ease ease, float t)
		{
			switch (ease)
			{
				case Ease.InCubic:
					return t * t * t;
				case Ease.InOutCubic:
					return t < 0.5f ? 4f * t * t * t : 1f - (2f - 2f * t) * (2f - 2f * t) * (2f - 2f * t) / 2f;
				default:
					return t;
			}
		}
	}
}
