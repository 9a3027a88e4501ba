/*
 * Places each enemy on a ground point derived from the next start point and keeps it there for a
 * random visible duration. Init must build the start point enumerator before InitMovement runs.
 * HasEnded compares the current time with the stored hide time.
 */
using System.Collections.Generic;
using Common.Utils;
using Gameplay.Enemies;
using UnityEngine;

namespace Gameplay.Enemies.Movements {
  public class ShowHidePointsEnemyMovement : EnemyMovement {
    public enum Mode {
      QUEUED_START_POINTS,
      RANDOM_START_POINTS,
    }
    public Mode mode;

    public bool lookInDirectionOfCamera = true;
    public float visibleDurationFrom = 2;
    public float visibleDurationTo = 2;
    public List<Vector3> startPoints = new List<Vector3>();

    private IEnumerator<Vector3> pointsEnumerator;
    private Dictionary<Enemy, float> enemiesHideTime = new Dictionary<Enemy, float>();

    public override void Init() {
      if (mode == Mode.QUEUED_START_POINTS)
        pointsEnumerator = Enumerators.Loop(startPoints);
      else if (mode == Mode.RANDOM_START_POINTS)
        pointsEnumerator = Enumerators.RandomButNotPrevious(startPoints);
    }

    public override void InitMovement(Enemy enemy) {
      enemy.transform.position = GetNextStartPos();
      // Random.Range with floats picks a value between both bounds. With bounds 2 and 4 and a
      // current time of 10, the hide time falls between 12 and 14. Registering the same enemy
      // again overwrites its hide time.
      enemiesHideTime[enemy] = Time.time + Random.Range(visibleDurationFrom, visibleDurationTo);
    }

    private Vector3 GetNextStartPos() {
      pointsEnumerator.MoveNext();
      return LocalToWorldGroundPos(pointsEnumerator.Current);
    }

    private Vector3 LocalToWorldGroundPos(Vector3 localPoint) {
      var worldPos = transform.TransformPoint(localPoint);
      return PhysicsUtils.FindGroundAtPos(worldPos);
    }

    public override void UpdateMovement(Enemy enemy) { }

    public override bool HasEnded(Enemy enemy) {
      // Enemies that were never registered or were already stopped count as ended.
      if (enemiesHideTime.TryGetValue(enemy, out var endTime))
        return Time.time > endTime;
      return true;
    }

    public override void StopMovement(Enemy enemy) {
      if (enemiesHideTime.ContainsKey(enemy))
        enemiesHideTime.Remove(enemy);
    }
  }
}
