// Part of the stand-in for the Unity engine (see README): it lets the game scripts run; it renders and simulates nothing.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public class CanvasScaler : UIBehaviour
	{
	}

	public class GraphicRaycaster : UIBehaviour
	{
	}
}
