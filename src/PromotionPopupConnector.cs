/*
 * Holds inspector references for the promotion popup: old and new league images and names, avatar,
 * trophy label, continue button and glow sets.
 */
using UnityEngine;
using UnityEngine.UI;

public class PromotionPopupConnector : MonoBehaviour
{
    public Image leagueImage;
    public Image newLeagueImage;
    public Text leagueName;
    public Text newLeagueName;
    public Image avatar;
    public Text trophiesLabel;
    public Button continueButton;
    /// <summary>
    /// Indexed by a league's glowId; PromotionPopup activates only the matching entry.
    /// </summary>
    public GameObject[] glowPrev;
    public GameObject[] glowNew;
}
