/*
 * Runs the main-screen ranking view in three modes: trophy ranking, league ranking and the
 * divisions list. Tab clicks go through SwitchRanking, which sets currentRanking, toggles tabs and
 * panels, and then sends a RankingRequest or LeagueUpdateRequest or shows the divisions scroll.
 * The responses arrive in OnRankingResponse and OnLeagueUpdate, registered in Start. Each handler
 * drops a response whose mode is no longer current, rebuilds the row lists, then inits the barrel
 * scroll centred on the local player. RankingElement rows read CurrentRanking, TopPlayersCount,
 * OmmittedPositions and promotionZoneIndex back when the scroll reaches their index.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Com.Dorvoro.Mango.Pvp.Messages;
using Com.Dorvoro.Roommultiplayer.Messages;
using UnityEngine;

public class RankingWindow : ViewBase<RankingWindowConnector>, IMainScreenElement
{
    /// <summary>
    /// Players ranked around the local player, taken from the last RankingResponse.
    /// </summary>
    private List<PlayerRank> neighbors = new List<PlayerRank>();
    /// <summary>
    /// The top of the trophy ranking. When a gap exists, it ends with emptyPlayer as a placeholder
    /// slot.
    /// </summary>
    private List<PlayerRank> topPlayers = new List<PlayerRank>();
    private List<PlayerRank> trophiesRanking = new List<PlayerRank>();
    /// <summary>
    /// League rows sorted by position, with null entries inserted as promotion and relegation
    /// separators.
    /// </summary>
    public List<PlayerRank> leagueRanking = new List<PlayerRank>();
    /// <summary>
    /// Shared placeholder appended to topPlayers to reserve the omitted-positions row.
    /// </summary>
    private PlayerRank emptyPlayer = new PlayerRank();
    private RankingType currentRanking = RankingType.LeagueRanking;
    public List<LeagueModel> divisions;

    /// <summary>
    /// Set by OnRankingResponse when the top list and the neighbors are not contiguous.
    /// </summary>
    private bool ommittingPositions;

    /// <summary>
    /// Index of the promotion separator in leagueRanking, or -1 when there is none.
    /// </summary>
    public int promotionZoneIndex;
    /// <summary>
    /// The local player's index in leagueRanking after the separators are inserted, used to centre
    /// the scroll.
    /// </summary>
    public int leaguesPlayerPosition;

    public RankingWindow(Transform parent) : base("GUI/RankingWindow/RankingWindow", parent, ESortLayer.MAIN)
    {
        Start();
    }

    public RankingType CurrentRankingType
    {
        get
        {
            return currentRanking;
        }
    }

    public List<PlayerRank> CurrentRanking
    {
        get
        {
            switch (currentRanking)
            {
                case RankingType.TrophiesRanking:
                    return trophiesRanking;
                case RankingType.LeagueRanking:
                    return leagueRanking;
                case RankingType.Divisions:
                    return null;
                default:
                    return null;
            }
        }
    }

    public int OmmittedPositions
    {
        get
        {
            // Count - 2 skips the placeholder at the end of topPlayers. For example, a last real
            // top rank of 10 and a first neighbor rank of 57 give 57 - 10 - 1 = 46 hidden
            // positions. The value is -1 when no gap was found.
            return ommittingPositions ? neighbors[0].Rank - topPlayers[topPlayers.Count - 2].Rank - 1 : -1;
        }
    }

    public int TopPlayersCount
    {
        get
        {
            return topPlayers.Count;
        }
    }

    public bool IsVisible
    {
        set
        {
            // Showing the view switches to the league tab and requests fresh league data, and
            // hiding it tears down both barrel scrolls.
            if (value)
            {
                OnClickLeaguesRankingButton();
            }
            if (!value)
            {
                connector.barrelScrollDivision.Uninitialize();
                connector.barrelScrollRanking.Uninitialize();
            }
            Visible = value;
        }
    }

    public void Start()
    {
        Visible = false;
        Singleton<ConnectionHandler>.Get.RegisterResponseCallback<RankingResponse>(OnRankingResponse, this);
        Singleton<ConnectionHandler>.Get.RegisterResponseCallback<LeagueUpdate>(OnLeagueUpdate, this);
        connector.trophyRankingButton.onClick.AddListener(OnClickTrophyRankingButton);
        connector.leagueButton.onClick.AddListener(OnClickLeaguesRankingButton);
        connector.showDivisionsButton.onClick.AddListener(OnShowDivisionsClick);
        connector.divisionsBackButton.onClick.AddListener(OnDivisionsBackButtonClick);
        // The divisions scroll lists leagues from the highest order value down.
        divisions = Model.Get.leagues.Values.OrderByDescending(league => league.order).ToList();
        OnClickLeaguesRankingButton();
    }

    public void Update()
    {
        if (currentRanking == RankingType.LeagueRanking)
        {
            // seasonEnd is compared with realtimeSinceStartup, so it uses that time base. For
            // example, 5000 minus 4000 leaves 1000 seconds, and an end already passed shows 0.
            float timeDiff = LeaguesManager.Get.seasonEnd - Time.realtimeSinceStartup;
            connector.counter.text = GuiUtils.timeDiffToStr((int)Mathf.Max(0.0f, timeDiff));
        }
    }

    void OnLeagueUpdate(LeagueUpdate msg)
    {
        // An update for another view is ignored and leaves that view's scroll as it is.
        if (currentRanking != RankingType.LeagueRanking || msg.LeagueId == 0)
        {
            return;
        }

        // SetPanels uninitializes the ranking scroll and OnNewRanking empties every list, so for
        // an unknown league id the scroll stays empty.
        SetPanels();

        OnNewRanking();

        if (!Model.Get.leagues.ContainsKey(msg.LeagueId))
        {
            return;
        }

        leaguesPlayerPosition = 0;

        LeagueModel currentLeague = Model.Get.leagues[msg.LeagueId];
        List<LeagueUpdate.Types.LeaguePosition> positions = msg.Ranking.OrderBy(var => var.Postion).ToList();

        leagueRanking = new List<PlayerRank>();
        for (int i = 0; i < positions.Count; i++)
        {
            PlayerRank player = new PlayerRank();
            player.Player = positions[i].Player;
            // Rank holds the league score here. RankingElement.Fill replaces the shown texts with
            // values from the league position.
            player.Rank = positions[i].Score;
            leagueRanking.Add(player);
            if (player.Player.Id == Player.Get.playerID)
            {
                leaguesPlayerPosition = i;
            }
        }

        // Counts separators inserted below the player's original index, so leaguesPlayerPosition
        // can be shifted by that many.
        int playerPositionBeforePromotion = 0;
        promotionZoneIndex = -1;
        // Walks backward comparing neighbouring NextLeagueDelta values. Each insert lands at or
        // after i, so the smaller indices still to be visited stay valid. For example, with deltas
        // 1,1,1,0,0,0,0,0,-1,-1: i=8 inserts a relegation separator, and i=3 inserts the promotion
        // separator and sets promotionZoneIndex 3. That gives 12 rows, and a player originally at
        // 9 moves to 11.
        for (int i = positions.Count - 1; i > 0; i--)
        {
            if (positions[i].NextLeagueDelta != positions[i - 1].NextLeagueDelta)
            {
                if (positions[i].NextLeagueDelta == -1)
                {
                    // A -1 entry after a different delta starts the relegation zone, and the
                    // separator goes in front of it.
                    leagueRanking.Insert(i, null);
                    if (i < leaguesPlayerPosition)
                    {
                        playerPositionBeforePromotion++;
                    }
                }

                // A 1 entry before a different delta ends the promotion zone, and the separator
                // goes right after it.
                if (positions[i - 1].NextLeagueDelta == 1)
                {
                    promotionZoneIndex = i;
                    leagueRanking.Insert(promotionZoneIndex, null);
                    if (i < leaguesPlayerPosition)
                    {
                        playerPositionBeforePromotion++;
                    }
                }
            }
        }
        leaguesPlayerPosition += playerPositionBeforePromotion;

        // When no promotion boundary was found and this is not the last division, a promotion
        // separator is appended at the end of the list.
        if (promotionZoneIndex == -1 && currentLeague.id != Model.Get.lastDivision.id)
        {
            promotionZoneIndex = leagueRanking.Count;
            leagueRanking.Insert(promotionZoneIndex, null);
        }
        connector.barrelScrollRanking.Init(leagueRanking.Count, 0);
        connector.barrelScrollRanking.SetMiddleScreen(leaguesPlayerPosition);
        connector.divisionName.text = L.Loc(currentLeague.name);
        connector.leagueIcon.sprite = Resources.Load<Sprite>(currentLeague.icon);
    }

    private void ShowDivisions()
    {
        // Uninitializing first rebuilds the division rows on every visit. The centre index is the
        // player's current league, and FindIndex gives -1 if that league is not listed.
        connector.barrelScrollDivision.Uninitialize();
        connector.barrelScrollDivision.Init(divisions.Count, 0);
        connector.barrelScrollDivision.SetMiddleScreen(divisions.FindIndex(model => model.id == LeaguesManager.Get.leagueId));
        connector.barrelScrollRanking.gameObject.SetActive(false);
        connector.barrelScrollDivision.gameObject.SetActive(true);
        connector.leagueHeader.SetActive(false);
        connector.divisionsHeader.SetActive(true);
        connector.windowBG.enabled = false;
        connector.divisionBackground.SetActive(true);
    }

    private void OnNewRanking()
    {
        neighbors.Clear();
        topPlayers.Clear();
        trophiesRanking.Clear();
        leagueRanking.Clear();
    }

    void OnRankingResponse(RankingResponse msg)
    {
        if (currentRanking != RankingType.TrophiesRanking)
        {
            return;
        }

        OnNewRanking();

        neighbors = msg.Neighbors.ToList();
        topPlayers = msg.TopPlayers.ToList();
        // A difference above 1 means ranks are missing between the lists. For example, a top list
        // ending at 10 and neighbors starting at 12 get the placeholder, while neighbors starting
        // at 11 do not.
        if (currentRanking == RankingType.TrophiesRanking && neighbors.Count > 0 && topPlayers.Count > 0 && (neighbors[0].Rank - topPlayers[topPlayers.Count - 1].Rank) > 1)
        {
            ommittingPositions = true;
            topPlayers.Add(emptyPlayer);
        }
        else
        {
            ommittingPositions = false;
        }

        trophiesRanking.AddRange(topPlayers);
        trophiesRanking.AddRange(neighbors);

        // Index of the local player in the combined list. If the player is not found, the count
        // ends at trophiesRanking.Count.
        int playerRankingPosition = 0;
        foreach (PlayerRank rank in trophiesRanking)
        {
            if (rank.Player != null && Player.Get.IsMe(rank.Player.Id))
            {
                break;
            }
            playerRankingPosition++;
        }
        connector.barrelScrollRanking.Init(trophiesRanking.Count, 0);
        connector.barrelScrollRanking.SetMiddleScreen(playerRankingPosition);
    }

    public void OnClickTrophyRankingButton()
    {
        SwitchRanking(RankingType.TrophiesRanking);
    }

    public void OnClickLeaguesRankingButton()
    {
        SwitchRanking(RankingType.LeagueRanking);
    }

    void OnShowDivisionsClick()
    {
        SwitchRanking(RankingType.Divisions);
    }

    void OnDivisionsBackButtonClick()
    {
        // Returns to the league view without a new request. The ranking scroll still holds its
        // earlier rows, because ShowDivisions only hid it.
        currentRanking = RankingType.LeagueRanking;
        connector.barrelScrollRanking.gameObject.SetActive(true);
        connector.barrelScrollDivision.gameObject.SetActive(false);
        connector.leagueHeader.SetActive(true);
        connector.divisionsHeader.SetActive(false);
        connector.windowBG.enabled = true;
        connector.divisionBackground.SetActive(false);
    }

    private void SwitchRanking(RankingType rankingType)
    {
        currentRanking = rankingType;
        connector.trophyRankingButton.gameObject.SetActive(currentRanking != RankingType.TrophiesRanking);
        connector.trophyTabActive.SetActive(currentRanking == RankingType.TrophiesRanking);
        connector.leagueButton.gameObject.SetActive(currentRanking != RankingType.LeagueRanking && currentRanking != RankingType.Divisions);
        // Divisions counts as part of the league tab, so that tab stays highlighted and its button
        // hidden.
        connector.leagueTabActive.SetActive(currentRanking == RankingType.LeagueRanking || currentRanking == RankingType.Divisions);

        switch (rankingType)
        {
            case RankingType.TrophiesRanking:
                SetPanels();
                Singleton<ConnectionHandler>.Get.SendRequest<RankingResponse>(new RankingRequest(), null);
                break;
            case RankingType.LeagueRanking:
                SetPanels();
                Singleton<ConnectionHandler>.Get.SendNotification(new LeagueUpdateRequest(), true);
                break;
            case RankingType.Divisions:
                ShowDivisions();
                break;
        }
    }

    private void SetPanels()
    {
        connector.trophiesHeader.SetActive(currentRanking == RankingType.TrophiesRanking);
        connector.leagueHeader.SetActive(currentRanking == RankingType.LeagueRanking);
        connector.divisionsHeader.SetActive(currentRanking == RankingType.Divisions);
        connector.scroll.gameObject.SetActive(true);
        // Uninitializing here keeps rows from being drawn from stale lists until a response calls
        // Init again.
        connector.barrelScrollRanking.Uninitialize();
        connector.barrelScrollRanking.gameObject.SetActive(currentRanking != RankingType.Divisions);
        connector.barrelScrollDivision.gameObject.SetActive(currentRanking == RankingType.Divisions);
        connector.windowBG.enabled = currentRanking != RankingType.Divisions;
        connector.divisionBackground.SetActive(currentRanking == RankingType.Divisions);

        // The trophy view uses the normal background and the other modes use the league one.
        connector.windowBG.sprite = (currentRanking == RankingType.TrophiesRanking)
                                        ? connector.normalBG
                                        : connector.leagueBG;
    }
}
