using UnityEngine.UI;

/// <summary>
/// The scroll rect of the gear and shop screens.
/// </summary>
public class ScrollRectEx : ScrollRect
{
}
