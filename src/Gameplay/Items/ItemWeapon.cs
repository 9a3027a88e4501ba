/*
 * Weapon asset adding aiming speed and shot strength, which defaults to 1, to the GearDefinition
 * fields.
 */
using UnityEngine;

namespace Gameplay.Items
{
    [CreateAssetMenu(fileName = "weapon", menuName = "Inventory/item(weapon)", order = 2)]
    public class ItemWeapon : GearDefinition
    {
        public float aimingSpeed;

        [Header("Item specific variables")]
        public float shootStrenght = 1f;

        [Header("Not yet connected")]
        public int someTestInt;
    }
}
