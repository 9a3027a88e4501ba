/// <summary>
/// Picks one of Player's two currencies, soft or hard.
/// </summary>
public enum ECurrencyPack
{
    SoftCurrency,
    HardCurrency,
}
