/*
 * Sets each enemy's position to the next start point, transformed from this object's local space
 * and dropped onto the ground, and never moves it again. No per-enemy state is kept: HasEnded is
 * always false and StopMovement does nothing. Init must create the enumerator before the first
 * InitMovement.
 */
using System.Collections.Generic;
using Common.Utils;
using Gameplay.Enemies;
using UnityEngine;

namespace Gameplay.Enemies.Movements {
  public class StaticStartPointsEnemyMovement : EnemyMovement {
    public enum Mode {
      QUEUED_START_POINTS,
      RANDOM_START_POINTS
    }
    public Mode mode;
    public List<Vector3> startPoints = new List<Vector3>();
    private IEnumerator<Vector3> pointsEnumerator;

    public override void Init() {
      if (mode == Mode.QUEUED_START_POINTS)
        pointsEnumerator = Enumerators.Loop(startPoints);
      else if (mode == Mode.RANDOM_START_POINTS)
        pointsEnumerator = Enumerators.RandomButNotPrevious(startPoints);
    }

    public override void InitMovement(Enemy enemy) {
      enemy.transform.position = GetNextStartPos();
    }

    private Vector3 GetNextStartPos() {
      pointsEnumerator.MoveNext();
      // The point is transformed at call time, so moving this object between spawns changes where
      // later enemies appear.
      return LocalToWorldGroundPos(pointsEnumerator.Current);
    }

    private Vector3 LocalToWorldGroundPos(Vector3 localPoint) {
      var worldPos = transform.TransformPoint(localPoint);
      return PhysicsUtils.FindGroundAtPos(worldPos);
    }

    public override void UpdateMovement(Enemy enemy) { }

    public override bool HasEnded(Enemy enemy) {
      return false;
    }

    public override void StopMovement(Enemy enemy) {
    }
  }
}
