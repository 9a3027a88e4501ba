/*
 * Hosts the shop screen inside the main screen. It starts hidden, initialises the category panels
 * and keeps offer-pack panels in sync by rebuilding them now and on every OfferPacksUpdate.
 * IsVisible resets the scroll to the top unless the top bar has a pending snap. SnapTo scrolls so
 * that a currency section sits at the scroll rect's origin.
 */
using Com.Dorvoro.Mango.Pvp.Messages;
using Com.Dorvoro.Roommultiplayer.Messages;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class ShopScreenView : ViewBase<ShopScreenConnector>, IMainScreenElement
{
    /// <summary>
    /// Holds one panel per offer group shown so far, matched to groups by model id.
    /// </summary>
    private List<OfferPackShopPanel> offerPackShopPanels;

    public ShopScreenView(Transform parent) : base("GUI/MainScreen/ShopScreen", parent, ESortLayer.MAIN)
    {
        Visible = false;

        connector.categoryPanels.ForEach(panel => panel.Init());

        offerPackShopPanels = new List<OfferPackShopPanel>();

        Singleton<ConnectionHandler>.Get.RegisterResponseCallback<OfferPacksUpdate>((response) =>
        {
            RefreshOfferPacks();
        }, this);

        RefreshOfferPacks();
    }

    public new bool IsVisible
    {
        set
        {
            // A value of 1 is the top. The top bar sets the snap flags before opening the shop, so
            // skipping the reset here keeps it from fighting the delayed snap.
            if (value && !TopBarView.Get.snapToHC && !TopBarView.Get.snapToSC)
                connector.scrollRect.GetComponent<ScrollRectEx>().verticalNormalizedPosition = 1;

            RefreshCategoryPanels();

            Visible = value;
        }
    }

    public void RefreshCategoryPanels()
    {
        connector.categoryPanels.ForEach((panel) => panel.Refresh());
    }

    public void RefreshOfferPacks()
    {
        foreach (var offerGroup in Singleton<OfferPackManager>.Get.currentOfferPacks.OfferGroups)
        {
            var model = Singleton<Model>.Get.offerGroups[offerGroup.OfferGroupId];

            // Existing panels are kept, so repeated updates only add groups not seen before.
            var existingPanel = offerPackShopPanels.FirstOrDefault(panel => panel.offerGroupModel.id == model.id);

            if (existingPanel == null)
            {
                existingPanel = Singleton<PrefabManager>.Get.CreatePrefab<OfferPackShopPanel>();
                existingPanel.transform.SetParent(connector.scrollContent.transform, false);
                offerPackShopPanels.Add(existingPanel);
                existingPanel.Fill(model);
            }
        }

        offerPackShopPanels.ForEach(shopPanel => shopPanel.Refresh());

        // Must follow Refresh and come before the ordering below, which reads priority from each
        // model.
        offerPackShopPanels.RemoveAll(shopPanel => shopPanel.offerGroupModel == null);

        // Panels are moved to first sibling in descending priority order, so the last one moved
        // ends topmost. For example, priorities 5, 3 and 1 finish as 1, 3, 5 from the top, above
        // all other content.
        offerPackShopPanels.OrderByDescending(shopPanel => shopPanel.offerGroupModel.priority).ToList().ForEach(shopPanel =>
        {
            shopPanel.transform.SetAsFirstSibling();
        });
    }

    public void SnapToHardCurrency()
    {
        SnapTo(connector.hardCurrencyRect);
    }

    public void SnapToSoftCurrency()
    {
        SnapTo(connector.softCurrencyRect);
    }

    private void SnapTo(RectTransform target)
    {
        // Forces a layout pass so the positions read below are current.
        Canvas.ForceUpdateCanvases();

        // Content at (0,0) and a target at (0,-300) in scroll-rect space give anchoredPosition
        // (0,300), which lifts the target to the origin.
        connector.scrollContent.anchoredPosition =
            (Vector2)connector.scrollRect.transform.InverseTransformPoint(connector.scrollContent.position)
            - (Vector2)connector.scrollRect.transform.InverseTransformPoint(target.position);

        float verticalNormalizedPosition = connector.scrollRect.GetComponent<ScrollRectEx>().verticalNormalizedPosition;

        // Clamping to [0,1] keeps a target near either end from scrolling past the content's
        // limits.
        verticalNormalizedPosition = Mathf.Min(verticalNormalizedPosition, 1.0f);
        connector.scrollRect.GetComponent<ScrollRectEx>().verticalNormalizedPosition = Mathf.Max(verticalNormalizedPosition, 0.0f);
    }
}
