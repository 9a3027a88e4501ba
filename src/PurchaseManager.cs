/*
 * Runs real-money purchases through Unity IAP, with a server handshake before and after the store
 * step. Init registers every hard-currency pack, and each offer that has a store item id, as a
 * consumable product and starts Unity IAP, which later sets storeController in OnInitialized. A
 * purchase starts in InitPayment, which asks the server for a transaction id;
 * OnInitPaymentResponse then opens the store purchase with that id as payload. The store calls
 * ProcessPurchase, which sends the receipt to the server and leaves the purchase pending.
 * OnVerifyReceiptResponse then confirms it once the server accepts it or reports it already
 * claimed.
 */
using System;
using Com.Dorvoro.Roommultiplayer.Messages;
using MiniJSON;
using UnityEngine;
using UnityEngine.Purchasing;
using System.Collections.Generic;

public class PurchaseManager : MonoBehaviour, IStoreListener
{
    /// <summary>
    /// Assigned only in OnInitialized; GetProduct and everything built on it depend on it.
    /// </summary>
    private IStoreController storeController;
    private IExtensionProvider extensionProvider;
    private List<Product> products = new List<Product>();
    private List<PaymentInfo> confirmationList = new List<PaymentInfo>();

    private const float REQUEST_TIME = 5;
    private float time;
    private bool waitingForResponse;

    public void Init()
    {
        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

        foreach (KeyValuePair<int, HcPacksModel> item in Singleton<Model>.Get.hcPacks)
        {
            builder.AddProduct(item.Value.itemId, ProductType.Consumable);
        }
        foreach(KeyValuePair<int, OfferModel> item in Singleton<Model>.Get.offers) {
            // Offers with a null or empty store item id are not registered, so they cannot be
            // bought through the store.
            if(item.Value.storeItemId != null && item.Value.storeItemId != string.Empty) { 
                builder.AddProduct(item.Value.storeItemId, ProductType.Consumable);
                Debug.Log("ADDED PRODUCT " + item.Value.storeItemId);
            }
        }
        Debug.Log("[Purchasing] TRY TO INITIALIZE");
        // Initialization is asynchronous; the result arrives in OnInitialized or
        // OnInitializeFailed.
        UnityPurchasing.Initialize(this, builder);

        // These server responses continue the flows started by InitPayment and ProcessPurchase.
        Singleton<ConnectionHandler>.Get.RegisterResponseCallback<InitPaymentResponse>(OnInitPaymentResponse, this);
        Singleton<ConnectionHandler>.Get.RegisterResponseCallback<VerifyReceiptResponse>(OnVerifyReceiptResponse, this);
    }

    /// <summary>
    /// True only after OnInitialized has run.
    /// </summary>
    public bool IsInitialized => storeController != null && extensionProvider != null;

    private void InitializeForEditor()
    {
    }

    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        storeController = controller;
        extensionProvider = extensions;

        Debug.Log("[Purchasing] ON INITIALIZED");

        foreach (var item in controller.products.all)
        {
            Debug.Log("[Purchasing] PRODUCT: " + item.metadata.localizedTitle + " price: " + item.metadata.localizedPriceString);
        }
    }

    public void OnInitializeFailed(InitializationFailureReason error)
    {
        Debug.Log("[Purchasing] INITIALIZATION FAILED: " + error.ToString());
    }

    public void InitPayment(string itemId, int modelId)
    {
        Debug.Log("[Purchasing] Init payment with item id: " + itemId);
        Product product = GetProduct(itemId);
        InitPaymentRequest request = new InitPaymentRequest();
        request.ItemId = itemId;
        request.ModelId = modelId;
        // Price in hundredths of the currency unit, truncated: a localized price of 4.99 is sent
        // as 499.
        request.Price = (uint) (product.metadata.localizedPrice * 100);
        request.Currency = product.metadata.isoCurrencyCode;
        // The store sent here is always GooglePlay, while ProcessPurchase reads the store from the
        // receipt.
        request.Store = Store.GooglePlay;
        Singleton<ConnectionHandler>.Get.SendNotification(request, true);
    }

    private void OnInitPaymentResponse(InitPaymentResponse response)
    {
        if (response.Result)
        {
            Debug.Log("[Purchasing] Init payment success, item id:" + response.ItemId + " payload: " + response.TxId);
            Product product = GetProduct(response.ItemId);
            // Analytics use the product id for both id fields, a quantity of one and the localized
            // price.
            GlobalManager.instance.appsFlyer.LogInitPurchase(product.definition.id, product.definition.id, "default", product.metadata.localizedPrice, 1, product.metadata.isoCurrencyCode);
            FacebookManager.Get.LogInitPurchase(response.TxId, product.definition.id, product.definition.id, "default", product.metadata.localizedPrice, 1, product.metadata.isoCurrencyCode);
            // The server's transaction id becomes the store payload, tying the store purchase to
            // the server record.
            BuyProduct(response.ItemId, response.TxId);
        }
        else
        {
            Debug.LogError("[Purchasing] Init payment failed: " + response.Reason);
        }
    }

    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs purchaseEventArgs)
    {
        Debug.Log("[Purchasing] Process purchase");

        Product product = purchaseEventArgs.purchasedProduct;
        AssertProductHasReceipt(product);
        // Unity IAP receipts are JSON with a Store field naming the store that issued them.
        string store = GetStore(product.receipt);

        VerifyReceiptRequest request = new VerifyReceiptRequest();
        request.ItemId = product.definition.id;
        request.Store = ConvertStore(store);
        request.Receipt = product.receipt;
        request.TransactionId = product.transactionID;
        request.Currency = product.metadata.isoCurrencyCode;
        Singleton<ConnectionHandler>.Get.SendNotification(request, true);
        // Pending keeps the transaction open in the store. Unity IAP redelivers unconfirmed
        // purchases until ConfirmPendingPurchase is called, which happens in
        // OnVerifyReceiptResponse.
        return PurchaseProcessingResult.Pending;
    }

    private void OnVerifyReceiptResponse(VerifyReceiptResponse verifyReceiptResponse)
    {
        if (verifyReceiptResponse.VerificationResult == ReceiptVerification.Completed)
        {
            Product product = GetProduct(verifyReceiptResponse.ItemId);
            // One try block covers confirming, the window callback and analytics. If confirming
            // throws, the rest is skipped and only a warning is logged.
            try
            {
                Debug.Log("[Purchasing] receipt verified");
                storeController.ConfirmPendingPurchase(product);
                CurrencyBuyWindow window = Singleton<WindowManager>.Get.GetWindow<CurrencyBuyWindow>();
                if(window != null) {
                    window.OnBought(verifyReceiptResponse.ItemId);
                }
                // Passes the verified item id, so OfferPackManager plays particles only if it
                // matches its storeItemId.
                Singleton<OfferPackManager>.Get.OnPurchase(verifyReceiptResponse.ItemId);
                GlobalManager.instance.appsFlyer.LogPurchase(product.transactionID, product.definition.id, product.definition.id, "default", product.metadata.localizedPrice, 1, product.metadata.isoCurrencyCode);
                FacebookManager.Get.LogPurchase(product.transactionID, product.definition.id, product.definition.id, "default", product.metadata.localizedPrice, 1, product.metadata.isoCurrencyCode);
            }
            catch (Exception e)
            {
                Debug.LogWarning("[Purchasing] Unable to confirm purchase for product: " + verifyReceiptResponse.ItemId + ", reason: " + e.Message);
            }
        }
        else if (verifyReceiptResponse.VerificationResult == ReceiptVerification.AlreadyClaimed)
        {
            Product product = GetProduct(verifyReceiptResponse.ItemId);
            try
            {
                Debug.Log("[Purchasing] consume duplicated receipt");
                // A receipt the server already credited is still confirmed so the store stops
                // redelivering it; no reward is shown.
                storeController.ConfirmPendingPurchase(product);
            }
            catch (Exception e)
            {
                Debug.LogWarning("[Purchasing] Unable to confirm purchase for product: " + verifyReceiptResponse.ItemId + ", reason: " + e.Message);
            }
            Debug.LogError("[Purchasing] Receipt already claimed: " + verifyReceiptResponse.Reason);
        }
        else
        {
            // Any other result leaves the purchase pending, so the store can deliver it to
            // ProcessPurchase again.
            Debug.LogError("[Purchasing] Failed to verify receipt: " + verifyReceiptResponse.Reason);
        }
    }

    private string GetStore(string receipt)
    {
        // MiniJSON turns JSON objects into Dictionary<string, object>; a missing Store key throws
        // here.
        Dictionary<string, object> receiptDict = (Dictionary<string, object>) Json.Deserialize(receipt);
        return receiptDict["Store"].ToString();
    }

    private Store ConvertStore(string store)
    {
        if ("GooglePlay" == store)
        {
            return Store.GooglePlay;
        }
        if ("AppleAppStore" == store)
        {
            return Store.AppleAppStore;
        }
        // Any other store name maps to Undefined.
        return Store.Undefined;
    }

    public void OnPurchaseFailed(Product i, PurchaseFailureReason p)
    {
        // Forwarded so the offer UI hears about declines and cancellations; user cancellations are
        // not logged as errors.
        Singleton<OfferPackManager>.Get.PurchaseFailed(p);
        if(p != PurchaseFailureReason.UserCancelled)
            Debug.LogError("[Purchasing] Purchase Failed - product: " + i.definition.id + " reason: " + p.ToString());
    }

    public void BuyProduct(string productId, string payload)
    {
        AssertInitialized();
        Product product = GetProduct(productId);
        // Returns without starting a purchase when the id is unknown to the store or the product
        // cannot be bought, logging an error in each case.
        if (product == null)
        {
            Debug.LogError("[Purchasing] There is no product with productId: " + productId);
            return;
        }
        if (!product.availableToPurchase)
        {
            Debug.LogError("[Purchasing] Product with productId: " + productId + " is not available for purchase");
            return;
        }
        storeController.InitiatePurchase(product, payload);
    }

    private void ConsumeItem(string itemId)
    {
        Product product = GetProduct(itemId);
        try
        {
            storeController.ConfirmPendingPurchase(product);
        }
        catch (Exception e)
        {
            Debug.LogWarning("[Purchasing] Unable to confirm purchase for product: " + itemId + ", reason: " + e.Message);
        }
    }

    private void AssertInitialized()
    {
    }

    private void AssertProductAvailableToPurchase(string productId)
    {
    }

    private void AssertProductHasReceipt(Product product)
    {
    }

    private Product GetProduct(string productId)
    {
        // WithID returns null for ids that were not registered in Init.
        return storeController.products.WithID(productId);
    }

    public string GetLocalizedPriceString(string modelItemId)
    {
        Product product = GetProduct(modelItemId);
        // Needs an initialized store and a registered id.
        return product.metadata.localizedPriceString;
    }

    private class PaymentInfo
    {
        public string txid;
        public string productId;
    }
}
