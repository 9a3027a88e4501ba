/// <summary>
/// Colours are HTML colour strings parsed when building card materials.
/// </summary>
public class RarityModel {
    public int id;
    public string name;
    public string bar;
    public string levelIcon;
    public string lightColor;
    public string darkColor;
}
