/*
 * Shows the season-end outcome (promotion, demotion or staying) as a scroll of all divisions, then
 * animates the division element selected by currentLeagueOrder. Start sets the text, positions the
 * scroll and starts a coroutine. After half a second that coroutine locks scrolling and triggers
 * the element's animator. The animation's event resets currentLeagueOrder and refreshes every
 * element. Closing opens the season chest when there is one, returns home and tells the server the
 * results were seen.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Com.Dorvoro.Mango.Pvp.Messages;
using Com.Dorvoro.Roommultiplayer.Messages;
using Facebook.Unity;
using Google.Protobuf.Collections;
using UnityEngine;
using UnityEngine.UI;
using GUI;

public class DivisionResultsPopup : AWindow<DivisionResultsConnector>
{
    /// <summary>
    /// All leagues, highest order first; the count sizes the barrel scroll.
    /// </summary>
    public List<LeagueModel> divisions;
    public LeagueUpdate.Types.SeasonEnd seasonEndMsg;
    /// <summary>
    /// Picks the element to animate, and is reset to the current league's order once that animation
    /// finishes.
    /// </summary>
    public int currentLeagueOrder;

    public DivisionResultsPopup() : base("GUI/LeaguePopups/DivisionResultsPopup", ESortLayer.POPUP)
    {
        isFullScreen = false;
    }

    public void Start(LeagueUpdate.Types.SeasonEnd seasonEndMsg)
    {
        this.seasonEndMsg = seasonEndMsg;

        divisions = Singleton<Model>.Get.leagues.Values.OrderByDescending(league => league.order).ToList();
        currentLeagueOrder = Singleton<LeaguesManager>.Get.CurrentLeagueModel().order;

        // moveValue shifts the scroll centre by half a row toward the neighbouring division: -0.5
        // for promotion, +0.5 for relegation and 0 for staying.
        float moveValue = 0;
        if (seasonEndMsg.Promotion)
        {
            connector.resultText.text = L.Loc("league_promotion");
            currentLeagueOrder--;
            moveValue = -0.5f;
        }
        else if (seasonEndMsg.Relegation)
        {
            connector.resultText.text = L.Loc("league_demotion");
            currentLeagueOrder++;
            moveValue = 0.5f;
        }
        else
        {
            connector.resultText.text = L.Loc("league_stay");
        }

        connector.barrelScroll.Init(divisions.Count, 0);
        RectTransform myDivisionElement = connector.barrelScroll.screensContainer.GetChild(0).transform as RectTransform;
        // Example: 6 divisions, season league order 4, promotion: centre = 6 - 4 - 0.5 = 1.5,
        // halfway between screens 1 and 2.
        connector.barrelScroll.SetMiddleScreen(divisions.Count - Singleton<Model>.Get.leagues[seasonEndMsg.LeagueId].order + moveValue);

        connector.continueButton.onClick.SetListener(Singleton<WindowManager>.Get.Pop<DivisionResultsPopup>);
        connector.StartCoroutine(StartAnimationWithDelay());
        Singleton<WindowManager>.Get.SetBlendActivePop(false);
    }

    IEnumerator StartAnimationWithDelay()
    {
        yield return new WaitForSeconds(0.5f);

        connector.barrelScroll.enabled = false;
        connector.barrelScroll.GetComponent<ScrollRect>().vertical = false;

        DivisionElement divisionElement = connector.barrelScroll.screensContainer
            .GetComponentsInChildren<DivisionElement>()
            .Where(elem => Singleton<Model>.Get.leagues[elem.leagueId].order == currentLeagueOrder)
            .First();

        // With the avatar unmasked and the element moved last among siblings, both draw over the
        // other elements and outside the scroll mask.
        divisionElement.playerAvatar.maskable = false;
        divisionElement.transform.SetAsLastSibling();

        // The trigger names must match the element's animator: Promote, Demote, or Idle when
        // neither flag is set.
        divisionElement.divisionAnimator.SetTrigger(seasonEndMsg.Promotion ? "Promote" : seasonEndMsg.Relegation ? "Demote" : "Idle");
        divisionElement.animationEventWrapper.onEvent += OnAnimationFinish;
    }

    void OnAnimationFinish()
    {
        currentLeagueOrder = Singleton<LeaguesManager>.Get.CurrentLeagueModel().order;

        connector.barrelScroll.screensContainer.GetComponentsInChildren<DivisionElement>().ToList().ForEach(elem => elem.Refresh());
    }

    public override void Update()
    {
    }

    public override void OnFreeze()
    {
    }

    public override void OnUnfreeze()
    {
    }

    public override void OnFinish()
    {
        // The chest window opens only for a non-zero chest id.
        if (seasonEndMsg.Chest.Id != 0)
        {
            ChestOpeningWindow chestOpeningWindow = Singleton<WindowManager>.Get.Push<ChestOpeningWindow>();
            chestOpeningWindow.Start(seasonEndMsg.Chest, 0.3f, false, false, false);
        }

        if (!MainScreenWindow.Get.showRoomUnlock)
        {
            MainScreenWindow.Get.OnChangeScreenButton(ViewType.Home);
        }

        Singleton<UIQueue>.Get.RemoveElement(UIQueueElementType.LEAGUE);

        // Clears the pending league update and acknowledges the results to the server; the second
        // argument is passed as true.
        Singleton<LeaguesManager>.Get.leaguesUpdated = false;
        Singleton<ConnectionHandler>.Get.SendNotification(new LeagueResultsSeen(), true);
    }
}
