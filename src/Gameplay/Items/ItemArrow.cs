/*
 * Arrow asset adding wind resistance and stability values to the GearDefinition fields.
 */
using UnityEngine;

namespace Gameplay.Items
{
    [CreateAssetMenu(fileName = "new Arrow", menuName = "Inventory/item arrow", order = 4)]
    public class ItemArrow : GearDefinition
    {
        [Header("Item specific variables")]
        public int windResistance;
        public int stability;
    }
}
