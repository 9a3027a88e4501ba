/// <summary>
/// Three ranking kinds as an enum, valued 0 to 2 in declaration order.
/// </summary>
public enum RankingType
{
    TrophiesRanking,
    LeagueRanking,
    Divisions,
}
