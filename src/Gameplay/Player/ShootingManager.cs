/*
 * Spawns arrows for shot requests and handles their impacts. Each arrow reports back to OnHitEnemy
 * or OnHitScenery, which play a sound chosen by surface tag, spawn particle effects and pass a
 * ShootOutput to the requester's callback. Spawned arrows are parented under this manager and kept
 * in a list so Clear can destroy them all. Awake must run before RequestShoot or Clear, since it
 * creates that list.
 */
using System.Collections.Generic;
using Common.Audio;
using Common.Managers.Audio;
using Gameplay.Audio;
using Gameplay.Enemies;
using UnityEngine;

namespace Gameplay.Player
{
	public class ShootingManager : BetterSingleton<ShootingManager>
	{
		public class ShootInput
		{
			public Vector3    position;
			public Vector3    direction;
			public float      wind;
			public float      speed;
			public OnHit      onHitCallback;
			public GameObject arrowPrefab;
		}

		public class ShootOutput
		{
			public bool    gotEnemy;
			/// <summary>
			/// OnHitScenery reports -1 here; enemy hits report the value from GetPointsForHitIn, or
			/// 0.
			/// </summary>
			public int     points = -1;
			public Vector3 hitPosition;
			public Vector3 hitDir;
			public int     mobId;
		}

		public delegate void OnHit(ShootOutput output);

		private List<GameObject> spawnedArrows;

		public Sound soundConfig;
		/// <summary>
		/// The arrow shot when the input brings no prefab of its own.
		/// </summary>
		public GameObject arrowPrefab;

		public void Awake()
		{
			spawnedArrows = new List<GameObject>();
		}
		
		public void Clear()
		{
			foreach (var spawnedArrow in spawnedArrows)
			{
				Destroy(spawnedArrow);
			}
			spawnedArrows.Clear();
		}

		public void RequestShoot(ShootInput input)
		{
			var rot   = Quaternion.LookRotation(input.direction, Vector3.up);
			// The input's own prefab takes priority. The chosen prefab needs Arrow on its root
			// object, since GetComponent does not search children.
			var arrow = (input.arrowPrefab != null ? input.arrowPrefab : arrowPrefab).Spawn(input.position, rot).GetComponent<Arrow>();
			// With worldPositionStays true, the spawn position and rotation just set are kept
			// while the arrow is moved under this manager.
			arrow.transform.SetParent(transform, true);

			arrow.Go(input, OnHitEnemy, OnHitScenery);
			
			spawnedArrows.Add(arrow.gameObject);
		}

		private void OnHitEnemy(ShootInput input, Arrow.HitInfo hitInfo)
		{
			Enemy enemy = hitInfo.hitGameObject.GetComponentInParent<Enemy>();

			// A hit on an already dead enemy only spawns effects with 0 points: no sound, no
			// tutorial phase change and no callback.
			bool isDead = enemy.isDead;
			if (isDead)
			{
				SpawnEffect(hitInfo, 0);
				return;
			}

			if (!isDead)
			{
				enemy.GotHit(hitInfo.hitPoint, hitInfo.hitDir);
			}

			isDead = enemy.isDead;

			// During the tutorial, each hit on a living enemy switches the minigame to the
			// PULL_OUT phase.
			if (Singleton<TutorialManager>.Get.IsTutorial)
			{
				Singleton<Minigame>.Get.ChangePhase(Minigame.EPhase.PULL_OUT);
			}

			PlaySound(hitInfo);

			int points = 0;
			// Enemies flagged forbiddenToShoot still take the hit, play the sound and trigger the
			// callback, but score 0.
			if (!enemy.forbiddenToShoot)
			{
				points = enemy.GetPointsForHitIn(hitInfo.hitPoint, hitInfo.hitNormal);
			}

			SpawnEffect(hitInfo, points);
			CallCallback(input, hitInfo, points, true, enemy.mobId);
		}

		private void OnHitScenery(ShootInput input, Arrow.HitInfo hitInfo)
		{
			PlaySound(hitInfo);
			SpawnEffect(hitInfo);
			CallCallback(input, hitInfo, -1, false, -1);
		}

		private void CallCallback(ShootInput input,
		                          Arrow.HitInfo hitInfo,
		                          int points,
		                          bool gotEnemy,
		                          int mobId)
		{
			ShootOutput output = new ShootOutput
			{
				gotEnemy    = gotEnemy,
				points      = points,
				hitPosition = hitInfo.hitPoint,
				hitDir      = hitInfo.hitDir,
				mobId       = mobId
			};
			if (input.onHitCallback != null)
			{
				input.onHitCallback(output);
			}
		}

		/// <summary>
		/// The object's tag picks the sound, and any unlisted tag, including Ground, falls back to
		/// dirt. Nothing plays when soundConfig is unset.
		/// </summary>
		private void PlaySound(Arrow.HitInfo info)
		{
			GameSound sound = GameSound.HIT_DIRT;
			switch (info.hitGameObject.tag)
			{
				case "Water":
					sound = GameSound.HIT_WATER;
					break;
				case "Stone":
					sound = GameSound.HIT_STONE;
					break;
				case "Wood":
					sound = GameSound.HIT_WOOD;
					break;
				case "Flesh":
					sound = GameSound.HIT_FLESH;
					break;
			}

			if (soundConfig != null)
			{
				soundConfig.clip = ClipsManager.get.GetClipFor(sound);
				soundConfig.Play(info.arrow.transform);
			}
		}
		
		/// <summary>
		/// Effects are parented to the hit object so they follow it. When points exceed
		/// minPointsToDoubleBlood, a second blood effect is spawned, on Ground hits too; with a
		/// threshold of 5, a 6-point hit gives two effects and a 5-point hit one. Scenery hits pass
		/// -1.
		/// </summary>
		public void SpawnEffect(Arrow.HitInfo info, int points = -1)
		{
			if (info.hitGameObject == null)
				return;

			if (info.hitGameObject.CompareTag("Flesh"))
			{
				var rot = Quaternion.LookRotation(info.hitNormal);
				ParticlesManager.get.Spawn(ParticleType.BLOOD, info.hitPoint, rot, info.hitGameObject.transform);
				if (points > GlobalConfig.get.minPointsToDoubleBlood)
					ParticlesManager.get.Spawn(
						ParticleType.BLOOD,
						info.hitPoint,
						rot,
						info.hitGameObject.transform
					);
			}

			if (info.hitGameObject.CompareTag("Ground"))
			{
				var rot = Quaternion.LookRotation(info.hitNormal);

				ParticlesManager.get.Spawn(ParticleType.GROUND, info.hitPoint, rot, info.hitGameObject.transform);
				if (points > GlobalConfig.get.minPointsToDoubleBlood)
					ParticlesManager.get.Spawn(
						ParticleType.BLOOD,
						info.hitPoint,
						rot,
						info.hitGameObject.transform
					);
			}
		}
	}
}
