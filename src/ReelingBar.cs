using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The reeling gauge above a fish: the green zone centred on the bar, the aggression marker along
/// it and the catch progress fill.
/// </summary>
public class ReelingBar : MonoBehaviour
{
    public RectTransform zone;
    public RectTransform marker;
    public Image progressFill;

    /// <summary>
    /// Width of the green zone as a share of the bar (0..1).
    /// </summary>
    public float BarSize
    {
        set
        {
            zone.anchorMin = new Vector2(0.5f - value / 2f, zone.anchorMin.y);
            zone.anchorMax = new Vector2(0.5f + value / 2f, zone.anchorMax.y);
        }
    }

    public float Aggression
    {
        set
        {
            marker.anchorMin = new Vector2(value, marker.anchorMin.y);
            marker.anchorMax = new Vector2(value, marker.anchorMax.y);
        }
    }

    public float Progress
    {
        set { progressFill.fillAmount = value; }
    }
}
