/*
 * Runs the computer opponent that aims at and shoots spawned enemies. ServerBetting events drive
 * it: the chosen-player event loads its settings, round start turns it on and match end turns it
 * off. Once on, FSM loops while isAlive holds and each pass runs the coroutine for currentTask.
 * The tasks hand off by changing currentTask, in the cycle IDLE, SCANFORTARGETS, AIMING, SHOOTING,
 * AFTERSHOT and back to AIMING or IDLE. Shots go through the OpponentActuator. A hit on an enemy
 * reports score to the server, the shooting window and PlayerArchery.SpawnHitInfo.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Game;
using Game.Shooting;
using Gameplay;
using Gameplay.Enemies;
using Gameplay.Player;
using UnityEngine;

namespace Gameplay.Player
{
	public class BotArchery : BetterSingleton<BotArchery>
	{
		[Serializable]
		public class Settings
		{
			public string forScene = "scene_grass1";
			public float shootIntervalMin = 1.5f;
			public float shootIntervalMax = 3.0f;
			public float aimSpeed = 160;
			public float successfullHitProbability = 100;
			public float aggresorShootRange = 30;
			[Range(-1, 1)] public float pointsOffset = 0.518f;
		}

		public List<Settings> tempSettings;
		public Settings currentSettings = new Settings();
		public PlayerWeaponAnimator weaponAnimator;
		public OpponentActuator actuator;

		public float shootTimestamp;
		public float currentTimeStamp;
		bool forceChangeTarget = false;

		[Header("Bot settings")]
		[Space]
		public float angleToTarget = 9999;

		public float heightAboveGround = 1.0f;
		bool isAlive = false;
		Enemy enemyTarget;
		public TaskType currentTask;
		public Coroutine currentCoroutine;
		public enum TaskType
		{
			IDLE,
			SCANFORTARGETS,
			AIMING,
			SHOOTING,
			AFTERSHOT
		}

		private bool isBotInGame = false;


		public int fsmCounter = 0;

		void Update()
		{
			currentTimeStamp = Time.realtimeSinceStartup;
		}

		[ContextMenu("Get bot model")]
		public void TestModel()
		{
		}

		private void Start()
		{
			// Removing each handler before adding it keeps a repeated Start from subscribing the
			// handlers twice.
			BetterSingleton<ServerBetting>.get.onPlayerChoosed -= Get_onPlayerChoosed;
			BetterSingleton<ServerBetting>.get.onPlayerChoosed += Get_onPlayerChoosed;

			BetterSingleton<ServerBetting>.get.onMatchEnded -= Get_onMatchEnded;
			BetterSingleton<ServerBetting>.get.onMatchEnded += Get_onMatchEnded;

			BetterSingleton<ServerBetting>.get.gameStart -= Get_onRoundStarted;
			BetterSingleton<ServerBetting>.get.gameStart += Get_onRoundStarted;
		}

		private void Get_onRoundStarted()
		{
			TurnOn();
		}

		private void Get_onPlayerChoosed(bool arg1, int botsCount, int botId)
		{
			Debug.LogWarning("1");
			if (botsCount > 0)
			{
				isBotInGame = true;
				Debug.LogWarning(Model.Get.bots.Count + " -- " + botId);
				// Settings are replaced only when the model knows botId. Otherwise the previous
				// settings stay while the bot still counts as in game. The new Settings copies six
				// model values as named and keeps the default forScene.
				if (Model.Get.bots.Count > 0 && Model.Get.bots.ContainsKey(botId))
				{
					var model = Model.Get.bots[botId];
					currentSettings = new Settings()
					                  {
						                  shootIntervalMin = model.reelingFailureMean,
						                  shootIntervalMax = model.reelingFailureDeviation,
						                  aimSpeed = model.fishLosingPbbPerSec,
						                  successfullHitProbability = model.biteAccuracyPbb,
						                  aggresorShootRange = model.goodAccuracyPbb,
						                  pointsOffset = model.perfectAccuracyPbb
					                  };
					Debug.LogWarning($"BotID {botId} logged in. PointsOffset: {currentSettings.pointsOffset}");
				}
			}
		}

		private void Get_onMatchEnded()
		{
			TunOff();
		}

		[ContextMenu("Turn On")]
		void TurnOn()
		{
			// Unless a chosen-player event reported bots, round starts leave the bot off.
			if (!isBotInGame)
			{
				return;
			}

			shootTimestamp = 0;

			ApplySettings();

			weaponAnimator.ShowWeapon();
			// Every mini round turns the bot on; its state machine starts only once per match.
			if (!isAlive)
			{
				isAlive = true;
				StartCoroutine(FSM());
			}
		}

		private void ApplySettings()
		{
			var model = Model.Get.GetRoomModel(RoomState.Get.choosedRoomIndex);
		}

		[ContextMenu("Turn Off")]
		void TunOff()
		{
			// Clearing isBotInGame means the next match needs another chosen-player event.
			// StopAllCoroutines also ends any shot coroutine started on this component.
			isBotInGame = false;
			isAlive = false;
			StopAllCoroutines();
			currentTask = TaskType.IDLE;
		}

		private void OnDisable()
		{
			TunOff();
			if (BetterSingleton<ServerBetting>.get != null)
			{
				BetterSingleton<ServerBetting>.get.onPlayerChoosed -= Get_onPlayerChoosed;
				BetterSingleton<ServerBetting>.get.onMatchEnded -= Get_onMatchEnded;
				BetterSingleton<ServerBetting>.get.gameStart -= Get_onRoundStarted;
			}
		}

		private void EnemiesSpawnersManager_onMobSpawn(bool isAgressor, int mobId)
		{
		}


		void ChangeTask(TaskType newTask)
		{
			if (newTask == currentTask)
			{
				currentTask = TaskType.IDLE;
			}

			currentTask = newTask;
		}


		IEnumerator FSM()
		{
			while (isAlive)
			{
				// Yielding the started coroutine makes FSM wait for the current task's coroutine
				// to finish before it picks the next one.
				yield return StartCoroutine(ChooseCoroutine());
			}
		}

		IEnumerator ChooseCoroutine()
		{
			switch (currentTask)
			{
				case TaskType.IDLE:
				{
					return Idle();
				}
				case TaskType.SCANFORTARGETS:
				{
					return ScanForTargets();
				}
				case TaskType.AIMING:
				{
					return Aiming();
				}
				case TaskType.SHOOTING:
				{
					return Shooting();
				}
				case TaskType.AFTERSHOT:
				{
					return AfterShot();
				}
				default:
				{
					return Idle();
				}
			}
		}


		IEnumerator Idle()
		{
			while (currentTask == TaskType.IDLE)
			{
				if (enemyTarget == null || enemyTarget.isDead)
				{
					ChangeTask(TaskType.SCANFORTARGETS);
				}
				else
				{
					ChangeTask(TaskType.AIMING);
				}

				yield return null;
			}
		}


		IEnumerator ScanForTargets()
		{
			while (currentTask == TaskType.SCANFORTARGETS)
			{
				if (!FindTarget(ref enemyTarget) || enemyTarget == null || enemyTarget.isDead)
				{
					// With no usable target, it waits half a second plus a frame before scanning
					// again.
					yield return new WaitForSeconds(0.5f);
				}
				else
				{
					ChangeTask(TaskType.AIMING);
				}

				yield return null;
			}
		}


		bool aimEnd = false;

		IEnumerator Aiming()
		{
			// A random pause before raising the bow, using a fifth of the shot interval range: 0.3
			// to 0.6 s with the defaults.
			yield return new WaitForSeconds(UnityEngine.Random.Range(currentSettings.shootIntervalMin / 5, currentSettings.shootIntervalMax / 5));

			weaponAnimator.Aim();

			Action action = () => { aimEnd = true; };
			StartCoroutine(Aim(action));

			while (currentTask == TaskType.AIMING)
			{
				// Aim's callback sets aimEnd when the turn finishes or the target is lost, and the
				// animator must also be ready.
				if (aimEnd && weaponAnimator.ReadyToShoot())
				{
					ChangeTask(TaskType.SHOOTING);
					yield break;
				}

				yield return null;
			}
		}


		IEnumerator Shooting()
		{
			bool shotFired = false;
			bool pointsCollected = false;

			// TurnOn zeroes shootTimestamp, so the first shot of a round waits a full random
			// interval measured from here, for example 1.5 to 3 s with the defaults.
			if (shootTimestamp <= 0)
			{
				shootTimestamp = Time.realtimeSinceStartup;
			}

			var shootInterval = UnityEngine.Random.Range(currentSettings.shootIntervalMin, currentSettings.shootIntervalMax);

			while (currentTask == TaskType.SHOOTING)
			{
				// Real time is used, so Time.timeScale does not affect the wait.
				if (Time.realtimeSinceStartup < shootTimestamp + shootInterval)
				{
					yield return null;
				}
				else if (!shotFired)
				{
					shotFired = true;
					weaponAnimator.Shoot();
					weaponAnimator.Unaim();
					shootTimestamp = Time.realtimeSinceStartup;

					ShootArrow(hitInfo =>
					           {
						           if (hitInfo == null)
						           {
							           return;
						           }

						           BetterSingleton<ShootingManager>.get.SpawnEffect(hitInfo, -1);

						           if (enemyTarget == null)
						           {
							           return;
						           }

						           if (hitInfo.hitGameObject.GetComponentInParent<Enemy>() == null)
						           {
							           return;
						           }

						           if (pointsCollected)
						           {
							           return;
						           }

						           pointsCollected = true;
						           // Points are taken from enemyTarget, whichever Enemy the arrow
						           // actually touched.
						           var hitPointsCount = enemyTarget.GetPointsForHitIn(hitInfo.hitPoint, hitInfo.hitNormal);
						           enemyTarget.GotHit(hitInfo.hitPoint, hitInfo.hitDir);
						           BetterSingleton<ServerBetting>.get.SendBotScored(hitPointsCount);
						           Singleton<WindowManager>.Get.GetWindow<ShootingGameWindow>().AddEnemyScore(hitPointsCount);
						           BetterSingleton<PlayerArchery>.get.SpawnHitInfo(hitInfo.hitPoint, hitPointsCount, true);
					           });
				}

				// This is reached after one frame even when the interval has not passed and
				// nothing was fired. AFTERSHOT then leads back through AIMING, and the shot is
				// tried again with a new interval.
				ChangeTask(TaskType.AFTERSHOT);

				yield return null;
			}
		}


		IEnumerator AfterShot()
		{
			while (!weaponAnimator.ReadyForAim())
			{
				yield return null;
			}

			while (currentTask == TaskType.AFTERSHOT)
			{
				if (enemyTarget == null || enemyTarget.isDead)
				{
					ChangeTask(TaskType.IDLE);
				}
				else
				{
					ChangeTask(TaskType.AIMING);
				}

				yield return null;
			}
		}


		IEnumerator Aim(Action onTarget)
		{
			Vector3 direction = new Vector3();
			Quaternion newRotation = new Quaternion();
			angleToTarget = 9999;
			// Turns at up to aimSpeed degrees per second until within 5 degrees. At 160, a
			// 90-degree turn takes about 85/160 ≈ 0.53 s.
			while (Mathf.Abs(angleToTarget) > 5)
			{
				if (enemyTarget == null || enemyTarget.gameObject == null || enemyTarget.isDead)
				{
					break;
				}

				if (enemyTarget != null && !enemyTarget.isDead)
				{
					direction = enemyTarget.transform.position - transform.position;
					newRotation = Quaternion.LookRotation(direction);
					transform.rotation = Quaternion.RotateTowards(transform.rotation, newRotation,
					                                              Time.deltaTime * currentSettings.aimSpeed);
					angleToTarget = Quaternion.Angle(transform.rotation, newRotation);
				}

				yield return null;
			}

			// Also called when the target dies or disappears, so aimEnd is set even for a lost
			// target.
			onTarget?.Invoke();
		}

		private void ShootArrow(Action<Arrow.HitInfo> onArrowHit)
		{
			if (enemyTarget == null || enemyTarget.isDead || enemyTarget.Center == null)
			{
				onArrowHit?.Invoke(null);
				return;
			}

			// Random.value plus pointsOffset, scaled to 0–100. With 0.518, any roll of 0.482 or
			// more clamps to 100.
			var pointsOffset = Mathf.Clamp((UnityEngine.Random.value + currentSettings.pointsOffset) * 100, 0, 100);
			Vector3 target = enemyTarget.GetLocalPositionForPoints(pointsOffset);
			// A roll above successfullHitProbability misses. At the default of 100 this never
			// happens, since Random.value is at most 1.
			if (UnityEngine.Random.value * 100 > currentSettings.successfullHitProbability)
			{
				// For a miss, the local point is turned into world space and dropped to the enemy
				// root's height. It is then pulled toward the bot by t = (d − 1.5)/d, for example
				// 0.85 for d = 10. Below 1.5 units t clamps to 0, which is the bot's own position.
				target = enemyTarget.transform.TransformPoint(target);
				float distance = Vector3.Distance(transform.position, target);
				target.y = enemyTarget.transform.root.position.y;
				target = Vector3.Lerp(transform.position, target, Mathf.Clamp((distance - 1.5f) / distance, 0, distance));
				StartCoroutine(actuator.ShootArrowToTarget(target, () => {}, null, onArrowHit));
			}
			else
			{
				// On a hit, the local point is passed together with the enemy transform.
				StartCoroutine(actuator.ShootArrowToTarget(target, () => { }, enemyTarget.transform, onArrowHit));
			}
		}


		bool FindTarget(ref Enemy newEnemy)
		{
			var mobsManager = BetterSingleton<EnemiesSpawnersManager>.get;
			// Picks the nearest living mob that passes IsTargetValid and is in the player camera's
			// view. If none qualifies, it returns false and leaves newEnemy unchanged.
			float minDistance = Mathf.Infinity;
			float distance = Mathf.Infinity;
			int currentId = -1;
			Enemy candidate = null;
			Enemy chosen = null;

			foreach (var idToMob in mobsManager.Mobs)
			{
				candidate = idToMob.Value;
				if (candidate == null || candidate.isDead)
				{
					continue;
				}

				distance = Vector3.Distance(candidate.transform.position, transform.position);
				if (!IsTargetValid(distance, candidate))
				{
					continue;
				}

				if (!BetterSingleton<PlayerArchery>.get.playerMainCamera.IsInView(candidate.Renderer))
				{
					continue;
				}
				if (distance < minDistance && !candidate.isDead )
				{
					currentId = idToMob.Key;
					minDistance = distance;
					chosen = candidate;
				}
			}

			if (chosen != null)
			{
				newEnemy = chosen;
				return true;
			}

			return false;
		}

		bool IsTargetValid(float distance, Enemy enemy)
		{

			if(enemy.isDead)
				return false;
			
			// Aggressors count only within aggresorShootRange, 30 by default. Other enemies count
			// at any distance.
			if(enemy.IsAgressor && distance > currentSettings.aggresorShootRange)
				return false;

			return true;
		}
	}
}
