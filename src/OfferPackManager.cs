/*
 * Tracks the server's active offer groups and pending offer-pack chests, turns changes into queued
 * UI steps, and sends each offer purchase either to a hard-currency server request or to the store
 * payment flow. Every OfferPacksUpdate goes through UpdateOfferPacks, which records newly appeared
 * groups in addedOffers and then replaces currentOfferPacks. It arrives from Init, from a server
 * push or inside a purchase notification. The queued callbacks ShowNewOfferPack, OpenChest and
 * OnShowParticles each remove their own UIQueue entry when they run. Countdown, priority and
 * availability queries read currentOfferPacks, so they need at least one update applied first.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Com.Dorvoro.Mango.Pvp.Messages;
using Com.Dorvoro.Roommultiplayer.Messages;
using UnityEngine;
using UnityEngine.Purchasing;

public class OfferPackManager : Singleton<OfferPackManager>
{
    public Action onPurchaseFailed;
    /// <summary>
    /// Realtime clock value when the last update was applied; the server's seconds-to-end counts
    /// are measured from this moment.
    /// </summary>
    private float lastOfferPackUpdateTime = 0f;

    public float TimeSinceLastUpdate => Time.realtimeSinceStartup - lastOfferPackUpdateTime;

    public OfferPacksUpdate currentOfferPacks;
    public Queue<OfferModel> offerPacksPurchasedQueue = new Queue<OfferModel>();
    /// <summary>
    /// Group ids that appeared since the last popup; it builds up across several updates until
    /// ShowNewOfferPack clears it.
    /// </summary>
    public HashSet<int> addedOffers = new HashSet<int>();

    private string localAssetBundleName = "local_special_offers";
    /// <summary>
    /// When it matches a group in addedOffers, ShowNewOfferPack shows that group first and then
    /// resets this to 0.
    /// </summary>
    public int tappedOfferGroupId;
    /// <summary>
    /// Index of the next chest to open in currentOfferPacks.Chests; reset to 0 whenever an update
    /// brings chests.
    /// </summary>
    private int chestToOpenIndex;
    /// <summary>
    /// Screen positions where reward particles start; a zero vector means that currency's particles
    /// are skipped in OnShowParticles.
    /// </summary>
    public Vector3 scIconPosition = Vector3.zero;
    public Vector3 hcIconPosition = Vector3.zero;
    public Vector3 middlePosition = Vector3.zero;
    /// <summary>
    /// OnPurchase queues particles only when its item id equals this value or is empty.
    /// </summary>
    public string storeItemId;

    public void Init(OfferPacksUpdate msg)
    {
        // A null initial message leaves the callbacks unregistered and no offer state set.
        if(msg == null) { return; }

        // Later server pushes and purchase notifications go through the same update path as the
        // initial message.
        Singleton<ConnectionHandler>.Get.RegisterResponseCallback<OfferPacksUpdate>(UpdateOfferPacks, this)
            .RegisterResponseCallback<OfferPackPurchasedNotification>(OnOfferPackPurchasedNotification, this);

        UpdateOfferPacks(msg);
    }

    public int GetRemainingTime(OfferGroupModel offerGroupModel)
    {
        OfferPacksUpdate.Types.ActiveOfferGroup activeOfferGroup = currentOfferPacks.OfferGroups.FirstOrDefault(offerGroup => offerGroup.OfferGroupId == offerGroupModel.id);
        if(activeOfferGroup == null) { return 0; }

        // Server count minus whole seconds elapsed, floored at zero: 3600 with 100.7 s elapsed
        // gives 3500, and 4000 s elapsed gives 0. A group absent from the current update yields 0.
        return Mathf.Max(0, activeOfferGroup.SecondsToOfferEnd - (int) TimeSinceLastUpdate);
    }

    public void Refresh()
    {
        Singleton<ConnectionHandler>.Get.SendNotification(new OfferPacksRequest(), true);
    }

    private void UpdateOfferPacks(OfferPacksUpdate msg)
    {
        // Example: previous groups {1, 2} and new groups {2, 3} leave {3} as new; on the first
        // update every group counts as new.
        List<int> offerGroupIds = currentOfferPacks != null ? currentOfferPacks.OfferGroups.Select(offerGroup => offerGroup.OfferGroupId).ToList() : new List<int>();
        List<int> newOfferGroupIds = msg.OfferGroups.Select(offerGroup => offerGroup.OfferGroupId).ToList();
        List<int> newOfferGroupIdsOnly = newOfferGroupIds.Except(offerGroupIds).ToList();

        // Reset on every update so countdowns restart from the fresh server values.
        lastOfferPackUpdateTime = Time.realtimeSinceStartup;

        foreach (var offerGroupId in newOfferGroupIdsOnly)
        {
            addedOffers.Add(offerGroupId);
        }
        // Checked on the accumulated set, so groups left over from an earlier update that has not
        // been shown yet also queue the popup.
        if (addedOffers.Count != 0)
        {
            Singleton<UIQueue>.Get.AddElement(UIQueueElementType.OFFER_PACK, ShowNewOfferPack);
        }

        // OpenChest reads the chests from currentOfferPacks, which is assigned at the end of this
        // method.
        if (msg.Chests.Count != 0)
        {
            chestToOpenIndex = 0;
            Singleton<UIQueue>.Get.AddElement(UIQueueElementType.OFFER_PACK_CHEST, OpenChest);
        }
        currentOfferPacks = msg;
    }

    public OfferGroupModel GetOfferGroupWithTopPriority()
    {
        // Ordering is ascending, so the lowest priority value wins; returns null when no groups
        // are active.
        return currentOfferPacks.OfferGroups.Select(offerGroup => Singleton<Model>.Get.offerGroups[offerGroup.OfferGroupId]).OrderBy(offerGroupModel => offerGroupModel.priority).FirstOrDefault();
    }

    private void ShowNewOfferPack()
    {
        // The tapped group comes first because its flag 1 sorts before 0; ties go to the lowest
        // priority. With added {4, 7}, priorities 2 and 1, and 4 tapped, group 4 is shown.
        OfferGroupModel offerGroupModel = addedOffers.Select(id => Singleton<Model>.Get.offerGroups[id]).OrderByDescending(model => model.id == tappedOfferGroupId ? 1 : 0).ThenBy(model => model.priority).FirstOrDefault();
        tappedOfferGroupId = 0;
        // Only one popup is shown per batch; the other added groups are dropped rather than shown
        // later.
        addedOffers.Clear();

        Singleton<WindowManager>.Get.Push<OfferPackPopup>().Start(offerGroupModel, "main_screen_popup");
        Singleton<UIQueue>.Get.RemoveElement(UIQueueElementType.OFFER_PACK);
    }

    public void SendOfferpackSeen(OfferModel offerModel, string triggerPlace)
    {
        OfferPackSeen msg = new OfferPackSeen();
        msg.OfferPackId = offerModel.id;
        msg.Place = triggerPlace;

        Singleton<ConnectionHandler>.Get.SendNotification(msg, true);
    }

    private void OpenChest()
    {
        // The entry is removed before being re-added below, so each chest gets its own queue step.
        Singleton<UIQueue>.Get.RemoveElement(UIQueueElementType.OFFER_PACK_CHEST);

        // The post-increment opens the chest at the current index and advances it, so the check
        // below compares the number of chests opened so far with the total.
        Singleton<WindowManager>.Get.Push<ChestOpeningWindow>().Start(currentOfferPacks.Chests[chestToOpenIndex++], notifyServer: false);
        if (currentOfferPacks.Chests.Count != chestToOpenIndex)
        {
            Singleton<UIQueue>.Get.AddElement(UIQueueElementType.OFFER_PACK_CHEST, OpenChest);
        }

        // The window is started with notifyServer false, and the server is notified here instead,
        // once per chest.
        Singleton<ConnectionHandler>.Get.SendNotification(new OpenOfferPackChest(), true);
    }

    public void PurchaseOffer(int offerId)
    {
        PurchaseOffer(Singleton<Model>.Get.offers[offerId]);
    }

    public void PurchaseOffer(OfferModel model)
    {
        // "hc" is paid from the player's balance through a server request. "real_money" goes
        // through the store flow in PurchaseManager. Any other price type does nothing.
        if(model.priceType == "hc") {
            if(Singleton<Player>.Get.HasEnoughHC(model.price)) {
                // An offer that is not in any active group is not requested, and nothing is
                // reported.
                if (IsAvailable(model))
                {
                    SendOfferPackPurchaseRequest(model.id);
                }
            } else {
                // Reported as declined so onPurchaseFailed listeners fire, then the player is
                // offered hard currency.
                PurchaseFailed(PurchaseFailureReason.PaymentDeclined);
                Singleton<WindowManager>.Get.Push<NoCurrencyWindow>().Start(ECurrencyPack.HardCurrency);
            }
        } else if(model.priceType == "real_money") {
            GlobalManager.instance.purchaseManager.InitPayment(model.storeItemId, model.id);
        }
    }

    bool IsAvailable(OfferModel model)
    {
        // True when the offer appears in the offer list of any currently active group.
        return currentOfferPacks.OfferGroups.Select(offerGroup => Singleton<Model>.Get.offerGroupToOffers[offerGroup.OfferGroupId]).Any(offers => offers.FirstOrDefault(offerModel => offerModel.id == model.id) != null);
    }

    public List<RemainingOffer> GetRemainingOffers(OfferGroupModel offerGroupModel)
    {
        OfferPacksUpdate.Types.ActiveOfferGroup activeOfferGroup = currentOfferPacks.OfferGroups.FirstOrDefault(offerGroup => offerGroup.OfferGroupId == offerGroupModel.id);
        List<RemainingOffer> remainingOffers = new List<RemainingOffer>();
        if (activeOfferGroup != null)
        {
            foreach (OfferModel offer in Singleton<Model>.Get.offerGroupToOffers[offerGroupModel.id])
            {
                OfferPacksUpdate.Types.ActiveOfferGroup.Types.PurchasedOffer purchasedOffer = activeOfferGroup.PurchasedOffers
                    .FirstOrDefault(o => o.OfferId == offer.id);
                if (purchasedOffer != null)
                {
                    // Example: maxPurchases 3 with 1 bought gives 2 remaining, and with 3 bought
                    // the offer is left out. Offers never bought keep their full maximum.
                    if (purchasedOffer.PurchaseCount != offer.maxPurchases)
                    {
                        remainingOffers.Add(new RemainingOffer(offer, offer.maxPurchases -
                                                                         purchasedOffer.PurchaseCount));
                    }
                }
                else
                {
                    remainingOffers.Add(new RemainingOffer(offer, offer.maxPurchases));
                }
            }
        }
        // The list is empty when the group is no longer active.
        remainingOffers = remainingOffers.OrderBy(offer => offer.model.priority).ToList();
        return remainingOffers;
    }

    private void SendOfferPackPurchaseRequest(int offerId)
    {
        OfferPackPurchaseRequest msg = new OfferPackPurchaseRequest();
        msg.OfferPackId = offerId;

        Singleton<ConnectionHandler>.Get.SendNotification(msg, true);
    }

    private void OnOfferPackPurchasedNotification(OfferPackPurchasedNotification response)
    {
        // Only enqueued here; nothing in this class dequeues it.
        offerPacksPurchasedQueue.Enqueue(Singleton<Model>.Get.offers[response.OfferPackId]);

        // The notification carries the post-purchase offer state, which is applied exactly like a
        // regular update.
        UpdateOfferPacks(response.OfferPacksUpdate);
        OnPurchase();

        Singleton<ConnectionHandler>.Get.SendRequest<PlayerMessage>(new PlayerRequest(), null);
        Singleton<ConnectionHandler>.Get.SendRequest<GearResponse>(new GearRequest(), null);
    }

    public void OnPurchase(string itemId = "")
    {
        // The empty default comes from the server-confirmed purchase above; PurchaseManager passes
        // the verified store item id, which must equal storeItemId.
        if(storeItemId == itemId || itemId == string.Empty) {
            Singleton<UIQueue>.Get.AddElement(UIQueueElementType.OFFER_PACK_PARTICLES, OnShowParticles);
        }
    }

    public void PurchaseFailed(PurchaseFailureReason reason)
    {
        // Other failure reasons do not notify listeners.
        if(reason == PurchaseFailureReason.PaymentDeclined || reason == PurchaseFailureReason.UserCancelled)
            onPurchaseFailed?.Invoke();
    }

    private void OnShowParticles()
    {
        ParticlesController particlesController = GlobalManager.instance.particleController;
        
        // Each currency animates from its icon, through the middle point, to its matching top-bar
        // counter.
        if (scIconPosition != Vector3.zero)
        {
            particlesController.coinParticles1.SetParticles(scIconPosition, middlePosition,
                TopBarView.Get.connector.coinEnd.position);
            particlesController.coinParticles1.PlayParticles();
        }
        
        if (hcIconPosition != Vector3.zero)
        {
            particlesController.pearlParticles.SetParticles(hcIconPosition, middlePosition,
                TopBarView.Get.connector.pearlEnd.position);
            particlesController.pearlParticles.PlayParticles();
        }
        
        Singleton<UIQueue>.Get.RemoveElement(UIQueueElementType.OFFER_PACK_PARTICLES);
    }
}

/// <summary>
/// Pairs an offer with how many more times it can be bought in its active group.
/// </summary>
public class RemainingOffer
{
    public OfferModel model;
    public int remainingPurchases;

    public RemainingOffer(OfferModel model, int remainingPurchases)
    {
        this.model = model;
        this.remainingPurchases = remainingPurchases;
    }
}
