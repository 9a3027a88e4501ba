/*
 * Keeps the player's current league state up to date from LeagueUpdate messages. Init applies the
 * first message and subscribes to later pushes, and Refresh sends the server a request for a fresh
 * update. Each update rebuilds the ranking lookup, works out how far the player moved and may
 * queue a season-end or rank-up popup. Each popup, when shown, clears the flag that queued it.
 */
using System.Collections.Generic;
using Com.Dorvoro.Mango.Pvp.Messages;
using Google.Protobuf.Collections;
using Com.Dorvoro.Roommultiplayer.Messages;
using UnityEngine;

public class LeaguesManager: Singleton<LeaguesManager> {

    public int leagueId;
    public long divisionId;
    public float seasonEnd;
    public RepeatedField<LeagueUpdate.Types.LeaguePosition> ranking;
    public Dictionary<long, LeagueUpdate.Types.LeaguePosition> playerToPosition;
    public LeagueUpdate.Types.SeasonEnd lastSeasonEndInfo;
    public int playerPositionDelta;
    public bool showRankUp;
    public bool leaguesUpdated = false;

    /// <summary>
    /// A null message leaves the manager unsubscribed and its state empty.
    /// </summary>
    public void Init(LeagueUpdate msg) {
        if (msg == null) return;
        Singleton<ConnectionHandler>.Get.RegisterResponseCallback<LeagueUpdate>((response) => {
            UpdateLeagues(response);
        }, this);
        UpdateLeagues(msg, true);
    }

    public void Refresh() {
        LeagueUpdateRequest request = new LeagueUpdateRequest();
        Singleton<ConnectionHandler>.Get.SendNotification(request, true);
    }

    public LeagueModel CurrentLeagueModel() {
        return Singleton<Model>.Get.leagues[leagueId];
    }

    /// <summary>
    /// A zero LeagueId is ignored, and the previous state is kept.
    /// </summary>
    private void UpdateLeagues(LeagueUpdate msg, bool isFirstUpdate = false) {
        if (msg.LeagueId == 0) {
            return;
        }
        ranking = msg.Ranking;
        this.leagueId = msg.LeagueId;
        this.divisionId = msg.DivisionId;
        // Stores an absolute deadline on the realtime clock: at 100 s since startup with 3600 s
        // left, seasonEnd becomes 3700.
        this.seasonEnd = Time.realtimeSinceStartup + msg.SecondsToSeasonEnd;
        this.lastSeasonEndInfo = leaguesUpdated == false ? msg.SeasonEnd : null;
        this.playerToPosition = new Dictionary<long, LeagueUpdate.Types.LeaguePosition>();
        for (int i = 0; i < this.ranking.Count; i++) {
            this.playerToPosition[this.ranking[i].Player.Id] = this.ranking[i];
        }
        this.playerPositionDelta = 0;
        // Delta is the current position minus the last seen one: last seen 5 and now 3 gives -2,
        // which the next line treats as a rank-up. The local player must be in the ranking here,
        // or the lookup throws.
        if (msg.LastSeenPosition > 0) {
            int currentPosition = playerToPosition[Singleton<Player>.Get.playerID].Postion;
            this.playerPositionDelta = currentPosition - msg.LastSeenPosition;
        }
        // Never shown on the first update, and not when the message carries season-end info.
        this.showRankUp = !isFirstUpdate && (this.playerPositionDelta < 0 && msg.SeasonEnd == null);
        // At most one popup is queued per update, and the season-end popup takes precedence.
        if (this.lastSeasonEndInfo != null && leaguesUpdated == false) {
            Singleton<UIQueue>.Get.AddElement(UIQueueElementType.LEAGUE, ShowLeagueEndPopup);
        } else if (this.showRankUp) {
            Singleton<UIQueue>.Get.AddElement(UIQueueElementType.LEAGUE, ShowLeagueRankUpPopup);
        }
    }

    private void ShowLeagueEndPopup() {
        var w = Singleton<WindowManager>.Get.Push<DivisionPopup>();
        w.Start(this.lastSeasonEndInfo);

        TopBarView.Get.Visible = false;
        BottomBarView.Get.Visible = false;
        MainScreenWindow.Get.OnChangeScreenButton(ViewType.None);
        // Setting leaguesUpdated stops later updates from picking up or queuing season-end info
        // again.
        this.lastSeasonEndInfo = null;
        this.leaguesUpdated = true;
    }

    private void ShowLeagueRankUpPopup() {
        TopBarView.Get.Visible = false;
        BottomBarView.Get.Visible = false;
        MainScreenWindow.Get.OnChangeScreenButton(ViewType.None);
        var w = Singleton<WindowManager>.Get.Push<DivisionRankUpPopup>();
        w.Start(this.ranking);
        this.showRankUp = false;

    }
}
