/*
 * Serializable record of one item, with quantity, granted by an offer.
 */
using System;

[Serializable]
public class OfferItemModel
{
    public int id;
    public int offerId;
    public string itemType;
    public int itemId;
    public int quantity;
    public string label;
    public string icon;
}
