/*
 * Wraps two Animators behind named methods that read and write their parameters and state names:
 * the weapon model's Animator and a slide Animator on the weapon holder's parent. The weapon
 * Animator is looked up lazily in weaponHolder's children, and UpdateAnimator can point it at
 * another object. Aim readiness means the integer parameter "Shoot Reload" equals -1; Shoot sets
 * it to 0 and InformShootDone sets it back. Awake must run before Reset, and Reset finds the slide
 * Animator that SlideControl and SlideInformStarted use.
 */
namespace Gameplay.Player
{
    using System.Linq;

    using Common.Utils;

    using UnityEngine;

    public class PlayerWeaponAnimator : MonoBehaviour
    {
        private Animator animator
        {
            get
            {
                // Unity's == treats a destroyed Animator as null, so after the weapon model is
                // replaced the next access searches again.
                if (this.foundAnimator == null) {
                    this.foundAnimator = this.weaponHolder.GetComponentInChildren<Animator>();
                }

                return this.foundAnimator;
            }
        }

        private Animator foundAnimator;

        private Transform weaponHolder;

        private Animator slideAnimator;

        private float reloadSpeed;


        private void Awake()
        {
            this.weaponHolder = this.GetComponent<PlayerWeapon>().weaponHolder;
        }

        public void Reset(float reloadSpeed)
        {
            this.InformShootDone();
            this.Unaim();
            this.animator.SetTrigger("Reset");
            // Example: reloadSpeed 0.5 gives animator speed 1.5, which is stored for
            // EnableDyingSpeed.
            this.reloadSpeed = this.animator.speed = 1 + reloadSpeed;
            this.slideAnimator = this.weaponHolder.parent.GetComponent<Animator>();
        }

        public void EnableDyingSpeed()
        {
            // Divides by the time scale so the weapon keeps its real-time speed during slow
            // motion. Example: 1.5 at time scale 0.25 becomes 6. The 0.001 floor keeps a zero time
            // scale from dividing by zero.
            this.animator.speed = this.reloadSpeed / Mathf.Max(0.001f, TimeScaleHelper.value);
        }

        public bool ReadyForAim()
        {
            return this.animator.GetInteger("Shoot Reload") == -1;
        }

        public void Aim()
        {
            this.animator.SetBool("Aim", true);
        }

        public void Unaim()
        {
            this.animator.SetBool("Aim", false);
        }

        public bool IsAiming()
        {
            return this.animator.GetBool("Aim");
        }

        /// <summary>
        /// Only the "aiming" state counts here, while CanApplyZoomIn also accepts "aim"; both check
        /// the current state of layer 0.
        /// </summary>
        public bool ReadyToShoot()
        {
            return this.animator.GetCurrentAnimatorStateInfo(0).IsName("aiming");
        }

        public bool CanApplyZoomIn()
        {
            return this.animator.GetCurrentAnimatorStateInfo(0).IsName("aiming")
                   || this.animator.GetCurrentAnimatorStateInfo(0).IsName("aim");
        }

        public void Shoot()
        {
            this.animator.SetInteger("Shoot Reload", 0);
            this.animator.SetTrigger("Shoot");
        }

        [ContextMenu("show")]
        public void ShowWeapon()
        {
            this.animator.SetBool("Visible", true);
        }

        [ContextMenu("hide")]
        public void HideWeapon()
        {
            this.animator.SetBool("Visible", false);
            this.animator.SetTrigger("Hide");
        }

        public bool IsVisible()
        {
            return this.animator.GetBool("Visible");
        }

        /// <summary>
        /// -1 selects left, 1 selects right and 0 clears both; any other value changes nothing.
        /// </summary>
        public void SlideControl(int position)
        {
            if (position == 0) {
                this.slideAnimator.SetBool("left", false);
                this.slideAnimator.SetBool("right", false);
            }
            else if (position == 1) {
                this.slideAnimator.SetBool("left", false);
                this.slideAnimator.SetBool("right", true);
            }
            else if (position == -1) {
                this.slideAnimator.SetBool("left", true);
                this.slideAnimator.SetBool("right", false);
            }
        }

        public void SlideInformStarted()
        {
            this.slideAnimator.SetTrigger("start");
        }

        public void InformShootDone()
        {
            this.animator.SetInteger("Shoot Reload", -1);
        }

        public void UpdateAnimator(GameObject weapon)
        {
            this.foundAnimator = weapon.GetComponentInChildren<Animator>();
        }
    }
}
