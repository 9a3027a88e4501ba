/*
 * Places each enemy at the first point of the next path and leaves it standing there, facing the
 * second point when one exists. The enemy stays registered, so HasEnded stays false until
 * StopMovement removes it. Removing an unknown enemy does nothing.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Gameplay.Enemies.Movements {
  public class StandingEnemyMovement : PathsEnemyMovement {
    private Dictionary<Enemy, Path> enemyInfos = new Dictionary<Enemy, Path>();

    public override void InitMovement(Enemy enemy) {
      if (enemyInfos.ContainsKey(enemy)) {
        Debug.LogWarning("Something's wrong. Enemy " + enemy.gameObject.name 
          + " has already been registered in " + gameObject.name);
        return;
      }

      Path path = GetNextPath();

      enemy.transform.position = PhysicsUtils.FindGroundAtPos(path.points[0]);

      if (path.points.Count > 1)
        enemy.transform.rotation = Quaternion.LookRotation(path.points[1] - enemy.transform.position);

      enemyInfos[enemy] = path;
    }

    public override void UpdateMovement(Enemy enemy) { }

    public override bool HasEnded(Enemy enemy) {
      return !enemyInfos.ContainsKey(enemy);
    }

    public override void StopMovement(Enemy enemy) {
      enemyInfos.Remove(enemy);
    }
  }
}
