/*
 * Defines the contract each enemy movement implements: a one-time Init, then per-enemy start,
 * update, stop and end checks.
 */
using UnityEngine;

namespace Gameplay.Enemies.Movements {
  public abstract class EnemyMovement : MonoBehaviour {
    public float fakeDieTime = -1f;

    public abstract void Init();

    public abstract void InitMovement(Enemy enemy);
    public abstract void UpdateMovement(Enemy enemy);
    public abstract void StopMovement(Enemy enemy);
    public abstract bool HasEnded(Enemy enemy);
  }
}
