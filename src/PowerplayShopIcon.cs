/*
 * Shop tile for one powerplay pack. Init resolves the pack's chest model, Fill shows the name,
 * chest price, icon and powerplay quantity range, and a click opens BuyPowerplaysWindow for the
 * pack. The range is computed the same way as in BuyPowerplaysWindow.
 */
using UnityEngine;
using UnityEngine.UI;

public class PowerplayShopIcon : ShopIcon
{
    public Text titleText;
    public Image icon;
    public Text price;
    public Button button;
    public Text quantityText;

    private PowerplayPacksModel pp;
    private ChestModel chest;
	
    public void Init(PowerplayPacksModel pp)
    {
        this.pp = pp;
        chest = Singleton<Model>.Get.chests[pp.chestId];
        Fill();
        button.onClick.AddListener(OnIconClick);
    }

    /// <summary>
    /// Empty, so a panel refresh leaves the tile as Init filled it.
    /// </summary>
    public override void Refresh()
    {
    }

    protected override void Fill()
    {
        titleText.text = L.Loc(pp.name);
        price.text = chest.shopPrice.ToString();
        icon.sprite = Resources.Load<Sprite>(pp.icon);
        icon.SetNativeSize();

        // Guaranteed entries (probabilityWeight at least 1) count toward both min and max, and
        // chance entries only toward max. For example, two guaranteed 1–1 entries plus a chance
        // entry with max 3 give "2 - 5".
        var chestItems = Singleton<Model>.Get.chestToItems[pp.chestId];
        int minQ = 0;
        int maxQ = 0;
        foreach (var cItem in chestItems)
        {
            if (cItem.type == "powerplay")
            {
                if (cItem.probabilityWeight >= 1)
                {
                    minQ += cItem.minQuantity;
                    maxQ += cItem.maxQuantity;
                }
                else
                {
                    maxQ += cItem.maxQuantity;
                }
            }
        }
        
        if (minQ == maxQ)
        {
            quantityText.text = "x" + minQ.ToString();
        }
        else
        {
            quantityText.text = string.Format("{0} - {1}", minQ, maxQ);
        }
    }

    protected override void OnIconClick()
    {
        Singleton<WindowManager>.Get.Push<BuyPowerplaysWindow>().Start(pp.id, chest);
    }
}
