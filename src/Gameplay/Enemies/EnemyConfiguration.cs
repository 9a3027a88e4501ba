/*
 * Holds the enemy prefabs and movements to choose from and returns a uniformly random entry from
 * either array. AssertProperlyConfigurated throws, naming the object, when either array is null,
 * empty or has an unassigned entry.
 */
using Gameplay.Enemies.Movements;
using UnityEngine;

namespace Gameplay.Enemies
{
    public class EnemyConfiguration : MonoBehaviour
    {
        public Enemy[] enemies;
        public EnemyMovement[] movements;

        public Enemy GetRandomEnemy()
        {
            // The int overload of Random.Range excludes its upper bound, so any index from 0 to
            // Length - 1 can be picked. An empty array throws here, which the assertion method
            // guards against.
            return enemies[Random.Range(0, enemies.Length)];
        }

        public EnemyMovement GetRandomMovement()
        {
            return movements[Random.Range(0, movements.Length)];
        }

        public void AssertProperlyConfigurated()
        {
            if (enemies == null || enemies.Length == 0 || movements == null || movements.Length == 0)
            {
                throw new System.Exception(gameObject.name + " enemy configuration is missing enemies or movements!");
            }
            foreach (var enemy in enemies)
            {
                if (enemy == null)
                {
                    throw new System.Exception(gameObject.name + ": one of enemies in enemy configuration is not assigned!");
                }
            }
            foreach (var movement in movements)
            {
                if (movement == null)
                {
                    throw new System.Exception(gameObject.name + ": one of movements in enemy configuration is not assigned!");
                }
            }
        }
    }
}
