using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Helpers for placing and writing UI.
/// </summary>
public static class GuiUtils
{
    /// <summary>
    /// The position of a world point in the main canvas, from the canvas centre in canvas units,
    /// moved by offset.
    /// </summary>
    public static Vector3 WorldToCanvasPosition(Vector3 worldPosition, Camera camera, Vector2 offset = default(Vector2))
    {
        CanvasScaler scaler = GlobalManager.instance.CanvasScaler;
        Vector3 screenCentre = new Vector3(Screen.width / 2f, Screen.height / 2f, 0f);
        Vector3 position = scaler.GetVirtualPosition(camera.WorldToScreenPoint(worldPosition)) - scaler.GetVirtualPosition(screenCentre);
        return new Vector3(position.x + offset.x, position.y + offset.y, 0f);
    }

    /// <summary>
    /// A time span in seconds in its two largest units, for example "2D 5H", "3H 12M" or "45S".
    /// </summary>
    public static string timeDiffToStr(int seconds)
    {
        int days = seconds / 86400;
        int hours = seconds / 3600 % 24;
        int minutes = seconds / 60 % 60;
        int secs = seconds % 60;

        if (days > 0)
            return days + TimeUnit.DAYS.GetAbb() + " " + hours + TimeUnit.HOURS.GetAbb();
        if (hours > 0)
            return hours + TimeUnit.HOURS.GetAbb() + " " + minutes + TimeUnit.MINUTES.GetAbb();
        if (minutes > 0)
            return minutes + TimeUnit.MINUTES.GetAbb() + " " + secs + TimeUnit.SECONDS.GetAbb();
        return secs + TimeUnit.SECONDS.GetAbb();
    }

    /// <summary>
    /// Wraps the text in a rich-text colour tag.
    /// </summary>
    public static string ColorText(string text, Color color)
    {
        Color32 c = color;
        return string.Format("<color=#{0:X2}{1:X2}{2:X2}{3:X2}>{4}</color>", c.r, c.g, c.b, c.a, text);
    }
}
