/*
 * A shop-screen strip that shows every remaining offer of one group in a snapping horizontal
 * scroll. Fill spawns one panel per remaining offer under the scroll content. Refresh destroys
 * panels whose offer is no longer remaining, or the whole strip when none remain, then updates the
 * ribbons, layout height and snapping scroll. DisplayCurrent keeps the counter, the arrows and
 * seen reporting in step with the current index. Arrow clicks, drag ends and Refresh each call it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

[Prefab("GUI/SpecialOffers/ShopSpecialOffer")]
public class OfferPackShopPanel : MonoBehaviour
{
    public GameObject scrollContent;
    public ScrollRect scroll;
    public SnappingScroll snappingScroll;

    /// <summary>
    /// Vertical shift applied to the content, and subtracted from the preferred height, when
    /// exactly one offer panel remains.
    /// </summary>
    public int oneOfferOffset;

    public float basePrefferedHeight;

    [Header("Offer change tab")] public Button changeOfferButtonLeft;
    public Button changeOfferButtonRight;
    public Text changeOfferCounter;
    public GameObject changeOfferTab;
    public Sprite arrowActive;
    public Sprite arrowInactive;
    public Image[] ribbonImages;
    public Sprite ribbonSingle;
    public Sprite ribbonBottom;


    private List<RemainingOffer> remainingOffers;
    private List<OfferPackBasePanel> offerPackPanels;
    [HideInInspector] public int currentOfferId;
    [HideInInspector] public OfferGroupModel offerGroupModel;
	/// <summary>
	/// Offer ids already reported as seen, with trigger place "shop", during this component's
	/// lifetime.
	/// </summary>
	private HashSet<int> seenOfferpacks;

	void Awake()
	{
        seenOfferpacks = new HashSet<int>();
    }
    public void Fill(OfferGroupModel offerGroupModel)
    {
        this.offerGroupModel = offerGroupModel;
        remainingOffers = Singleton<OfferPackManager>.Get.GetRemainingOffers(offerGroupModel);
        offerPackPanels = new List<OfferPackBasePanel>();


        changeOfferButtonLeft.onClick.SetListener(() =>
        {
            ChangeCurrent(currentOfferId - 1);
        });
        changeOfferButtonRight.onClick.SetListener(() =>
        {
            ChangeCurrent(currentOfferId + 1);
        });

        foreach (RemainingOffer remainingOffer in remainingOffers)
        {
            // Unlike in the popup, every offer gets its own panel, even when prefab paths repeat.
            GameObject spawnedOfferPanel = Instantiate(Resources.Load<GameObject>(remainingOffer.model.offerPopupPrefab),
                scrollContent.transform, worldPositionStays: false);
            var offerPackBasePanel = spawnedOfferPanel.GetComponent<OfferPackBasePanel>();
            offerPackBasePanel.FillOfferGroupInfo(offerGroupModel);
            offerPackBasePanel.FillOfferInfo(remainingOffer.model);
            offerPackPanels.Add(offerPackBasePanel);
        }
    }

    public void Refresh()
    {
        remainingOffers = Singleton<OfferPackManager>.Get.GetRemainingOffers(offerGroupModel);
        if (remainingOffers.Count == 0)
        {
            Destroy(gameObject);
            // Destroy takes effect at the end of the frame; offerGroupModel is nulled in the
            // meantime.
            offerGroupModel = null;
        }
        else
        {
            List<OfferPackBasePanel> markedForDestroy =
                offerPackPanels.Where(panel => remainingOffers.FirstOrDefault(offer => offer.model.id == panel.offerModel.id) == null).ToList();
            foreach (OfferPackBasePanel overPackBasePanel in markedForDestroy)
            {
                Destroy(overPackBasePanel.gameObject);
            }

            offerPackPanels = offerPackPanels.Except(markedForDestroy).ToList();
            Array.ForEach(ribbonImages,
                image => image.sprite = offerPackPanels.Count == 1 ? ribbonSingle : ribbonBottom);
            changeOfferTab.SetActive(offerPackPanels.Count != 1);

            // Steps back one index after a refresh: a current index of 2 becomes 1, and 0 stays 0.
            DisplayCurrent(Mathf.Max(0, currentOfferId - 1));
            RectTransform contentRect = (scrollContent.transform as RectTransform);
            var contentRectPos = contentRect.anchoredPosition;
            // Example: with oneOfferOffset 40 and a single panel, content y becomes 40 and
            // preferredHeight becomes basePrefferedHeight - 40; otherwise y is 0 and the full
            // height is used.
            contentRectPos.y = offerPackPanels.Count == 1 ? oneOfferOffset : 0;
            contentRect.anchoredPosition = contentRectPos;
            GetComponent<LayoutElement>().preferredHeight = basePrefferedHeight - (offerPackPanels.Count == 1 ? oneOfferOffset : 0);
            // Init receives the index that DisplayCurrent just set and the new count of remaining
            // offers.
            snappingScroll.Init(currentOfferId, remainingOffers.Count);
            snappingScroll.Refresh();
        }
    }

    /// <summary>
    /// When a drag ends, the snapping scroll settles on a target and the displayed index follows
    /// it.
    /// </summary>
    public void EndDrag()
    {
        snappingScroll.DragEnd();
        DisplayCurrent(snappingScroll.target);
    }

    public void ChangeCurrent(int id)
    {
        DisplayCurrent(id);
        snappingScroll.goToTargetH(id);
    }

    private void DisplayCurrent(int id)
    {
        currentOfferId = id;

        // Fill info panel
        changeOfferCounter.text = string.Format("{0}/{1}", id + 1, remainingOffers.Count);
        changeOfferButtonLeft.interactable = id != 0;
        changeOfferButtonLeft.GetComponentInChildren<Image>().sprite = id != 0 ? arrowActive : arrowInactive;
        changeOfferButtonRight.interactable = id != remainingOffers.Count - 1;
        changeOfferButtonRight.GetComponentInChildren<Image>().sprite = id != remainingOffers.Count - 1 ? arrowActive : arrowInactive;
        // The offer is read from the panel at this index, and its id is reported as seen only
        // once.
        OfferModel offerModel = offerPackPanels[id].offerModel;
		if(!seenOfferpacks.Contains(offerModel.id))
		{
			seenOfferpacks.Add(offerModel.id);
			Singleton<OfferPackManager>.Get.SendOfferpackSeen(offerModel, "shop");
		}
    }
}
