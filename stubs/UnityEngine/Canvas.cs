// Part of the stand-in for the Unity engine (see README): it lets the game scripts run; it renders and simulates nothing.
namespace UnityEngine
{
	public sealed class Canvas : Behaviour
	{
		public int sortingOrder;
		public float scaleFactor = 1;

		public static void ForceUpdateCanvases()
		{
		}
	}

	public sealed class CanvasGroup : Behaviour
	{
		public float alpha = 1;
	}
}
