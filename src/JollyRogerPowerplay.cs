/// <summary>
/// Jolly Roger has no timer: it lasts until the fish on the player's line is landed or lost, and
/// its button then goes.
/// </summary>
public class JollyRogerPowerplay : Singleton<JollyRogerPowerplay>
{
	private PowerplayButton button;

	public void Begin(PowerplayButton button)
	{
		this.button = button;
	}

	public void OnPowerplayEnd()
	{
		if (button != null)
		{
			button.HideButton();
			button = null;
		}
	}
}
