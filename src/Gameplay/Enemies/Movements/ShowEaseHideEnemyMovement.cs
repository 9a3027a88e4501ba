/*
 * Runs the eased path movement with stopAtEnd set on each agent. Once the agent reports that it
 * has stopped, the movement is stopped, so HasEnded turns true.
 */
using Common.Utils;
using Gameplay.Enemies;
using UnityEngine;

namespace Gameplay.Enemies.Movements {
  public class ShowEaseHideEnemyMovement : EaseBetweenPointsEnemyMovement {
    public override void InitMovement(Enemy enemy) {
      base.InitMovement(enemy);
      if(enemyAgents.TryGetValue(enemy, out var agent))
        agent.stopAtEnd = true;
    }

    public override void UpdateMovement(Enemy enemy) {
      base.UpdateMovement(enemy);
      if (enemyAgents.TryGetValue(enemy, out var agent) && agent.stopped)
        StopMovement(enemy);
    }
  }
}
