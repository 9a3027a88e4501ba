/// <summary>
/// Elements of the UIQueue; a higher value shows first.
/// </summary>
public enum UIQueueElementType
{
    NONE = 0,
    FISHERY_UNLOCK,
    LEAGUE,
    OFFER_PACK,
    OFFER_PACK_CHEST,
    OFFER_PACK_PARTICLES,
    RATE_US,
}
