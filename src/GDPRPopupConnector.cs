/*
 * Exposes the GDPR popup's description text and accept button for GDPRPopup.
 */
using UnityEngine;
using UnityEngine.UI;

public class GDPRPopupConnector : MonoBehaviour
{
	public Text descriptionText;
	public Button acceptButton;
}
