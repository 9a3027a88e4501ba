/*
 * Lists ShopManager's powerplay chests as PowerplayShopIcon tiles, each paired with the first
 * powerplay pack that has that chestId. Awake hides the panel when the powerplays feature is off,
 * and Init then does nothing.
 */
using System.Linq;
using UnityEngine;

public class PowerplayShopPanel : ShopCategoryPanel
{
    private void Awake()
    {
        gameObject.SetActive(GlobalManager.instance.features.Powerplays);
    }

    public override void Init()
    {
        if (!gameObject.activeSelf) return;
        
        foreach (var chest in Singleton<ShopManager>.Get.powerplayChests)
        {
            var icon = Instantiate(iconPrefab, iconsContainer).GetComponent<PowerplayShopIcon>();
            shopIcons.Add(icon);
            // LINQ First throws when no pack references this chest id.
            var pp = Singleton<Model>.Get.powerplayPacks.Values.First(p => p.chestId == chest.Id);
            icon.Init(pp);
        }
    }
}
