/*
 * An offer panel variant that shows a single item: the first entry of the offer's item list
 * supplies the count and icon, and the multiplier is shown as a percentage. It writes the hc price
 * text itself as well. For a generic item type it returns the item icon's position as the sc or hc
 * position.
 */
using UnityEngine;
using UnityEngine.UI;

public class OfferPackStakesPanel : OfferPackBasePanel
{
    [Header("Offer info")]
    public Text offerTitleText;
    public Text percentText;
    public Text offerInfoText;
    public Text descriptionText;
    public Image hcIcon;
    public Image itemIcon;
    public Text itemCount;

    protected override void Fill(OfferGroupModel offerGroupModel)
    {
        offerTitleText.text = L.Loc(offerGroupModel.ribbonText);
        offerInfoText.text = L.Loc(offerGroupModel.popupLongText);
        descriptionText.text = L.Loc(offerGroupModel.descriptionText);
        // Guarantee unlock buy button
        Singleton<OfferPackManager>.Get.onPurchaseFailed += UnlockBuyButton;
    }

    protected override Pair<Vector3, Vector3> Fill(OfferModel offerModel)
    {
        // Example: valueMultiplier 30 shows as "30%", whereas OfferPackPanel shows the same field
        // as "x30".
        percentText.text = offerModel.valueMultiplier + "%";
        priceText.text = offerModel.priceType == "hc" ? offerModel.price.ToString() : string.Empty;
        Color ribbonColor;
        ColorUtility.TryParseHtmlString(offerModel.ribbonColor, out ribbonColor);
        badgeImage.color = ribbonColor;
        if (hcIcon != null)
        {
            hcIcon.gameObject.SetActive(offerModel.priceType == "hc");
        }

        RectTransform scIconRect = null;
        RectTransform hcIconRect = null;
        // Only index 0 is read, so later items of the offer are not displayed.
        OfferItemModel offerItemModel = Singleton<Model>.Get.offerPackToItems[offerModel.id][0];

        itemCount.text = offerItemModel.quantity.ToString();
        if (offerItemModel.itemType == "gear")
        {
            itemIcon.sprite = Resources.Load<Sprite>(Singleton<Model>.Get.gear[offerItemModel.itemId].icon);
        }
        else if (offerItemModel.itemType == "chest")
        {
            // Chest icons come from the chest's type entry, reached through the chest table by
            // item id.
            itemIcon.sprite = Resources.Load<Sprite>(Singleton<Model>.Get.chestTypes[Singleton<Model>.Get.chests[offerItemModel.itemId].type].icon);
        }
        else if (offerItemModel.itemType == "powerplay")
        {
            itemIcon.sprite = Resources.Load<Sprite>(Singleton<Model>.Get.powerplays[offerItemModel.itemId].icon);
        }
        else
        {
            itemIcon.sprite = Resources.Load<Sprite>(offerItemModel.icon);
            // As in OfferPackPanel, any generic item whose type is not sc is treated as hc.
            if(offerItemModel.itemType == "sc")
            {
                scIconRect = (itemIcon.transform as RectTransform);
            }
            else
            {
                hcIconRect = (itemIcon.transform as RectTransform);
            }
        }

        return new Pair<Vector3, Vector3>(scIconRect != null ? scIconRect.position : Vector3.zero,
            hcIconRect != null ? hcIconRect.position : Vector3.zero);
    }
}
