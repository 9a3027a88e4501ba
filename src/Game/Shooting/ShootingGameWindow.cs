/*
 * Runs the client side of a two-player networked fishing duel, in which both players compete on
 * score over a series of timed mini rounds. Start builds the level, both rigs, the scenery and the
 * UI, and registers the server message handlers. A chain of animation events then plays the intro
 * and starts the first mini round. Each frame, Update advances the shared Minigame and keeps the
 * timer display current. Server messages update the scores, the opponent notices and the round
 * counters, while OnRoundEnd and OnFinish close the match and tear the gameplay down.
 */
using System.Collections;
using Com.Dorvoro.Mango.Pvp.Messages;
using Com.Dorvoro.Roommultiplayer.Messages;
using Common.Utils;
using Gameplay;
using Gameplay.Enemies;
using Gameplay.Enemies.Movements;
using Gameplay.Player;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

using System;

using UnityStandardAssets.ImageEffects;

namespace Game.Shooting {
	public class ShootingGameWindow : GameplayWindow<ShootingWindowConnector> {
		public RoomInfoResponse lastRoomInfoResponse;
		/// <summary>
		/// Stays -1 until the first OnRoomInfo sets it; InitMiniRound, the round summary and
		/// OnFinish all look up the room model by this id.
		/// </summary>
		int roomID = -1;
		public int playerScore = 0;
		public int enemyScore = 0;
		string opponentFacebookId = string.Empty;
		public int targetFishId;
		/// <summary>
		/// The 1-based number shown to the player: InitMiniRound stores the server's round index
		/// plus one, and a JoinRoundResponse resets it to 0.
		/// </summary>
		int currentRound = 0;

		public ShootingGameWindow() : base("GameplayUI/Shooting/ShootingWindow") {
			// Update is what ticks Minigame.Get, so this keeps the minigame and timer advancing
			// even while the window is frozen.
			updateWhenFrozen = true;
		}

		/// <summary>
		/// While false, each FisheryInit replaces the enemy powerplays; OnRoundEndCo sets it back
		/// to false after a match.
		/// </summary>
		bool setupEnemyPowerplays = false;
		/// <summary>
		/// Set by OnRoundEnd and cleared by OnRoundStart, so that room info arriving after a
		/// finished match does not send the player back to the main screen.
		/// </summary>
		bool roundEndReceived = false;
		/// <summary>
		/// Starts at 4, so the first NextShowOffAnimation call raises it to 5 and runs only the
		/// final intro step; cases 1 to 4 run only if it is lowered first.
		/// </summary>
		int showOffAnimation = 4;
		/// <summary>
		/// Last frame's round time, kept so Update can spot the single frame on which the time
		/// drops below the pulsing threshold.
		/// </summary>
		float lastRoundTimeLeft;

		PlayerArchery playerArchery;
		OpponentActuator opponentArchery;

		LevelConfig levelConfig;

		public void Start(GameplayInput input) {
			// levelConfig must be loaded first, because the wind setup, GameStarted and the
			// connector's wind display all read it.
			this.levelConfig = BetterSingleton<LevelsManager>.get.GetCurrentLevelConfig(input.sceneBundle);
			this.playerArchery = BetterSingleton<PlayerArchery>.get;
			this.playerArchery.Initialize(levelConfig.wind);
			// Input stays off until the connector's animation event further down turns it back on
			// once the gear comparison ends.
			playerArchery.GetComponent<PlayerInput>().enabled = false;

			opponentArchery = FindObjectOfType<OpponentActuator>();
			opponentArchery.Initialize();

			// Player and opponent weapons slide to opposite sides, -1 and 1.
			playerArchery.playerWeaponAnimator.SlideControl(-1);
			playerArchery.playerWeaponAnimator.SlideInformStarted();
			opponentArchery.playerWeaponAnimator.SlideControl( 1);
			opponentArchery.playerWeaponAnimator.SlideInformStarted();

			connector.smallBonusEffects = playerArchery.playerMainCamera.smallBonusEffect;
			connector.bigBonusEffects = playerArchery.playerMainCamera.bigBonusEffect;

			var playerTransform = BetterSingleton<PlayerArchery>.get.transform;
			var opponentTransform = opponentArchery.transform;

			var scenery = Scenery.instance;
			scenery.SetWind(levelConfig.wind);
			playerTransform.position = scenery.positions.playerPosition.position;
			playerTransform.rotation = scenery.positions.playerPosition.rotation;

			// A temporary intro pose, 3 units to the player's right and turned 5 degrees; step 5
			// of NextShowOffAnimation moves the opponent to its scenery position.
			opponentTransform.position = playerTransform.position + playerTransform.right * 3;
			opponentTransform.eulerAngles = playerTransform.eulerAngles + new Vector3(0, -5, 0);

			scenery.renderSettings.ApplyToCurrentRenderSettings();

			BetterSingleton<MovementsManager>.get.InitializeWith( this.playerArchery.transform, input.amIAFirstPlayer);
			
			connector.SetWind(levelConfig.wind);

			connector.onDebugButtonClicked = OnDebug;

			TimeScaleHelper.value = 1f;

			GameStarted();

			connector.aimButton.gameObject.SetActive(false);

			var reelEvents = new EventTrigger.Entry();
			reelEvents.eventID = EventTriggerType.PointerDown;
			
			reelEvents.callback.AddListener((data) => { OnReelTap(); });
			
			var releaseEvents = new EventTrigger.Entry();
			releaseEvents.eventID = EventTriggerType.PointerUp;
			
			releaseEvents.callback.AddListener((data) => { OnReelRelease(); });

			// When the gear comparison ends, the player gets control back and the comparison panel
			// is hidden.
			connector.GetComponent<AnimationEventWrapper>().onEvent += () => {
				playerArchery.GetComponent<PlayerInput>().enabled = true;
				connector.gearCompareAnimation.gameObject.SetActive(false);
			};

			// With wind, the wind animation plays first and its event advances the intro; with
			// zero wind the intro advances at once, so showOffAnimation goes from 4 to 5.
			connector.gearCompareAnimationEvent.onSecondEvent += () => {
				if (this.levelConfig.wind != 0f) {
					ShowOffWindAnimation();
				} else {
					this.NextShowOffAnimation();
				}
			};

			playerArchery.playerWeaponAnimator.SlideControl( -1);
			playerArchery.playerMainCamera.introSlideAnimator.SetBool("side", true);

			// When the target fish animation fires its event, the in-game UI slides in and the
			// camera intro completes.
			connector.targetFishAnimation.GetComponent<AnimationEventWrapper>().onEvent += () => {
				connector.showUIAnimator.SetBool("Show", true);
				this.playerArchery.playerMainCamera.IntroDone();
			};

			foreach (var roundCounter in connector.roundCounters) {
				roundCounter.text = L.Loc("duel_round", "round_no", "1");
			}

			connector.SetPlayerScore(0);
			connector.SetEnemyScore(0);
			connector.playerNameMe.text = Player.Get.playerName;
			Minigame.Get.onChangePhase += OnMinigamePhaseChange;
			Minigame.Get.SetReelZone(Minigame.Get.BaseReelZoneSize);
			
			// Each handler is registered with this window as owner, so the single
			// UnregisterAllCallbacks(this) in OnFinish removes them all.
			var connection = ConnectionHandler.Get;
			connection.RegisterResponseCallback<StartRoundMessage>(OnRoundStart, this);
			connection.RegisterResponseCallback<MiniRoundStart>(OnMiniRoundStart, this);
			connection.RegisterResponseCallback<EndRoundMessage>(OnRoundEnd, this);
			connection.RegisterResponseCallback<OpponentFishLost>(OnOpponentFishLost, this);
			connection.RegisterResponseCallback<MiniRoundEnd>(OnMiniRoundEnd, this);
			connection.RegisterResponseCallback<OpponentFishCaught>(OnOpponentFishCaught, this);
			connection.RegisterResponseCallback<OpponentFishBite>(OnOpponentFishBite, this);
			connection.RegisterResponseCallback<OpponentFishMissed>(OnOpponentFishMissed, this);
			connection.RegisterResponseCallback<FisheryInit>(OnNewFishPostitions, this);
			connection.RegisterResponseCallback<JoinRoundResponse>(OnJoinRoundResponse, this);
			connection.RegisterResponseCallback<RoomInfoResponse>(OnRoomInfo, this);
			connection.RegisterResponseCallback<KickedOut>(OnKickedOut, this);

			// Applies the room info passed in straight away, with no display delay, so roomID is
			// set before any mini round looks up its room model.
			OnRoomInfo(input.roomInfoResponse, false);

			// Removing before adding keeps exactly one subscription even if Start runs again on
			// the same ServerBetting instance.
			BetterSingleton<ServerBetting>.get.onOpponentHit -= AddEnemyScore;
			BetterSingleton<ServerBetting>.get.onOpponentHit += AddEnemyScore;

			connector.gearCompareAnimation.ShowGear();
			// ShowGear runs now; the coroutine makes the comparison object active after 1.5
			// seconds.
			connector.StartCoroutine(ShowGearCompare());
		}

		/// <summary>
		/// Every call first runs OnRoundStart(null), which resets both scores and starts a local
		/// round-0 mini round, and only then advances the counter. Steps 1 to 4 show and hide each
		/// weapon in turn, step 5 places the opponent and shows the player's weapon, and any higher
		/// value only restarts the round.
		/// </summary>
		void NextShowOffAnimation() {
			OnRoundStart(null);

			this.showOffAnimation ++;
			switch (this.showOffAnimation) {
				case 1:	// instantiate player weapon
					this.playerArchery.playerWeaponAnimator.ShowWeapon();
					this.playerArchery.playerWeaponAnimator.SlideControl(0);
					this.playerArchery.playerMainCamera.introWeaponBlendAnimator.SetBool("Show", true);
					break;
				case 2:  // hide player weapon
					this.playerArchery.playerWeaponAnimator.HideWeapon();
					this.playerArchery.playerWeaponAnimator.SlideControl(-1);
					this.playerArchery.playerMainCamera.introSlideAnimator.SetBool("side", true);
					this.playerArchery.playerMainCamera.introWeaponBlendAnimator.SetBool("Show", false);
					break;
				case 3: // instantiate opponent weapon
					this.opponentArchery.playerWeaponAnimator.ShowWeapon();
					this.opponentArchery.playerWeaponAnimator.SlideControl( 0);
					this.playerArchery.playerMainCamera.introWeaponBlendAnimator.SetBool("Show", true);
					break;
				case 4:	// hide opponent weapon
					this.opponentArchery.playerWeaponAnimator.HideWeapon();
					this.opponentArchery.playerWeaponAnimator.SlideControl( 1);
					this.playerArchery.playerMainCamera.introWeaponBlendAnimator.SetBool("Show", false);
					break;
				case 5:
					var scenery = Scenery.instance;
					opponentArchery.transform.position = scenery.positions.opponentPosition.position;
					opponentArchery.transform.rotation = scenery.positions.opponentPosition.rotation;

					this.playerArchery.playerWeaponAnimator.ShowWeapon();
					this.playerArchery.playerWeaponAnimator.SlideControl(0);
					this.playerArchery.playerMainCamera.introSlideAnimator.SetBool("side", false);
					break;
			}
		}

		void ShowOffWindAnimation() {
			connector.showUIAnimator.SetBool("Show", true);
			connector.windAnimator.SetTrigger("Show");

			// Each call adds another subscription, and every subscription advances the intro once
			// whenever the wind animation event fires.
			connector.windAnimationEvent.onEvent += NextShowOffAnimation;
		}

		void GameStarted() {
			foreach (var enemiesSpawnConfiguration in levelConfig.enemies) {
				// Starting each spawner at its maximum rate makes enemies appear at full density
				// from the first moment; every configuration is asserted before it is registered.
				enemiesSpawnConfiguration.startSpawnPerTime = enemiesSpawnConfiguration.maxSpawnPerTime;
				enemiesSpawnConfiguration.AssertProperlyConfigurated();
				BetterSingleton<EnemiesSpawnersManager>.get.AddSpawnConfiguration(enemiesSpawnConfiguration);
			}
                        BetterSingleton<PlayerArchery>.get.playerMainCamera.mainCamera.fieldOfView = 35;
		}

		/// <summary>
		/// Clears spawners, movements and shooting, deactivates the player, and ends the match
		/// through FakeFinishMatch, with no server message involved.
		/// </summary>
		void OnDebug() {
			TimeScaleHelper.value = 1;
			BetterSingleton<EnemiesSpawnersManager>.get.Clear();
			BetterSingleton<MovementsManager>.get.Clear();
			playerArchery.Deactivate();
			BetterSingleton<ShootingManager>.get.Clear();
			this.FakeFinishMatch();
		}

		protected override void FinishMatch(EndRoundMessage msg, int roomId, string facebookId, RoomInfoResponse roomInforesponse) {
			base.FinishMatch(msg, roomId, facebookId, roomInforesponse);
		}

		public override void Update() {
			var mg = Minigame.Get;
			// The phase switch below takes no action; the phase-driven UI changes happen in
			// OnMinigamePhaseChange.
			mg.Update();

			switch (mg.currentPhase) {
				case Minigame.EPhase.WAIT_FOR_START:
					break;
				case Minigame.EPhase.PREPULL:
					break;
				case Minigame.EPhase.TARGETING:
					break;
				case Minigame.EPhase.PRECAST:
					break;
				case Minigame.EPhase.THROWING:
					break;
				case Minigame.EPhase.WAIT_FOR_CATCH:
					break;
				case Minigame.EPhase.REELING:
					break;
				case Minigame.EPhase.FISH_LOST:
					break;
				case Minigame.EPhase.PULL_OUT:
					break;
				case Minigame.EPhase.DISPLAY_RESULT:
					break;
			}

			
			if(Minigame.Get.IsRoundStarted && Minigame.Get.currentPhase != Minigame.EPhase.DISPLAY_RESULT) {
				// The "0" format rounds to whole seconds, so 12.6 seconds left shows as "13s".
				connector.timer.text = Minigame.Get.roundTimeLeft.ToString("0") + "s";
				if (Minigame.Get.roundTimeLeft < 20f && !timeTested) {
					// The first time fewer than 20 seconds remain, the round time is synced once
					// with the server.
					TestMessage();
				}
			}
			
			// Fires only on the frame the timer crosses the threshold from above. With a threshold
			// of 10, a previous value of 10.02 and a current value of 9.98, it triggers once;
			// because lastRoundTimeLeft starts at 0, the first frame can never trigger it.
			if (lastRoundTimeLeft > Model.Get.pulsingTimerSeconds && Minigame.Get.roundTimeLeft <= Model.Get.pulsingTimerSeconds && Minigame.Get.currentPhase != Minigame.EPhase.DISPLAY_RESULT) {
				connector.last10SecondsAnimation.SetTrigger("Show");
				connector.veinsPulsingAnimation.SetBool("Pulse", true);
				connector.timePulsingAnimation.SetBool("Pulse", true);
				GlobalManager.instance.soundManager.PlaySingle(GlobalManager.instance.soundManager.ticking, true);
			}
			lastRoundTimeLeft = Minigame.Get.roundTimeLeft;
				
		}
		/// <summary>
		/// Nothing in this class clears it, so a window instance sends at most one time request.
		/// </summary>
		bool timeTested = false;
		/// <summary>
		/// Registers a handler that unregisters itself on the first ServerTimeResponse, then sets
		/// the round time to the server's remaining milliseconds minus the measured round trip. For
		/// example, TimeToEndMatch of 18000 ms with a 0.2 s round trip gives 17.8 seconds.
		/// </summary>
		private void TestMessage() {
			timeTested = true;
			long localTicks = System.DateTime.Now.Ticks;
			long receiveTicks = 0;
			long serverTicks = 0;
			long sendTicks = DateTime.Now.Ticks;
			ServerTimeRequest request = new ServerTimeRequest();
			request.ClientTicks = DateTime.Now.Ticks;
			var connection = ConnectionHandler.Get;
			// Declared as null first so the lambda can refer to itself when it unregisters.
			Action<ServerTimeResponse> act = null;
			act = (v) => {
				receiveTicks = System.DateTime.Now.Ticks;
				connection.UnregisterResponseCallback<ServerTimeResponse>(act, this);
				serverTicks = v.ServerTicks;
				
				long serverClockDif = v.ServerTicks - localTicks; // local time <-> server time diff
				long roundtripTime = receiveTicks - sendTicks;
				
				long timeToEndMatchTicks = TimeSpan.FromMilliseconds(v.TimeToEndMatch).Ticks;
				long timeOfRound = timeToEndMatchTicks - roundtripTime;
				float timeTillEnd = (float)TimeSpan.FromTicks(timeOfRound).TotalSeconds;
				Minigame.Get.roundTimeLeft = timeTillEnd;
				
			} ;
			connection.RegisterResponseCallback<ServerTimeResponse>(act, this);
			// Taken again right before sending, so the round trip spans only the send and the
			// reply.
			sendTicks = System.DateTime.Now.Ticks;
			connection.SendNotification(request, true);
		}

		public void ShowDeathAnimation(float timer) {
			connector.ShowDeathAnimation(timer);
		}

		public void HideDeathAnimation() {
			connector.HideDeathAnimation();
		}

		public void ShowHeadShot() {
			connector.ShowBonusText("headshot_bonus", false);
		}

		public void ShowHeartShot() {
			connector.ShowBonusText("heartshot_bonus", true);
		}
		
		IEnumerator ShowGearCompare() {
			yield return new WaitForSeconds(1.5f);
			connector.gearCompareAnimation.gameObject.SetActive(true);
		}

		void OnMinigamePhaseChange(Minigame.EPhase phaseFrom, Minigame.EPhase phaseTo) {
			switch (phaseTo) {
				case Minigame.EPhase.WAIT_FOR_START: 
					connector.aimButton.gameObject.SetActive(false);
					connector.aimButton.SetTargeting(false);
					connector.aimButton.SetPullButton(false);
					// A summary window appears only when returning from a displayed result for
					// which a mini round end message is stored; OnMiniRoundStart clears that
					// message again.
					if (phaseFrom == Minigame.EPhase.DISPLAY_RESULT && Minigame.Get.lastMiniRoundEndMsg != null) {
						var roundSummaryWindow = WindowManager.Get.Push<RoundSummaryWindow>();
						roundSummaryWindow.Start(Minigame.Get.lastMiniRoundEndMsg, currentRound,
							Model.Get.GetRoomModel(roomID));
						connector.timesUpAnimator.SetBool("Show", false);
					}
					connector.showUIAnimator.SetBool("Show", false);
					break;
				case Minigame.EPhase.PRECAST:
					connector.aimButton.gameObject.SetActive(true);
					connector.aimButton.SetPullButton(true);
					break;
				case Minigame.EPhase.THROWING: {
					break;
				}
				case Minigame.EPhase.WAIT_FOR_CATCH:
					connector.playerAccuracyBonusNotification.ShowBonus(Minigame.Get.accuracyBonus, true);
					break;
				case Minigame.EPhase.REELING:
					connector.aimButton.SetTargeting(false);
					break;
				case Minigame.EPhase.FISH_LOST:
					connector.fishLostAnimator.SetTrigger("Show");
					break;
				case Minigame.EPhase.PULL_OUT:
					break;
				case Minigame.EPhase.DISPLAY_RESULT:
					// The times-up banner shows only when the result came from the timer, not from
					// a catch being pulled out or a lost fish.
					if (phaseFrom != Minigame.EPhase.PULL_OUT && phaseFrom != Minigame.EPhase.FISH_LOST) {
						connector.timesUpAnimator.SetBool("Show", true);
					}
					GlobalManager.instance.soundManager.StopSound(GlobalManager.instance.soundManager.ticking);

					connector.timer.text = "0s";
					connector.veinsPulsingAnimation.SetBool("Pulse", false);
					connector.timePulsingAnimation.SetBool("Pulse", false);
					connector.aimButton.gameObject.SetActive(false);
					connector.aimButton.SetTargeting(false);
					connector.aimButton.SetPullButton(false);
					break;
			}
		}

		void OnJoinRoundResponse(JoinRoundResponse response) {
			currentRound = 0;
		}

		void OnReelTap() {
			Minigame.Get.isReelControllerTapped = true;
		}
		
		void OnReelRelease() {
			Minigame.Get.isReelControllerTapped = false;
		}
		
        public void OnNewFishPostitions(FisheryInit msg) {
                this.targetFishId = msg.TargetFishId;
                if (!this.setupEnemyPowerplays) {
                       // Copies the server's list into the array the minigame uses for the
                       // opponent's powerplays.
                       Minigame.Get.enemySelectedPowerplays = msg.EnemyPowerplays.ToArray();
                }       
        }

		/// <summary>
		/// A null message stands for a locally started round, used by the intro. It makes a round-0
		/// mini round.
		/// </summary>
		void OnRoundStart(StartRoundMessage msg) {
			// A message from the server only resets the round state here; its mini rounds arrive
			// separately through MiniRoundStart.
			roundEndReceived = false;
			playerScore = 0;
			enemyScore = 0;
			if (msg == null) {
				MiniRoundStart roundMessage = new MiniRoundStart();
				roundMessage.Round = 0;
				OnMiniRoundStart(roundMessage);
			}
		}

		/// <summary>
		/// A round index of 3 gives currentRound 4. If the room has 4 mini rounds, an even count,
		/// that round is labelled as the final round; with 5 mini rounds, round 5 shows the
		/// ordinary numbered label. roomID must already be set for the room model lookup.
		/// </summary>
		public void InitMiniRound(int roundNo, float timeLeft) {
			currentRound = roundNo + 1;
			Minigame.Get.roundTimeLeft = timeLeft;
			foreach (var roundCounter in connector.roundCounters) {
				var model = Model.Get.GetRoomModel(roomID);
				roundCounter.text =  currentRound == model.miniRoundNumber && model.miniRoundNumber % 2 == 0 ? L.Loc("duel_final_round") :  L.Loc("duel_round", "round_no", currentRound.ToString());
			}
		}

		void OnMiniRoundStart(MiniRoundStart msg) {
			// The round time comes from the first room in the model rather than from roomID, minus
			// 9 seconds, so a 60-second setting gives 51.
			InitMiniRound(msg.Round, Model.Get.rooms.First().Value.miniRoundTime - 9);
			// Clearing this keeps the next return to WAIT_FOR_START from showing a summary of an
			// older round.
			Minigame.Get.lastMiniRoundEndMsg = null;
			
			
			connector.SetPlayerScore(playerScore);
			connector.SetEnemyScore(enemyScore);

			BetterSingleton<EnemiesSpawnersManager>.get.RoundStarted();
			connector.targetFishAnimation.SetTrigger("Show");
			GlobalManager.instance.soundManager.PlaySingle(GlobalManager.instance.soundManager.slideInGear, false);
			Minigame.Get.StartMiniRound();

			var mainCamera = Camera.main;
			// Removes any blur effect left on the main camera when play resumes.
			if (mainCamera && mainCamera.GetComponent<BlurOptimized>()) {
				UnityEngine.Object.Destroy(mainCamera.GetComponent<BlurOptimized>());
			}
			BetterSingleton<ServerBetting>.get.GameStarted();
		}
		
		
		public void AddPlayerScore(int points) {
			playerScore += points;
			connector.SetPlayerScore(playerScore);
			// Resetting first leaves exactly one pending AddScore trigger, so repeated hits do not
			// pile triggers up.
			connector.scoreMeAnimator.ResetTrigger("AddScore");
			connector.scoreMeAnimator.SetTrigger("AddScore");
		}
		
		/// <summary>
		/// Matches ServerBetting.onOpponentHit so it can subscribe directly; only the score is
		/// used, and onEnd is not called.
		/// </summary>
		public void AddEnemyScore(OpponentScored msg, Action onEnd) {
			AddEnemyScore(msg.Score);
		}
		
		public void AddEnemyScore(int points) {
			enemyScore += points;
			connector.SetEnemyScore(enemyScore);
		}

		void OnOpponentFishBite(OpponentFishBite msg) {
			connector.enemyNotification.Show(L.Loc(Model.Get.GetAccuracyBonus(msg.AccuracyBonus).name), 2);
		}
		
		void OnOpponentFishMissed(OpponentFishMissed msg) {
			connector.enemyNotification.Show(L.Loc(Model.Get.missedAccuracyBonus.name), 2);
		}

		void OnRoundEnd(EndRoundMessage msg) {
			// Hides the weapon and cuts input at once; the match finishes two seconds later in
			// OnRoundEndCo, after the times-up banner has been shown.
			roundEndReceived = true;
			BetterSingleton<PlayerArchery>.get.HideWeapon();
			BetterSingleton<PlayerArchery>.get.GetComponent<PlayerInput>().enabled = false;
                        connector.StartCoroutine(OnRoundEndCo(msg));
			OpponentConnectionLost.Get.Deactivate();
			connector.timesUpAnimator.SetBool("Show", true);
			connector.timer.text = "0s";
		}

		IEnumerator OnRoundEndCo(EndRoundMessage msg) {
			yield return new WaitForSeconds(2);
			connector.SetPlayerScore(0);
			connector.SetEnemyScore(0);

			FinishMatch(msg, roomID, opponentFacebookId, lastRoomInfoResponse);
			setupEnemyPowerplays = false;
		}

		void OnOpponentFishLost(OpponentFishLost msg) {
			connector.enemyNotification.Show(L.Loc("duel_flow_fish_lost"), 2);
		}

		void OnRoomInfo(RoomInfoResponse msg) {
			// Server room info is kept off the score display while a result is on screen.
			OnRoomInfo(msg, Minigame.Get.currentPhase == Minigame.EPhase.DISPLAY_RESULT);
		}

		void OnRoomInfo(RoomInfoResponse msg, bool delayDisplay) {
			roomID = msg.RoomId;
			lastRoomInfoResponse = msg;
			if (msg.Players.Count > 1) {
				// Players[0] decides both sides: if it is this player, the opponent is Players[1],
				// and the reverse otherwise.
				var myData = Player.Get.IsMe(msg.Players[0].Id) ? msg.Players[0] : msg.Players[1];
				var enemyData = Player.Get.IsMe(msg.Players[0].Id) ? msg.Players[1] : msg.Players[0];
				if (msg.IsRoundStarted) {
					// Points are rounded to whole scores, so 7.6 becomes 8.
					playerScore = Mathf.RoundToInt((float)myData.Points);
					enemyScore = Mathf.RoundToInt((float)enemyData.Points);
					if (!delayDisplay) {
						connector.SetPlayerScore(playerScore);
						connector.SetEnemyScore(enemyScore);
					}
				}
				connector.playerNameMe.text = myData.Name.ToUpper();
				connector.playerNameEnemy.text = enemyData.Name.ToUpper();
				string myName = L.Loc("player.name").ToUpper();
				// A localized name that comes back as "DEFAULT" means no override exists, so the
				// name from the server is used.
				if (myName == "DEFAULT") {
					myName = myData.Name.ToUpper();
				}
				string hisName = L.Loc("enemy.name").ToUpper();
				if (hisName == "DEFAULT") {
					hisName = enemyData.Name.ToUpper();
				}
				connector.gearCompareAnimation.playerName.text = myName;
				connector.gearCompareAnimation.enemyName.text = hisName;
				opponentFacebookId = enemyData.FacebookUserId;
			}

			// Before any round has started and before the match has ended, a room with fewer than
			// two players sends this window back to the main screen, but only if it is the current
			// window.
			if (!this.roundEndReceived && msg.Players.Count < 2 && !msg.IsRoundStarted) {
				if (WindowManager.Get.IsCurrentWindow<ShootingGameWindow>()) {
					WindowManager.Get.PopUntil<MainScreenWindow>();
				}
			}
		}

		void OnMiniRoundEnd(MiniRoundEnd msg) {
			// Mini round end info always updates the scores without showing them, so the result
			// display is not overwritten.
			OnRoomInfo(msg.RoomInfo, delayDisplay: true);
		}

		void OnOpponentFishCaught(OpponentFishCaught msg) {
			connector.enemyNotification.Show(L.Loc("duel_flow_fish_caught"), 2);
			// The powerplay HUD stays visible only if this player is still reeling when the
			// opponent catches a fish.
			GlobalManager.instance.GameHUD.SetPowerplayVisibility(Minigame.Get.currentPhase == Minigame.EPhase.REELING, false);
		}

		public override void OnFreeze() {

		}

		public override void OnUnfreeze() {

		}

		public override void OnFinish() {
			// Teardown detaches the score handler, stops the ticking sound, unloads the room's
			// scene bundle and both rigs, drops every server callback owned by this window, and
			// makes sure a main screen exists.
			BetterSingleton<ServerBetting>.get.onOpponentHit -= AddEnemyScore;
			GlobalManager.instance.soundManager.StopSound(GlobalManager.instance.soundManager.ticking);
			OpponentConnectionLost.Get.Deactivate();
			Minigame.Get.UnloadScene();
			SceneManager.UnloadSceneAsync(Model.Get.GetRoomModel(roomID).sceneBundle);
			BetterSingleton<PlayerArchery>.get.UnloadGameplay();
			OpponentActuator.instance.UnloadGameplay();
			ConnectionHandler.Get.UnregisterAllCallbacks(this);
			if (WindowManager.Get.GetWindow<MainScreenWindow>() == null) {
				WindowManager.Get.Push<MainScreenWindow>();
			}
		}
	}
}
