/// <summary>
/// Tranquilizer calms the hooked fish: while it is on, Minigame drains aggression more slowly.
/// PowerplayManager sets it.
/// </summary>
public class TranquilizerPowerplay : Singleton<TranquilizerPowerplay>
{
	public bool tranquilizerActive;
}
