/*
 * Exposes the forced-update popup's store button for ForcedUpdatePopup to wire up.
 */
using UnityEngine;
using UnityEngine.UI;

public class ForcedUpdatePopupConnector : MonoBehaviour
{
	public Button goToStoreButton;
}
