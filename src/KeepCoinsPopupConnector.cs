/*
 * References to the countdown text, the fill image and the buttons that KeepCoinsPopup updates.
 */
using UnityEngine;
using UnityEngine.UI;

public class KeepCoinsPopupConnector : MonoBehaviour {
    public Text descriptionText;
    public Text timerText;
    public Image timerProgressImage;
    public Button closeButton;
    public Button watchButton;
}
