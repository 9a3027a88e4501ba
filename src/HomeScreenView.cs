/*
 * Builds the home screen: the play button opens room selection, the ranking button opens rankings,
 * chest slots are refreshed once at construction, and an arrow shows the change in the player's
 * league position. Showing the screen refreshes the arrow and asks the cross-promo controller for
 * an icon on the parent canvas; hiding it disposes the running one.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using QuaroVio.Crosspromo;

/// <summary>
/// View of the home screen.
/// </summary>
public class HomeScreenView : ViewBase<HomeScreenConnector>, IMainScreenElement
{
    /// <summary>
    /// The chests slots.
    /// </summary>
    private List<ChestSlot> chestsSlots;

    /// <summary>
    /// Initializes a new instance of the <see cref="HomeScreenView"/> class.
    /// </summary>
    /// <param name="parent">The parent.</param>
    public HomeScreenView(Transform parent) : base("GUI/MainScreen/HomeScreen", parent, ESortLayer.MAIN)
    {
        // Slots are collected once, at construction.
        chestsSlots = connector.GetComponentsInChildren<ChestSlot>().ToList();

        // init duel button
        var buttonWithText = connector.duelButton.InjectedInstance.GetComponentInChildren<ButtonWithText>();
        buttonWithText.button.onClick.AddListener(() => OnButtonClick());
        buttonWithText.text.text = L.Loc("button_play");


        // init ranking button
        connector.rankingButton.onClick.AddListener(() => OnRankingButtonClick());

        foreach (var chestSlot in chestsSlots)
        {
            chestSlot.Refresh();
        }

        SetLeagueArrow();

        // Ranking and news buttons are shown only when their feature flags are on.
        connector.rankingButton.gameObject.SetActive(GlobalManager.instance.features.Leagues);
        connector.newsButton.gameObject.SetActive(GlobalManager.instance.features.OnlineNews);
    }

    public bool IsVisible
    {
        set
        {
            // The arrow is recomputed on every show and hide, before visibility changes.
            SetLeagueArrow();
            Visible = value;
            if (Visible)
            {
                CrosspromoController.@get.TryToShowIcon(connector.transform.GetComponentInParent<Canvas>(), new Vector2(1, 0.575f));
            }
            else
            {
                CrosspromoController.@get.DisposeRunningInstance();
            }
        }
    }

    /// <summary>
    /// Called when viewing the leaderboard.
    /// </summary>
    public void OnRankingButtonClick()
    {
        MainScreenWindow.Get.OnChangeScreenButton(ViewType.Ranking);
    }

    /// <summary>
    /// Called when clicking on play.
    /// </summary>
    public void OnButtonClick()
    {
        MainScreenWindow.Get.OnChangeScreenButton(ViewType.Room);
    }

    public void SetLeagueArrow()
    {
        int currentArrow = LeaguesManager.Get.playerPositionDelta;
        // A positive delta shows arrowDown and a negative one arrowUp, e.g. -2 gives arrowUp; zero
        // hides the image.
        if (currentArrow > 0)
        {
            connector.leagueArrow.enabled = true;
            connector.leagueArrow.sprite = connector.arrowDown;
        }
        else if (currentArrow < 0)
        {
            connector.leagueArrow.enabled = true;
            connector.leagueArrow.sprite = connector.arrowUp;
        }
        else
        {
            connector.leagueArrow.enabled = false;
        }
    }
}
