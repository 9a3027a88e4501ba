/*
 * Turns a short list of simplified enemy entries into the level's spawn configurations.
 */
using System;
using System.Collections.Generic;
using Gameplay;
using Gameplay.Enemies;
using Gameplay.Enemies.Movements;
using UnityEngine;

namespace Shooting {
  public class LevelEditor : MonoBehaviour {
    public LevelConfig levelConfig;
    public float simulatedTime;
    public int simulatedOffset;
    public int simulatedDivider;
    public List<SimplifiedEnemyConfig> configs;
    public string enemiesPrefabsPath = "Game/Data/Archery/Enemies";
    public string movementsPrefabsPath = "Game/Data/Archery/Movements";

    /// <summary>
    /// Replaces the whole enemies list. Each entry becomes one spawn configuration, using its
    /// enemy, its movement, its count as spawnOnStart and its time as delayStart. A negative count
    /// turns into a very large number through the uint cast.
    /// </summary>
    public void ApplyConfig() {
      levelConfig.enemies = new List<EnemiesSpawnConfiguration>();
      foreach (var simplifiedConfig in configs) {
        levelConfig.enemies.Add(new EnemiesSpawnConfiguration {
          enemy = simplifiedConfig.enemy,
          movement = simplifiedConfig.movement,
          spawnOnStart = (uint) simplifiedConfig.count,
          delayStart = simplifiedConfig.time
        });
      }
    }

    [Serializable]
    public class SimplifiedEnemyConfig {
      public int enemyPrefabIndex;
      public Enemy enemy;
      public int movementPrefabIndex;
      public EnemyMovement movement;
      public int count;
      public float time;
    }
  }
}
