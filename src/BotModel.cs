/// <summary>
/// Plain data record for one bot opponent: its fishery, trophy bounds, reel-start delay bounds, and
/// the probabilities and statistics that shape its play.
/// </summary>
public class BotModel
{
    public int id;
    public string name;
    public int fisheryId;
    public int minTrophies;
    public int maxTrophies;
    public int minTimeToStartReeling;
    public int maxTimeToStartReeling;
    public float fishLosingPbbPerSec;
    public float biteAccuracyPbb;
    public float goodAccuracyPbb;
    public float awesomeAccuracyPbb;
    public float perfectAccuracyPbb;
    public float reelingFailureMean;
    public float reelingFailureDeviation;
}
