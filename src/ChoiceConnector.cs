/*
 * Holds the title, message and two-button references that ChoiceWindow fills in.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChoiceConnector : MonoBehaviour
{
	public Text titleText;
	public Text infoText;
	public Button leftButton;
	public Button rightButton;
	public Text leftButtonText;
	public Text rightButtonText;
}
