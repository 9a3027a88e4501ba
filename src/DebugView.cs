/*
 * View that loads the debug panel prefab on the DEBUG sort layer.
 */
using UnityEngine;

public class DebugView : ViewBase<DebugConnector>
{
	public DebugView() : base("GUI/Debug/DebugConnector", ESortLayer.DEBUG)
	{
	}
}
