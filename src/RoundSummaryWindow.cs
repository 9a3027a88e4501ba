/*
 * Shows the result of a finished mini round and counts down to the next one. Start works out which
 * room player is local, rounds the fish scores, fills both summaries, registers network callbacks
 * and blurs the main camera, then runs DelayAnimation on the connector. The winner's animation
 * events drive the rest: FillPoints reveals the new score, AnimateFish starts both fish, those
 * start the stars, and once both sides report, the score animator is shown. A mini round start or
 * round start message pops the window.
 */
using System.Collections;
using Com.Dorvoro.Roommultiplayer.Messages;
using UnityEngine;

public class RoundSummaryWindow : AWindow<RoundSummaryConnector>
{
    private float timeUntilNextRound;

    Sprite avatarMe;
    Sprite avatarOpponent;

    RoomPlayerMessage player;
    RoomPlayerMessage enemy;
    Com.Dorvoro.Mango.Pvp.Messages.Fish playerFish;
    Com.Dorvoro.Mango.Pvp.Messages.Fish opponentFish;

    bool playerWon;
    bool enemyWon;

    /// <summary>
    /// Setting this clamps the value at 0 and writes whole seconds to the countdown text, so 3.7
    /// shows as 3.
    /// </summary>
    private float TimeUntilNextRound
    {
        get { return timeUntilNextRound; }
        set
        {
            timeUntilNextRound = Mathf.Max(0f, value);
            connector.nextRoundCountdownText.text = L.Loc("duel_summary_next_round") + Mathf.FloorToInt(timeUntilNextRound);
        }
    }

    public RoundSummaryWindow() : base("GUI/RoundSummary/RoundSummary", ESortLayer.MAIN)
    {
        isFullScreen = false;
        hasBlend = false;
    }

    public void Start(Com.Dorvoro.Mango.Pvp.Messages.MiniRoundEnd msg, int currentRound, RoomModel roomModel)
    {
        GlobalManager.instance.soundManager.StopSound(GlobalManager.instance.soundManager.ticking);

        SpriteController spriteController = GlobalManager.instance.spriteController;

        avatarMe = spriteController.defaultAvatar;
        avatarOpponent = spriteController.defaultAvatar;

        playerFish = msg.Fish;
        opponentFish = msg.OpponentFish;
        // If the first room player is not the local one, the second is taken as local, so this
        // branch expects two players.
        if (msg.RoomInfo.Players[0].Id == Player.Get.playerID)
        {
            player = msg.RoomInfo.Players[0];
            if (msg.RoomInfo.Players.Count > 1)
            {
                enemy = msg.RoomInfo.Players[1];
            }
        }
        else
        {
            enemy = msg.RoomInfo.Players[0];
            player = msg.RoomInfo.Players[1];
        }

        // This stays 0 when no opponent is in the room, so the enemy score then shows 0.
        int enemyLastScore = 0;
        if (enemy != null)
        {
            enemyLastScore = (int)enemy.Points;
        }

        connector.playerScore.text = player.Points.ToString();
        connector.enemyScore.text = enemy != null ? enemy.Points.ToString() : enemyLastScore.ToString();

        if (playerFish != null && playerFish.IsWinner)
        {
            playerWon = true;
            // The winner's score starts one below its new total, so 3 points show as 2, and
            // FillPoints writes the full value when the winner animation fires its event.
            connector.playerScore.text = (player.Points - 1).ToString();
            GlobalManager.instance.soundManager.PlaySingle(GlobalManager.instance.soundManager.roundWin);
        }
        else if (opponentFish != null && opponentFish.IsWinner)
        {
            enemyWon = true;
            connector.enemyScore.text = (enemyLastScore - 1).ToString();
        }

        // The scores are rounded in place before Fill and the score panel read these same fish
        // objects, so every display uses the rounded values.
        RoundPoints(playerFish);
        RoundPoints(opponentFish);

        // The final-round title is used only for the last mini round when the mini round count is
        // even. With 4 mini rounds, round 4 is final; with 3, round 3 shows as round 3.
        connector.currentRoundText.text = currentRound == roomModel.miniRoundNumber && roomModel.miniRoundNumber % 2 == 0 ? L.Loc("duel_final_round") :
            L.Loc("duel_round", "round_no", currentRound.ToString());
        TimeUntilNextRound = Model.Get.miniRoundBreak - Model.Get.fishDisplayTime;

        // Fill reads avatarMe and avatarOpponent below, so only sprites delivered before those
        // calls reach the summaries; otherwise the default avatar set above stays.
        FacebookManager.Get.GetMyAvatar(OnGetMyAvatar);
        if (enemy != null)
        {
            FacebookManager.Get.GetAvatar(
                enemy.FacebookUserId,

                OnGetOpponentAvatar
            );
        }

        connector.playerFish.Fill(playerFish, opponentFish, avatarMe, player.Name);
        connector.enemyFish.Fill(opponentFish, playerFish, avatarOpponent, enemy == null ? "opponent escaped" : enemy.Name);

        ConnectionHandler.Get.RegisterResponseCallback<Com.Dorvoro.Mango.Pvp.Messages.MiniRoundStart>(OnMiniRoundStart, this);
        ConnectionHandler.Get.RegisterResponseCallback<StartRoundMessage>(OnRoundStart, this);
        ConnectionHandler.Get.RegisterResponseCallback<RoomInfoResponse>(OnRoomInfoResponse, this);

        connector.StartCoroutine(DelayAnimation());

        StatsManager.Get.BeginFPS("round_summary_fps");

        Camera camera = Camera.main;
        if (camera != null)
        {
            camera.gameObject.AddComponent<UnityStandardAssets.ImageEffects.BlurOptimized>();
            camera.gameObject.GetComponent<UnityStandardAssets.ImageEffects.BlurOptimized>().blurShader = GlobalManager.instance.blurShader;
            camera.gameObject.GetComponent<UnityStandardAssets.ImageEffects.BlurOptimized>().CheckResources();
        }
    }

    private void RoundPoints(Com.Dorvoro.Mango.Pvp.Messages.Fish fish)
    {
        if (fish == null)
        {
            return;
        }

        GlobalManager globalManager = GlobalManager.instance;

        // The winner's total goes through Ceil and the loser's through Floor, both with argument
        // 1.
        if (fish.IsWinner)
        {
            fish.TotalScore = globalManager.Ceil(fish.TotalScore, 1);
        }
        else
        {
            fish.TotalScore = globalManager.Floor(fish.TotalScore, 1);
        }

        fish.AimingScore = globalManager.Floor(fish.AimingScore, 1);
        fish.TargetScore = globalManager.Floor(fish.TargetScore, 1);
        fish.WeightScore = globalManager.Floor(fish.WeightScore, 1);
        // Time is recomputed as the remainder, so the four parts add up to the total before its
        // own Floor. With total 213.4, aiming 34.5, target 145.5 and weight 28.7, time is 4.7.
        fish.TimeScore = fish.TotalScore - fish.AimingScore - fish.TargetScore - fish.WeightScore;
        fish.TimeScore = globalManager.Floor(fish.TimeScore, 1);
    }

    IEnumerator DelayAnimation()
    {
        connector.scorePanel.Init(playerFish, opponentFish);

        // The score panel is prepared at once, and the animations start half a second later.
        yield return new WaitForSeconds(0.5f);

        if (playerWon)
        {
            connector.playerFish.WinnerAnimation();
            connector.playerFish.SetFillPointsEvent(FillPoints);
            connector.playerFish.SetFishAnimationEvent(AnimateFish);
        }
        else if (enemyWon)
        {
            connector.enemyFish.WinnerAnimation();
            connector.enemyFish.SetFillPointsEvent(FillPoints);
            connector.enemyFish.SetFishAnimationEvent(AnimateFish);
        }

        // Star handlers are attached before the draw branch, so fish animations started there
        // still lead on to the stars.
        connector.playerFish.SetStarsFillEvent(AnimatePlayerStars);
        connector.enemyFish.SetStarsFillEvent(AnimateEnemyStars);

        // This covers every case where neither side has a winning fish: both fish missing, both
        // not winners, or one missing and the other not a winner.
        if ((opponentFish == null && playerFish == null) ||
            (opponentFish != null && !opponentFish.IsWinner && playerFish != null && !playerFish.IsWinner) ||
            (opponentFish != null && !opponentFish.IsWinner && playerFish == null) ||
            (playerFish != null && !playerFish.IsWinner && opponentFish == null))
        {
            connector.drawNotification.SetTrigger("Show");

            // With no real fish on either side (null or id 0), no star animation will report in,
            // so the score is shown directly.
            if ((opponentFish == null || opponentFish.FishId == 0) && (playerFish == null || playerFish.FishId == 0))
            {
                connector.scoreAnimator.SetTrigger("Show");
            }
            else if (opponentFish != null && !opponentFish.IsWinner && playerFish != null && !playerFish.IsWinner)
            {
                AnimateFish();
            }

            if (opponentFish != null && !opponentFish.IsWinner && playerFish == null)
            {
                connector.enemyFish.FishAnimation();
            }
            if (playerFish != null && !playerFish.IsWinner && opponentFish == null)
            {
                connector.playerFish.FishAnimation();
            }
        }
    }

    public void FillPoints()
    {
        if (playerWon)
        {
            connector.playerScore.text = player.Points.ToString();
        }
        else if (enemyWon)
        {
            connector.enemyScore.text = enemy != null ? enemy.Points.ToString() : "0";
        }
    }

    public void AnimateFish()
    {
        connector.playerFish.FishAnimation();
        connector.enemyFish.FishAnimation();
    }

    public void AnimatePlayerStars()
    {
        connector.playerFish.AnimateStars(OnPlayerStarsFilled);
    }

    public void AnimateEnemyStars()
    {
        connector.enemyFish.AnimateStars(OnEnemyStarsFilled);
    }

    void OnPlayerStarsFilled()
    {
        connector.playerFish.starsFilled = true;

        OnStarsFilled();
    }

    void OnEnemyStarsFilled()
    {
        connector.enemyFish.starsFilled = true;

        OnStarsFilled();
    }

    void OnStarsFilled()
    {
        // A side without a fish already has starsFilled set by Fill, so this waits only on sides
        // that actually animate stars.
        if (connector.playerFish.starsFilled && connector.enemyFish.starsFilled)
        {
            connector.scoreAnimator.SetTrigger("Show");
        }
    }

    void OnGetMyAvatar(string id, Sprite sprite)
    {
        avatarMe = sprite;
    }

    void OnGetOpponentAvatar(string id, Sprite sprite)
    {
        avatarOpponent = sprite;
    }

    private void OnRoomInfoResponse(RoomInfoResponse msg)
    {
        int nextRound = Minigame.Get.lastMiniRoundEndMsg.NextRound;
        Com.Dorvoro.Mango.Pvp.Messages.MiniRoundEnd miniRoundEnd = Minigame.Get.lastMiniRoundEndMsg;
        // Leaves the room and returns to the main screen when neither this response nor the last
        // mini round end shows the round started and fewer than two players remain.
        if (!msg.IsRoundStarted && (miniRoundEnd == null || !miniRoundEnd.RoomInfo.IsRoundStarted) && msg.Players.Count < 2)
        {
            RoomState.Get.LeaveRoom();

            WindowManager.Get.PopUntil<MainScreenWindow>();
        }
    }

    private void OnRoundStart(StartRoundMessage obj)
    {
        WindowManager.Get.Pop<RoundSummaryWindow>();
    }

    #region window callbacks

    public override void OnFreeze()
    {
    }

    public override void OnUnfreeze()
    {
    }

    public override void Update()
    {
        // Unscaled time keeps the countdown running even when Time.timeScale changes.
        TimeUntilNextRound -= Time.unscaledDeltaTime;
    }

    public override void OnFinish()
    {
        StatsManager.Get.EndFPS("round_summary_fps");
        ConnectionHandler.Get.UnregisterAllCallbacks(this);
    }

    #endregion

    #region receive messages

    void OnMiniRoundStart(Com.Dorvoro.Mango.Pvp.Messages.MiniRoundStart msg)
    {
        WindowManager.Get.Pop<RoundSummaryWindow>();

        GlobalManager.instance.soundManager.StopSound(GlobalManager.instance.soundManager.ticking);
    }

    #endregion
}
