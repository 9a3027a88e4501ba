/*
 * Drives the head-up display for a two-player networked round. Start wires the pointer and
 * animation-event hooks, registers server-message callbacks and applies the first room info. After
 * that, server messages update scores, names and opponent notices, and Minigame phase changes
 * switch HUD elements on and off. Update ticks the shared Minigame singleton every frame and keeps
 * the reeling bars, aim helpers and timer in step with it. The roundEndReceived and
 * setupEnemyPowerplays flags tie the steps of a duel together, and OnFinish removes every callback
 * registered against this window.
 */
using System.Collections.Generic;
using System.Linq;
using Com.Dorvoro.Mango.Pvp.Messages;
using Com.Dorvoro.Roommultiplayer.Messages;
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;
using Random = UnityEngine.Random;
using Vector2 = UnityEngine.Vector2;
using Vector3 = UnityEngine.Vector3;
using System.Collections;

public class GameHudWindow : AWindow<GameHudConnector> {
	/// <summary>
	/// Stays -1 until OnRoomInfo copies the server's room id, and the room-model lookups in
	/// InitMiniRound, OnMiniRoundStart and the summary windows need it set first.
	/// </summary>
	public int roomID = -1;
	/// <summary>
	/// One-based after InitMiniRound (roundNo + 1) and reset to 0 by a join response. It feeds the
	/// round labels and RoundSummaryWindow.
	/// </summary>
	private int currentRound;
	public List<PowerplayButton> powerplayButtons = new List<PowerplayButton>();
	public List<PowerplayButton> enemyPowerplayButtons = new List<PowerplayButton>();
	public Vector3 aimButtonBasePosition;
	/// <summary>
	/// Keyed by the silhouette's GameObject. CreateAimHelper must have added an entry for the
	/// hooked silhouette before WAIT_FOR_CATCH, because the dictionary indexer throws on a missing
	/// key.
	/// </summary>
	public Dictionary<GameObject, TargetHelper> aimHelpers = new Dictionary<GameObject, TargetHelper>();
	private string opponentFacebookId = string.Empty;
	/// <summary>
	/// Makes sure the enemy icons are built from only the first FisheryInit of a duel. It is
	/// cleared again after the duel summary is pushed.
	/// </summary>
	private bool setupEnemyPowerplays = false;
	/// <summary>
	/// Set by OnRoundEnd so that the kick-out and room-info exit paths leave navigation to the
	/// end-of-round coroutine.
	/// </summary>
	private bool roundEndReceived = false;
	/// <summary>
	/// Kept so the duel summary can receive the last room state once the round is over.
	/// </summary>
	public RoomInfoResponse lastRoomInfoResponse = null;
	private float lastAimingTimestamp;
	/// <summary>
	/// Previous frame's time left. Update compares it with the current value to detect the one
	/// frame where the pulsing threshold is crossed.
	/// </summary>
	private float lastRoundTimeLeft;

	public int playerScore = 0;
	public int enemyScore = 0;
	public int targetFishId = 0;

	/// <summary>
	/// updateWhenFrozen is set because Update also ticks Minigame, and summary windows are pushed
	/// on top of this one during a duel.
	/// </summary>
	public GameHudWindow() : base("GUI/GameHUD/GameHUD", ESortLayer.MAIN) {
		updateWhenFrozen = true;
	}

	/// <summary>
	/// Must run before the window takes server messages, because it registers them. It ends by
	/// applying msg directly and showing the scores with no delay.
	/// </summary>
	public void Start(RoomInfoResponse msg) {
		connector.aimButton.gameObject.SetActive(false);
		
		// The down and up pair keep Minigame.isReelControllerTapped true only while the pointer is
		// held on the reel controller.
		var downEvent = new EventTrigger.Entry();
		downEvent.eventID = EventTriggerType.PointerDown;
		downEvent.callback.AddListener((data) => {
			OnReelTap((PointerEventData) data);
		});
		var upEvent = new EventTrigger.Entry();
		upEvent.eventID = EventTriggerType.PointerUp;
		upEvent.callback.AddListener((data) => {
			OnReelRelease((PointerEventData) data);
		});

		connector.reelController.triggers.Add(downEvent);
		connector.reelController.triggers.Add(upEvent);

		connector.GetComponent<AnimationEventWrapper>().onEvent += delegate() {
			Singleton<Minigame>.Get.StartMiniRound();
		};
		
		// The animations form a chain: the round-number animation event fills the objective panel
		// and shows the target fish, whose own animation event then reveals the rest of the UI.
		connector.roundNumberAnimationEvent.onEvent += delegate {
			UpdateTargetFish();
			
			connector.targetFishAnimation.SetTrigger("Show");
			GlobalManager.instance.soundManager.PlaySingle(GlobalManager.instance.soundManager.slideInGear, false);
		};
		connector.targetFishAnimation.GetComponent<AnimationEventWrapper>().onEvent += delegate {
			connector.showUIAnimator.SetBool("Show",true);
		};

		SetLensesSize(1f);

		foreach (var text in connector.roundCounters) {
			text.text = L.Loc("duel_round", new[] {"round_no", "1"});
		}

		connector.playerNameMe.text = Singleton<Player>.Get.playerName;

		connector.targetIndicator.GetComponent<AnimationEventWrapper>().onEvent += OnTargetIndicatorAnimationEnd;
		Singleton<Minigame>.Get.onChangePhase += OnMinigamePhaseChange;

		// Starts the Minigame reel zone and the local bar at the same base size. SetReelingZone
		// later changes only the bar.
		Singleton<Minigame>.Get.SetReelZone(Singleton<Minigame>.Get.BaseReelZoneSize);
		connector.reelingBarMe.BarSize = Singleton<Minigame>.Get.BaseReelZoneSize;

		SetupPowerplayIcons();

		// Stores a world position. ResetPullButtonPosition restores it, while
		// SetPullButtonRandomPosition writes a local position.
		aimButtonBasePosition = connector.aimButton.transform.position;

		// Every callback is registered with this as owner, so the single
		// UnregisterAllCallbacks(this) in OnFinish removes them all.
		var connectionHandler = Singleton<ConnectionHandler>.Get;
		connectionHandler.RegisterResponseCallback<StartRoundMessage>(OnRoundStart, this);
		connectionHandler.RegisterResponseCallback<MiniRoundStart>(OnMiniRoundStart, this);
		connectionHandler.RegisterResponseCallback<EndRoundMessage>(OnRoundEnd, this);
		connectionHandler.RegisterResponseCallback<OpponentFishLost>(OnOpponentFishLost, this);
		connectionHandler.RegisterResponseCallback<MiniRoundEnd>(OnMiniRoundEnd, this);
		connectionHandler.RegisterResponseCallback<OpponentFishCaught>(OnOpponentFishCaught, this);
		connectionHandler.RegisterResponseCallback<OpponentFishBite>(OnOpponentFishBite, this);
		connectionHandler.RegisterResponseCallback<OpponentFishMissed>(OnOpponentFishMissed, this);
		connectionHandler.RegisterResponseCallback<FisheryInit>(OnNewFishPostitions, this);
		connectionHandler.RegisterResponseCallback<JoinRoundResponse>(onJoinRoundResponse, this);
		connectionHandler.RegisterResponseCallback<RoomInfoResponse>(OnRoomInfo, this);
		connectionHandler.RegisterResponseCallback<KickedOut>(OnKickedOut, this);
		connectionHandler.RegisterResponseCallback<OpponentReady>(OnOpponentReady, this);

		OnRoomInfo(msg, false);

		// The opponent may have become ready before the OpponentReady callback existed, so the
		// stored room state is checked as well.
		if (Singleton<RoomState>.Get.opponentReady) {
			connector.gearCompareAnimation.ShowGear();
		}
	}

	private void OnOpponentReady(OpponentReady msg) {
		connector.gearCompareAnimation.ShowGear();
	}

	/// <summary>
	/// Acts only when the local player is kicked and no round end has arrived. MainScreenWindow is
	/// pushed only if it is not already open.
	/// </summary>
	private void OnKickedOut(KickedOut msg) {
		if (msg.PlayerId == Singleton<Player>.Get.playerID) {
			if (!roundEndReceived) {
				Singleton<WindowManager>.Get.Pop<GameHudWindow>();
				if (Singleton<WindowManager>.Get.GetWindow<MainScreenWindow>() == null) {
					Singleton<WindowManager>.Get.Push<MainScreenWindow>();
				}
			}
		}
	}

	/// <summary>
	/// Destroys the old icons in every slot container, then builds one hidden button for each
	/// selected powerplay in the matching slot. A -1 id marks an empty slot but still moves the
	/// slot index on. For example, [3, -1, 7] fills containers 0 and 2, leaves 1 empty and gives
	/// powerplayButtons two entries. There must be at least as many containers as selected
	/// powerplays.
	/// </summary>
	private void SetupPowerplayIcons() {
		powerplayButtons.Clear();
		foreach (var powerplayContainer in connector.powerplayContainers) {
			foreach (Transform trans in powerplayContainer) {
				Object.Destroy(trans.gameObject);
			}
		}
		
		int i = -1;
		int a = -1;
		foreach (var powerplayId in Singleton<Minigame>.Get.selectedPowerplays) {
			i++;
			a++;
			if (powerplayId == -1) {
				continue;
			}

			var target = Object.Instantiate(connector.powerplayPrefab, connector.powerplayContainers[a]);
			if (target != null) {
				var playerPower = target.GetComponent<PowerplayButton>();
				playerPower.Init(powerplayId, false);
				powerplayButtons.Add(playerPower);
				playerPower.Visible = false;
			}
		}
	}

	/// <summary>
	/// Unlike the player's slots, all enemy icons go into one container in selection order,
	/// skipping -1 ids, and are made non-interactive because they only display what the opponent
	/// chose.
	/// </summary>
	private void SetupEnemyPowerplayIcons() {
		enemyPowerplayButtons.Clear();
		foreach (Transform trans in connector.enemyPowerplayContainer) {
			Object.Destroy(trans.gameObject);
		}

		foreach (var powerplayId in Singleton<Minigame>.Get.enemySelectedPowerplays) {
			if (powerplayId == -1) {
				continue;
			}

			var target = Object.Instantiate(connector.powerplayPrefab, connector.enemyPowerplayContainer);
			if (target != null) {
				var enemyPower = target.GetComponent<PowerplayButton>();
				enemyPower.Init(powerplayId, true);
				enemyPowerplayButtons.Add(enemyPower);
				enemyPower.button.interactable = false;
			}
		}
		setupEnemyPowerplays = true;
	}

	public override void Update() {
		var minigame = Singleton<Minigame>.Get;
		// Ticked first so that the phase read below reflects this frame.
		minigame.Update();

		var phase = minigame.currentPhase;
		switch (phase) {
			case Minigame.EPhase.PREPULL:
				if (Singleton<ElectricEelPowerplay>.Get.isElectricEel) {
					SetPullButtonRandomPosition();
				}
				break;

			case Minigame.EPhase.TARGETING:
				// Min needs at least one aim helper while targeting. Every helper whose distance
				// approximately equals the minimum gets true, so ties are all highlighted.
				var closestDistance = aimHelpers.Values.ToList().Min(helper => helper.currentDistance);
				aimHelpers.Values.ToList().ForEach(x => { x.Refresh(Mathf.Approximately(x.currentDistance, closestDistance));});
				break;

			case Minigame.EPhase.REELING:
				connector.reelingBarMe.Aggression = minigame.aggression;
				connector.reelingBarMe.Progress = minigame.progress;

				var from = connector.reelingBarMe.transform.localPosition;
				var to = GuiUtils.WorldToCanvasPosition(minigame.GetFishWorldPosition(), Camera.main, new Vector2(0, 50));
				// Moves 11% of the remaining gap each frame toward a point 50 canvas units above
				// the fish. For example, a 100-unit gap closes by 11 this frame, so the easing
				// speed depends on frame rate.
				connector.reelingBarMe.transform.localPosition = Vector3.Lerp(from, to, 0.11f);
				break;
		}

		// Only turned on here. The fish-lost, fish-caught and phase handlers turn it off.
		if (Singleton<Minigame>.Get.IsOpponentReeling) {
			connector.reelingBarEnemy.gameObject.SetActive(true);
			connector.reelingBarEnemy.transform.localPosition = GuiUtils.WorldToCanvasPosition(Singleton<Minigame>.Get.GetEnemyFishWorldPosition(), Camera.main, new Vector2(0, 50));
			connector.reelingBarEnemy.Progress = Singleton<Minigame>.Get.EnemyProgress;
		}

		if (Singleton<Minigame>.Get.IsRoundStarted && Singleton<Minigame>.Get.currentPhase != Minigame.EPhase.DISPLAY_RESULT) {
			// Rounded with no decimals, so 12.6 seconds left shows as "13s".
			connector.timer.text = Singleton<Minigame>.Get.roundTimeLeft.ToString("0") + "s";
		}

		// Fires only on the frame the time crosses the threshold. With a threshold of 10, a
		// previous 10.02 and a current 9.99 trigger it once, and later frames do not.
		if (lastRoundTimeLeft > Singleton<Model>.Get.pulsingTimerSeconds && Singleton<Minigame>.Get.roundTimeLeft <= Singleton<Model>.Get.pulsingTimerSeconds && Singleton<Minigame>.Get.currentPhase != Minigame.EPhase.DISPLAY_RESULT) {
			connector.timePulsingAnimation.SetBool("Pulse", true);
			GlobalManager.instance.soundManager.PlaySingle(GlobalManager.instance.soundManager.ticking, true);
		}
		lastRoundTimeLeft = Singleton<Minigame>.Get.roundTimeLeft;
	}

	/// <summary>
	/// Maps each Minigame phase to which HUD parts are active. Phases not listed leave the HUD as
	/// it is.
	/// </summary>
	public void OnMinigamePhaseChange(Minigame.EPhase phaseFrom, Minigame.EPhase phaseTo) {
		
		switch (phaseTo) {
			case Minigame.EPhase.WAIT_FOR_START:
				connector.aimButton.gameObject.SetActive(false);
				connector.aimButton.SetTargeting(false);
				connector.aimButton.SetPullButton(false);
				connector.reelingBarMe.gameObject.SetActive(false);
				connector.reelingBarEnemy.gameObject.SetActive(false);
				connector.reelController.gameObject.SetActive(false);
				SetPowerplayVisibility(false, false);

				// The round summary appears only when leaving the result display with a stored end
				// message. OnMiniRoundStart clears that message, so the summary is not shown
				// again.
				if (phaseFrom == Minigame.EPhase.DISPLAY_RESULT && Singleton<Minigame>.Get.lastMiniRoundEndMsg != null) {
					Singleton<WindowManager>.Get.Push<RoundSummaryWindow>().Start(Singleton<Minigame>.Get.lastMiniRoundEndMsg, currentRound, Singleton<Model>.Get.GetRoomModel(roomID));
					connector.timesUpAnimator.SetBool("Show", false);
				}
				
				connector.showUIAnimator.SetBool("Show",false);
				break;
			case Minigame.EPhase.PRECAST:
				connector.reelingBarMe.gameObject.SetActive(false);
				connector.reelingBarEnemy.gameObject.SetActive(false);
				connector.reelController.gameObject.SetActive(false);
				connector.aimButton.gameObject.SetActive(true);
				connector.aimButton.SetPullButton(true);
				SetPowerplayVisibility(false, Singleton<Minigame>.Get.IsOpponentReeling);
				break;
			case Minigame.EPhase.THROWING:
				// The throw target is converted to screen space and then to the canvas's virtual
				// coordinates so that each helper's distance, later used during TARGETING, is
				// measured in the helpers' own space.
				var throwTargetScreenPosition = Camera.main.WorldToScreenPoint(Singleton<Minigame>.Get.rodLineAC.throwTargetPosition);
				var mangoPos = UnityExtensionMethods.GetVirtualPosition(GlobalManager.instance.CanvasScaler, throwTargetScreenPosition);
				aimHelpers.Values.ToList().ForEach(x => { x.CalculateDistance(mangoPos);});
				break;
			case Minigame.EPhase.WAIT_FOR_CATCH:
				connector.targetIndicator.gameObject.SetActive(true);
				connector.targetIndicator.Init(Singleton<Minigame>.Get.rodLineAC.ThrowTargetPosition, Vector2.zero);
				connector.playerAccuracyBonusNotification.ShowBonus(Singleton<Minigame>.Get.accuracyBonus, true);
				var silhouetteFollower = aimHelpers[Singleton<Minigame>.Get.silhouetteHooked.gameObject].GetComponent<UIFollowFishSilhouette>();
				silhouetteFollower.Reset();
				aimHelpers[Singleton<Minigame>.Get.silhouetteHooked.gameObject].ForceVisibility(Singleton<Model>.Get.fishBezierMoveTime, Singleton<Minigame>.Get.silhouetteHooked,false);
				break;
			case Minigame.EPhase.REELING:
				connector.aimButton.SetTargeting(false);
				connector.reelingBarMe.transform.localPosition = GuiUtils.WorldToCanvasPosition(Singleton<Minigame>.Get.GetFishWorldPosition(), Camera.main, new Vector2(0, 50));
				connector.reelingBarMe.gameObject.SetActive(true);
				connector.reelController.gameObject.SetActive(true);
				SetPowerplayVisibility(true, Singleton<Minigame>.Get.IsOpponentReeling);
				break;
			case Minigame.EPhase.FISH_LOST:
				connector.reelingBarMe.gameObject.SetActive(false);
				connector.reelController.gameObject.SetActive(false);
				SetPowerplayVisibility(false, Singleton<Minigame>.Get.IsOpponentReeling);
				connector.fishLostAnimator.SetTrigger("Show");
				break;

			case Minigame.EPhase.PULL_OUT:
				connector.reelingBarMe.gameObject.SetActive(false);
				connector.reelController.gameObject.SetActive(false);
				SetPowerplayVisibility(false, Singleton<Minigame>.Get.IsOpponentReeling);
				break;

			case Minigame.EPhase.DISPLAY_RESULT:
				// Times-up is shown only when the result display was not reached by pulling the
				// fish out or losing it.
				if (phaseFrom != Minigame.EPhase.PULL_OUT && phaseFrom != Minigame.EPhase.FISH_LOST) {
					connector.timesUpAnimator.SetBool("Show", true);
				}
				connector.timer.text = "0s";
				connector.timePulsingAnimation.SetBool("Pulse", false);
				connector.aimButton.gameObject.SetActive(false);
				connector.aimButton.SetTargeting(false);
				connector.aimButton.SetPullButton(false);
				connector.reelingBarMe.gameObject.SetActive(false);
				connector.reelingBarEnemy.gameObject.SetActive(false);
				connector.reelController.gameObject.SetActive(false);
				SetPowerplayVisibility(false, false);
				break;
		}
	}

	/// <summary>
	/// Harmful powerplays follow the second flag and helpful ones the first. During REELING with
	/// the opponent also reeling, both kinds are visible.
	/// </summary>
	public void SetPowerplayVisibility(bool setHelpfulVisible, bool setHarmfulVisible) {
		powerplayButtons.ForEach(ppB => {
			ppB.Visible = ppB.model.isHarmful ? setHarmfulVisible : setHelpfulVisible;
		});
	}

	/// <summary>
	/// Picks a point uniformly inside the offsetMin to offsetMax rectangle of randomButtonArea.
	/// Each PREPULL frame of the eel powerplay calls this again, so the button jumps every frame.
	/// </summary>
	public Vector2 RandomOffset() {
		var x = Random.Range(connector.randomButtonArea.offsetMin.x, connector.randomButtonArea.offsetMax.x);
		var y = Random.Range(connector.randomButtonArea.offsetMin.y, connector.randomButtonArea.offsetMax.y);
		return new Vector2(x, y);
	}

	public void SetPullButtonRandomPosition() {
		connector.aimButton.transform.localPosition = RandomOffset();
	}

	public void ResetPullButtonPosition() {
		connector.aimButton.transform.position = aimButtonBasePosition;
	}

	public void SetLensesSize(float scale) {
	}

	/// <summary>
	/// Resizes only the local bar, not the Minigame reel zone.
	/// </summary>
	public void SetReelingZone(float lensSize) {
		connector.reelingBarMe.BarSize = lensSize;
	}

	/// <summary>
	/// A fresh join rebuilds the player's icons from the current selection and restarts the round
	/// count.
	/// </summary>
	private void onJoinRoundResponse(JoinRoundResponse response) {
		SetupPowerplayIcons();
		currentRound = 0;
	}

	private void OnReelTap(PointerEventData data) {
		Singleton<Minigame>.Get.isReelControllerTapped = true;
	}

	private void OnReelRelease(PointerEventData data) {
		Singleton<Minigame>.Get.isReelControllerTapped = false;
	}

	/// <summary>
	/// Destroys every helper object before emptying the map, so CreateAimHelper can start again
	/// from nothing.
	/// </summary>
	public void ClearAimHelpers() {
		foreach (var target in aimHelpers.Values) {
			Object.Destroy(target.gameObject);
		}

		aimHelpers.Clear();
	}

	/// <summary>
	/// The helper is added to the canvas container without keeping its world position. A second
	/// call for the same fish overwrites that fish's map entry.
	/// </summary>
	public void CreateAimHelper(FishSilhouette fish) {
		var target = Object.Instantiate<UIFollowFishSilhouette>(connector.aimHelperPrefab);
		aimHelpers[fish.gameObject] = target.GetComponent<TargetHelper>();
		target.transform.SetParent(connector.aimHelperContainer, false);
		target.Init(fish, Vector2.zero);
	}

	private void OnTargetIndicatorAnimationEnd() {
		connector.targetIndicator.gameObject.SetActive(false);
	}

	/// <summary>
	/// Stores the objective fish for UpdateTargetFish. The enemy powerplays are copied into
	/// Minigame only while setupEnemyPowerplays is false.
	/// </summary>
	public void OnNewFishPostitions(FisheryInit msg) {
		targetFishId = msg.TargetFishId;
		if (!setupEnemyPowerplays) {
			Singleton<Minigame>.Get.enemySelectedPowerplays = msg.EnemyPowerplays.ToArray();
			SetupEnemyPowerplayIcons();
		}
	}

	/// <summary>
	/// A new duel round clears the end flag and both scores before any room info adds points.
	/// </summary>
	void OnRoundStart(StartRoundMessage msg) {
		roundEndReceived = false;
		playerScore = 0;
		enemyScore = 0;
	}

	/// <summary>
	/// Shows the final-round label only when this is the last mini round and the mini-round count
	/// is even. With 4 rounds, round 4 reads final; with 3, round 3 still shows its number.
	/// </summary>
	public void InitMiniRound(int roundNo, float timeLeft) {
		currentRound = roundNo + 1;
		Singleton<Minigame>.Get.roundTimeLeft = timeLeft;
		
		foreach (var text in connector.roundCounters) {
			var room = Singleton<Model>.Get.GetRoomModel(roomID);
			text.text = currentRound == room.miniRoundNumber && room.miniRoundNumber % 2 == 0 ? L.Loc("duel_final_round") : L.Loc("duel_round", new[] {"round_no", currentRound.ToString()});
		}
	}
	
	void UpdateTargetFish () {
		// Both 0 and -1 mean there is no particular target, so the panel is filled without a fish
		// model.
		if (targetFishId == 0 || targetFishId == -1) {
			connector.objectivePanel.Fill();
		}
		else {
			connector.objectivePanel.Fill(Singleton<Model>.Get.GetFishModel(targetFishId));
		}
	}

	void OnMiniRoundStart(MiniRoundStart msg) {
		// The countdown starts 5 seconds under the room's mini-round time, so 60 shows 55.
		InitMiniRound(msg.Round, Singleton<Model>.Get.GetRoomModel(roomID).miniRoundTime - 5);
		Singleton<Minigame>.Get.lastMiniRoundEndMsg = null;

		// The trigger is reset before it is set so that a trigger still pending does not stack
		// with this one.
		connector.roundNumberAnimator.ResetTrigger("Show");
		connector.roundNumberAnimator.SetTrigger("Show");

		// Shows the scores that OnMiniRoundEnd stored while the result display held them back.
		connector.scoreMe.text = playerScore.ToString("0");
		connector.scoreEnemy.text = enemyScore.ToString("0");

		var mainCam = Camera.main;
		// Removes any blur effect left on the main camera so the new mini round is drawn
		// unblurred.
		if (mainCam && mainCam.GetComponent<BlurOptimized>()) {
			Object.Destroy(mainCam.GetComponent<BlurOptimized>());
		}

	}

	/// <summary>
	/// Shows the name of the opponent's accuracy bonus and starts the opponent's bar at a quarter
	/// of its progress.
	/// </summary>
	void OnOpponentFishBite(OpponentFishBite msg) {
		connector.enemyNotification.Show(L.Loc(Singleton<Model>.Get.GetAccuracyBonus(msg.AccuracyBonus).name), 2.0f);
		connector.reelingBarEnemy.Progress = 0.25f;
	}

	void OnOpponentFishMissed(OpponentFishMissed msg) {
		connector.enemyNotification.Show(L.Loc(Singleton<Model>.Get.missedAccuracyBonus.name), 2.0f);
	}

	/// <summary>
	/// The coroutine runs on the connector. The opponent-connection-lost handling is switched off
	/// at once rather than after the delay.
	/// </summary>
	void OnRoundEnd(EndRoundMessage msg) {
		roundEndReceived = true;

		connector.StartCoroutine(OnRoundEndCo(msg));
		Singleton<OpponentConnectionLost>.Get.Deactivate();
	}

	/// <summary>
	/// After a break of miniRoundBreak seconds, it zeroes both score labels, pops every window
	/// above this one and opens the duel summary. It then clears setupEnemyPowerplays so the next
	/// duel's FisheryInit rebuilds the enemy icons.
	/// </summary>
	IEnumerator OnRoundEndCo(EndRoundMessage msg) {
		yield return new WaitForSeconds(Singleton<Model>.Get.miniRoundBreak);
		connector.scoreMe.text = 0.ToString();
		connector.scoreEnemy.text = 0.ToString();

		Singleton<WindowManager>.Get.PopUntil<GameHudWindow>();
		Singleton<WindowManager>.Get.Push<DuelSummaryWindow>().Start(msg.Winners, roomID, opponentFacebookId, lastRoomInfoResponse);
		setupEnemyPowerplays = false;
	}

	void OnOpponentFishLost(OpponentFishLost msg) {
		connector.reelingBarEnemy.gameObject.SetActive(false);
		connector.enemyNotification.Show(L.Loc("duel_flow_fish_lost"), 2.0f);
	}

	/// <summary>
	/// Holds back the new scores during the result display. They appear at the next mini-round
	/// start.
	/// </summary>
	void OnRoomInfo(RoomInfoResponse msg) {
		OnRoomInfo(msg, Singleton<Minigame>.Get.currentPhase == Minigame.EPhase.DISPLAY_RESULT);
	}

	void OnRoomInfo(RoomInfoResponse msg, bool delayDisplay) {
		roomID = msg.RoomId;
		lastRoomInfoResponse = msg;
		Debug.Log("RoomInfoResponse received id=" + msg.RoomInstanceId + ", round started: " + msg.IsRoundStarted + ", plr num: " + msg.Players.Count);
		if (msg.Players.Count > 1) {
			RoomPlayerMessage player;
			RoomPlayerMessage enemy;
			// The server's player order is not fixed, so the local player is found by checking the
			// first entry's id.
			if (Singleton<Player>.Get.IsMe(msg.Players[0].Id)) {
				player = msg.Players[0];
				enemy = msg.Players[1];
			} else {
				enemy = msg.Players[0];
				player = msg.Players[1];
			}

			if (msg.IsRoundStarted) {
				// Points are rounded to the nearest whole number, so 12.6 becomes 13.
				playerScore = (int) Mathf.Round((float) player.Points);
				enemyScore = (int) Mathf.Round((float) enemy.Points);

				if (!delayDisplay) {
					connector.scoreMe.text = playerScore.ToString("0");
					connector.scoreEnemy.text = enemyScore.ToString("0");
				}
			}

			connector.playerNameMe.text = player.Name.ToUpper();
			connector.playerNameEnemy.text = enemy.Name.ToUpper();
			opponentFacebookId = enemy.FacebookUserId;
		}

		// Goes back to the main screen if the opponent is missing before any round has started, as
		// long as no round end was received and this HUD is the top window.
		if (!roundEndReceived && msg.Players.Count < 2 && !msg.IsRoundStarted && Singleton<WindowManager>.Get.IsCurrentWindow<GameHudWindow>()) {
			Singleton<WindowManager>.Get.PopUntil<MainScreenWindow>();
		}
	}

	void OnMiniRoundEnd(MiniRoundEnd msg) {
		OnRoomInfo(msg.RoomInfo, true);
	}

	/// <summary>
	/// Hides the opponent bar and harmful icons, keeping helpful icons only if the local player is
	/// still reeling.
	/// </summary>
	void OnOpponentFishCaught(OpponentFishCaught msg) {
		connector.reelingBarEnemy.gameObject.SetActive(false);
		connector.enemyNotification.Show(L.Loc("duel_flow_fish_caught"), 2.0f);
		GlobalManager.instance.GameHUD.SetPowerplayVisibility(Singleton<Minigame>.Get.currentPhase == Minigame.EPhase.REELING, false);
	}

	public override void OnFreeze() {
	}

	public override void OnUnfreeze() {
	}

	/// <summary>
	/// Tears down the duel: it unloads the Minigame scene and removes every callback Start
	/// registered. It then opens MainScreenWindow only if none exists.
	/// </summary>
	public override void OnFinish() {
		Singleton<OpponentConnectionLost>.Get.Deactivate();
		Singleton<Minigame>.Get.UnloadScene();
		Singleton<ConnectionHandler>.Get.UnregisterAllCallbacks(this);

		if (Singleton<WindowManager>.Get.GetWindow<MainScreenWindow>() == null) {
			Singleton<WindowManager>.Get.Push<MainScreenWindow>();
		}
	}
}
