/*
 * Moves enemies along eased paths by adding an EasedPathAgent component to each one, set up with
 * this component's easeType and speed and given the next path from the base class. The dictionary
 * records which enemies own an agent. Movement counts as ended once StopMovement destroys the
 * agent and removes the entry.
 */
using System.Collections.Generic;
using Common.Utils;
using Gameplay.Enemies;
using UnityEngine;

namespace Gameplay.Enemies.Movements {
  public class EaseBetweenPointsEnemyMovement : PathsEnemyMovement {
    public EaseType easeType;
    public float speed = 1f;
    protected Dictionary<Enemy, EasedPathAgent> enemyAgents = new Dictionary<Enemy, EasedPathAgent>();

    public override void InitMovement(Enemy enemy) {
      if (enemyAgents.ContainsKey(enemy)) {
        Debug.LogWarning("Something's wrong. Enemy " + enemy.gameObject.name
          + " has already been registered in " + gameObject.name);
        return;
      }

      var agent = enemy.gameObject.AddComponent<EasedPathAgent>();
      agent.speed = speed;
      agent.easeType = easeType;
      agent.AssignPath(GetNextPath());
      enemyAgents[enemy] = agent;
    }

    public override void UpdateMovement(Enemy enemy) { }

    public override bool HasEnded(Enemy enemy) {
      return !enemyAgents.ContainsKey(enemy);
    }

    public override void StopMovement(Enemy enemy) {
      if (enemyAgents.TryGetValue(enemy, out var agent)) {
        Destroy(agent);
        enemyAgents.Remove(enemy);
      }
    }
  }
}
