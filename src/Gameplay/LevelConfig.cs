/*
 * Serializable per-level data: scene name, wind, music, enemy spawns and flags.
 * LevelEditor.ApplyConfig rebuilds the enemies list.
 */
using System.Collections.Generic;
using Gameplay.Enemies;
using UnityEngine;

namespace Gameplay {
  [System.Serializable]
  public class LevelConfig {
    public string sceneName = "Scene0";
    [Range(-0.5f, 0.5f)]
    public float wind;
    public AudioClip musicClip;
    public List<EnemiesSpawnConfiguration> enemies = new List<EnemiesSpawnConfiguration>();
    public bool canDie;
    public bool cantHitForbiddenTargets = true;
    /// <summary>
    /// Hidden from the inspector but still serialized, because the field is public.
    /// </summary>
    [HideInInspector]
    public int levelNo;
    [HideInInspector]
    public float editorHeight = 16f;
  }
}
