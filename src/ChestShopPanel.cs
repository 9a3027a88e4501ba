/*
 * Lists ShopManager's shop chests as ChestShopIcon tiles. Unlike the base panel, Refresh destroys
 * every tile and builds new ones from the current shopChests list, so added or removed server
 * chests show up.
 */
using Com.Dorvoro.Mango.Pvp.Messages;
using UnityEngine;

public class ChestShopPanel : ShopCategoryPanel
{
    public override void Init()
    {
        foreach (var chest in Singleton<ShopManager>.Get.shopChests)
        {
            var icon = Instantiate(iconPrefab, iconsContainer).GetComponent<ChestShopIcon>();
            shopIcons.Add(icon);
            icon.Init(chest);
        }
    }

    public override void Refresh()
    {
        foreach (var shopIcon in shopIcons)
        {
            Destroy(shopIcon.gameObject);
        }

        // Clearing the list after the destroys keeps references to destroyed tiles out of later
        // refreshes.
        shopIcons.Clear();

        foreach (var chest in Singleton<ShopManager>.Get.shopChests)
        {
            var icon = Instantiate(iconPrefab, iconsContainer).GetComponent<ChestShopIcon>();
            shopIcons.Add(icon);
            icon.Init(chest);
        }
    }
}
