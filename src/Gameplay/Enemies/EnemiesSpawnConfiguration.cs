/*
 * Serializable settings for one spawn stream: the enemy prefab and movement to use, how many to
 * spawn at start and after what delay, and a curve giving the spawn rate over time; the default
 * curve is flat at zero.
 */
using Gameplay.Enemies.Movements;
using UnityEngine;

namespace Gameplay.Enemies
{
    [System.Serializable]
    public class EnemiesSpawnConfiguration
    {
        public int playOnStage;
        public int maxSpawnPerTime = 1;
        public int startSpawnPerTime = 1;

        public bool hasSpawningCurve;
        public AnimationCurve spawningCurve = AnimationCurve.Linear(0f, 0f, 10f, 0f);

        public Enemy enemy;
        public EnemyMovement movement;
        public uint spawnOnStart;
        public float delayStart;


        public void AssertProperlyConfigurated()
        {
            // Overwrites maxSpawnPerTime with startSpawnPerTime before checking, so that value
            // becomes the cap on curve spawns.
            maxSpawnPerTime = startSpawnPerTime;
            if (spawningCurve == null || enemy == null || movement == null)
            {
                throw new System.Exception("Enemies spawn configuration is missing spawningCurve or enemyConfiguration!");
            }
        }
    }
}
