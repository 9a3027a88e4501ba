/*
 * Runs the shooting tutorial as a window. Start fills the welcome texts, hooks Minigame phase
 * changes, plays two timed intro notifications and places the player and the tutorial enemies; the
 * pull phase then begins from either the welcome animation event or the end of the intro
 * coroutine. After that Minigame drives progress: OnMinigamePhaseChange shows and hides
 * notifications and the aim button per phase, while Update ticks Minigame and polls aiming.
 * Reaching PULL_OUT pushes EndTutorialPopup after a delay, and OnFinish unloads the tutorial
 * scene, reports the finish and returns to the main screen's room view.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;
using Game;
using Gameplay;
using Gameplay.Player;
using Gameplay.Enemies;
using Gameplay.Enemies.Movements;
using Common.Utils;

public class ShootingTutorialWindow : AWindow<ShootingTutorialConnector>
{
    private LevelConfig levelConfig;
    private PlayerArchery playerArchery;
    /// <summary>
    /// Records which of the aim-at-fish and release-to-cast notifications was last chosen during
    /// TARGETING, so Update switches them only when the aiming result changes.
    /// </summary>
    private bool aimAtTheFishNotificationVisible;
    /// <summary>
    /// Becomes true 0.7 seconds after REELING starts. The first tap is reported only while it is
    /// true, and it is then cleared so the report goes out once.
    /// </summary>
    private bool tapNotificationVisible;
    /// <summary>
    /// Guards GoToPullPhase, because both the animation event and the intro coroutine call it.
    /// </summary>
    private bool pullPhaseStarted;
    /// <summary>
    /// Counts down on every Update in every phase, starting from 2.5 seconds. During TARGETING an
    /// aim check runs once it reaches zero and resets it to 1, so checks happen about once a
    /// second.
    /// </summary>
    private float hideTimer = 2.5f;

    public ShootingTutorialWindow()
        : base("GameplayUI/Shooting/ShootingTutorial", ESortLayer.MAIN)
    {
        updateWhenFrozen = true;
    }

    public void Start(Game.GameplayInput input)
    {
        connector.aimButton.gameObject.SetActive(false);
        EventTrigger.Entry entryDown = new EventTrigger.Entry();
        entryDown.eventID = EventTriggerType.PointerDown;
        entryDown.callback.AddListener((data) => { OnReelTap(); });
        EventTrigger.Entry entryUp = new EventTrigger.Entry();
        entryUp.eventID = EventTriggerType.PointerUp;
        entryUp.callback.AddListener((data) => { OnReelRelease(); });
        string text = L.Loc("ftue_start_3");
        foreach (var w in connector.welcomeTexts)
        {
            w.text = text;
        }
        // The animation event can start the pull phase before ShowStartNotifications finishes; the
        // pullPhaseStarted guard stops the later call from restarting the mini round.
        connector.welcomeTextAnimationEvent.onEvent += GoToPullPhase;

        SetLensesSize(1);

        // OnFinish removes this handler using a new delegate for the same target and method, which
        // works because delegate removal matches by equality.
        Minigame.Get.onChangePhase += new System.Action<Minigame.EPhase, Minigame.EPhase>(OnMinigamePhaseChange);
        Minigame.Get.SetReelZone(Minigame.Get.BaseReelZoneSize);
        SocialManager.Get.HideConflictPopup = false;

        // The coroutines run on the connector, so EndTutorialCo's StopAllCoroutines on the
        // connector also stops this one if it is still running.
        connector.StartCoroutine(ShowStartNotifications());

        TutorialManager.Get.SendTutorialUpdate(TutorialModule.FISHERY, TutorialStep.PRE_PULL);
        StartMiniGame(input.amIAFirstPlayer);
    }

    private void StartMiniGame(bool amIAFirstPlayer)
    {
        // Places the archery player at the scenery's player position and rotation, then applies
        // the scenery's render settings.
        playerArchery = BetterSingleton<PlayerArchery>.get;
        playerArchery.EnableTutorialThings(0);
        var playerTransform = playerArchery.transform;
        Scenery scenery = Scenery.instance;
        playerTransform.position = scenery.positions.playerPosition.position;
        playerTransform.rotation = scenery.positions.playerPosition.rotation;
        scenery.renderSettings.ApplyToCurrentRenderSettings();
        // Stopping the monitor means no rotation, shot or hit is forwarded to ServerBetting during
        // the tutorial.
        PlayerMonitor.Instance.StopPlayer();
        BetterSingleton<MovementsManager>.get.InitializeWith(playerArchery.transform, amIAFirstPlayer);
        levelConfig = BetterSingleton<LevelsManager>.get.GetCurrentLevelConfig("tutorial");
        // Each tutorial spawn configuration starts at its maximum spawn rate, is checked by
        // AssertProperlyConfigurated and is registered before RoundStarted is called.
        foreach (var spawnConfiguration in levelConfig.enemies)
        {
            spawnConfiguration.startSpawnPerTime = spawnConfiguration.maxSpawnPerTime;
            spawnConfiguration.AssertProperlyConfigurated();
            BetterSingleton<EnemiesSpawnersManager>.get.AddSpawnConfiguration(spawnConfiguration);
        }
        BetterSingleton<EnemiesSpawnersManager>.get.RoundStarted();
        TimeScaleHelper.value = 1f;
    }

    private void GoToPullPhase()
    {
        if (pullPhaseStarted)
        {
            return;
        }
        pullPhaseStarted = true;
        playerArchery.InitializeTutorialThings();
        Minigame.Get.StartMiniRound();
    }

    private IEnumerator ShowStartNotifications()
    {
        // The first notification appears at once, the second after 2.7 seconds, and the pull phase
        // is requested after 6.7 seconds in total unless the animation event already started it.
        connector.welcomeToFishingBattleNotification.ShowNotification(
            L.Loc("ftue_start_1"), 2f, 0, null, 2.5f);
        yield return new WaitForSeconds(2.7f);
        connector.beforeABattleNotification.ShowNotification(
            L.Loc("ftue_start_2"), 3.5f, 0, null, 2.5f);
        yield return new WaitForSeconds(4f);
        GoToPullPhase();
    }

    public override void Update()
    {
        var minigame = Minigame.Get;
        // Minigame is ticked here, so the tutorial advances only while this window's Update runs.
        minigame.Update();
        hideTimer -= Time.deltaTime;
        switch (minigame.currentPhase)
        {
            case Minigame.EPhase.TARGETING:
                if (hideTimer <= 0f)
                {
                    hideTimer = 1f;
                    var isAimingAtFish = BetterSingleton<PlayerArchery>.get.IsAimingAtTarget();
                    // Notifications change only when the aim result differs from the one shown.
                    // For example, aiming at the fish swaps aim-at-fish for release-to-cast, and
                    // losing aim swaps them back.
                    if (aimAtTheFishNotificationVisible != isAimingAtFish)
                    {
                        aimAtTheFishNotificationVisible = isAimingAtFish;
                        if (isAimingAtFish)
                        {
                            connector.aimAtFishNotification.Hide();
                            connector.releaseToCastNotification.Show(L.Loc("ftue_release_to_cast"), null, 2.5f);
                        }
                        else
                        {
                            connector.releaseToCastNotification.Hide();
                            connector.aimAtFishNotification.Show(L.Loc("ftue_aim_at_the_fish"), null, 2.5f);
                        }
                    }
                }
                break;
            case Minigame.EPhase.PREPULL:
                break;
            case Minigame.EPhase.REELING:
                // FIRST_TAP is reported only after the 0.7-second delay set on entering REELING,
                // and clearing the flag keeps it from being sent again.
                if (Minigame.Get.isFirstTap && tapNotificationVisible)
                {
                    TutorialManager.Get.SendTutorialUpdate(TutorialModule.FISHERY, TutorialStep.FIRST_TAP);
                    tapNotificationVisible = false;
                }
                break;
        }
    }

    private void OnMinigamePhaseChange(Minigame.EPhase phaseFrom, Minigame.EPhase phaseTo)
    {
        // Only the phase being entered matters; WAIT_FOR_CATCH and FISH_LOST leave the UI
        // unchanged.
        switch (phaseTo)
        {
            case Minigame.EPhase.WAIT_FOR_START:
                connector.aimButton.gameObject.SetActive(false);
                connector.aimButton.SetTargeting(false);
                connector.aimButton.SetPullButton(false);
                break;
            case Minigame.EPhase.PRECAST:
                connector.aimButton.gameObject.SetActive(true);
                connector.aimButton.SetPullButton(true);
                connector.pullToAimNotification.Show(L.Loc("ftue_pull_to_aim"), null, 2.5f);
                connector.pullToAimArrow.SetActive(true);
                break;
            case Minigame.EPhase.TARGETING:
                connector.pullToAimNotification.Hide();
                connector.pullToAimArrow.SetActive(false);
                connector.aimAtFishNotification.Show(L.Loc("ftue_aim_at_the_fish"), null, 2.5f);
                // Resetting this to false lets the next aim check in Update show release-to-cast
                // as soon as the player is aiming at the fish.
                aimAtTheFishNotificationVisible = false;
                connector.aimButton.SetTargeting(false);
                break;
            case Minigame.EPhase.THROWING:
                connector.aimAtFishNotification.Hide();
                connector.releaseToCastNotification.Hide();
                break;
            case Minigame.EPhase.WAIT_FOR_CATCH:
                break;
            case Minigame.EPhase.REELING:
                TutorialManager.Get.SendTutorialUpdate(TutorialModule.FISHERY, TutorialStep.START_REELING);
                connector.StartCoroutine(ShowTapNotificationWithDelay());
                connector.aimButton.SetTargeting(false);
                break;
            case Minigame.EPhase.DISPLAY_RESULT:
                connector.aimButton.gameObject.SetActive(false);
                connector.aimButton.SetTargeting(false);
                connector.aimButton.SetPullButton(false);
                break;
            case Minigame.EPhase.FISH_LOST:
                break;
            case Minigame.EPhase.PULL_OUT:
                connector.releaseToCastNotification.Hide();
                connector.aimAtFishNotification.Hide();
                // Both coroutines start together: input is disabled at once, the congratulations
                // notification appears after 0.2 seconds, and the end popup follows after 3
                // seconds.
                connector.StartCoroutine(ShowCongratulationNotificationWithDelay());
                connector.StartCoroutine(EndTutorialCo());
                break;
        }
    }

    private IEnumerator ShowCongratulationNotificationWithDelay()
    {
        // Disabling PlayerInput removes player control while the tutorial winds down.
        BetterSingleton<PlayerArchery>.get.GetComponent<PlayerInput>().enabled = false;
        yield return new WaitForSeconds(0.2f);
        connector.congratulationsNotification.ShowNotification(
            L.Loc("ftue_end_message"), 3f, 0, null, 2.5f);
    }

    private IEnumerator ShowTapNotificationWithDelay()
    {
        yield return new WaitForSeconds(0.7f);
        tapNotificationVisible = true;
    }

    private IEnumerator EndTutorialCo()
    {
        BetterSingleton<PlayerArchery>.get.HideWeapon();
        yield return new WaitForSeconds(3);
        WindowManager.Get.SetBlendActivePop(false);
        BottomBarView.instance.Start();
        WindowManager.Get.Push<EndTutorialPopup>();

        // Stopping all coroutines on the connector also ends any intro or notification coroutine
        // that is still pending.
        connector.StopAllCoroutines();
    }

    private void SetLensesSize(float scale)
    {
        scale *= GearManager.Get.TotalScope;
    }

    private void OnReelTap()
    {
        Minigame.Get.isReelControllerTapped = true;
    }

    private void OnReelRelease()
    {
        Minigame.Get.isReelControllerTapped = false;
    }

    public override void OnFreeze()
    {
    }

    public override void OnUnfreeze()
    {
    }

    public override void OnFinish()
    {
        // Unloads the tutorial scene, stops the music, resets the Minigame phase to NONE and drops
        // Minigame's connection callbacks before this window's own.
        TutorialFinished();
        ConnectionHandler.Get.UnregisterAllCallbacks(this);
        // MainScreenWindow is pushed only if none exists, and the main screen is then switched to
        // the room view.
        if (WindowManager.Get.GetWindow<MainScreenWindow>() == null)
        {
            WindowManager.Get.Push<MainScreenWindow>();
        }
        MainScreenWindow.Get.OnChangeScreenButton(ViewType.Room);
        Minigame.Get.onChangePhase -= new System.Action<Minigame.EPhase, Minigame.EPhase>(OnMinigamePhaseChange);
    }

    private void TutorialFinished()
    {
        // This name matches the scene that LoadShootingScene forces in tutorial mode.
        SceneManager.UnloadSceneAsync("tutorial");
        GlobalManager.instance.soundManager.StopMusic();
        Minigame.Get.currentPhase = Minigame.EPhase.NONE;
        // FINISH_TUTORIAL is sent only while TutorialManager still reports tutorial mode.
        if (TutorialManager.Get.IsTutorial)
        {
            TutorialManager.Get.SendTutorialUpdate(TutorialModule.FISHERY, TutorialStep.FINISH_TUTORIAL);
        }
        ConnectionHandler.Get.UnregisterAllCallbacks(Minigame.Get);
    }
}
