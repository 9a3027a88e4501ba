/*
 * Spawns particle effects through the sibling ParticlesSpawner and records each one with its
 * real-time start. Every frame, Update drops records whose system is already gone and destroys the
 * object of any system whose duration has elapsed.
 */
using System.Collections.Generic;
using Common.Behaviours;
using UnityEngine;

namespace Gameplay
{
	[RequireComponent(typeof(ParticlesSpawner))]
	public class ParticlesManager : BetterSingleton<ParticlesManager>
	{
		private ParticlesSpawner spawner;

		private class SpawnedParticleInfo
		{
			public ParticleSystem system;
			public float          startTime;
		}

		private List<SpawnedParticleInfo> spawnedParticles = new List<SpawnedParticleInfo>();

		private void Awake()
		{
			spawner = GetComponent<ParticlesSpawner>();
		}

		public void Spawn(ParticleType type,
		                  Vector3      position,
		                  Quaternion   rotation = default(Quaternion),
		                  Transform    parent   = null)
		{
			// The type is cast to int because the spawner keys prefabs by the integers registered
			// in ParticlesSpawner.Awake.
			var go = spawner.Spawn((int) type, position, rotation);
			go.transform.parent = parent;
			spawnedParticles.Add(new SpawnedParticleInfo
			{
				system    = go.GetComponentInChildren<ParticleSystem>(),
				startTime = Time.realtimeSinceStartup
			});
		}

		private void Update()
		{
			// The index advances only when an entry is kept, because RemoveAt shifts the next
			// entry down into slot i.
			for (int i = 0; i < spawnedParticles.Count;)
			{
				SpawnedParticleInfo info = spawnedParticles[i];
				if (info.system == null)
				{
					spawnedParticles.RemoveAt(i);
					continue;
				}

				// Unscaled real time is used, so Time.timeScale does not affect expiry; for
				// example, a system started at 10.0 with duration 2 is destroyed on the first
				// frame after 12.0.
				if (Time.realtimeSinceStartup > info.startTime + info.system.duration)
				{
					Destroy(spawnedParticles[i].system.gameObject);
					spawnedParticles.RemoveAt(i);
				}
				else
				{
					i++;
				}
			}
		}
	}
}
