/*
 * Scene references for the offer pack popup: the close button, the container that receives spawned
 * offer panels, and the page-change tab with its arrows, counter and active or inactive arrow
 * sprites.
 */
using UnityEngine;
using UnityEngine.UI;

public class OfferPackPopupConnector : MonoBehaviour
{
    public Button closeButton;
    public RectTransform offerPackContainerPanel;

    [Header("Offer change tab")] public Button changeOfferButtonLeft;
    public Button changeOfferButtonRight;
    public Text changeOfferCounter;
    public GameObject changeOfferTab;
    public Sprite arrowActive;
    public Sprite arrowInactive;
}
