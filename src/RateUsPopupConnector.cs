/*
 * Exposes the rate-us popup's later and rate buttons to RateUsPopup.
 */
using UnityEngine;
using UnityEngine.UI;

public class RateUsPopupConnector : MonoBehaviour
{
	public Button laterButton;
	public Button rateButton;
}
