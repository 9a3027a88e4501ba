/*
 * Registers the blood and ground prefabs with the base spawner under their ParticleType values, so
 * ParticlesManager can spawn them by type.
 */
using Common.Behaviours;
using UnityEngine;

namespace Gameplay
{
	public class ParticlesSpawner : GameObjectsSpawner
	{
		public GameObject bloodPrefab;
		public GameObject groundPrefab;

		void Awake()
		{
			RegisterPrefab((int) ParticleType.BLOOD,  bloodPrefab);
			RegisterPrefab((int) ParticleType.GROUND, groundPrefab);
		}
	}
}
