// Part of the stand-in for the Unity engine (see README): it lets the game scripts run; it renders and simulates nothing.
namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		public Transform transform { get; internal set; }
	}
}
