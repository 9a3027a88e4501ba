/*
 * Scene references for CurrencyBuyWindow. The three RectTransforms are read only for their
 * positions, as points on the particle paths.
 */
using UnityEngine;
using UnityEngine.UI;

public class CurrencyBuyWindowConnector : MonoBehaviour
{
    public Image titleIcon;
    public Text title;
    public Text quantity;
    public Image quantityIcon;
    public Button buyButton;
    public Button closeButton;
    public Text priceText;
    /// <summary>
    /// Hidden by CurrencyBuyWindow for hard-currency packs.
    /// </summary>
    public GameObject priceImage;
    public RectTransform coinStart;
    public RectTransform coinMiddle;
    public RectTransform pearlMiddle;

}
