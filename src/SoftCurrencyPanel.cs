/*
 * Creates one SoftCurrencyPackIcon for each pack in the model's scPacks table, in the table's
 * enumeration order.
 */
using UnityEngine;

public class SoftCurrencyPanel : ShopCategoryPanel
{
    public override void Init()
    {
        foreach (var scPack in Singleton<Model>.Get.scPacks.Values)
        {
            var icon = Instantiate(iconPrefab, iconsContainer).GetComponent<SoftCurrencyPackIcon>();
            shopIcons.Add(icon);
            icon.Init(scPack);
        }
    }
}
