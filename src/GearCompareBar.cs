/*
 * One stat row of the comparison window: a label with two stat bars, where each setter forwards
 * its values unchanged to one side's bar.
 */
using UnityEngine;
using UnityEngine.UI;

public class GearCompareBar : MonoBehaviour
{
	public Text label;

	public GearInfoStatsBar leftBar;
	public GearInfoStatsBar rightBar;

	public void SetLeftBar(float current, float upgrade, float max, bool showStars = false)
	{
		leftBar.SetBar(current, upgrade, max, showStars);
	}

	public void SetRightBar(float current, float upgrade, float max, bool showStars = false)
	{
		rightBar.SetBar(current, upgrade, max, showStars);
	}
}
