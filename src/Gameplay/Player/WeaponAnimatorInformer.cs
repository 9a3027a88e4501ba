/*
 * Animator state behaviour that tells the PlayerWeaponAnimator above the animator that a shot has
 * finished. Each state picks, in the inspector, whether to report on enter, on exit, or once its
 * normalized time passes a threshold.
 */
using UnityEngine;

namespace Gameplay.Player
{

	public class WeaponAnimatorInformer : StateMachineBehaviour
	{
		public enum InformMode
		{
			NONE,
			SHOOT_DONE
		}

		public InformMode informOnEnter;
		public InformMode informOnExit;
		public InformMode informOnNormalizedTimeBigger;

		public float normalizedTime = .8f;

		public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
		{
			Inform(animator, informOnEnter);
		}

		/// <summary>
		/// OnStateUpdate runs on every frame the state is active, so a SHOOT_DONE setting here
		/// calls InformShootDone on every frame after the threshold. With the default 0.8, that
		/// begins at 80% of the first play of the state.
		/// </summary>
		public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
		{
			if (stateInfo.normalizedTime > normalizedTime)
				Inform(animator, informOnNormalizedTimeBigger);
		}

		public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
		{
			Inform(animator, informOnExit);
		}

		private void Inform(Animator animator,
		                    InformMode mode)
		{
			// The lookup walks up from the animator's object. Without a PlayerWeaponAnimator it
			// throws on every callback, even when the mode is NONE.
			PlayerWeaponAnimator weaponAnimator = animator.gameObject.GetComponentInParent<PlayerWeaponAnimator>();
			if (weaponAnimator == null)
			{
				throw new System.Exception("Couldn't find PlayerWeaponAnimator!");
			}

			if (mode == InformMode.SHOOT_DONE)
			{
				weaponAnimator.InformShootDone();
			}
		}
	}
}
