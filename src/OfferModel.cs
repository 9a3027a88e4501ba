/*
 * Serializable record for one purchasable offer in a group: price and price type, priority,
 * purchase cap, store id and presentation.
 */
using System;
using UnityEngine;

[Serializable]
public class OfferModel
{
    public int id;
    public int offerGroupId;

    public string offerName;

    public string priceType;

    public int price;

    public int priority;

    public int valueMultiplier;

    public int maxPurchases;

    public string storeItemId;

    public string ribbonColor;

    public string offerPopupPrefab;
}
