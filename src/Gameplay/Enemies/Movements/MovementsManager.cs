/*
 * Keeps one live instance per movement prefab. The first request creates the instance, parents it
 * under the player transform and calls Init on it before caching it. InitializeWith must run
 * before the first instantiation so that the player transform is set.
 */
using System.Collections.Generic;
using Gameplay.Player;
using UnityEngine;

namespace Gameplay.Enemies.Movements {
  public class MovementsManager : BetterSingleton<MovementsManager> {
    private Dictionary<EnemyMovement, EnemyMovement> enemyMovements;
    private Transform playerTransform;
    private bool amIAFirstPlayer;
    private int spawnedAggresiveAnimals;

    private void Awake() {
      enemyMovements = new Dictionary<EnemyMovement, EnemyMovement>();
    }

    public void InitializeWith(Transform playerTransform, bool amIAFirstPlayer) {
      this.playerTransform = playerTransform;
      if (amIAFirstPlayer)
        spawnedAggresiveAnimals++;
    }

    public Transform GetAggresiveEnemyTarget() {
      return BetterSingleton<PlayerArchery>.get.transform; 
    }

    public void Clear() {
      enemyMovements.Clear();
    }

    /// <summary>
    /// The cache is keyed by the prefab reference, so every enemy spawned with the same prefab
    /// movement shares one instance and its per-enemy state.
    /// </summary>
    public EnemyMovement GetInstantiatedMovement(EnemyMovement movementInPrefab) {
      if (enemyMovements.TryGetValue(movementInPrefab, out var movement))
        return movement;
      InstantiateMovement(movementInPrefab);
      return enemyMovements[movementInPrefab];
    }

    private void InstantiateMovement(EnemyMovement movementInPrefab) {
      var movementGO = Instantiate(movementInPrefab.gameObject);
      movementGO.transform.SetParent(playerTransform, false);

      var newMovement = movementGO.GetComponent<EnemyMovement>();
      newMovement.Init();
      enemyMovements[movementInPrefab] = newMovement;
    }

    /// <summary>
    /// Counts the cached movement instances; the count drops to zero after Clear.
    /// </summary>
    public int EnemyiesCount() {
      return enemyMovements.Values.Count;
    }
  }
}
