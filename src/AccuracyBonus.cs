/// <summary>
/// Plain data record for one accuracy tier, whose range, color and thickness TargetHelper reads.
/// </summary>
public class AccuracyBonus
{
    public int id;
    
    public string name;
    
    public double bonus;

    public int range;
    
    public float scale;

    public string color;

    public float targetHelperThickness;
}
