/*
 * Wraps Unity's global time scale so the physics timestep changes along with it.
 */
using UnityEngine;

namespace Common.Utils
{
    public static class TimeScaleHelper
    {
        private static float currentScale = 1f;
        public static float value
        {
            get => currentScale;
            set 
            {
                currentScale = value;
                Time.timeScale = currentScale;
                // Setting 0.5 gives 0.01-second physics steps, keeping the fixed step proportional
                // to the scale.
                Time.fixedDeltaTime = currentScale * 0.02f;
            }
        }
    }
}
