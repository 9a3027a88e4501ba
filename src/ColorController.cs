/*
 * Holds inspector-set UI colors reached through GlobalManager; ColorPlayer reads
 * forceChangeColors, which defaults to true, to decide whether to recolor graphics in the editor.
 */
using UnityEngine;

public class ColorController : MonoBehaviour
{
    public Color playerColor;
    public Color enemyColor;
    public Color insufficentCurrencyColor;
    public Color yellowColor;
    public Color commonColor;
    public Color epicColor;
    public Color lightBlueColor;
    public Color greyBlueColor;
    public Color diasbledIconColor;
    public Color white;
    public Color darkenIcon;
    public Color betterPointsColor;
    public Color worsePointsColor;
    public Color greenSlotColor;
    public Color darkBlueColor;

    public bool forceChangeColors = true;
}
