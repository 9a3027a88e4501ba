/*
 * Builds the player's weapon from the current gear, then turns it so the arrow spawn point lands
 * on a target screen position. Initialize replaces any existing weapon and loads the gear prefabs.
 * It also finds the arrow bone, records the rest rotation, and sets the animator that the rotation
 * step reads. Input moves the target through RotateFor or RotateToPercent. While the animator is
 * in an aim state, Update rotates the weapon step by step toward that target. Otherwise, once
 * WaitAndRotateToStart's delay has passed, weapon and target ease back to rest. The camera reads
 * the same target through the rotation factor methods.
 */
namespace Gameplay.Player
{
    using System;
    using System.Collections;
    using System.Collections.Generic;

    using Game;

    using UnityEngine;

    public class PlayerWeapon : MonoBehaviour
    {
        /// <summary>
        /// Static hook, invoked with the new weapon's transform at the end of each CreateWeapon.
        /// </summary>
        public static Action<Transform> onWeaponCreated;

        public Transform weaponHolder;

        [HideInInspector]
        public GameObject arrowPrefab;

        public Transform weapon;

        public Transform arrowSpawnTransform;

        public Vector3 weaponAimingAngleDiff;

        public bool showDebugCrosshair;

        private PlayerWeaponAnimator weaponAnimator;

        private Quaternion baseWeaponRotation;

        private Camera mainCamera;

        public bool rotateToStart;

        /// <summary>
        /// Screen fraction with (0.5, 0.5) at the centre; RotateFor adds to it without limits, so
        /// it can leave 0..1.
        /// </summary>
        private Vector2 targetPercentPos = new Vector2(0.5f, 0.5f);

        /// <summary>
        /// The do-while runs its body once more than this count: with 10, it rotates up to 11 times
        /// per frame.
        /// </summary>
        public float catchingUpIterationsPerFrame = 10f;

        public float catchingUpMultiplier = 10f;

        /// <summary>
        /// Distance in screen fractions; 0.01 on a 1000 px wide screen is about 10 px.
        /// </summary>
        public float catchedUpTreshold = 0.01f;

        public float rotateToStartSpeed = 0.2f;

        public void Initialize()
        {
            this.DestroyCurrentWeapon();
            this.CreateWeapon();
            // The weapon prefab must contain an arrowBONE child, or Initialize throws.
            // UpdateArrowSpawnTransform can later switch to an arrowSpawn child.
            this.arrowSpawnTransform = this.weapon.FindChildRecursively("arrowBONE");

            if (this.arrowSpawnTransform == null) {
                throw new Exception("Couldn't find arrowBONE child in weapon!");
            }

            this.weaponAnimator = this.GetComponent<PlayerWeaponAnimator>();
            this.baseWeaponRotation = this.weapon.localRotation;
            // Makes the freshly built weapon ease toward its rest pose right away.
            this.rotateToStart = true;
        }

        private void DestroyCurrentWeapon()
        {
            if (this.weapon != null) {
                Destroy(this.weapon.gameObject);
            }
        }

        protected virtual void CreateWeapon()
        {
            this.weapon = Instantiate(
                              Resources.Load<GameObject>(
                                  GameplayContext.Get.gameplayInput.playerGear.gear1PrefabPath)).transform;
            // Passing false keeps the prefab's local values, and the position is then zeroed so it
            // sits on the holder.
            this.weapon.SetParent(this.weaponHolder, false);
            this.weapon
                .GetComponent<PlayerWeaponAttacher>()
                .SetGearAttachments(GameplayContext.Get.gameplayInput.playerGear);
            this.arrowPrefab =
                Resources.Load<GameObject>(GameplayContext.Get.gameplayInput.playerGear.gear3PrefabPath);
            this.weapon.localPosition = Vector3.zero;

            if (onWeaponCreated != null) {
                onWeaponCreated.Invoke(this.weapon);
            }
        }

        private void Update()
        {
            if (this.mainCamera == null) {
                // Fetched lazily from the singleton on the first Update instead of at creation.
                this.mainCamera = BetterSingleton<PlayerArchery>.get.playerMainCamera.mainCamera;
            }

            if (this.weapon != null) {
                this.UpdateCurrentRotation();
            }
        }

        private void UpdateCurrentRotation()
        {
            // Aiming clears the return-to-rest flag. A pending WaitAndRotateToStart coroutine can
            // set it again, but the next aiming frame clears it.
            if (this.weaponAnimator.CanApplyZoomIn()) {
                this.rotateToStart = false;
                int i = 0;
                do {
                    // Rotate weapon towards targetPercentPos
                    var screenPosition = this.mainCamera.WorldToScreenPoint(this.arrowSpawnTransform.transform.position);
                    screenPosition.x /= Screen.width;
                    screenPosition.y /= Screen.height;

                    Vector3 intendedPos = screenPosition - (Vector3) this.targetPercentPos;

                    if (intendedPos.magnitude < this.catchedUpTreshold) {
                        break;
                    }

                    // Example: an error of (0.1, 0) with multiplier 10 and a 0.016 s frame turns
                    // by 0.016° about world Y per pass.
                    intendedPos *= this.catchingUpMultiplier * Time.deltaTime;
                    this.weapon.Rotate(intendedPos.y, -intendedPos.x, 0, Space.World);
                }
                while (i++ < this.catchingUpIterationsPerFrame);
            }
            else if (this.rotateToStart) {
                // Both the weapon and the target drift by a fixed fraction each frame, so the
                // camera, which reads the target, recentres along with the weapon.
                this.weapon.localRotation = Quaternion.Lerp(
                    this.weapon.localRotation,
                    this.baseWeaponRotation,
                    this.rotateToStartSpeed);
                this.targetPercentPos = Vector2.Lerp(
                    this.targetPercentPos,
                    Vector2.one / 2,
                    this.rotateToStartSpeed);
            }

            // Roll is zeroed every frame whichever branch ran, so the world-space rotations above
            // cannot leave the weapon tilted.
            this.weapon.localRotation = Quaternion.Euler(
                this.weapon.localEulerAngles.x,
                this.weapon.localEulerAngles.y,
                0);
        }

        /// <summary>
        /// Adds the value to the target exactly as given, with no scaling here.
        /// </summary>
        public void RotateFor(Vector2 pixelDiff)
        {
            this.targetPercentPos += pixelDiff;
        }

        /// <summary>
        /// Ignored unless the animator reports ready for aim, so the target freezes outside that
        /// state.
        /// </summary>
        public void RotateToPercent(Vector2 percentPosition)
        {
            if (this.weaponAnimator.ReadyForAim()) {
                this.targetPercentPos = percentPosition;
            }
        }

        public void WaitAndRotateToStart()
        {
            // Each call starts its own coroutine, which sets rotateToStart after 0.5 s.
            this.StartCoroutine(this.WaitAndRotateToStartCoroutine(0.5f));
        }

        private IEnumerator WaitAndRotateToStartCoroutine(float delay)
        {
            yield return new WaitForSeconds(delay);
            this.rotateToStart = true;
        }

        /// <summary>
        /// Maps to -180..180, clamps, then maps back to 0..360. Example: 350 with -20..20 becomes
        /// -10, then 350 again.
        /// </summary>
        private float ClampAngle(float angle, float from, float to)
        {
            if (angle > 180.0f) {
                angle -= 360.0f;
            }

            angle = Mathf.Clamp(angle, from, to);
            if (angle < 0.0f) {
                angle = 360.0f + angle;
            }

            return angle;
        }

        /// <summary>
        /// Target y 0 gives +1 and y 1 gives -1; the yaw factor maps x 0 to -1 and x 1 to +1.
        /// </summary>
        public float GetCurrentXRotationFactor()
        {
            return -this.targetPercentPos.y * 2 + 1;
        }

        public float GetCurrentYRotationFactor()
        {
            return this.targetPercentPos.x * 2 - 1;
        }

        public void UpdateArrowSpawnTransform()
        {
            this.arrowSpawnTransform = this.weapon.FindChildRecursively("arrowSpawn");
        }

        /// <summary>
        /// Draws a "+" at the target position scaled to pixels.
        /// </summary>
        private void OnGUI()
        {
            if (this.showDebugCrosshair) {
                GUI.Label(
                    new Rect(
                        this.targetPercentPos.x * Screen.width,
                        this.targetPercentPos.y * Screen.height,
                        10,
                        10),
                    "+");
            }
        }
    }
}
