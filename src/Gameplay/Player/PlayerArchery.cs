/*
 * Runs the local archer during a match: it caches its sibling input, camera, weapon, animator and
 * monitor components, turns them on or off as a group, and fires arrows through ShootingManager.
 * Initialize and InitializeTutorialThings rebuild gear from the gameplay context before any step
 * that reads reload time or shot power. EnableTutorialThings leaves the components off and only
 * shows the gameplay objects. Each shot registers OnArrowHit as its callback, which scores the
 * hit, reports it through the static OnShoot or OnHit actions and shows hit feedback. Die hides
 * the weapon, and a coroutine restores the player after deathTimer seconds.
 */
using System.Collections;
using UnityEngine;
using Game.Shooting;
using System;
using Game;
using Gameplay.Enemies.Movements;
using Gameplay.Enemies;

namespace Gameplay.Player
{
    public class PlayerArchery : BetterSingleton<PlayerArchery>
    {
        public ShootingGameplayGear gear;
        public PlayerServerInfo playerData;

        private PlayerInput playerInput;
        public PlayerMainCamera playerMainCamera { get; private set; }
        private PlayerHitCamera playerHitCamera;
        private PlayerWeapon playerWeapon;
        public PlayerWeaponAnimator playerWeaponAnimator { get; private set; }
        private PlayerMonitor playerMonitor;

        private float wind;

        public Animator dieAnimator;

        public GameObject[] goActiveOnlyInGameplay;
        /// <summary>
        /// Raised on a miss with the last shot direction and the bow's shot power.
        /// </summary>
        public static Action<Vector3, float> OnShoot;
        /// <summary>
        /// Raised on an enemy hit with the mob id, the points and the hit position.
        /// </summary>
        public static Action<int, int, Vector3> OnHit;
        public float heightAboveGround = 1f;
        /// <summary>
        /// Direction of the latest Shoot call, reused when a miss is reported.
        /// </summary>
        private Vector3 lastDirection;
        /// <summary>
        /// Seconds the player stays down after Die before GetUp restores them.
        /// </summary>
        public float deathTimer = 5f;

        /// <summary>
        /// Caches components from the same GameObject; Awake runs it so every later method can use
        /// them directly.
        /// </summary>
        private void AssignComponents()
        {
            playerInput = GetComponent<PlayerInput>();
            playerMainCamera = GetComponent<PlayerMainCamera>();
            playerHitCamera = GetComponent<PlayerHitCamera>();
            playerWeapon = GetComponent<PlayerWeapon>();
            playerWeaponAnimator = GetComponent<PlayerWeaponAnimator>();
            playerMonitor = GetComponent<PlayerMonitor>();
        }

        private void Awake()
        {
            AssignComponents();
        }

        public void Initialize(float newWind)
        {
            // Clears the death flag so a match never starts with the die animation still set.
            this.dieAnimator.SetBool("Dead", false);

            // Gear is rebuilt before EnableAll because EnableAll reads its reload time.
            gear = new ShootingGameplayGear(GameplayContext.Get.gameplayInput.playerGear);
            // Wind is reduced by the bow's resistance: for example, newWind 2 with
            // arrowWindResistance 0.25 stores 1.5, which every shot then passes on unchanged.
            wind = newWind * (1 - gear.arrowWindResistance);

            EnableAll();
            playerInput.Reset();

            playerMainCamera.Reset();
        }

        /// <summary>
        /// Prepares the tutorial with the player's gear and wind, but with the input, camera and
        /// weapon components switched off until InitializeTutorialThings turns them on.
        /// </summary>
        public void EnableTutorialThings(float newWind)
        {
            this.dieAnimator.SetBool("Dead", false);

            gear = new ShootingGameplayGear(GameplayContext.Get.gameplayInput.playerGear);
            wind = newWind * (1 - gear.arrowWindResistance);

            ActivateComponents(false);

            foreach (var item in goActiveOnlyInGameplay)
                item.SetActive(true);
        }

        /// <summary>
        /// Does the same component setup as EnableAll but leaves the gameplay-only objects alone,
        /// shows the weapon and ends the camera intro at once. Wind keeps the value set by
        /// EnableTutorialThings.
        /// </summary>
        public void InitializeTutorialThings()
        {
            ActivateComponents(true);

            gear = new ShootingGameplayGear(GameplayContext.Get.gameplayInput.playerGear);

            // The weapon is initialized before its spawn transform is refreshed and before the
            // animator is handed the weapon object.
            playerWeapon.Initialize();
            playerWeapon.UpdateArrowSpawnTransform();
            playerWeaponAnimator.UpdateAnimator(playerWeapon.weapon.gameObject);

            playerMonitor.StartPlayer();

            playerInput.Reset();
            playerWeaponAnimator.Reset(gear.bowReloadTime);
            playerWeaponAnimator.ShowWeapon();
            playerMainCamera.Reset();

            playerMainCamera.IntroDone();

            initializedDuringThisSession = true;
        }

        private void EnableAll()
        {
            ActivateComponents(true);

            foreach (var item in goActiveOnlyInGameplay)
                item.SetActive(true);

            // Same order as the tutorial setup: initialize the weapon, refresh the spawn point,
            // then point the animator at the weapon object.
            playerWeapon.Initialize();
            playerWeapon.UpdateArrowSpawnTransform();
            playerWeaponAnimator.UpdateAnimator(playerWeapon.weapon.gameObject);

            playerMonitor.StartPlayer();

            playerInput.Reset();
            playerWeaponAnimator.Reset(gear.bowReloadTime);
            initializedDuringThisSession = true;
        }

        /// <summary>
        /// Unlike EnableAll, it neither initializes the weapon nor resets input, and it stops the
        /// monitor instead of starting it.
        /// </summary>
        private void DisableAll()
        {
            ActivateComponents(false);

            foreach (var item in goActiveOnlyInGameplay)
                item.SetActive(false);

            playerWeapon.UpdateArrowSpawnTransform();
            playerWeaponAnimator.UpdateAnimator(playerWeapon.weapon.gameObject);
            playerMonitor.StopPlayer();
        }

        /// <summary>
        /// PlayerMonitor is left out, so its state changes only through StartPlayer and StopPlayer.
        /// </summary>
        private void ActivateComponents(bool active)
        {
            playerInput.enabled = active;
            playerMainCamera.enabled = active;
            playerHitCamera.enabled = active;
            playerWeapon.enabled = active;
            playerWeaponAnimator.enabled = active;
        }

        /// <summary>
        /// Set to true by EnableAll and InitializeTutorialThings; no method here sets it back to
        /// false.
        /// </summary>
        public bool initializedDuringThisSession { private set; get; }

        /// <summary>
        /// Besides hiding the bow, it tells the main camera the match is done and stops input.
        /// ShowWeapon restarts input but does not undo the camera call.
        /// </summary>
        public void HideWeapon()
        {
            playerWeaponAnimator.HideWeapon();
            playerMainCamera.MatchDone();
            playerInput.Stop();
        }

        public void ShowWeapon()
        {
            playerWeaponAnimator.ShowWeapon();
            playerInput.Reset();
        }

        public void Deactivate()
        {
            DisableAll();
        }

        public bool HasAmmo()
        {
            return true;
        }

        /// <summary>
        /// Starts the shot animation, then requests a real arrow from ShootingManager, and stores
        /// the direction for a later miss report.
        /// </summary>
        public void Shoot()
        {
            playerWeaponAnimator.Shoot();

            ShootingManager manager = ShootingManager.get;

            // Projecting the arrow spawn point to the screen and casting a camera ray back through
            // it gives the direction from the camera through the spawn point, not the bow's own
            // forward.
            Vector3 clickVector = Camera.main.WorldToScreenPoint(playerWeapon.arrowSpawnTransform.position);
            Vector3 direction = Camera.main.ScreenPointToRay(clickVector).direction;

            ShootingManager.ShootInput input = new ShootingManager.ShootInput()
            {
                position = playerWeapon.arrowSpawnTransform.position,
                direction = direction,
                wind = wind,
                speed = gear.bowShootPower,
                onHitCallback = OnArrowHit,
                arrowPrefab = playerWeapon.arrowPrefab
            };

            manager.RequestShoot(input);
            this.lastDirection = direction;
        }

        /// <summary>
        /// Makes the same request as Shoot, but with no shot animation, no arrow prefab and no
        /// update of lastDirection.
        /// </summary>
        public void DevShoot()
        {
            ShootingManager manager = ShootingManager.get;

            Vector3 clickVector = Camera.main.WorldToScreenPoint(playerWeapon.arrowSpawnTransform.position);
            Vector3 direction = Camera.main.ScreenPointToRay(clickVector).direction;

            ShootingManager.ShootInput input = new ShootingManager.ShootInput()
            {
                position = playerWeapon.arrowSpawnTransform.position,
                direction = direction,
                wind = wind,
                speed = gear.bowShootPower,
                onHitCallback = OnArrowHit
            };

            manager.RequestShoot(input);
        }

        /// <summary>
        /// Called by ShootingManager with the result of a shot that used this callback.
        /// </summary>
        private void OnArrowHit(ShootingManager.ShootOutput output)
        {
            // A hit reports mob, points and position; anything else reports the last shot
            // direction as a miss.
            if (output.gotEnemy)
            {
                this.SendShootInfoToOpponent(output, false);
            }
            else
            {
                this.SendShootInfoToOpponent(null, true);
            }

            Debug.LogWarning("Got enemy: " + output.gotEnemy + " points: " + output.points);

            // Vibration and score need both an enemy and positive points, and the score only
            // reaches the window when the shooting window is the current one.
            if (output.gotEnemy && output.points > 0)
            {
                VibrationController.Vibrate(100);

                if (WindowManager.Get.IsCurrentWindow<ShootingGameWindow>())
                {
                    WindowManager.Get.GetWindow<ShootingGameWindow>().AddPlayerScore(output.points);
                }
            }

            // Floating points are shown for every outcome, including misses with zero points.
            playerHitCamera.ShowPoints(output.hitPosition, output.points);

            // While the player is still touching, the hit camera is skipped.
            if (playerInput.IsTouching())
                return;

            if (output.gotEnemy && output.points > 0)
            {
                playerHitCamera.StartHitCameraWithPoints(output.hitPosition, Camera.main.transform.forward, output.points);
            }
            else
            {
                playerHitCamera.StartHitCamera(output.hitPosition, Camera.main.transform.forward);
            }
        }

        private void SendShootInfoToOpponent(ShootingManager.ShootOutput output = null, bool miss = true)
        {
            if (miss)
            {
                OnShoot(this.lastDirection, gear.bowShootPower);
            }
            else
            {
                OnHit(output.mobId, output.points, output.hitPosition);
            }
        }

        /// <summary>
        /// True from Die until GetUp finishes.
        /// </summary>
        public bool isDead { private set; get; }

        public void Die()
        {
            // Die calls made while the animator's Dead flag is set are ignored.
            if (!this.dieAnimator.GetBool("Dead"))
            {
                this.isDead = true;
                this.dieAnimator.SetBool("Dead", true);
                WindowManager.Get.GetWindow<ShootingGameWindow>().ShowDeathAnimation(deathTimer);
                HideWeapon();
                StartCoroutine(GetUp());
            }
        }

        /// <summary>
        /// Reverses Die after deathTimer seconds of scaled time: it clears both flags, hides the
        /// death overlay, resets reload, shows the weapon (which also resets input) and restarts
        /// the monitor.
        /// </summary>
        IEnumerator GetUp()
        {
            yield return new WaitForSeconds(deathTimer);
            this.isDead = false;
            this.dieAnimator.SetBool("Dead", false);
            WindowManager.Get.GetWindow<ShootingGameWindow>().HideDeathAnimation();
            playerWeaponAnimator.Reset(gear.bowReloadTime);
            ShowWeapon();
            playerMonitor.StartPlayer();
        }

        void OnDestroy()
        {
            Debug.Break();
        }

        /// <summary>
        /// Uses the same camera-through-spawn-point direction as Shoot, tested against the Enemy
        /// layer only and with no distance limit.
        /// </summary>
        public bool IsAimingAtTarget()
        {
            Vector3 clickVector = Camera.main.WorldToScreenPoint(playerWeapon.arrowSpawnTransform.position);
            Vector3 direction = Camera.main.ScreenPointToRay(clickVector).direction;

            int mask = 1 << LayerMask.NameToLayer("Enemy");

            bool hasHit = Physics.Raycast(playerWeapon.arrowSpawnTransform.position, direction, float.PositiveInfinity, mask);

            return hasHit;
        }

        /// <summary>
        /// Resets time scale, clears enemy spawners and movements, deactivates the player, and
        /// clears pending shots last.
        /// </summary>
        public void UnloadGameplay()
        {
            Common.Utils.TimeScaleHelper.value = 1f;
            BetterSingleton<EnemiesSpawnersManager>.get.Clear();
            BetterSingleton<MovementsManager>.get.Clear();

            this.Deactivate();

            ShootingManager.get.Clear();
        }

        /// <summary>
        /// Places a floating points label; passing enemy as true selects the enemy text colour.
        /// </summary>
        public void SpawnHitInfo(Vector3 position, int points, bool enemy = false)
        {
            playerHitCamera.ShowPoints(position, points, enemy);
        }
    }
}
