/// <summary>
/// Pairs a league id with a chest id for a range of positions.
/// </summary>
public class LeagueRewardModel
{
    public int leagueId;

    public int chestId;

    public int minPosition;

    public int maxPosition;
}
