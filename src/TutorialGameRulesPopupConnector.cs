/*
 * Holds the continue button that TutorialGameRulesPopup wires up.
 */
using UnityEngine;
using UnityEngine.UI;

public class TutorialGameRulesPopupConnector : MonoBehaviour
{
	public Button continueButton;
}
