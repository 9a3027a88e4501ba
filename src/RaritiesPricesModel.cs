/// <summary>
/// Price curve per rarity used by ShopManager.CalculatePrice: startPrice plus a share of endPrice
/// in proportion to the cards bought out of cardsLimit.
/// </summary>
public class RaritiesPricesModel
{
    public int rarity;
    public int cardsLimit;
    public int startPrice;
    public int endPrice;
}
