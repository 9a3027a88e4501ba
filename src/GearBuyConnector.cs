/*
 * Holds the scene references that the gear purchase popup fills: the icon, the title, the per-stat
 * bars, the buttons and the price texts.
 */
using UnityEngine;
using UnityEngine.Serialization;
using UnityEngine.UI;

public class GearBuyConnector : MonoBehaviour
{
	public GearIcon gearIcon;
	public Text titleText;
	public GearInfoStatsBar[] statsBars;

	public Button closeBtn;

	public Button compareButton;
	public Button buyButton;

	public Text cardsLeft;
	public Text priceText;
}
