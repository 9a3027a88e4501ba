/// <summary>
/// Speed multiplies the player's reeling progress: the model's parameter while it lasts, 1 when
/// off. PowerplayManager sets it.
/// </summary>
public class SpeedPowerplay : Singleton<SpeedPowerplay>
{
	public float speedReelingModifier = 1f;
}
