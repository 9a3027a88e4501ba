/*
 * Holds the scene references that the gear comparison window fills, with each left-side widget
 * paired with a right-side one and one compare bar per stat index.
 */
using UnityEngine;
using UnityEngine.UI;

public class CompareGearConnector : MonoBehaviour
{
	public Button selectBtn;
	public GameObject selectBtnInactive;
	public Button closeBtn;

	[Header("Icons")]
	public GearIcon leftGearIcon;
	public GearIcon rightGearIcon;

	[Header("Upgrades")]
	public UpgradeInfo leftUpgradeInfo;
	public UpgradeInfo rightUpgradeInfo;

	[Header("Stats")]
	public GearCompareBar[] statBars;
}
