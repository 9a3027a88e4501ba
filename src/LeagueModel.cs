/// <summary>
/// Plain data record of one league's settings, such as division capacity and promotion and
/// relegation ratios.
/// </summary>
public class LeagueModel
{
    public int id;

    public string name;

    public double bonus;

    public string seasonEnd;

    public int divisionMaxSize;

    public int order;

    public float promotionRatio;

    public float relegationRatio;

    public string icon;

    public int glowId;
}
