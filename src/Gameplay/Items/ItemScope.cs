/*
 * Scope asset adding field-of-view zoom and zooming speed values to the GearDefinition fields.
 */
using UnityEngine;

namespace Gameplay.Items
{
    [CreateAssetMenu(fileName = "new scope", menuName = "Inventory/item(scope)", order = 3)]
    public class ItemScope : GearDefinition
    {
        [Header("Item specific variables")]
        public int fovZoom;
        public int zoomingSpeed;
    }
}
