using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A bar drawn by the fill amount of an image.
/// </summary>
public class ProgressBar : MonoBehaviour
{
    public Image fill;

    /// <summary>
    /// Progress from 0 to 1.
    /// </summary>
    public void SetProgress(float progress)
    {
        fill.fillAmount = Mathf.Clamp01(progress);
    }

    public void SetProgress(int current, int max)
    {
        SetProgress((float)current / max);
    }

    /// <summary>
    /// Progress from 0 to 100.
    /// </summary>
    public void SetProgressByPercent(float percent)
    {
        SetProgress(percent / 100f);
    }
}
