/// <summary>
/// Data for one soft-currency pack; quantity is the soft currency given and price is its
/// hard-currency cost.
/// </summary>
public class ScPacksModel
{
    public int id;
    public string name;
    public string icon;
    public int quantity;
    public int price;
}
