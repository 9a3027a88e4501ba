/*
 * Holds the inspector-assigned UI references that RankingWindow drives: tab buttons and active-tab
 * markers, the league header with icon, countdown and name, and the divisions header and back
 * button. It also holds two barrel scrolls, one for player rows and one for divisions.
 */
using UnityEngine;
using UnityEngine.UI;

public class RankingWindowConnector : MonoBehaviour
{
    public BarrelScroll barrelScrollRanking;
    public ScrollRect scroll;
    public Image windowBG;

    public GameObject trophiesHeader;

    [Header("Tabs")]
    public Button trophyRankingButton;
    public Button leagueButton;

    public GameObject trophyTabActive;
    public GameObject leagueTabActive;

    [Header("Leagues")]
    public GameObject leagueHeader;
    public Image leagueIcon;
    public Text counter;
    public Text divisionName;
    public Button showDivisionsButton;
    public Sprite leagueBG;
    public Sprite normalBG;

    [Header("Divisions")]
    public GameObject divisionsHeader;
    public Button divisionsBackButton;

    public BarrelScroll barrelScrollDivision;
    public GameObject divisionBackground;
}
