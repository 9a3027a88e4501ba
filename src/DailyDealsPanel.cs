/*
 * Lists ShopManager's daily gear deals as DailyDealIcon tiles. Each frame it redraws a countdown
 * from ShopManager.secondsToDealsEnd, rounded up to whole seconds and coloured yellowColor.
 * Refresh is inherited and refreshes the existing tiles.
 */
using UnityEngine;
using UnityEngine.UI;

public class DailyDealsPanel : ShopCategoryPanel
{
    public Text timerText;
    public Text descriptionText;
    public Color yellowColor;

    public override void Init()
    {
        foreach (var gearId in Singleton<ShopManager>.Get.gearDeals)
        {
            var gear = Singleton<Model>.Get.GetGearModel(gearId);
            var icon = Instantiate(iconPrefab, iconsContainer).GetComponent<DailyDealIcon>();
            shopIcons.Add(icon);
            icon.Init(gear);
        }
    }

    private void Update()
    {
        var timeStr = GuiUtils.ColorText(GuiUtils.timeDiffToStr(Mathf.CeilToInt(Singleton<ShopManager>.Get.secondsToDealsEnd)), yellowColor);
        timerText.text = L.Loc("store_gear_timer", "time", timeStr);
    }
}
