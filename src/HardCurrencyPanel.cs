/*
 * Creates one HardCurrencyPackIcon for each pack in the model's hcPacks table, in the table's
 * enumeration order.
 */
using UnityEngine;

public class HardCurrencyPanel : ShopCategoryPanel
{
    public override void Init()
    {
        foreach (var hcPack in Singleton<Model>.Get.hcPacks.Values)
        {
            var icon = Instantiate(iconPrefab, iconsContainer).GetComponent<HardCurrencyPackIcon>();
            shopIcons.Add(icon);
            icon.Init(hcPack);
        }
    }
}
