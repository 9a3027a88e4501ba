/// <summary>
/// Data for one hard-currency pack; itemId is the store product id given to the purchase manager,
/// and id is the model key.
/// </summary>
public class HcPacksModel
{
    public int id;
    public string name;
    public string icon;
    public int quantity;
    public int price;
    public string itemId;
}
