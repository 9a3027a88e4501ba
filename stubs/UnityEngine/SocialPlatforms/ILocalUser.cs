// Part of the stand-in for the Unity engine (see README): it lets the game scripts run; it renders and simulates nothing.
namespace UnityEngine.SocialPlatforms
{
	// src/ only names this namespace in a using line; a using needs a public type in it.
	public interface ILocalUser
	{
	}
}
