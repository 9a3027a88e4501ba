/// <summary>
/// Data for one powerplay pack; chestId links it to the chest whose contents and shop price define
/// what the pack gives.
/// </summary>
public class PowerplayPacksModel
{
    public int id;
    public string name;
    public string icon;
    public int chestId;
}
