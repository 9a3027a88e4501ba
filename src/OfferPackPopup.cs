/*
 * A popup window that pages through the still-available offers of one offer group. Start spawns
 * one panel per distinct prefab path among the group's offers, wires the arrow and close buttons,
 * and calls Setup. Setup fetches the remaining offers and either closes the popup or shows the
 * first one. FillOffer activates the panel for the offer's prefab path, refills it, and reports
 * each offer id as seen once per Start.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class OfferPackPopup : AWindow<OfferPackPopupConnector>
{
    public OfferPackPopup() : base("GUI/SpecialOffers/SpecialOffersPopup", ESortLayer.POPUP)
    {
        isFullScreen = false;
        // Offer ids already reported as seen; Start clears it, so a reopened popup reports them
        // again.
        seenOfferpacks = new HashSet<int>();
    }

    private OfferGroupModel model;
    private OfferPackBasePanel currentPanel;
    private List<RemainingOffer> remainingOffers;
    /// <summary>
    /// Offers sharing a prefab path reuse one spawned panel, which is refilled on each page change.
    /// </summary>
    private Dictionary<string, OfferPackBasePanel> prefabPathToPanel;
    private int currentOfferId;
    private bool silentHide;
    private string triggerPlace;
	private HashSet<int> seenOfferpacks;

    public void Start(OfferGroupModel model, string triggerPlace)
    {
        this.triggerPlace = triggerPlace;
        this.model = model;
        seenOfferpacks.Clear();

        prefabPathToPanel = new Dictionary<string, OfferPackBasePanel>();
        foreach (OfferModel offerModel in Singleton<Model>.Get.offerGroupToOffers[model.id])
        {
            string offerPackPopupPrefab = offerModel.offerPopupPrefab;
            if (!prefabPathToPanel.ContainsKey(offerPackPopupPrefab))
            {
                GameObject spawnedOfferPanel = Instantiate(Resources.Load<GameObject>(offerPackPopupPrefab), connector.offerPackContainerPanel, worldPositionStays: false);
                var offerPackBasePanel = spawnedOfferPanel.GetComponent<OfferPackBasePanel>();
                // Without a banner icon, the spawned panel's offer image is hidden.
                if (this.model.bannerIcon == null)
                {
                    offerPackBasePanel.offerImage.gameObject.SetActive(false);
                }
                prefabPathToPanel[offerPackPopupPrefab] = offerPackBasePanel;
            }
        }

        connector.changeOfferButtonLeft.onClick.SetListener(() =>
        {
            FillOffer(currentOfferId - 1);
        });
        connector.changeOfferButtonRight.onClick.SetListener(() =>
        {
            FillOffer(currentOfferId + 1);
        });
        connector.closeButton.onClick.SetListener(Singleton<WindowManager>.Get.Pop<OfferPackPopup>);
        Setup();
        Singleton<UIQueue>.Get.IsEnabled = true;
        TopBarView.Get.Visible = true;
        BottomBarView.Get.Visible = true;
    }

    public void Setup()
    {
        remainingOffers = Singleton<OfferPackManager>.Get.GetRemainingOffers(model);
        // Setup also runs from the base panel's buy animation event, so once the last offer is
        // bought the popup closes here.
        if (remainingOffers.Count == 0)
        {
            // silentHide still holds the value from the previous Setup. Example: one chest offer
            // was left and gets bought, so Count is now 0 and SetSilentClose runs before Pop.
            if (silentHide)
            {
                SetSilentClose();
            }
            Singleton<WindowManager>.Get.Pop<OfferPackPopup>();
        }
        else
        {
            connector.changeOfferTab.SetActive(remainingOffers.Count != 1);
            silentHide = remainingOffers.Count == 1 && Singleton<Model>.Get.offerPackToItems[remainingOffers[0].model.id]
                .FirstOrDefault(itemModel => itemModel.itemType == "chest") != null;
            FillOffer(0);
        }
    }

    public void FillOffer(int id)
    {
        currentOfferId = id;
        connector.changeOfferCounter.text = string.Format("{0}/{1}", id + 1, remainingOffers.Count);
        // Arrows go inactive at the ends: with 3 offers, page 0 shows "1/3" with the left arrow
        // off, and page 2 shows "3/3" with the right arrow off.
        connector.changeOfferButtonLeft.interactable = id != 0;
        connector.changeOfferButtonLeft.GetComponentInChildren<Image>().sprite = id != 0 ? connector.arrowActive : connector.arrowInactive;
        connector.changeOfferButtonRight.interactable = id != remainingOffers.Count - 1;
        connector.changeOfferButtonRight.GetComponentInChildren<Image>().sprite = id != remainingOffers.Count - 1 ? connector.arrowActive : connector.arrowInactive;

        OfferModel offerModel = remainingOffers[id].model;
        foreach (KeyValuePair<string, OfferPackBasePanel> keyValuePair in prefabPathToPanel)
        {
            // Only the panel whose key equals this offer's prefab path stays active.
            keyValuePair.Value.gameObject.SetActive(keyValuePair.Key == offerModel.offerPopupPrefab);
        }

        currentPanel = prefabPathToPanel[offerModel.offerPopupPrefab];
        currentPanel.FillOfferInfo(offerModel);
        currentPanel.FillOfferGroupInfo(model);
        currentPanel.buyButton.onClick.AddListener(() =>
        {
            Singleton<OfferPackManager>.Get.onPurchaseFailed += currentPanel.UnlockBuyButton;
        });
		if(!seenOfferpacks.Contains(offerModel.id))
		{
			seenOfferpacks.Add(offerModel.id);
			Singleton<OfferPackManager>.Get.SendOfferpackSeen(offerModel, triggerPlace);
		}
    }


    public override void Update()
    {
    }

    /// <summary>
    /// While another window freezes this popup the UI queue is paused, and it resumes on unfreeze.
    /// </summary>
    public override void OnFreeze()
    {
        Singleton<UIQueue>.Get.IsEnabled = false;
    }

    public override void OnUnfreeze()
    {
        Singleton<UIQueue>.Get.IsEnabled = true;
    }

    public override void OnFinish()
    {
        Singleton<ConnectionHandler>.Get.UnregisterAllCallbacks(this);
    }
}
