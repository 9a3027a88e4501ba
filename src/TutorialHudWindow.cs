/*
 * Runs the tutorial fishing HUD on top of the shared Minigame singleton. Start hooks the reel
 * touch area to the Minigame's tapped flag, subscribes to phase changes, sizes the reel zone and
 * starts a timed intro that begins the mini round. Each frame, Update ticks the Minigame and
 * refreshes hints for the current phase: it swaps the aim and release hints while targeting, and
 * moves the reel bar and replaces the tap hint after the first tap while reeling.
 * OnMinigamePhaseChange toggles the controls and notifications on each transition, and PULL_OUT
 * schedules the end popup. aimHelpers, keyed by silhouette GameObject, links each fish to its
 * on-screen helper.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class TutorialHudWindow : AWindow<TutorialHudConnector>
{
    /// <summary>
    /// Keyed by the fish silhouette's GameObject so that WAIT_FOR_CATCH can find the helper of the
    /// hooked fish.
    /// </summary>
    public Dictionary<GameObject, TargetHelper> aimHelpers = new Dictionary<GameObject, TargetHelper>();
    public Vector3 aimButtonBasePosition;

    private bool aimAtTheFishNotificationVisible;
    /// <summary>
    /// Set only once the delayed tap hint is shown, so the first-tap swap in Update can run only
    /// after that hint is on screen.
    /// </summary>
    private bool tapNotificationVisible;

    public TutorialHudWindow() : base("GUI/GameHUD/TutorialGameHUD", ESortLayer.MAIN)
    {
        // Update ticks the Minigame itself, so it has to keep running while this window is frozen.
        updateWhenFrozen = true;
    }

    public void Start()
    {
        connector.aimButton.gameObject.SetActive(false);

        // PointerDown and PointerUp on the reel area hold isReelControllerTapped true for as long
        // as the finger stays down.
        var reelBarTapEvent = new EventTrigger.Entry { eventID = EventTriggerType.PointerDown };
        reelBarTapEvent.callback.AddListener(data => { OnReelTap((PointerEventData)data); });

        var reelBarReleaseEvent = new EventTrigger.Entry { eventID = EventTriggerType.PointerUp };
        reelBarReleaseEvent.callback.AddListener(data => { OnReelRelease((PointerEventData)data); });

        connector.reelController.triggers.Add(reelBarTapEvent);
        connector.reelController.triggers.Add(reelBarReleaseEvent);

        var welcomeText = L.Loc("ftue_start_3");
        foreach (Text text in connector.welcomeTexts)
        {
            text.text = welcomeText;
        }

        connector.welcomeTextAnimationEvent.onEvent += () => { GoToPullPhase(); };

        SetLensesSize(1f);
        // Requires an AnimationEventWrapper on the target indicator, which hides the indicator
        // when its animation ends.
        connector.targetIndicator.GetComponent<AnimationEventWrapper>().onEvent += OnTargetIndicatorAnimationEnd;
        Singleton<Minigame>.Get.onChangePhase += OnMinigamePhaseChange;
        Singleton<Minigame>.Get.SetReelZone(Singleton<Minigame>.Get.BaseReelZoneSize);
        connector.reelingBarMe.BarSize = Singleton<Minigame>.Get.BaseReelZoneSize;
        // Records where the aim button starts.
        aimButtonBasePosition = connector.aimButton.transform.position;
        Singleton<SocialManager>.Get.HideConflictPopup = false;

        connector.StartCoroutine(ShowStartNotifications());

        Singleton<TutorialManager>.Get.SendTutorialUpdate(TutorialModule.FISHERY, TutorialStep.PRE_PULL);
    }

    private void GoToPullPhase()
    {
        Singleton<Minigame>.Get.StartMiniRound();
    }

    private IEnumerator ShowStartNotifications()
    {
        // Each wait outlasts the notice it follows: 2.7 s after a notice given 2, then 4 s after
        // one given 3.5, before the round starts.
        connector.welcomeToFishingBattleNotification.ShowNotification(L.Loc("ftue_start_1"), 2, speedMultiplicator: 2.5f);

        yield return new WaitForSeconds(2.7f);

        connector.beforeABattleNotification.ShowNotification(L.Loc("ftue_start_2"), 3.5f, speedMultiplicator: 2.5f);

        yield return new WaitForSeconds(4f);

        GoToPullPhase();
    }

    public override void Update()
    {
        Minigame minigame = Singleton<Minigame>.Get;
        minigame.Update();
        switch (minigame.currentPhase)
        {
            case Minigame.EPhase.PREPULL:
                break;
            case Minigame.EPhase.TARGETING:
                // Needs at least one aim helper, since Min throws on an empty sequence.
                float closestDistance = aimHelpers.Values.ToList().Min(helper => helper.currentDistance);
                // Approximately compares floats with a tolerance, so helpers tied for the closest
                // distance are all highlighted.
                aimHelpers.Values.ToList().ForEach(x => x.Refresh(Mathf.Approximately(x.currentDistance, closestDistance)));
                // The distance is truncated to int before the bonus lookup (12.9 becomes 12); any
                // bonus other than the missed one counts as in range.
                bool closest = Singleton<Model>.Get.CalculateAccuracyBonus((int)closestDistance).id != Singleton<Model>.Get.missedAccuracyBonus.id;
                // The flag holds the last in-range result, so the notices are switched only when
                // that result flips, not every frame.
                if (aimAtTheFishNotificationVisible != closest)
                {
                    aimAtTheFishNotificationVisible = closest;
                    if (closest)
                    {
                        connector.aimAtFishNotification.Hide();
                        connector.releaseToCastNotification.Show(L.Loc("ftue_release_to_cast"), speedMultiplicator: 2.5f);
                    }
                    else
                    {
                        connector.releaseToCastNotification.Hide();
                        connector.aimAtFishNotification.Show(L.Loc("ftue_aim_at_the_fish"), speedMultiplicator: 2.5f);
                    }
                }
                break;
            case Minigame.EPhase.REELING:
                connector.reelingBarMe.Aggression = minigame.aggression;
                connector.reelingBarMe.Progress = minigame.progress;

                Vector3 originalPosition = connector.reelingBarMe.transform.localPosition;
                Vector3 newPosition = GuiUtils.WorldToCanvasPosition(minigame.GetFishWorldPosition(), Camera.main, new Vector2(0, 50));
                // Moves 11% of the remaining gap each frame, so a 100-unit gap shrinks to 89, then
                // to about 79, easing the bar after the fish.
                connector.reelingBarMe.transform.localPosition = Vector3.Lerp(originalPosition, newPosition, 0.11f);

                // Runs once per showing of the tap hint: ShowTapNotificationWithDelay sets the
                // flag, and this block clears it.
                if (Singleton<Minigame>.Get.isFirstTap && tapNotificationVisible)
                {
                    connector.tapToPullNotification.Hide();
                    connector.tapToPullArrow.SetActive(false);
                    connector.StartCoroutine(ShowGreenZoneNotificatioNWithDelay());
                    Singleton<TutorialManager>.Get.SendTutorialUpdate(TutorialModule.FISHERY, TutorialStep.FIRST_TAP);
                    tapNotificationVisible = false;
                }
                break;
        }
    }

    private IEnumerator ShowGreenZoneNotificatioNWithDelay()
    {
        yield return new WaitForSeconds(0.2f);
        connector.stayInGreenZoneNotification.Show(L.Loc("ftue_green_zone"), speedMultiplicator: 2.5f);
    }

    public void OnMinigamePhaseChange(Minigame.EPhase phaseFrom, Minigame.EPhase phaseTo)
    {
        switch (phaseTo)
        {
            case Minigame.EPhase.WAIT_FOR_START:
                connector.aimButton.gameObject.SetActive(false);
                connector.aimButton.SetTargeting(false);
                connector.aimButton.SetPullButton(false);
                connector.reelingBarMe.gameObject.SetActive(false);
                connector.reelController.gameObject.SetActive(false);
                break;
            case Minigame.EPhase.PRECAST:
                connector.reelingBarMe.gameObject.SetActive(false);
                connector.reelController.gameObject.SetActive(false);
                connector.aimButton.gameObject.SetActive(true);
                connector.aimButton.SetPullButton(true);
                connector.pullToAimNotification.Show(L.Loc("ftue_pull_to_aim"), speedMultiplicator: 2.5f);
                connector.pullToAimArrow.SetActive(true);
                break;
            case Minigame.EPhase.TARGETING:
                connector.pullToAimNotification.Hide();
                connector.pullToAimArrow.SetActive(false);
                connector.aimAtFishNotification.Show(L.Loc("ftue_aim_at_the_fish"), speedMultiplicator: 2.5f);
                // Matches the hint just shown, so the first in-range result in Update switches to
                // the release hint.
                aimAtTheFishNotificationVisible = false;
                break;
            case Minigame.EPhase.THROWING:
                connector.aimAtFishNotification.Hide();
                connector.releaseToCastNotification.Hide();
                // The throw target is taken from world to screen to canvas-virtual space, so that
                // each helper can measure its distance in the same space.
                Vector3 targetPositionInView = Camera.main.WorldToScreenPoint(Singleton<Minigame>.Get.rodLineAC.throwTargetPosition);
                Vector3 throwVirtualPoint = GlobalManager.instance.CanvasScaler.GetVirtualPosition(targetPositionInView);
                aimHelpers.Values.ToList().ForEach(x => x.CalculateDistance(throwVirtualPoint));
                break;
            case Minigame.EPhase.WAIT_FOR_CATCH:
                connector.targetIndicator.gameObject.SetActive(true);
                connector.targetIndicator.Init(Singleton<Minigame>.Get.rodLineAC.ThrowTargetPosition, Vector2.zero);
                // The bonus shown is computed for a fixed distance of 1, not the measured one.
                connector.accuracyBonusNotification.ShowBonus(Singleton<Model>.Get.CalculateAccuracyBonus(1), true);
                // Throws if no helper was created for the hooked silhouette.
                TargetHelper helper = aimHelpers[Singleton<Minigame>.Get.silhouetteHooked.gameObject];
                helper.GetComponent<UIFollowFishSilhouette>().Reset();
                helper.ForceVisibility(Singleton<Model>.Get.fishBezierMoveTime, Singleton<Minigame>.Get.silhouetteHooked);
                break;
            case Minigame.EPhase.REELING:
                Singleton<TutorialManager>.Get.SendTutorialUpdate(TutorialModule.FISHERY, TutorialStep.START_REELING);
                connector.StartCoroutine(ShowTapNotificationWithDelay());
                connector.aimButton.SetTargeting(false);
                connector.reelingBarMe.transform.localPosition = GuiUtils.WorldToCanvasPosition(Singleton<Minigame>.Get.GetFishWorldPosition(), Camera.main, new Vector2(0, 50));
                connector.reelingBarMe.gameObject.SetActive(true);
                connector.reelController.gameObject.SetActive(true);
                break;
            case Minigame.EPhase.FISH_LOST:
                connector.reelingBarMe.gameObject.SetActive(false);
                connector.reelController.gameObject.SetActive(false);
                break;
            case Minigame.EPhase.PULL_OUT:
                connector.stayInGreenZoneNotification.Hide();
                connector.reelingBarMe.gameObject.SetActive(false);
                connector.reelController.gameObject.SetActive(false);
                // Both coroutines run on the connector; the end popup comes 5 s after PULL_OUT,
                // after the congratulations that starts at 0.2 s with a time of 3.
                connector.StartCoroutine(ShowCongratulationNotificationWithDelay());
                connector.StartCoroutine(EndTutorialCo());
                break;
            case Minigame.EPhase.DISPLAY_RESULT:
                connector.aimButton.gameObject.SetActive(false);
                connector.aimButton.SetTargeting(false);
                connector.aimButton.SetPullButton(false);
                connector.reelingBarMe.gameObject.SetActive(false);
                connector.reelController.gameObject.SetActive(false);
                break;
        }
    }

    private IEnumerator ShowCongratulationNotificationWithDelay()
    {
        yield return new WaitForSeconds(0.2f);
        connector.congratulationsNotification.ShowNotification(L.Loc("ftue_end_message"), 3f, speedMultiplicator: 2.5f);
    }

    private IEnumerator ShowTapNotificationWithDelay()
    {
        yield return new WaitForSeconds(0.7f);
        connector.tapToPullNotification.Show(L.Loc("ftue_tap_to_pull"), speedMultiplicator: 2.5f);
        connector.tapToPullArrow.SetActive(true);
        tapNotificationVisible = true;
    }

    private IEnumerator EndTutorialCo()
    {
        yield return new WaitForSeconds(5f);
        // Blending is switched off on the window manager before the end popup is pushed.
        Singleton<WindowManager>.Get.SetBlendActivePop(false);
        Singleton<WindowManager>.Get.Push<EndTutorialPopup>();
    }

    public void SetLensesSize(float scale)
    {
    }

    /// <summary>
    /// Resizes only the on-screen bar; Start additionally sets the Minigame's reel zone.
    /// </summary>
    public void SetReelingZone(float lensSize)
    {
        connector.reelingBarMe.BarSize = lensSize;
    }

    private void OnReelTap(PointerEventData data)
    {
        Singleton<Minigame>.Get.isReelControllerTapped = true;
    }

    private void OnReelRelease(PointerEventData data)
    {
        Singleton<Minigame>.Get.isReelControllerTapped = false;
    }

    public void ClearAimHelpers()
    {
        // Destroys each helper object before clearing the map, so no entry is left pointing at a
        // destroyed helper.
        foreach (TargetHelper target in aimHelpers.Values)
        {
            Object.Destroy(target.gameObject);
        }
        aimHelpers.Clear();
    }

    public void CreateAimHelper(FishSilhouette fish)
    {
        UIFollowFishSilhouette aimHelper = Object.Instantiate(connector.aimHelperPrefab);
        // Assigning through the indexer replaces any earlier entry for the same fish.
        aimHelpers[fish.gameObject] = aimHelper.GetComponent<TargetHelper>();
        // Passing false keeps the prefab's local layout under the container instead of its world
        // position.
        aimHelper.transform.SetParent(connector.aimHelperContainer, false);
        aimHelper.Init(fish, Vector2.zero);
    }

    private void OnTargetIndicatorAnimationEnd()
    {
        connector.targetIndicator.gameObject.SetActive(false);
    }

    public override void OnFreeze()
    {
    }

    public override void OnUnfreeze()
    {
    }

    /// <summary>
    /// Unloads the minigame scene, drops every connection callback registered by this window, then
    /// triggers the home screen button.
    /// </summary>
    public override void OnFinish()
    {
        Singleton<Minigame>.Get.UnloadScene();
        Singleton<ConnectionHandler>.Get.UnregisterAllCallbacks(this);

        MainScreenWindow.Get.HomeScreenView.OnButtonClick();
    }
}
