/// <summary>
/// Sort layers of the views under a canvas, lowest first; a view goes before the first sibling
/// with a higher layer.
/// </summary>
public enum ESortLayer
{
    MAIN,
    FULL_SCREEN,
    TOP_BAR,
    BLEND,
    POPUP,
    ALERT,
    DEBUG,
}
