/*
 * Runs the enemy spawn streams for a round. Each added configuration gets its own timing record.
 * Its start batch spawns immediately when it has no delay, or otherwise once the delay has passed
 * after the round starts. A rate curve can then add more enemies up to a cap. Every spawn attempt
 * takes the next mob id, and the hidden-mob settings can skip ids without spawning. Spawned
 * enemies are kept by id, and Clear resets everything for reuse.
 */
using System.Collections.Generic;
using Gameplay.Enemies.Movements;
using UnityEngine;

namespace Gameplay.Enemies
{
    public class EnemiesSpawnersManager : BetterSingleton<EnemiesSpawnersManager>
    {
        public int mobId = 0;
        public int hiddenMobDiff = 0;
        public int hiddenMobOffset = 0;

        /// <summary>
        /// Per-configuration state: whether the start batch has spawned, when the stream started
        /// and last spawned, and how many curve spawns remain.
        /// </summary>
        class SpawningInfo
        {
            public EnemiesSpawnConfiguration configuration;
            public bool finishedStartDelay;
            public float lastSpawnTime;
            public float startTime;
            public int maxSpawn;
        }

        List<SpawningInfo> spawningInfos;
        public List<GameObject> spawnedEnemies = new List<GameObject>();
        bool roundStarted = false;


        Dictionary<int, Enemy> mobs = new Dictionary<int, Enemy>();

        public Dictionary<int, Enemy> Mobs { get => mobs; }

        public Enemy GetMob(int mobId)
        {
            // An unknown id gives null instead of throwing.
            return mobs.ContainsKey(mobId) ? mobs[mobId] : null;
        }

        public void Awake()
        {
            spawningInfos = new List<SpawningInfo>();
        }


        public void SetHiddenMobsVars(float index, long offset)
        {
            // Both values are truncated to int, and a diff of 0 turns the skipping off.
            hiddenMobDiff = (int)index;
            hiddenMobOffset = (int)offset;
        }

        public void Clear()
        {
            mobId = 0;
            mobs = new Dictionary<int,Enemy>();
            foreach (var e in spawnedEnemies)
            {
                Destroy(e);
            }
            spawnedEnemies.Clear();
            spawningInfos.Clear();

            roundStarted = false;

        }

        public void AddSpawnConfiguration(EnemiesSpawnConfiguration configuration)
        {
            var info = new SpawningInfo();
            info.configuration = configuration;
            info.finishedStartDelay = false;
            info.lastSpawnTime = Time.time;
            info.startTime = Time.time;
            info.maxSpawn = configuration.maxSpawnPerTime;

            spawningInfos.Add(info);

            // With no delay the start batch spawns now, even before RoundStarted; delayed batches
            // wait for FixedUpdate.
            if (configuration.delayStart == 0)
            {
                for (int i = 0; i < configuration.spawnOnStart; i++)
                {
                    Spawn(info);
                }
                info.finishedStartDelay = true;
            }
        }

        public void RoundStarted()
        {
            roundStarted = true;
            foreach(var info in spawningInfos)
            {
                // Restarts every stream's clock, so delays and curve timing count from the round
                // start.
                info.lastSpawnTime = Time.time;
                info.startTime = Time.time;
            }
        }

        private void FixedUpdate()
        {
            if (!roundStarted)
            {
                return;
            }

            foreach (var info in spawningInfos)
            {
                if (!info.finishedStartDelay && Time.time - info.startTime > info.configuration.delayStart)    
                {
                    for (int i = 0; i < info.configuration.spawnOnStart; i++)
                    {
                        Spawn(info);
                    }
                    info.finishedStartDelay = true;
                }

                if (!info.configuration.hasSpawningCurve)
                {
                    continue;
                }

                var spawningRate = info.configuration.spawningCurve.Evaluate(Time.time - (info.startTime + info.configuration.delayStart));
                // The curve gives spawns per second, so a rate of 0.5 means one spawn every 2
                // seconds. A rate at or below zero is raised to Epsilon, which makes the interval
                // too large to reach.
                var spawningTimeLimit = 1 / Mathf.Max(spawningRate, Mathf.Epsilon);
                // At most one curve spawn happens per fixed step, and start-batch spawns do not
                // count against maxSpawn.
                if (Time.time > info.lastSpawnTime + spawningTimeLimit && info.maxSpawn > 0)
                {
                    Spawn(info);
                    info.maxSpawn--;
                    info.lastSpawnTime = Time.time;
                }
            }
        }

        void Spawn(SpawningInfo info)
        {
            bool forcedOn = true;
            if (hiddenMobDiff != 0)
            {
                // With diff 3 and offset 1, ids 2 and 5 give a zero remainder and spawn nothing,
                // while ids 0, 1, 3 and 4 spawn.
                if ((mobId + hiddenMobOffset) % hiddenMobDiff == 0)
                {
                    forcedOn = false;
                }
            }

            if (forcedOn)
            {
                var enemyConfiguration = info.configuration.enemy;
                EnemyMovement movementConfiguration = info.configuration.movement;

                var enemy = enemyConfiguration.gameObject.Spawn(Vector3.zero, Quaternion.identity).GetComponent<Enemy>();
                enemy.AssignAndInitializeMovement(movementConfiguration);
                spawnedEnemies.Add(enemy.gameObject);
                enemy.mobId = mobId;
                mobs.Add(mobId, enemy);
            }
            // The id advances for skipped spawns too, so ids stay in step with spawn attempts; it
            // is reset only in Clear, together with mobs.
            mobId++;
        }
    }
}
