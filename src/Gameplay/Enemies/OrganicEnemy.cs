/*
 * Animates an enemy according to its movement speed and wounded state, and plays a die sound and a
 * die animation before disposing of it. Movements feed it through ApplyCurrentSpeed and OnPathEnd.
 * OnHit and Kill both lead to the same die-and-dispose coroutine.
 */
using System.Collections;
using System.Collections.Generic;
using Common.Managers.Audio;
using UnityEngine;

namespace Gameplay.Enemies {
  public class OrganicEnemy : Enemy {
    private const float MOVING_SPEED = 0.8f;
    private const float DIE_SOUND_PITCH_RANDOMIZATION = 0.1f;

    [Header("Organic enemies config")]
    public float dieAnimDuration = 3;
    public float speed = 1;
    public float woundedSpeed = 1;
    public float maxAnimationSpeed = 1;
    public float woundedAnimationSpeed = 1;
    public Sound onDieSound;
    [HideInInspector]
    public bool goIdleOnArrive;

    protected Animator animator;

    protected virtual void Awake() {
      animator = gameObject.GetComponentInChildren<Animator>();
      onDieSound.randomizePitch = DIE_SOUND_PITCH_RANDOMIZATION;
    }

    public override void ApplyCurrentSpeed(float currentSpeed) {
      // Below 0.8 the enemy counts as standing, and the animator plays at normal speed. With a
      // speed of 2, a currentSpeed of 1 and a maxAnimationSpeed of 1, the animator speed becomes
      // 0.5.
      var moving = currentSpeed > MOVING_SPEED;
      animator.SetBool("Moving", moving);
      if (moving) {
        float speedFactor = currentSpeed / speed;
        animator.speed = speedFactor * (isWounded ? woundedAnimationSpeed : maxAnimationSpeed);
      } else
        animator.speed = 1;
    }

    protected override void OnSpawn() {
      base.OnSpawn();
    }

    protected override void OnHit() {
      base.OnHit();
      // Checked after base.OnHit has run. A hit that does not kill switches the animator to
      // wounded.
      if (isDead) {
        onDieSound.Play(transform);
        StartCoroutine(DieAndDisappear());
      } else
        animator.SetBool("Wounded", true);
    }

    public override void Kill(Vector3 hitPoint) {
      base.Kill(hitPoint);
      onDieSound.Play(transform);
      StartCoroutine(DieAndDisappear());
    }

    protected override void OnPathEnd() {
      // NavMeshEnemyMovement sets this flag when its own goIdleOnArrive is on. Otherwise, reaching
      // the end of the path kills the enemy.
      if (goIdleOnArrive) {
        animator.SetBool("Moving", false);
        animator.SetBool("Wounded", false);
      } else
        StartCoroutine(DieAndDisappear());
    }

    protected virtual IEnumerator DieAndDisappear() {
      animator.SetTrigger("Die");
      yield return new WaitForSeconds(dieAnimDuration);
      Dispose();
    }

    public override bool IsAgressor {
      // True only while the current movement is a NavMeshEnemyMovement in attacking mode.
      get { return movement as Movements.NavMeshEnemyMovement != null && (movement as Movements.NavMeshEnemyMovement).attacking;  }
    }
  }
}
