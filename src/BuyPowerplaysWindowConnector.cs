/*
 * Scene references that BuyPowerplaysWindow fills and wires; the class has no logic of its own.
 */
using UnityEngine;
using UnityEngine.UI;

public class BuyPowerplaysWindowConnector : MonoBehaviour
{
    public Image titleIcon;
    public Text title;
    public Text quantity;
    public Button buyButton;
    public Button closeButton;
    public Text priceText;
}
