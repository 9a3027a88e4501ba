/// <summary>
/// Gear type record; its name is localised for category titles.
/// </summary>
public class GearTypeModel {
    public int id;
    public string name;
    public string lockit;
}
