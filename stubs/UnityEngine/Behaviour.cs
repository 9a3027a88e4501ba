// Part of the stand-in for the Unity engine (see README): it lets the game scripts run; it renders and simulates nothing.
namespace UnityEngine
{
	public class Behaviour : Component
	{
		public bool enabled { get; set; } = true;
	}
}
