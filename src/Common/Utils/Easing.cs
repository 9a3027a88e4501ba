/*
 * Maps an EaseType and a time in 0..1 onto a value between from and to. Each type after Linear is
 * one of three variants of a family. The public Ease works out the family and the variant. It then
 * builds Out and InOut by mirroring the family's In curve, so EaseIn only has to hold the In
 * shapes. BounceOut holds Bounce's Out shape, which EaseIn mirrors back into In.
 */
using UnityEngine;

namespace Common.Utils
{
    public static class Easing
    {
        public static float Ease(EaseType type, float from, float to, float t)
        {
            return Ease(type, from, to, t, true, 1f, 1f);
        }

        /// <summary>
        /// Eases from 'from' to 'to' at time t (0..1). clamp keeps t within 0..1; amplitude scales the
        /// overshoot of Elastic and Back, amplitudeDuration the period of Elastic.
        /// </summary>
        public static float Ease(EaseType type, float from, float to, float t, bool clamp, float amplitude, float amplitudeDuration)
        {
            // With clamp false, a t outside 0..1 is passed to the curve formulas unchanged.
            if (clamp)
            {
                t = Mathf.Clamp01(t);
            }
            if (type == EaseType.Linear)
            {
                return from + (to - from) * t;
            }
            // Three variants per family after Linear: OutCubic is 5, so its family is (5-1)/3 = 1
            // (cubic) and its variant is (5-1)%3 = 1 (Out).
            int family = ((int)type - 1) / 3;
            float eased;
            switch (((int)type - 1) % 3)
            {
                case 0:
                    eased = EaseIn(family, t, amplitude, amplitudeDuration);
                    break;
                case 1:
                    // Out is In flipped on both axes: for OutQuad at t = 0.25 this gives 1 - 0.75²
                    // = 0.4375.
                    eased = 1f - EaseIn(family, 1f - t, amplitude, amplitudeDuration);
                    break;
                default:
                    // InOut runs In at double speed over the first half, scaled into 0..0.5, and
                    // the flipped curve over the second half; both halves give 0.5 at t = 0.5.
                    eased = t < 0.5f
                        ? EaseIn(family, 2f * t, amplitude, amplitudeDuration) / 2f
                        : 1f - EaseIn(family, 2f - 2f * t, amplitude, amplitudeDuration) / 2f;
                    break;
            }
            return from + (to - from) * eased;
        }

        private static float EaseIn(int family, float t, float amplitude, float amplitudeDuration)
        {
            switch (family)
            {
                case 0: return t * t;
                case 1: return t * t * t;
                case 2: return t * t * t * t;
                case 3: return t * t * t * t * t;
                case 4: return 1f - Mathf.Cos(t * Mathf.PI / 2f);
                // The formula would give 2^-10 at t = 0, so 0 is returned there to make the curve
                // start exactly at 0.
                case 5: return t == 0f ? 0f : Mathf.Pow(2f, 10f * (t - 1f));
                case 6: return 1f - Mathf.Sqrt(1f - t * t);
                case 7:
                    // The ends are returned as they are so that Elastic starts at exactly 0 and
                    // ends at exactly 1.
                    if (t == 0f || t == 1f)
                    {
                        return t;
                    }
                    float period = 0.3f * amplitudeDuration;
                    return -amplitude * Mathf.Pow(2f, 10f * (t - 1f)) * Mathf.Sin((t - 1f - period / 4f) * 2f * Mathf.PI / period);
                case 8:
                    // At amplitude 1 the curve dips below zero before rising to 1; a larger
                    // amplitude deepens the dip.
                    float overshoot = 1.70158f * amplitude;
                    return t * t * ((overshoot + 1f) * t - overshoot);
                default:
                    return 1f - BounceOut(1f - t);
            }
        }

        /// <summary>
        /// Four parabolas, each lower arc sitting higher than the last: the first reaches 1 at t =
        /// 1/2.75 (7.5625 × 0.364² ≈ 1), and the later arcs bottom out at 0.75, 0.9375 and
        /// 0.984375.
        /// </summary>
        private static float BounceOut(float t)
        {
            if (t < 1f / 2.75f)
            {
                return 7.5625f * t * t;
            }
            if (t < 2f / 2.75f)
            {
                t -= 1.5f / 2.75f;
                return 7.5625f * t * t + 0.75f;
            }
            if (t < 2.5f / 2.75f)
            {
                t -= 2.25f / 2.75f;
                return 7.5625f * t * t + 0.9375f;
            }
            t -= 2.625f / 2.75f;
            return 7.5625f * t * t + 0.984375f;
        }
    }
}
