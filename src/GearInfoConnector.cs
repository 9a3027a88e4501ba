/*
 * Scene references that GearInfoWindow fills: title, gear icon, stat bars, upgrade panel and close
 * button.
 */
using UnityEngine;
using UnityEngine.UI;

public class GearInfoConnector : MonoBehaviour
{
    public GearIcon gearIcon;

    public Text titleText;

    public UpgradeInfo upgradeInfo;

    public GearInfoStatsBar[] statsBars;

    public Button closeBtn;
}
