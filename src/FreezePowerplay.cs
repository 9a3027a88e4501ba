/// <summary>
/// Freeze stops the frozen side's reeling while it lasts: the player's own when the opponent used
/// it, the opponent's fish when the player did. PowerplayManager sets it.
/// </summary>
public class FreezePowerplay : Singleton<FreezePowerplay>
{
	public bool isFreezed;
	public bool isEnemyFreezed;
}
