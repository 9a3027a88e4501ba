/*
 * Drives enemies along ground paths with a NavMeshAgent added to each enemy, advancing one
 * waypoint at a time until the path ends, loops or an attack begins. Per-enemy state lives in a
 * NavInfo keyed by the enemy, while targetTransform is shared by all enemies of this instance. In
 * attacking mode the last point of every path is snapped to the target. An enemy heading for that
 * point within attackDistance loses its agent and is moved toward the target along GlobalConfig's
 * attack curve. It then kills the player archer if that is the target, and disposes itself.
 */
using System.Collections.Generic;
using Gameplay.Player;
using UnityEngine;
using UnityEngine.AI;

namespace Gameplay.Enemies.Movements {
  public class NavMeshEnemyMovement : PathsEnemyMovement {
    public bool looping;
    public bool goIdleOnArrive;
    public bool attacking;
    private Transform targetTransform;
    public float speed = 1f;
    public float debugMoveSpeed = 1f;
    /// <summary>
    /// Entries exist from InitMovement until StopMovement, and HasEnded reports the absence of an
    /// entry.
    /// </summary>
    private Dictionary<Enemy, NavInfo> enemyInfos = new Dictionary<Enemy, NavInfo>();

    private class NavInfo {
      public NavMeshAgent agent;
      public Path path;
      public int targetPointIndex;
      public bool attacking;
      public float attackTime;
      public Vector3 attackPosition;
      public Quaternion attackRotation;
      public Quaternion targetRotation;
      public bool isOrganic;
    }

    public override void InitMovement(Enemy enemy) {
      if (enemyInfos.ContainsKey(enemy)) {
        Debug.LogWarning("Something's wrong. Enemy " + enemy.gameObject.name 
          + " has already been registered in " + gameObject.name);
        return;
      }

      var info = new NavInfo {
        path = GetNextPath(),
      };

      if (attacking) {
        targetTransform = BetterSingleton<MovementsManager>.get.GetAggresiveEnemyTarget();
        // Paths are shared objects, so this also moves the end point of paths already handed to
        // earlier enemies.
        SnapLastPointToPosition(targetTransform.position);
      }

      // Needs at least two points: the enemy starts one unit above the first point and faces the
      // second.
      enemy.transform.position = info.path.points[0] + Vector3.up;
      enemy.transform.rotation = Quaternion.LookRotation(info.path.points[1] - enemy.transform.position);

      info.agent = enemy.gameObject.AddComponent<NavMeshAgent>();

      info.isOrganic = enemy is OrganicEnemy;
      
      if (info.isOrganic)
        info.agent.speed = (enemy as OrganicEnemy).speed;
      else
        info.agent.speed = speed;
      
      info.targetPointIndex = 1;
      info.agent.SetDestination(info.path.points[1]);
      info.agent.autoBraking = false;
      // The very high acceleration makes the agent reach its speed almost at once. autoBraking
      // stays off so the agent does not slow down before intermediate points.
      info.agent.acceleration = 1000;
      info.agent.angularSpeed = 120;
      info.agent.obstacleAvoidanceType= ObstacleAvoidanceType.MedQualityObstacleAvoidance;

      enemyInfos[enemy] = info;
    }

    public override void UpdateMovement(Enemy enemy) {
      if (goIdleOnArrive && enemy is OrganicEnemy)
        (enemy as OrganicEnemy).goIdleOnArrive = true;

      var info = enemyInfos[enemy];
      if (!info.attacking)
        UpdateMovementNotAttacking(enemy, info);
      else
        UpdateMovementAttacking(enemy, info);
    }

    private void UpdateMovementNotAttacking(Enemy enemy, NavInfo navInfo) {
      enemy.ApplyCurrentSpeed(navInfo.agent.velocity.magnitude);

      if (navInfo.isOrganic) {
        if (enemy.isWounded)
          navInfo.agent.speed = (enemy as OrganicEnemy).woundedSpeed;
        else
          navInfo.agent.speed = (enemy as OrganicEnemy).speed;
      }

      // An attack starts only while the enemy is aiming for the final, snapped point. With looping
      // on, attacks never start.
      if (attacking && !looping) {
        var closeEnough = Vector3.Distance(enemy.transform.position, targetTransform.position)
          < GlobalConfig.get.attackDistance;
        var ableToAttack = navInfo.targetPointIndex == navInfo.path.points.Count - 1;
        if (closeEnough && ableToAttack) {
          StartAttack(navInfo);
          return;
        }
      }

      var targetPos = new Vector2(navInfo.path.points[navInfo.targetPointIndex].x, 
                                  navInfo.path.points[navInfo.targetPointIndex].z);
      var currentPos = new Vector2(enemy.transform.position.x, enemy.transform.position.z);
      // Arrival is judged in the XZ plane, within one unit. For a three-point path, reaching point
      // 1 sets the index to 2 and may enable braking. Reaching point 2 makes the index 3, equal to
      // Count, so the enemy stops, or restarts at point 0 when looping.
      if (Vector2.Distance(currentPos, targetPos) < 1) {
        navInfo.targetPointIndex++;
        if (navInfo.targetPointIndex < navInfo.path.points.Count) {
          ResetDestination(navInfo);
          var closeToEnd = navInfo.targetPointIndex == navInfo.path.points.Count - 1;
          navInfo.agent.autoBraking = closeToEnd && !looping && !attacking;
          return;
        }

        if (!looping) {
          StopMovement(enemy);
          return;
        }
        
        navInfo.targetPointIndex = 0; 
        ResetDestination(navInfo);
      }
    }

    private void ResetDestination(NavInfo navInfo) {
      navInfo.agent.SetDestination(navInfo.path.points[navInfo.targetPointIndex]);
    }

    private void StartAttack(NavInfo navInfo) {
      navInfo.attacking = true;
      navInfo.attackTime = Time.time;
      navInfo.attackPosition = navInfo.agent.transform.position;
      navInfo.attackRotation = navInfo.agent.transform.rotation;
      navInfo.targetRotation = Quaternion.LookRotation(targetTransform.position - navInfo.agent.transform.position);
      // From here on UpdateMovementAttacking sets the position by hand, so the agent is removed to
      // stop it from steering.
      Destroy(navInfo.agent);
    }

    private void UpdateMovementAttacking(Enemy enemy, NavInfo info) {
      float timeElapsed = Time.time - info.attackTime;
      float timePos = GlobalConfig.get.attackYCurve.Evaluate(timeElapsed);
      float timeMax = GlobalConfig.get.attackYCurve.keys[GlobalConfig.get.attackYCurve.length - 1].time;
      // The time of the curve's last key is the attack duration. With the default Linear(0,0,2,1)
      // curve and an attackEndFactor of 0.9, both factors are 0.5 after 1 s, and the attack ends
      // once elapsed time passes 1.8 s.
      float horizontalTimePos = timeElapsed / timeMax;
      enemy.transform.position = new Vector3(Mathf.Lerp(info.attackPosition.x, targetTransform.position.x, horizontalTimePos),
                                              Mathf.Lerp(info.attackPosition.y, targetTransform.position.y, timePos),
                                              Mathf.Lerp(info.attackPosition.z, targetTransform.position.z, horizontalTimePos));
      enemy.transform.rotation = Quaternion.Lerp(info.attackRotation, info.targetRotation, horizontalTimePos);
      if (horizontalTimePos > GlobalConfig.get.attackEndFactor) {
        if (targetTransform.GetComponent<PlayerArchery>())
          BetterSingleton<PlayerArchery>.get.Die();
        StopMovement(enemy);
        enemy.Dispose();
      }                                       
    }


    public override bool HasEnded(Enemy enemy) {
      return !enemyInfos.ContainsKey(enemy);
    }

    public override void StopMovement(Enemy enemy) {
      if (enemyInfos.TryGetValue(enemy, out var info)) {
        // If the enemy attacked, its agent was already destroyed in StartAttack, so the agent is
        // destroyed here only when it is still present.
        if (info.agent != null)
          Destroy(info.agent);
        enemyInfos.Remove(enemy);
      }
    }
  }
}
