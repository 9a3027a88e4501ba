/*
 * A movement built from other movements. Init makes instances of each listed movement through
 * MovementsManager and builds an enumerator over them, queued or random depending on mode. Each
 * enemy that starts this movement takes the enumerator's next movement, and all later calls for
 * that enemy are forwarded to it through a per-enemy map.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Common.Utils;

namespace Gameplay.Enemies.Movements
{
    public class AccumulatedEnemyMovement : EnemyMovement
    {
        public enum Mode
        {
            QUEUED_MOVEMENTS,
            RANDOM_MOVEMENTS
        }

        public List<EnemyMovement> accumulatedMovements = new List<EnemyMovement>();
        private List<EnemyMovement> instantiatedAccumulatedMovements = new List<EnemyMovement>();
        public Mode mode;
        Dictionary<Enemy, EnemyMovement> enemyToMovement;
        IEnumerator<EnemyMovement> movementsEnumerator;


        /// <summary>
        /// Must run before InitMovement, which advances the enumerator created here.
        /// </summary>
        public override void Init()
        {
            enemyToMovement = new Dictionary<Enemy, EnemyMovement>();
            PrepareMovements();
            PrepareEnumerator();
        }

        private void PrepareMovements()
        {
            MovementsManager manager = MovementsManager.get;
            foreach (var movement in accumulatedMovements)
            {
                instantiatedAccumulatedMovements.Add(manager.GetInstantiatedMovement(movement));
            }
        }

        private void PrepareEnumerator()
        {
            switch (mode)
            {
                case Mode.QUEUED_MOVEMENTS:
                    {
                        movementsEnumerator = Enumerators.Loop(instantiatedAccumulatedMovements);
                    }
                    break;
                case Mode.RANDOM_MOVEMENTS:
                    {
                        movementsEnumerator = Enumerators.RandomButNotPrevious(instantiatedAccumulatedMovements);
                    }
                    break;
            }
        }

        public override void InitMovement(Enemy enemy)
        {
            // Each new enemy advances the shared enumerator, so successive enemies get successive
            // movements.
            movementsEnumerator.MoveNext();
            EnemyMovement currentMovement = movementsEnumerator.Current;
            enemyToMovement[enemy] = currentMovement;
            currentMovement.InitMovement(enemy);
        }

        public override void UpdateMovement(Enemy enemy)
        {
            // Throws for an enemy that has not been through InitMovement or has already been
            // stopped, since the map has no entry for it.
            enemyToMovement[enemy].UpdateMovement(enemy);
        }

        public override bool HasEnded(Enemy enemy)
        {
            return enemyToMovement[enemy].HasEnded(enemy);
        }

        public override void StopMovement(Enemy enemy)
        {
            enemyToMovement[enemy].StopMovement(enemy);
            // The entry is removed, so the enemy can start this movement again through
            // InitMovement.
            enemyToMovement.Remove(enemy);
        }
    }
}
