/*
 * Makes an organic enemy bob up and down. The body container's local height follows a sine wave
 * whose amplitude, speed and phase are randomized per instance, and the animator's "rotation"
 * parameter follows the same wave. On death the bobbing stops and the container drifts from flying
 * forward to falling down until the death duration ends; then the enemy is disposed.
 */
using Gameplay.Enemies.Movements;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Gameplay.Enemies
{
    public class FlyingOrganicEnemy : OrganicEnemy
    {
        public Transform flyingBodyContainer;
        public float sinFlyHeightMin = 1;
        public float sinFlyHeightMax = 2;

        public float sinFlyXScaleMin = 1;
        public float sinFlyXScaleMax = 2;

        private float sinFlyHeight;
        private float sinFlyXScale;
        private float sinFlyXOffset;

        private float baseContainerY;
        public float dropSpeed = 3f;

        public Mesh debugPreviewMesh;
        bool dead = false;

        protected override void Awake()
        {
            base.Awake();
            sinFlyHeight = Random.Range(sinFlyHeightMin, sinFlyHeightMax);
            sinFlyXScale = Random.Range(sinFlyXScaleMin, sinFlyXScaleMax);

            // A random phase from 0 to 100 keeps enemies spawned together from bobbing in step.
            sinFlyXOffset = Random.value * 100;

            baseContainerY = flyingBodyContainer.localPosition.y;
        }

        private void Update()
        {
            if (!dead)
            {
                var sinNormalized = Mathf.Sin(Time.time * sinFlyXScale + sinFlyXOffset);
                var sinHeight = sinNormalized * sinFlyHeight;

                var container_Y = baseContainerY + sinHeight;
                flyingBodyContainer.localPosition = new Vector3(flyingBodyContainer.localPosition.x, container_Y, flyingBodyContainer.localPosition.z);

                // The parameter stays within -0.5 to 0.5.
                animator.SetFloat("rotation", sinNormalized * 0.5f);

            }
        }

        private void OnDrawGizmos()
        {
            Gizmos.color = Color.red;
            Gizmos.DrawLine(flyingBodyContainer.position, flyingBodyContainer.position + Vector3.up * sinFlyHeightMax);
            Gizmos.DrawLine(flyingBodyContainer.position, flyingBodyContainer.position + Vector3.down * sinFlyHeightMax);
        }

        protected override IEnumerator DieAndDisappear()
        {
            animator.SetTrigger("Die");

            dead = true;

            float t = Time.time;
            float durationToGoDown = 3f;
            while ((Time.time - t) < dieAnimDuration)
            {
                // Over the first 3 seconds the direction turns from forward to straight down, and
                // the speed blends from speed to dropSpeed. At 1.5 seconds both are halfway, and
                // after 3 seconds they hold.
                var factor = Mathf.Min(1, (Time.time - t) / durationToGoDown);
                var dropDir = Vector3.Lerp(transform.forward, -transform.up, factor);

                var currentSpeed = Mathf.Lerp(this.speed, this.dropSpeed, factor);
                // Moves by fixedDeltaTime because each step waits for a fixed update.
                flyingBodyContainer.transform.Translate(dropDir * Time.fixedDeltaTime * currentSpeed, Space.World);
                yield return new WaitForFixedUpdate();
            }
            Dispose();
        }
    }
}
