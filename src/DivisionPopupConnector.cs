/*
 * Holds the scene references DivisionPopup fills in; the timer's parent object is hidden when the
 * popup starts.
 */
using UnityEngine;
using UnityEngine.UI;

public class DivisionPopupConnector : MonoBehaviour
{
    public Image leagueIcon;
    public Text divisionName;
    public Button continueButton;
    public Text timer;
    public Text standingsText;
    public GameObject rankingElementPrefab;
    public BarrelScroll barrelScroll;
}
