/// <summary>
/// What ChestPopup offers for the chest it shows.
/// </summary>
public enum EChestPopupType
{
    Unlock,
    SkipOpen,
    Buy,
    League,
    OfferPack,
}
