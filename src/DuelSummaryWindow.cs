/*
 * Runs the duel result screen. Start splits the round messages into the local player and the
 * opponent, fills both panels, sets the result and prize ribbon texts and hooks handlers onto
 * animator events. The animations then chain: medals and scores, winner then loser trophy
 * counting, prize display, prize ribbon, coin transfer, chest and the play-again prompt. A rematch
 * needs both sides ready: the yes click and the opponent's ready message each check the other, and
 * the later one opens the next window. A room info reply, or a nine-second fallback, closes
 * rematch when fewer than two players remain.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Com.Dorvoro.Roommultiplayer.Messages;
using Com.Dorvoro.Mango.Pvp.Messages;
using UnityEngine;
using UnityEngine.Events;
using GUI;

public class DuelSummaryWindow : AWindow<DuelSummaryConnector>
{
	private int roomID;

	/// <summary>
	/// Set only by the yes click. OnOpponentReady starts the rematch only when this is true, and it
	/// also blocks the rate-us check.
	/// </summary>
	private bool wantRematch;

	public DuelSummaryWindow() : base("GUI/Duel/DuelSummaryWindow", ESortLayer.MAIN)
    {

    }

	private string ANIMATE_STAR_TRIGGER = "Animate";
	private string NEW_CHEST_TRIGGER = "NewChest";

	/// <summary>
	/// Set in Start from the result and used as the coin particles' end point in
	/// AnimationsCoroutine.
	/// </summary>
	Vector3 particlesEndPos;
	int currentPoints;

	/// <summary>
	/// Null in a draw, so callers test it as a bool before use.
	/// </summary>
	private Animator WinnerAnimator
	{
		get
		{
			return WinnerInfo ? WinnerInfo.playerAnimator : null;
		}
	}

	private Animator LoserAnimator
	{
		get
		{
			return LoserInfo ? LoserInfo.playerAnimator : null;
		}
	}

	/// <summary>
	/// Returns the local player's panel on a win, the opponent's panel on an opponent win and null
	/// on a draw; LoserInfo mirrors it.
	/// </summary>
	private DuelSummaryPlayerInfo WinnerInfo
	{
		get
		{
			if(IsPlayerWinner)
			{
				return connector.playerInfo;
			}
			else if(!IsDraw)
			{
				return connector.opponentInfo;
			}
			return null;
		}
	}

	private DuelSummaryPlayerInfo LoserInfo
	{
		get
		{
			if(IsPlayerWinner)
			{
				return connector.opponentInfo;
			}
			else if(!IsDraw)
			{
				return connector.playerInfo;
			}
			return null;
		}
	}

	Action onWinnerTrophiesEndAction;
	RoundWinnerMessage player;
	RoundWinnerMessage opponent;
	IEnumerator roomInfoResponseCo;

	private bool IsPlayerWinner
	{
		get { return player.IsWinner; }
	}

	private bool IsOpponentWinner
	{
		get { return opponent.IsWinner; }
	}

	/// <summary>
	/// A draw means neither message sets IsWinner. These checks need player and opponent to be
	/// assigned first, which Start does.
	/// </summary>
	private bool IsDraw
	{
		get { return !IsPlayerWinner && !IsOpponentWinner; }
	}

	private bool canWatchAd;

	public void Start(IList<RoundWinnerMessage> roundWinnerMessage, int roomID, string opponentFacebookId, RoomInfoResponse roomInfoResponse)
	{
        this.roomID = roomID;

		progressBarValue = Singleton<Minigame>.Get.roundChestStarsBeforeDuel;
		connector.roundChest.SetActive(false);

		// A message whose PlayerId matches the local player becomes player and any other becomes
		// opponent, so with several other messages the last one is kept.
		foreach (RoundWinnerMessage winner in roundWinnerMessage)
		{
			if (winner.PlayerId == Singleton<Player>.Get.playerID)
			{
				player = winner;
			}
			else
			{
				opponent = winner;
			}
		}

		// With no opponent message, a fixed non-winning opponent with zero score, reward and
		// trophies is built so later code has a message to read. Its zero TrophiesDelta makes Fill
		// set noTrophies on that panel.
		if(opponent == null)
		{
			opponent = new RoundWinnerMessage
			{
				IsWinner = false,
				Name = "???",
				PlayerId = 1,
				Position = 2,
				Reward = 0,
				Score = 0,
				Trophies = 0,
				TrophiesDelta = 0
			};
		}

		connector.playerInfo.Fill(player);
		connector.opponentInfo.Fill(opponent, opponentFacebookId);

		// Opponent win is checked first. In a draw the ribbon shows both rewards summed, e.g. 40
		// and 40 show +80, which AnimationsCoroutine later counts down to +0.
		if (IsOpponentWinner)
		{
			connector.roundResultText.text = L.Loc("duel_end_lose");
			connector.ribbonPrizeText.text = "+" + opponent.Reward;
		}
		else if (IsPlayerWinner)
		{
			connector.roundResultText.text = L.Loc("duel_end_win");
			connector.ribbonPrizeText.text = "+" + player.Reward;
		}
		else if (IsDraw)
		{
			connector.roundResultText.text = L.Loc("duel_end_draw");
			connector.ribbonPrizeText.text = "+" + (player.Reward + opponent.Reward);
		}

		// Coins fly to the player's side on a win or draw and to the opponent's side on a loss.
		if (IsPlayerWinner || IsDraw)
		{
			particlesEndPos = connector.particlePlayerEnd.position;
		}
		else
		{
			particlesEndPos = connector.particleOpponentEnd.position;
		}

		// If the player can't cover this room's entry fee, or rematch is off, the yes button is
		// hidden, given a zero-alpha CanvasGroup, and the play-again panel is told to close.
		if(!Singleton<Player>.Get.HasEnoughSC(Singleton<Model>.Get.rooms[roomID].entryFee) || !Singleton<Model>.Get.rematchEnabled)
		{
			connector.playAgainYesButton.gameObject.SetActive(false);
			
			var canvasGroup = connector.playAgainYesButton.gameObject.AddComponent<CanvasGroup>();
			canvasGroup.alpha = 0f;

			connector.playAgainAnimator.SetTrigger("Close");
		}
		
		connector.playAgainYesButton.onClick.AddListener(OnYesButtonClick);
		connector.playAgainNoButton.onClick.AddListener(OnNoButtonClick);

		connector.playerInfo.SetDrawBool(IsDraw);
		connector.opponentInfo.SetDrawBool(IsDraw);

		connector.playersAnimator.SetBool("playerHasPoints", (int)player.Score != 0);
		connector.playersAnimator.SetBool("enemyHasPoints", (int)opponent.Score != 0);

		// Must follow Fill, because it reads the noTrophies flags that Fill sets on each panel
		// animator.
		SetAnimationEvents();

		GlobalManager.instance.soundManager.StopSound(GlobalManager.instance.soundManager.ticking);

		if (IsPlayerWinner)
		{
			// The first reward item is parsed as a chest id, which gives the chest and its type
			// for the name and icon. An empty list shows the slots-full text and sprite instead.
			if(player.RewardItems.Count > 0)
			{
				ChestModel chest = Singleton<Model>.Get.chests[int.Parse(player.RewardItems[0])];
				ChestTypeModel chestType = Singleton<Model>.Get.chestTypes[chest.type];
				connector.chestName.text = L.Loc(chestType.name);
				connector.chestIcon.sprite = Resources.Load<Sprite>(chestType.icon);
			}
			else
			{
				connector.chestName.text = L.Loc("duel_end_slots_full");
				connector.chestIcon.sprite = connector.chestIconSlotsFull;
			}
			GlobalManager.instance.soundManager.PlaySingle(GlobalManager.instance.soundManager.winningSound, false);
		}

		// After nine seconds, a locally built RoomInfoResponse with no players set is handled as
		// if received, which closes rematch. A real reply stops this coroutine first.
		roomInfoResponseCo = RoomInfoResponseWithDelay(new RoomInfoResponse
		{
			Gold = 100,
			IsRoundStarted = false
		});
		connector.StartCoroutine(roomInfoResponseCo);
		// Registered with this window as owner, so UnregisterAllCallbacks(this) on the rematch and
		// exit paths removes all three.
		Singleton<ConnectionHandler>.Get.RegisterResponseCallback<RoomInfoResponse>(OnRoomInfoResponse, this);
		Singleton<ConnectionHandler>.Get.RegisterResponseCallback<OpponentReady>(OnOpponentReady, this);
		Singleton<ConnectionHandler>.Get.RegisterResponseCallback<KickedOut>(OnKickedOut, this);
		
		connector.StartCoroutine(DelayStartCoroutine());

		Singleton<StatsManager>.Get.BeginFPS("match_summary_fps");

    	// The reply sets canWatchAd, which is read once near the end of AnimationsCoroutine; a
    	// reply arriving after that point changes nothing on this screen.
    	SendAdRequest();
	}

	IEnumerator RoomInfoResponseWithDelay (RoomInfoResponse msg)
	{
		yield return new WaitForSeconds(9);
		OnRoomInfoResponse(msg);
	}

	/// <summary>
	/// Builds the event chain. Winner trophy counting is followed by onWinnerTrophiesEndAction,
	/// which is the loser's trophy animation by default or ShowPrize when the loser has no trophy
	/// change. A winner without a trophy change jumps straight to the loser step. In a draw both
	/// animators are null, so the players animator's second event calls ShowPrize directly.
	/// </summary>
	private void SetAnimationEvents()
	{
		connector.playersAnimator.GetComponent<AnimationEventWrapper>().onEvent += OnEnemyScoreEvent;
		onWinnerTrophiesEndAction = ShowTrophyLoser;

		if(WinnerAnimator)
		{
			if(!WinnerAnimator.GetBool("noTrophies"))
			{
				WinnerAnimator.GetComponent<AnimationEventWrapper>().onEvent += OnTrophyWinnerEvent;
			}
			else
			{
				WinnerAnimator.GetComponent<AnimationEventWrapper>().onEvent += ShowTrophyLoser;
			}
		}

		if(LoserAnimator)
		{
			if(!LoserAnimator.GetBool("noTrophies"))
			{
				LoserAnimator.GetComponent<AnimationEventWrapper>().onEvent += OnTrophyLoserEvent;
			}
			else
			{
				onWinnerTrophiesEndAction = ShowPrize;
			}
		}

		if(!IsDraw)
		{
			connector.playersAnimator.GetComponent<AnimationEventWrapper>().onSecondEvent += OnResultEvent;
		}
		else
		{
			connector.playersAnimator.GetComponent<AnimationEventWrapper>().onSecondEvent += ShowPrize;
		}

		connector.playerInfo.AnimationEvent = ShowPrizeRibbon;
		connector.opponentInfo.AnimationEvent = ShowPrizeRibbon;

		connector.prizeRibbonAnimator.GetComponent<AnimationEventWrapper>().onEvent += OnPrizeRibbonEvent;

		// Starts one OnMedalEvent per point, capped at the medal count. All of them start
		// together, so a score of 3 gives three calls about one real-time second later, each
		// writing the same score and retriggering the medal ribbon.
		for (int i = 0; i < (int)player.Score; i++)
		{
			if(connector.medals.Count <= i) break;

			connector.StartCoroutine(FakeMedalEvents(1f));
		}
	}

	IEnumerator FakeMedalEvents (float delay)
	{
		yield return new WaitForSecondsRealtime(delay);
		OnMedalEvent();
	}

	private void ShowTrophyLoser()
	{
		 if(LoserAnimator) LoserAnimator.SetTrigger("TrophyLoser");
	}

	private void OnTrophyWinnerEvent()
	{
		// The winner counts over 0.38 s, then runs the end action chosen in SetAnimationEvents.
		WinnerInfo.UpdateTrophies(0.38f, onWinnerTrophiesEndAction);
	}

	private void OnTrophyLoserEvent()
	{
		// The loser counts faster, over 0.15 s, and then shows the prize.
		LoserInfo.UpdateTrophies(0.15f, ShowPrize);
	}

	/// <summary>
	/// In a draw both panels show a prize; otherwise only the winner's panel does.
	/// </summary>
	void ShowPrize()
	{
		if(IsDraw)
		{
			connector.playerInfo.ShowPrize();
			connector.opponentInfo.ShowPrize();
		}
		else
		{
			WinnerInfo.ShowPrize();
		}
	}

	private void OnResultEvent()
	{
		if(WinnerAnimator)
			WinnerAnimator.SetTrigger("Show");
	}

	private void OnEnemyScoreEvent()
	{
		connector.opponentInfo.FillScore((int)opponent.Score);
	}
	
	private void OnMedalEvent()
	{
		connector.playerInfo.FillScore((int)player.Score);
		connector.medalRibbonAnimator.SetTrigger("Show");
	}

	private void ShowPrizeRibbon()
	{
		connector.prizeRibbonAnimator.SetTrigger("Show");
	}

	private void OnPrizeRibbonEvent()
	{
		ShowGold();
	}

	private void ShowGold()
	{
		// This total is shown on the ribbon and drained into the two panels' prize texts.
		int reward = player.Reward + opponent.Reward;
		connector.StartCoroutine(AnimationsCoroutine(reward, player.Reward, opponent.Reward, 1f));
	}

	/// <summary>
	/// Waits half a second before starting the players animation and the medals. Rematch is
	/// disabled at once if the room already has fewer than two players.
	/// </summary>
	IEnumerator DelayStartCoroutine ()
	{
		yield return new WaitForSeconds(0.5f);

		connector.playersAnimator.SetTrigger("Start");
		connector.StartCoroutine(ShowMedalsCoroutine());
		
		if(Singleton<RoomState>.Get.playersNum < 2)
		{
			DisableRematch();
		}
	}

	/// <summary>
	/// Counts the ribbon down while the panels count up, each panel showing its reward times the
	/// elapsed share. For example, rewards of 80 and 0 over 1 s show +40 and +0, with the ribbon at
	/// +40, at 0.5 s. Progress grows by frame time, so the exact totals and +0 are written after
	/// the loop.
	/// </summary>
	IEnumerator AnimationsCoroutine (int amount, int playerReward, int enemyReward, float time)
	{
		float progress = 0f;
		int currentPlayer = 0;
		int currentEnemy = 0;

		yield return new WaitForSeconds(0.5f);

		GlobalManager.instance.particleController.coinParticles1.SetParticles(
			connector.particleStart.position,
			connector.particleMiddle.position,
			particlesEndPos);
		GlobalManager.instance.particleController.coinParticles1.PlayParticles();

		while(progress < time)
		{
			currentPlayer = Mathf.RoundToInt(playerReward * (progress / time));
			currentEnemy = Mathf.RoundToInt(enemyReward * (progress / time));
			
			connector.playerInfo.FillPrize(currentPlayer);
			connector.opponentInfo.FillPrize(currentEnemy);
			connector.ribbonPrizeText.text = "+" + (amount - currentPlayer - currentEnemy);

			progress += Time.deltaTime;
			yield return null;
		}

		connector.playerInfo.FillPrize(playerReward);
		connector.opponentInfo.FillPrize(enemyReward);
		connector.ribbonPrizeText.text = "+0";

		connector.prizeRibbonAnimator.SetTrigger("Close");
		yield return new WaitForSeconds(0.5f);

		// The chest animation plays only for a player win; half a second later the play-again
		// panel opens.
		if(player.IsWinner)
		{
			connector.playersAnimator.SetTrigger("Chest");
		}
		yield return new WaitForSeconds(0.5f);

		connector.playAgainAnimator.SetTrigger("Show");
		
		// The keep-coins popup is offered only after a loss, not a draw, and only if the ad reply
		// allowed it.
		if(!IsPlayerWinner && !IsDraw && canWatchAd)
		{
			Singleton<WindowManager>.Get.Push<KeepCoinsPopup>().Start();
		}
	}

	/// <summary>
	/// Shows one medal and its sound per point every half second, stopping at the medal count, then
	/// plays ScoreOut.
	/// </summary>
	IEnumerator ShowMedalsCoroutine ()
	{
		for (int i = 0; i < (int)player.Score; i++)
		{
			if(connector.medals.Count <= i) break;
			
			connector.medals[i].SetTrigger("Show");
			GlobalManager.instance.soundManager.PlaySingle(GlobalManager.instance.soundManager.medals[i], false);

			yield return new WaitForSeconds(0.5f);
		}

		connector.playersAnimator.SetTrigger("ScoreOut");
	}

	/// <summary>
	/// Stops the nine-second fallback, whichever message arrives first. A players list that is
	/// missing or holds fewer than two entries closes the prompt, disables rematch and shows the
	/// rematch-no tooltip over the opponent.
	/// </summary>
	private void OnRoomInfoResponse(RoomInfoResponse msg)
	{
		if(roomInfoResponseCo != null)
		{
			connector.StopCoroutine(roomInfoResponseCo);
			roomInfoResponseCo = null;
		}

		if(connector != null && connector.playAgainAnimator != null && (msg.Players == null || msg.Players.Count < 2))
		{
			connector.playAgainAnimator.SetTrigger("Close");
		}

		if(msg.Players == null || msg.Players.Count < 2)
		{
			DisableRematch();

			if(connector != null)
				connector.opponentInfo.SetTooltip(L.Loc("duel_end_rematch_no"));
		}
	}

	/// <summary>
	/// Deactivates the connection-lost handler and closes the play-again panel. The null checks
	/// cover a missing connector or animator.
	/// </summary>
	private void DisableRematch()
	{
		Singleton<OpponentConnectionLost>.Get.Deactivate();
		
		if(connector != null && connector.playAgainAnimator != null)
		{
			connector.playAgainAnimator.SetTrigger("Close");
		}
	}

	/// <summary>
	/// Marks the player ready. If the opponent is already ready the rematch starts here; otherwise
	/// OnOpponentReady starts it later.
	/// </summary>
	public void OnYesButtonClick()
	{
		wantRematch = true;

		Singleton<RoomState>.Get.PlayerReady();
		connector.playAgainAnimator.SetTrigger("Close");

		connector.playerInfo.SetTooltip(L.Loc("duel_end_rematch_yes"));
		
		if(Singleton<RoomState>.Get.opponentReady)
		{
			Singleton<WindowManager>.Get.Pop<DuelSummaryWindow>();
			if (GlobalManager.instance.features.Powerplays)
			{
				Singleton<WindowManager>.Get.Push<PowerPlaySelectionWindow>().Start(roomID, isRematch: true);
			}
			else
			{
				Singleton<WindowManager>.Get.Push<MatchmakingWindow>().Start(roomID, isRematch: true);
			}

			Singleton<ConnectionHandler>.Get.UnregisterAllCallbacks( this );
		}
	}

	private void OnKickedOut(KickedOut msg)
	{
		DisableRematch();
	}

	/// <summary>
	/// If the player hasn't clicked yes yet, this only shows the rematch-yes tooltip over the
	/// opponent.
	/// </summary>
	private void OnOpponentReady(OpponentReady msg)
	{
		if(wantRematch)
		{
			Singleton<WindowManager>.Get.Pop<DuelSummaryWindow>();
			if (GlobalManager.instance.features.Powerplays)
			{
				Singleton<WindowManager>.Get.Push<PowerPlaySelectionWindow>().Start(roomID, isRematch: true);
			}
			else
			{
				Singleton<WindowManager>.Get.Push<MatchmakingWindow>().Start(roomID, isRematch: true);
			}

			Singleton<ConnectionHandler>.Get.UnregisterAllCallbacks( this );
		}
		else
		{
			connector.opponentInfo.SetTooltip(L.Loc("duel_end_rematch_yes"));
		}
	}

	public void OnNoButtonClick()
	{
		Singleton<RoomState>.Get.LeaveRoom();
		Exit();
	}
	
	void OnFisheryInit (Com.Dorvoro.Mango.Pvp.Messages.FisheryInit msg)
	{
		Singleton<WindowManager>.Get.Pop<DuelSummaryWindow>();
	}

	/// <summary>
	/// Stops coroutines on the connector and both panels so no chained step keeps running, and ends
	/// the FPS sample begun in Start.
	/// </summary>
	public override void OnFinish ()
	{
		connector.StopAllCoroutines();
		connector.playerInfo.StopAllCoroutines();
		connector.opponentInfo.StopAllCoroutines();
		Singleton<StatsManager>.Get.EndFPS( "match_summary_fps" );
		ShowRateUsIfNecessary();
	}

	/// <summary>
	/// Runs only after a win without a rematch, and only if the rate-us key is absent. It picks the
	/// largest threshold not above the games won, so thresholds 3, 10 and 25 with 12 wins give 10;
	/// if none fit, -1 goes into the key. Each key is set when its popup shows, so each threshold
	/// prompts once.
	/// </summary>
	void ShowRateUsIfNecessary () {
		if (IsPlayerWinner && !wantRematch && !PlayerPrefs.HasKey("RATE_US_CLICKED") && Singleton<Model>.Get.rateUsAfterXDuelsWon != null) {
			var profileRequest = new PlayerProfileRequest();
			profileRequest.PlayerId = Singleton<Player>.Get.playerID;
			Singleton<ConnectionHandler>.Get.SendRequest<PlayerProfileResponse>(profileRequest, (profile) => {
				int highestApplicableValue = -1;
				foreach (var value in Singleton<Model>.Get.rateUsAfterXDuelsWon) {
					bool matchingValue = value <= profile.GamesWon;
					bool higherValueThanAlreadyFound = value > highestApplicableValue;
					if (matchingValue && higherValueThanAlreadyFound) {
						highestApplicableValue = value;
					}
				}

				string requiredShowKey = RateUsPopup.PrefsKey(highestApplicableValue);
				if (!PlayerPrefs.HasKey(requiredShowKey)) {
					Singleton<UIQueue>.Get.AddElement(UIQueueElementType.RATE_US, () => {
						PlayerPrefs.SetInt(requiredShowKey, 1);
						Singleton<WindowManager>.Get.Push<RateUsPopup>().Start();
					});
				}
			});
		}
	}

	public override void OnFreeze () { }

	public override void OnUnfreeze () { }

	bool showRoundChest;
	float progressBarValue;
	int nextStarsValue;

	/// <summary>
	/// While showRoundChest is set, the bar grows by 0.05 stars per frame until it passes
	/// nextStarsValue. Clearing the flag releases the wait in ShowRoundChestProgress.
	/// </summary>
	public override void Update ()
	{
		if(showRoundChest)
		{
			SetProgressBar(progressBarValue, Singleton<ChestsManager>.Get.roundChestStarsMax);
			progressBarValue += 0.05f;
			if(progressBarValue > nextStarsValue)
			{
				showRoundChest = false;
			}
		}
	}

	void Exit ()
	{
		MainScreenWindow.Get.OnChangeScreenButton(ViewType.Home);
        Singleton<WindowManager>.Get.PopUntil<MainScreenWindow>();
        Singleton<ConnectionHandler>.Get.UnregisterAllCallbacks(this);
	}

	/// <summary>
	/// Adds one star per point, up to the chest maximum. Each step waits half a second, lets Update
	/// fill the bar, then animates the star and updates the count text. Reaching the maximum plays
	/// the new-chest trigger.
	/// </summary>
	IEnumerator ShowRoundChestProgress()
	{
		int progress = 0;
		while (progress < (int)player.Score && nextStarsValue < Singleton<ChestsManager>.Get.roundChestStarsMax)
		{
			yield return new WaitForSeconds(0.5f);
			progress++;

			showRoundChest = true;
			nextStarsValue = Math.Min(Singleton<Minigame>.Get.roundChestStarsBeforeDuel + progress, Singleton<ChestsManager>.Get.roundChestStarsMax);
			
			while(showRoundChest)
			{
				yield return null;
			}

			connector.starAnimator.SetTrigger(ANIMATE_STAR_TRIGGER);
			connector.roundChestProgress.text = nextStarsValue + "/" + Singleton<ChestsManager>.Get.roundChestStarsMax;
		}

		if(nextStarsValue == Singleton<ChestsManager>.Get.roundChestStarsMax)
		{
			yield return new WaitForSeconds(0.5f);
			connector.newChestAnimator.SetTrigger(NEW_CHEST_TRIGGER);
		}
	}

	void OnAnimationEvent ()
	{
		connector.StartCoroutine(ShowRoundChestProgress());
	}

	void SetProgressBar(float value, int max)
	{
		connector.roundChestProgressBar.fillAmount = value / max;
	}

	/// <summary>
	/// Hooks the round chest animation event to start the star progress and shows the stars held
	/// before the duel.
	/// </summary>
	void SetRoundChest()
	{		
		connector.roundChestAnimationEvent.onEvent += OnAnimationEvent;

		SetProgressBar(Singleton<Minigame>.Get.roundChestStarsBeforeDuel, Singleton<ChestsManager>.Get.roundChestStarsMax);
		connector.roundChestProgress.text =
			Singleton<Minigame>.Get.roundChestStarsBeforeDuel + "/" +
			Singleton<ChestsManager>.Get.roundChestStarsMax;
	}

	void SendAdRequest ()
    {
        var request = new AdRequest {
            AdPlacement = AdPlacement.SaveLostMoney
        };
        Singleton<ConnectionHandler>.Get.SendRequest<AdResponse>(request, OnAdResponse);
    }

    /// <summary>
    /// Requires the ad to be showable and a timestamp of zero or less. A null reply leaves
    /// canWatchAd unchanged.
    /// </summary>
    void OnAdResponse (AdResponse response)
    {
        if (response != null) { 
            canWatchAd = response.CanShow && response.Timestamp <= 0;
        }
    }
}
