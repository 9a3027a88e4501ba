/*
 * Shows a league standings popup in which the local player visibly climbs past opponents. Start
 * builds a ranking list from the server's league positions, with the player placed below their
 * real spot. A coroutine then lays that list out in a barrel scroll and, after two end-of-frame
 * waits, slides overtaken opponents down while the player's row slides up. Until the slide ends,
 * Ranking exposes the locally built list; afterwards it exposes the ranking window's list. Closing
 * the popup returns to the home screen unless a room unlock is showing, and removes the league
 * entry from the UI queue.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Com.Dorvoro.Mango.Pvp.Messages;
using Com.Dorvoro.Roommultiplayer.Messages;
using Google.Protobuf.Collections;
using UnityEngine;

public class DivisionRankUpPopup : AWindow<DivisionPopupConnector>
{
    /// <summary>
    /// The local player's row, created in Start; it is also used to refill a visible row when the
    /// player's own element is not among the laid-out screens.
    /// </summary>
    private PlayerRank player;
    private List<PlayerRank> ranking;

    private RankingWindow rankingWindow;

    private bool showAnimation;

    /// <summary>
    /// Duration in seconds of the slide in ShowAnimationCo.
    /// </summary>
    private float animationTime = 0.12f;
    /// <summary>
    /// Stays true until the slide completes, and selects which list Ranking returns.
    /// </summary>
    private bool beforeAnimationFinished = true;

    public DivisionRankUpPopup() : base("GUI/LeaguePopups/DivisionPopup", ESortLayer.POPUP)
    {
        isFullScreen = false;
    }

    /// <summary>
    /// Fetched lazily from the main screen and cached. Start reads it, which fills the
    /// rankingWindow field that Ranking reads after the animation.
    /// </summary>
    private RankingWindow RankingWindow
    {
        get
        {
            if (rankingWindow == null)
            {
                rankingWindow = MainScreenWindow.Get.RankingWindow;
            }

            return rankingWindow;
        }
    }

    public List<PlayerRank> Ranking => beforeAnimationFinished ? ranking : rankingWindow.leagueRanking;

    public void Start(RepeatedField<LeagueUpdate.Types.LeaguePosition> positions)
    {
        LeagueModel league = Singleton<LeaguesManager>.Get.CurrentLeagueModel();
        connector.divisionName.text = L.Loc(league.name);
        connector.leagueIcon.sprite = Resources.Load<Sprite>(league.icon);

        connector.continueButton.onClick.SetListener(OnContinueButton);

        // -1 means the player's entry is not waiting to be placed: either it has not been seen yet
        // or it has already been added.
        int myPosition = -1;
        ranking = new List<PlayerRank>();
        for (int i = 0; i < positions.Count; i++)
        {
            // The player's own entry is held back rather than added in its real place.
            if (positions[i].Player.Id == Singleton<Player>.Get.playerID)
            {
                myPosition = i;
            }
            else
            {
                PlayerRank nextRank = new PlayerRank();
                nextRank.Player = positions[i].Player;
                nextRank.Rank = positions[i].Score;
                ranking.Add(nextRank);
                // Once held back, the player is added right after the first later entry whose
                // Postion is at least the player's Postion minus playerPositionDelta. Example:
                // player Postion 5, delta 0, next entry Postion 6; 6 >= 5, so the player is listed
                // after that opponent, one slot below the real rank.
                if (myPosition != -1 &&
                    positions[i].Postion >= positions[myPosition].Postion - Singleton<LeaguesManager>.Get.playerPositionDelta)
                {
                    player = new PlayerRank();
                    player.Player = positions[myPosition].Player;
                    player.Rank = positions[myPosition].Score;
                    ranking.Add(player);
                    myPosition = -1;
                }
            }
        }

        // If no later entry met the condition, or the player came last, the player goes to the
        // end.
        if (myPosition != -1)
        {
            player = new PlayerRank();
            player.Player = positions[myPosition].Player;
            player.Rank = positions[myPosition].Score;
            ranking.Add(player);
        }

        // Null slots in the ranking window's list are copied in at the same indices so both lists
        // line up row for row. For example, a null at index 3 there puts a null at index 3 here
        // and shifts later entries down.
        List<PlayerRank> oldRanking = RankingWindow.leagueRanking;
        for (int i = 0; i < oldRanking.Count; i++)
        {
            if (oldRanking[i] == null)
            {
                ranking.Insert(i, null);
            }
        }

        connector.standingsText.gameObject.SetActive(false);

        connector.StartCoroutine(ShowAnimationCo());

        Singleton<WindowManager>.Get.SetBlendActivePop(false);
    }

    public void ShowAnimation()
    {
        showAnimation = true;
    }

    private IEnumerator ShowAnimationCo()
    {
        // Gives the newly built popup a frame before the barrel scroll is initialised.
        yield return new WaitForEndOfFrame();

        connector.barrelScroll.Init(ranking.Count, 1);
        // Centres on the player's position taken from the ranking window, not on an index in the
        // local list.
        connector.barrelScroll.SetMiddleScreen(MainScreenWindow.Get.RankingWindow.leaguesPlayerPosition);

        // A second wait lets the scroll place its screens before their anchored positions are read
        // below.
        yield return new WaitForEndOfFrame();

        // Scrolling is locked so the user cannot drag while rows are being moved by hand.
        connector.barrelScroll.enabled = false;
        connector.barrelScroll.GetComponent<UnityEngine.UI.ScrollRect>().vertical = false;

        List<RectTransform> rankingElements = new List<RectTransform>();
        foreach (Transform element in connector.barrelScroll.screensContainer)
        {
            RectTransform rectTransform = element as RectTransform;
            rankingElements.Add(rectTransform);
        }

        int screensAbovePlayer = connector.barrelScroll.screens - 2;
        screensAbovePlayer /= 2;
        // Sorted top to bottom, with the highest anchored y first.
        rankingElements = rankingElements.OrderByDescending(rect => rect.anchoredPosition.y).ToList();
        RectTransform playerElement = rankingElements
            .Where(rect => Singleton<Player>.Get.IsMe(rect.GetComponent<RankingElement>().playerId))
            .FirstOrDefault();
        // If the player's row is not among the laid-out screens, the lowest row is taken over and
        // refilled with the player's data, league position and league reward.
        if (playerElement == null)
        {
            playerElement = rankingElements.Last();
            LeagueUpdate.Types.LeaguePosition myLeaguePosition =
                Singleton<LeaguesManager>.Get.playerToPosition[Singleton<Player>.Get.playerID];
            playerElement.GetComponent<RankingElement>().Fill(player, myLeaguePosition,
                Singleton<Model>.Get.GetLeagueReward(Singleton<LeaguesManager>.Get.leagueId, myLeaguePosition.Postion));
        }

        float playerStartPosition = playerElement.anchoredPosition.y;

        // The opponents to overtake are visible rows (playerInfo active) above the player whose
        // league Postion is now at or below the player's. Each is keyed by its starting y, which
        // is also where its slide starts; ToDictionary throws if two rows share a y.
        Dictionary<float, RectTransform> elementsToMove = rankingElements
            .Where(rect =>
            {
                RankingElement rankingElement = rect.GetComponent<RankingElement>();
                return rankingElement.playerInfo.activeSelf
                    && rect.anchoredPosition.y > playerStartPosition && Singleton<LeaguesManager>.Get
                        .playerToPosition[rankingElement.playerId].Postion >= Singleton<LeaguesManager>.Get.playerToPosition[Singleton<Player>.Get.playerID].Postion;
            })
            .ToDictionary(rect => rect.anchoredPosition.y);

        foreach (RectTransform element in elementsToMove.Values)
        {
            element.GetComponent<RankingElement>().BeginStartAnimation();
        }

        playerElement.GetComponent<RankingElement>().BeginStartAnimation();

        // Counts how many row heights each opponent moves down, skipping rows with inactive
        // playerInfo. The next sibling is a player row, or there is none: 1. One gap, then a
        // player row or the end: 2. Two gaps: 3. This reads sibling indices, so it must run before
        // the SetAsLastSibling reordering below.
        Dictionary<RectTransform, float> rectDistanceMultipliers = new Dictionary<RectTransform, float>();
        foreach (RectTransform elementToMove in elementsToMove.Values)
        {
            int index = elementToMove.GetSiblingIndex() + 1;
            if (elementToMove.parent.childCount > index)
            {
                RankingElement r = elementToMove.parent.GetChild(index).GetComponent<RankingElement>();
                if (!r.playerInfo.activeSelf)
                {
                    index += 1;
                    if (elementToMove.parent.childCount > index)
                    {
                        r = elementToMove.parent.GetChild(index).GetComponent<RankingElement>();
                        if (!r.playerInfo.activeSelf)
                        {
                            rectDistanceMultipliers[elementToMove] = 3;
                        }
                        else
                        {
                            rectDistanceMultipliers[elementToMove] = 2;
                        }
                    }
                    else
                    {
                        rectDistanceMultipliers[elementToMove] = 2;
                    }
                }
                else
                {
                    rectDistanceMultipliers[elementToMove] = 1;
                }
            }
            else
            {
                rectDistanceMultipliers[elementToMove] = 1;
            }
        }

        // The moving rows, then the player, are put last among siblings so they draw over the rows
        // they pass.
        foreach (RectTransform elementToMove in elementsToMove.Values)
        {
            elementToMove.SetAsLastSibling();
        }

        playerElement.SetAsLastSibling();

        // The height of one row: screen size plus padding.
        float opponentScrollLength = connector.barrelScroll.GetScreenSize() + connector.barrelScroll.padding;
        // The player ends where the first overtaken row started. Entries were added in descending
        // y, so that is the topmost one.
        float playerTargetPosition = elementsToMove.First().Key;
        float timeElapsed = 0;
        // InverseLerp clamps to 0..1, so the pass in which timeElapsed overshoots animationTime
        // lands every row exactly on its target.
        while (timeElapsed < animationTime)
        {
            timeElapsed += Time.deltaTime;
            float lerpFactor = Mathf.InverseLerp(0, animationTime, timeElapsed);
            foreach (KeyValuePair<float, RectTransform> kvp in elementsToMove)
            {
                // Example: a row starting at y=300 with multiplier 2 and a row height of 100 ends
                // at 300 - 200 = 100.
                kvp.Value.anchoredPosition =
                    new Vector2(kvp.Value.anchoredPosition.x, kvp.Key - Mathf.Lerp(0, opponentScrollLength * rectDistanceMultipliers[kvp.Value], lerpFactor));
            }
            playerElement.anchoredPosition = new Vector2(playerElement.anchoredPosition.x,
                Mathf.Lerp(playerStartPosition, playerTargetPosition, lerpFactor));

            yield return null;
        }

        // From here on, Ranking returns the ranking window's list.
        beforeAnimationFinished = false;

        foreach (Transform element in connector.barrelScroll.screensContainer)
        {
            RankingElement rankingElement = element.GetComponent<RankingElement>();
            rankingElement.BeginEndAnimation();
        }
    }

    public void OnContinueButton()
    {
        Singleton<WindowManager>.Get.Pop<DivisionRankUpPopup>();
    }

    public override void Update()
    {
        // Shows the remaining season seconds, clamped at zero. seasonEnd is compared against
        // realtimeSinceStartup.
        connector.timer.text =
            GuiUtils.timeDiffToStr((int)Mathf.Max(0f, Singleton<LeaguesManager>.Get.seasonEnd - Time.realtimeSinceStartup));
    }

    public override void OnFreeze()
    {
    }

    public override void OnUnfreeze()
    {
    }

    public override void OnFinish()
    {
        // Returns to the home view unless a room unlock is being shown.
        if (!MainScreenWindow.Get.showRoomUnlock)
        {
            MainScreenWindow.Get.OnChangeScreenButton(ViewType.Home);
        }

        Singleton<UIQueue>.Get.RemoveElement(UIQueueElementType.LEAGUE);
    }
}
