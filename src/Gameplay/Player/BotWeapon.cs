/*
 * Builds the opponent's bow and arrow from the enemy gear prefab paths in the gameplay input,
 * attaches the bow under weaponHolder at its origin and announces it through onWeaponCreated.
 */
using Game;
using UnityEngine;

namespace Gameplay.Player
{
	public class BotWeapon : PlayerWeapon
	{
		protected override void CreateWeapon()
		{
			weapon = Instantiate(
					Resources.Load<GameObject>(GameplayContext.Get.gameplayInput.enemyGear.gear1PrefabPath)
				).transform;
			weapon.SetParent(weaponHolder, false);
			
			weapon.GetComponent<PlayerWeaponAttacher>().SetGearAttachments(GameplayContext.Get.gameplayInput.enemyGear);
			
			arrowPrefab = Resources.Load<GameObject>(GameplayContext.Get.gameplayInput.enemyGear.gear3PrefabPath);
			
			weapon.localPosition = Vector3.zero;
			
			if (onWeaponCreated != null)
			{
				onWeaponCreated(weapon);
			}
		}
	}
}
