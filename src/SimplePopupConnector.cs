/*
 * Holds the buttons and texts that SimplePopupWindow fills and listens to.
 */
using UnityEngine;
using UnityEngine.UI;

public class SimplePopupConnector : MonoBehaviour
{
    public Button closeButton;
    public Button button;
    public Text buttonText;
    public Text descText;
    public Text titleText;
}
