/*
 * Serializable record for one group of offers: its texts, images, asset bundle and banner layout,
 * plus trigger id, priority, availability count and length. It has no behaviour of its own.
 */
using System;

[Serializable]
public class OfferGroupModel
{
    public int id;
    public int triggerId;
    public string name;
    public bool triggerable;
    public int priority;

    public int length;//in hours
    public int availabilityCount;

    public string popupLongText;

    public string ribbonText;
    public string bannerIcon;
    public string backgroundImage;//main screen banner

    public int notificationType;

    public string itemPanelImage;

    public string descriptionText;

    public bool mainScreenCentered;

    public string bannerBackground;

    public string bannerTextTop;
    public string bannerTextBig;

    public string assetBundle;
}
