/*
 * Scene references for the no-currency popup: a close button, a shop button and a description
 * text.
 */
using UnityEngine;
using UnityEngine.UI;


public class NoCurrencyWindowConnector : MonoBehaviour
{
    public Button closeButton;
    public Button shopButton;
    public Text descText;
}
