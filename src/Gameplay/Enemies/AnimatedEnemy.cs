/*
 * Adds animation to an enemy. A child Animator is set moving on wake, then plays a "Die" or "Hide"
 * trigger, and the object is disposed once the matching duration has passed. When
 * addRigidbodyOnDeath is set, a death disables the Animator instead of playing the clip.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Gameplay.Enemies
{
    public class AnimatedEnemy : Enemy
    {
        private Animator animator;
        public float hideAnimDuration = 1.0f;
        public float dieAnimDuration = 5.0f;

        private void Awake()
        {
            animator = gameObject.GetComponentInChildren<Animator>();
            animator.SetBool("Moving", true);
        }

        protected override void OnSpawn()
        {
            base.OnSpawn();
        }

        protected override void OnHit()
        {
            base.OnHit();
            // isDead already reflects the lowered hp, because the base class calls OnHit after
            // decrementing it.
            if (isDead)
            {
                if (!addRigidbodyOnDeath)
                {
                    StartCoroutine(DieAndDisappear());
                }
                else
                {
                    var animatorForDestroy = gameObject.GetComponentInChildren<Animator>();
                    if (animatorForDestroy != null)
                        animatorForDestroy.enabled = false;
                }  
            }
        }

        public override void Kill(Vector3 hitPoint)
        {
            base.Kill(hitPoint);
            if (!addRigidbodyOnDeath)
            {
                StartCoroutine(DieAndDisappear());
            }
            else
            {
                var animatorForKilled = gameObject.GetComponentInChildren<Animator>();
                if (animatorForKilled != null)
                    animatorForKilled.enabled = false;
            }
        }


        /// <summary>
        /// Replaces the base behaviour of disposing at once by playing a hide animation first.
        /// </summary>
        protected override void OnPathEnd()
        {
            StartCoroutine(HideAndDisappear());
        }

        IEnumerator DieAndDisappear()
        {
            animator.SetTrigger("Die");
            // Dispose runs only after dieAnimDuration seconds, 5 by default.
            yield return new WaitForSeconds(dieAnimDuration);
            Dispose();
        }

        IEnumerator HideAndDisappear()
        {
            animator.SetTrigger("Hide");
            yield return new WaitForSeconds(hideAnimDuration);
            Dispose();
        }
    }
}
