/*
 * Inspector references to the powerplay info popup's texts, images and two buttons, read by
 * PowerplayInfoPopupWindow.
 */
using UnityEngine;
using UnityEngine.UI;

public class PowerplayInfoPopupConnector : MonoBehaviour {
	public Text newPowerplayText;
	public Text title;
	public Text description;
	public Image powerplayBackground;
	public Image powerplayIcon;
	public Button closeBtn;
	public Button continueButton;
}
