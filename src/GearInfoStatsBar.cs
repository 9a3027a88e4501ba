/*
 * Shows one stat row either as three layered progress bars or as stars, with the current value and
 * a "+N" upgrade delta.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using static GearStats;

public class GearInfoStatsBar : MonoBehaviour
{
    public Text label;

    public Text value;

    public Text upgradeValue;

    public GameObject bar;

    public ProgressBar currentBar;

    public ProgressBar upgradeBar;

    public ProgressBar maxBar;

    public StarDisplayer stars;

    public void SetBar(float current, float upgrade, float max, bool showStars = false)
    {
        // Both values are truncated before subtracting: current 42.7 and upgrade 48.2 give 48 - 42
        // = 6. A zero or negative delta shows no text.
        int add = (int)upgrade - (int)current;
        bar.SetActive(!showStars);
        if (stars) stars.gameObject.SetActive(showStars);
        if (showStars)
        {
            stars.SetStars((int)current);
            stars.SetStarsMaxUpgrade((int)max);
            stars.SetStarsUpgrade((int)upgrade);
            // Star mode halves the values: current 7 shows "3.5", and a delta of 3 shows "+1.5".
            value.text = (current / 2).ToString();
            upgradeValue.text = add > 0 ? "+" + add / 2f : string.Empty;
        }
        else
        {
            currentBar.SetProgressByPercent(current);
            upgradeBar.SetProgressByPercent(upgrade);
            maxBar.SetProgressByPercent(max);
            // Bar mode clamps the value to 0..100 and truncates it, so 104.6 shows "100".
            value.text = ((int)Mathf.Clamp(current, 0, 100)).ToString();
            upgradeValue.text = add > 0 ? "+" + add : string.Empty;
        }
    }
}
