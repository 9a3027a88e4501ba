/*
 * Holds the close button that NoAdsPopup wires up.
 */
using UnityEngine;
using UnityEngine.UI;

public class NoAdsPopupConnector : MonoBehaviour {
    public Button closeButton;
}
