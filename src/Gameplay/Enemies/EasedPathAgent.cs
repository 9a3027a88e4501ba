/*
 * Moves its object along a Path's points one segment at a time, easing each axis with the chosen
 * EaseType. Each segment lasts its length divided by speed. FixedUpdate either advances the
 * position within the current segment or, once that time has passed, starts the next segment. At
 * the last point the agent either wraps back to the first point or, with stopAtEnd, stops for
 * good.
 */
using Gameplay.Enemies.Movements;
using Common.Utils;
using UnityEngine;

namespace Gameplay.Enemies
{
    public class EasedPathAgent : MonoBehaviour
    {
        public EaseType easeType;
        public float speed = 1;
        public bool stopAtEnd = false;
        public bool stopped { get; private set; }
        private Path path;
        private float lastEaseStartTime;
        private float easeDuration;
        private int targetPathPointIndex;
        private int lastTargetPathPointIndex;

        /// <summary>
        /// path must be assigned before FixedUpdate runs, since FixedUpdate reads it. On a fresh
        /// component the first segment runs from point 0 to point 1.
        /// </summary>
        public void AssignPath(Path path)
        {
            this.path = path;
            StartNextEase();
        }

        private void FixedUpdate()
        {
            if (stopped)
            {
                return;
            }

            if (Time.time > lastEaseStartTime + easeDuration)
            {
                StartNextEase();
            }
            else
            {
                UpdateCurrentEase();
            }
        }

        private void StartNextEase()
        {
            lastEaseStartTime = Time.time;

            lastTargetPathPointIndex = targetPathPointIndex;
            ++targetPathPointIndex;

            if (targetPathPointIndex >= path.points.Count)
            {
                if (stopAtEnd)
                {
                    stopped = true;
                    return;
                }
                else
                {
                    // With 4 points, index 4 becomes 0, so the segment runs from point 3 back to
                    // point 0.
                    targetPathPointIndex = targetPathPointIndex % path.points.Count;
                }
            }


            float distance = (path.points[targetPathPointIndex] - path.points[lastTargetPathPointIndex]).magnitude;
            // A 6-unit segment at speed 2 takes 3 seconds.
            easeDuration = distance / speed;
        }

        private void UpdateCurrentEase()
        {
            float progress = (Time.time - lastEaseStartTime) / easeDuration;

            var from = path.points[lastTargetPathPointIndex];
            var to = path.points[targetPathPointIndex];
            var newPosition = from;

            // An axis that is equal at both ends keeps the start value and is not eased.
            if (newPosition.x != to.x)
                newPosition.x = Easing.Ease(easeType, from.x, to.x, progress);
            if (newPosition.y != to.y)
                newPosition.y = Easing.Ease(easeType, from.y, to.y, progress);
            if (newPosition.z != to.z)
                newPosition.z = Easing.Ease(easeType, from.z, to.z, progress);

            transform.position = newPosition;
        }
    }
}
