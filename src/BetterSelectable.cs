/*
 * Empty subclass of Selectable, marked obsolete in favour of Selectable itself.
 */
using UnityEngine.UI;

[System.Obsolete("Use UnityEngine.UI.Selectable")]
public class BetterSelectable : Selectable
{
}
