/*
 * Flattens a soft or hard currency pack model into one display shape, loading its icon sprite from
 * Resources by path. This lets CurrencyBuyWindow fill its view the same way for both pack types.
 */
using UnityEngine;

public class CurrencyPack
{
    public string name;
    public Sprite icon;
    public int quantity;
    public int price;

    public CurrencyPack(ScPacksModel scPack)
    {
        name = scPack.name;
        icon = Resources.Load<Sprite>(scPack.icon);
        quantity = scPack.quantity;
        price = scPack.price;
    }
    
    public CurrencyPack(HcPacksModel hcPack)
    {
        name = hcPack.name;
        icon = Resources.Load<Sprite>(hcPack.icon);
        quantity = hcPack.quantity;
        price = hcPack.price;
    }
}
