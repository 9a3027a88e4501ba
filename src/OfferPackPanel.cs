/*
 * The standard offer pack panel. The group's ribbon, long popup and description texts fill the
 * title, info and description fields. Each offer rebuilds the item panel with one card per item,
 * taken from the Model's offer-to-items table and sorted by id. Gear, chest and powerplay items
 * get their own card prefabs; any other type gets a generic card, whose transform supplies the sc
 * or hc icon position for the base class's purchase flow.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

[Prefab("GUI/SpecialOffers/SpecialOfferPanel")]
public class OfferPackPanel : OfferPackBasePanel
{
    [Header("Offer info")]
    public Text offerTitleText;
    public Text valueMultiplierText;
    public Text offerInfoText;
    public Text descriptionText;
    public GameObject offerItemPanel;
    public Image hcIcon;

    protected override void Fill(OfferGroupModel offerGroupModel)
    {
        offerTitleText.text = L.Loc(offerGroupModel.ribbonText);
        offerInfoText.text = L.Loc(offerGroupModel.popupLongText);
        descriptionText.text = L.Loc(offerGroupModel.descriptionText);
    }

    protected override Pair<Vector3, Vector3> Fill(OfferModel offerModel)
    {
        valueMultiplierText.text = "x" + offerModel.valueMultiplier;
        Color ribbonColor;
        ColorUtility.TryParseHtmlString(offerModel.ribbonColor, out ribbonColor);
        badgeImage.color = ribbonColor;
        if (hcIcon != null)
        {
            hcIcon.gameObject.SetActive(offerModel.priceType == "hc");
        }

        // Existing cards are destroyed first so a refill for another offer does not keep the
        // previous offer's items.
        offerItemPanel.transform.DestroyChildren();
        RectTransform scIconRect = null;
        RectTransform hcIconRect = null;

        int count = 0;
        List<OfferItemModel> offerItemModels = Singleton<Model>.Get.offerPackToItems[offerModel.id];
        // Sorting by id fixes the card order, which also decides the OfferCard index in each
        // card's name.
        offerItemModels =
            offerItemModels.OrderBy(offerItemModel => offerItemModel.id)
                .ToList();
        // Create child
        foreach (OfferItemModel offerItemModel in offerItemModels)
        {
            if (offerItemModel.itemType == "gear")
            {
                var offerPackGearCard = Singleton<PrefabManager>.Get.CreatePrefab<OfferPackGearCard>();
                offerPackGearCard.gameObject.name = "OfferCard" + count++;
                offerPackGearCard.Fill(Singleton<Model>.Get.gear[offerItemModel.itemId], offerItemModel.quantity);
                offerPackGearCard.gameObject.transform.SetParent(offerItemPanel.transform, false);
            }
            else if (offerItemModel.itemType == "chest")
            {
                var offerPackChestCard = Singleton<PrefabManager>.Get.CreatePrefab<OfferPackChestCard>();
                offerPackChestCard.gameObject.name = "OfferCard" + count++;
                offerPackChestCard.Fill(Singleton<Model>.Get.chests[offerItemModel.itemId]);
                offerPackChestCard.gameObject.transform.SetParent(offerItemPanel.transform, false);
            }
            else if (offerItemModel.itemType == "powerplay")
            {
                var offerPackCard = Singleton<PrefabManager>.Get.CreatePrefab<OfferPackCard>();
                offerPackCard.gameObject.name = "OfferCard" + count++;
                offerPackCard.Fill(Singleton<Model>.Get.powerplays[offerItemModel.itemId], offerItemModel.quantity);
                offerPackCard.gameObject.transform.SetParent(offerItemPanel.transform, false);
            }
            else
            {
                var offerPackCard = Singleton<PrefabManager>.Get.CreatePrefab<OfferPackCard>();
                offerPackCard.gameObject.name = "OfferCard" + count++;
                offerPackCard.Fill(offerItemModel);
                offerPackCard.gameObject.transform.SetParent(offerItemPanel.transform, false);
                // Any generic item whose type is not sc counts as hc here; if several match, the
                // last card's transform supplies the position.
                if (offerItemModel.itemType == "sc")
                {
                    scIconRect = (offerPackCard.transform as RectTransform);
                }
                else
                {
                    hcIconRect = (offerPackCard.transform as RectTransform);
                }
            }
        }

        // Example: a pack with one gear item and one sc item returns (the sc card's position,
        // Vector3.zero).
        return new Pair<Vector3, Vector3>(scIconRect != null ? scIconRect.position : Vector3.zero,
            hcIconRect != null ? hcIconRect.position : Vector3.zero);
    }
}
