/*
 * Base asset for inventory items, holding a numeric id whose ranges the header assigns per
 * category.
 */
using UnityEngine;

namespace Gameplay.Items
{
    [CreateAssetMenu(fileName = "new baseItem", menuName = "Inventory/item(base)", order = 1)]
    public class Item : ScriptableObject
    {
        [Header("Server IDs: 0-499 - bows, 500-999 - arrows, 1000-1499 - scopes")]
        public int id;
    }
}
