// Part of the stand-in for the Unity engine (see README): it lets the game scripts run; it renders and simulates nothing.
namespace UnityEngine.Rendering
{
	// Only named by a using line in src/.
	public enum ShadowCastingMode
	{
		Off,
		On
	}
}
