/*
 * Runs the duel matchmaking screen. It joins a room, or the current round on a rematch, and waits
 * for room info that lists a second player. It then fetches that opponent's gear and plays the
 * found-opponent, coin-transfer and loading animations before it loads the gameplay scene.
 * Animation events chain these stages: coins shown starts the coin transfer, whose end fires the
 * window's "Show" animation, whose event starts LoadingSceneCoroutine. The flags
 * loadingSceneStarted, fisheryLoaded, roomLeaveSent, roomLeft and roundStarted decide what a
 * server message that arrives late may still do. After loading, WaitForStart holds until a
 * StartRoundMessage or the tutorial, then swaps this window for the gameplay or tutorial window.
 */
using Game;
using System;
using System.Collections;
using System.Collections.Generic;
using Com.Dorvoro.Roommultiplayer.Messages;
using Com.Dorvoro.Mango.Pvp.Messages;
using Gameplay.Enemies;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;

public class MatchmakingWindow : AWindow<MatchmakingConnector> {
	/// <summary>
	/// Set as soon as an opponent is chosen from room info. From then on, further RoomInfoResponse
	/// messages are ignored until loading ends, and an opponent's kick-out is recorded only while
	/// this is set and loading is unfinished.
	/// </summary>
	private bool loadingSceneStarted;
	/// <summary>
	/// Set when LoadingSceneCoroutine finishes; from then on every RoomInfoResponse goes to
	/// OnFisheryLoaded instead of the opponent search.
	/// </summary>
	private bool fisheryLoaded;
	private bool opponentKickedOut;
	private RoomModel roomModel;
	/// <summary>
	/// Room info saved when the opponent's info arrives; OnLoadingScreenShown later passes it to
	/// the scene load.
	/// </summary>
	private RoomInfoResponse roomInfoMsg;
	private bool roomLeft;
	private bool roomLeaveSent;
	/// <summary>
	/// Starts as the default avatar and is replaced when the opponent's avatar callback arrives;
	/// OnOpponentFoundAnimation copies it into the avatar strip.
	/// </summary>
	private Sprite opponentFacaebookAvatar;
	public int roomID;
	private bool rematch;
	/// <summary>
	/// Written by the StartRoundMessage handler registered in LoadingSceneCoroutine and polled each
	/// frame by WaitForStart.
	/// </summary>
	private bool roundStarted;

	public MatchmakingWindow() : base("GUI/Duel/MatchmakingWindow", ESortLayer.MAIN) {
	}

	/// <summary>
	/// Entry point for a normal or rematch match: stores the room in RoomState, resets every
	/// counter and the progress bar to zero, and registers the join response handler before the
	/// join is sent, so the handler is in place when the reply comes back.
	/// </summary>
	public void Start(int roomID, bool isRematch = false) {
		this.roomID = roomID;
		Singleton<RoomState>.Get.choosedRoomIndex = roomID;
		rematch = isRematch;
		roomModel = Singleton<Model>.Get.GetRoomModel(roomID);

		if(Singleton<WindowManager>.Get.GetWindow<MainScreenWindow>() != null) {
			TopBarView.Get.Visible = false;
			BottomBarView.Get.Visible = false;
		}

		connector.roomLogo.sprite = Resources.Load<Sprite>(roomModel.image);
		connector.opponentName.gameObject.SetActive(false);
		connector.findingOpponentText.gameObject.SetActive(true);
		connector.playerCoinsText.text = roomModel.entryFee.ToString();
		connector.opponentCoinsText.text = roomModel.entryFee.ToString();
		connector.coinsSumText.text = "0";
		connector.progressBarProgress.SetProgress(0f);
		connector.playerTrophies.text = Singleton<Player>.Get.trophies.ToString();
		connector.playerName.text = Singleton<Player>.Get.playerName;
		connector.playerAvatar.sprite = GlobalManager.instance.spriteController.defaultAvatar;
		FacebookManager.Get.GetMyAvatar(OnGetAvatar);
		opponentFacaebookAvatar = GlobalManager.instance.spriteController.defaultAvatar;

		ConnectionHandler connectionHandler = Singleton<ConnectionHandler>.Get;

		// A rematch joins the existing round; if that is refused, OnJoinRoundResponse falls back
		// to a fresh JoinRoom.
		if(rematch) {
			Singleton<ConnectionHandler>.Get.RegisterResponseCallback<JoinRoundResponse>(OnJoinRoundResponse, this);
		} else {
			Singleton<ConnectionHandler>.Get.RegisterResponseCallback<JoinRoomResponse>(OnJoinRoomResponse, this);
		}

		Singleton<ConnectionHandler>.Get.RegisterResponseCallback<KickedOut>(OnKickedOut, this);

		if(rematch) {
			JoinRound();
		} else {
			JoinRoom();
		}

		connectionHandler.RegisterResponseCallback<KickedOut>(OnKickedOut, this);
		connectionHandler.RegisterResponseCallback<LeaveRoomResponse>(OnLeaveRoomResponse, this);
		connector.coinsAnimator.GetComponent<AnimationEventWrapper>().onEvent += OnCoinsShown;
		connector.windowAnimator.GetComponent<AnimationEventWrapper>().onEvent += OnLoadingScreenShown;
		connector.loopingAvatarsAnimator.GetComponent<AnimationEventWrapper>().onEvent += OnAvatarLoopEvent;
		connector.loopingAvatarsAnimator.GetComponent<AnimationEventWrapper>().onSecondEvent += OnOpponentFoundAnimation;

		// Moves each placeholder avatar to a random sibling index (Random.Range with ints excludes
		// the upper bound, so 0 to childCount-1), so the looping strip shows a different order on
		// each visit.
		Transform loopingAvatarsContainer = connector.loopingAvatarsAnimator.transform.GetChild(0);

		for(int i = 0; i < loopingAvatarsContainer.childCount; i++) {
			loopingAvatarsContainer.GetChild(i).SetSiblingIndex(Random.Range(0, loopingAvatarsContainer.childCount));
		}

		connector.backButton.onClick.AddListener(OnBackButtonClick);
	}

	/// <summary>
	/// Path with no opponent search: the scene counts as already loaded, so LoadingSceneCoroutine
	/// goes straight to waiting for the round. The roomModel field stays unset here and the message
	/// is null, so OnFisheryLoaded skips the hidden-mob setup and StartGame skips the music.
	/// </summary>
	public void Start() {
		rematch = false;

		if(Singleton<WindowManager>.Get.GetWindow<MainScreenWindow>() != null) {
			TopBarView.Get.Visible = false;
			BottomBarView.Get.Visible = false;
		}

		Singleton<SocialManager>.Get.HideConflictPopup = true;

		connector.StartCoroutine(LoadingSceneCoroutine(Singleton<Model>.Get.GetRoomModel(1), null, true));

		if(connector != null) {
			connector.windowAnimator.SetTrigger("LoadingIdle");
			connector.backPanelAnimator.gameObject.SetActive(false);
			connector.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// IsJoinPending keeps a second join from going out while one is outstanding, for example when
	/// the rematch fallback calls this.
	/// </summary>
	public void JoinRoom() {
		if(!Singleton<RoomState>.Get.IsJoinPending()) {
			Debug.Log("JoinRoom sent");
			Singleton<RoomState>.Get.JoinRoom(roomID);
		}
	}

	public void JoinRound() {
		if(!Singleton<RoomState>.Get.IsJoinPending()) {
			Singleton<RoomState>.Get.JoinRound();
		}
	}

	/// <summary>
	/// On success, waits for room info; on failure, switches to the join-room response and sends a
	/// normal join.
	/// </summary>
	private void OnJoinRoundResponse(JoinRoundResponse msg) {
		if(msg.Result) {
			ConnectionHandler connectionHandler = Singleton<ConnectionHandler>.Get;
			connectionHandler.RegisterResponseCallback<RoomInfoResponse>(OnRoomInfo, this);
		} else {
			Singleton<ConnectionHandler>.Get.RegisterResponseCallback<JoinRoomResponse>(OnJoinRoomResponse, this);
			JoinRoom();
		}
	}

	private void OnJoinRoomResponse(JoinRoomResponse msg) {
		if (msg.Result) {
			ConnectionHandler connectionHandler = Singleton<ConnectionHandler>.Get;
			connectionHandler.RegisterResponseCallback<RoomInfoResponse>(OnRoomInfo, this);
		}
	}

	private void OnGetAvatar(string id, Sprite sprite) {
		connector.playerAvatar.material = null;
		connector.playerAvatar.sprite = sprite;
	}

	/// <summary>
	/// Being kicked yourself returns to the main screen. An opponent's kick is only noted while the
	/// scene is loading.
	/// </summary>
	private void OnKickedOut(KickedOut msg) {
		if(msg.PlayerId == Singleton<Player>.Get.playerID) {
			Singleton<WindowManager>.Get.PopUntil<MainScreenWindow>();
		} else {
			if(!fisheryLoaded && loadingSceneStarted) {
				opponentKickedOut = true;
			}
		}
	}

	private void OnLeaveRoomResponse(LeaveRoomResponse msg) {
		roomLeft = true;
		connector.roomLeft = true;
	}

	/// <summary>
	/// Checks run in this order: after loading, each room info only reruns OnFisheryLoaded; before
	/// loading, it is ignored once an opponent is chosen or a leave has been sent or confirmed. A
	/// match needs at least two players and a round that has not started.
	/// </summary>
	private void OnRoomInfo(RoomInfoResponse msg) {
		if(fisheryLoaded) {
			OnFisheryLoaded(msg);
			return;
		}

		if(loadingSceneStarted || roomLeaveSent || roomLeft) {
			return;
		}

		if(msg.Players.Count > 1 && !msg.IsRoundStarted) {
			foreach(RoomPlayerMessage player in msg.Players) {
				if(player.Id != Singleton<Player>.Get.playerID) {
					OpponentInfoRequest request = new OpponentInfoRequest();
					request.PlayerId = player.Id;

					// When the opponent's info arrives, their rod, reel and gear preset is applied
					// first, then the room info is kept and the found animation starts.
					Singleton<ConnectionHandler>.Get.SendRequest<OpponentInfoResponse>(request, response => {
						Singleton<GearManager>.Get.SetOpponentGearPreset(response.Reel, response.Rod, response.Gear3);
						roomInfoMsg = msg;
						OnOpponentFound(player);
					});
					// Only the first other player gets an info request.
					break;
				}
			}
			// Set right after the request is sent, not when it is answered, so room info arriving
			// in between cannot send a second request.
			loadingSceneStarted = true;
		}
	}

	/// <summary>
	/// The StartRoundMessage handler is registered before loading, so a round start that arrives
	/// during loading is already recorded. Loader progress maps onto 0 to 0.9 of the bar (0.6 shows
	/// as 0.54); WaitForStart fills the last tenth. Player-ready and betting monitoring are sent
	/// once, on the first frame progress passes 0.5.
	/// </summary>
	private IEnumerator LoadingSceneCoroutine(RoomModel roomModel, RoomInfoResponse msg, bool sceneAlreadyLoaded = false) {
		Action<StartRoundMessage> actionStartRound = m => {
			roundStarted = true;
		};

		Singleton<ConnectionHandler>.Get.RegisterResponseCallback<StartRoundMessage>(actionStartRound, this);

		bool sendPlayerReady = false;

		if(!sceneAlreadyLoaded) {
			LoadGameInstruction instruction = GameplayContext.Get.LoadGame(GameplayInput.FromModelAndResponse(roomModel, msg));
			while(instruction.keepWaiting) {
				instruction.Update();
				SetProgressBar(instruction.progress * 0.9f);

				if(!sendPlayerReady && instruction.progress > 0.5f) {
					BetterSingleton<ServerBetting>.get.MonitorGameplay();
					Singleton<RoomState>.Get.PlayerReady();
					sendPlayerReady = true;
				}

				yield return null;
			}
		}

		fisheryLoaded = true;
		OnFisheryLoaded(msg);
	}

	/// <summary>
	/// The hidden-mob setup needs the room instance id, so it runs only when room info is present;
	/// then the wait for the round begins.
	/// </summary>
	private void OnFisheryLoaded(RoomInfoResponse msg) {
		if(msg != null) {
			BetterSingleton<EnemiesSpawnersManager>.get.SetHiddenMobsVars(roomModel.targetHelperDistanceRequired, msg.RoomInstanceId);
		}

		connector.StartCoroutine(WaitForStart());
	}

	/// <summary>
	/// Holds the bar at 0.9 until the round starts; in the tutorial it moves on at once. Outside
	/// the tutorial it waits for the end of the frame, so the full bar is drawn before the window
	/// is swapped.
	/// </summary>
	private IEnumerator WaitForStart() {
		SetProgressBar(0.9f);

		while(!roundStarted && !Singleton<TutorialManager>.Get.IsTutorial) {
			yield return null;
		}

		SetProgressBar(1f);

		if(!Singleton<TutorialManager>.Get.IsTutorial) {
			yield return new WaitForEndOfFrame();
		}

		StartGame();
	}

	/// <summary>
	/// Outside the tutorial the window is swapped only if RoomState still has a current room;
	/// otherwise it stays open.
	/// </summary>
	private void StartGame() {
		if(Singleton<TutorialManager>.Get.IsTutorial) {
			Singleton<WindowManager>.Get.Pop<MatchmakingWindow>();
			GameplayContext.Get.OpenTutorialWindow();
		} else if(Singleton<RoomState>.Get.CurrentRoomId != null) {
			Singleton<WindowManager>.Get.Pop<MatchmakingWindow>();
			GameplayContext.Get.OpenGameplayWindow();
		}

		if(roomModel != null) {
			GlobalManager.instance.soundManager.PlayFisheryMusic(roomModel);
		}
	}

	/// <summary>
	/// Fills in the opponent's details and disables the back button, so the player can no longer
	/// leave. The "Found" flag lets the avatar loop animator fire its second event,
	/// OnOpponentFoundAnimation.
	/// </summary>
	private void OnOpponentFound(RoomPlayerMessage player) {
		FacebookManager.Get.GetAvatar(player.FacebookUserId, OnOpponentAvatar);
		connector.opponentTrophies.text = player.Trophies.ToString();

		connector.opponentName.gameObject.SetActive(true);
		connector.findingOpponentText.gameObject.SetActive(false);
		connector.opponentName.text = player.Name;
		connector.opponentTrophiesAnimator.SetTrigger("Show");
		connector.backPanelAnimator.SetTrigger("Hide");
		connector.backButton.interactable = false;
		connector.StartCoroutine(AnimateCoinsCoroutine());
		connector.loopingAvatarsAnimator.SetBool("Found", true);
	}

	private IEnumerator AnimateCoinsCoroutine() {
		yield return new WaitForSeconds(connector.delayBeforeCoins);
		connector.coinsAnimator.SetTrigger("Show");
	}

	private void OnCoinsShown() {
		connector.StartCoroutine(ShowCoinTransferCoroutine());
	}

	/// <summary>
	/// Rotates the strip once more, like OnAvatarLoopEvent, then puts the opponent's sprite on the
	/// third child.
	/// </summary>
	private void OnOpponentFoundAnimation() {
		connector.avatarsContainer.GetChild(connector.avatarsContainer.childCount - 1).SetAsFirstSibling();
		connector.avatarsContainer.GetChild(2).GetComponent<Image>().sprite = opponentFacaebookAvatar;
	}

	/// <summary>
	/// Counts both stakes down while the pot counts up. With entryFee 100 and a 2 s transfer, at
	/// 0.5 s: RoundToInt(100 * 0.25) = 25, so each side shows 75 and the pot shows 50. The last
	/// frame can stop short, so the final values are set exactly after the loop.
	/// </summary>
	private IEnumerator ShowCoinTransferCoroutine() {
		yield return new WaitForSeconds(connector.delayAfterCoinsShown);
		GlobalManager.instance.particleController.coinParticles1.SetParticles(connector.coinStart1.position, connector.coinMiddle1.position, connector.coinEnd.position);
		GlobalManager.instance.particleController.coinParticles1.PlayParticles();
		GlobalManager.instance.particleController.coinParticles2.SetParticles(connector.coinStart2.position, connector.coinMiddle2.position, connector.coinEnd.position);
		GlobalManager.instance.particleController.coinParticles2.PlayParticles();

		float progress = 0;
		float time = connector.transferingCoinsTime;

		while(progress < time) {
			float current = roomModel.entryFee - Mathf.RoundToInt(roomModel.entryFee * (progress / time));
			connector.playerCoinsText.text = current.ToString();
			connector.opponentCoinsText.text = current.ToString();
			connector.coinsSumText.text = (2 * (roomModel.entryFee - current)).ToString();
			progress += Time.deltaTime;
			yield return null;
		}

		connector.playerCoinsText.text = "0";
		connector.opponentCoinsText.text = "0";
		connector.coinsSumText.text = (roomModel.entryFee * 2).ToString();

		yield return new WaitForSeconds(connector.delayAfterCoinsTransfered);
		connector.windowAnimator.SetTrigger("Show");
	}

	/// <summary>
	/// Each loop event moves the last avatar to the front, so the strip cycles.
	/// </summary>
	private void OnAvatarLoopEvent() {
		connector.avatarsContainer.GetChild(connector.avatarsContainer.childCount - 1).SetAsFirstSibling();
	}

	/// <summary>
	/// Fired by the window's "Show" animation at the end of the coin transfer; starts the real
	/// scene load with the saved room info.
	/// </summary>
	private void OnLoadingScreenShown() {
		connector.StartCoroutine(LoadingSceneCoroutine(roomModel, roomInfoMsg));
	}

	private void OnOpponentAvatar(string id, Sprite sprite) {
		opponentFacaebookAvatar = sprite;
	}

	private void SetProgressBar(float progress) {
		Debug.Log(progress);
		connector.progressBarProgress.SetProgress(progress);
	}

	/// <summary>
	/// Sends the leave request; roomLeaveSent stops OnRoomInfo from starting an opponent search
	/// while the leave is in flight.
	/// </summary>
	private void OnBackButtonClick() {
		Singleton<RoomState>.Get.LeaveRoom();
		connector.windowAnimator.SetTrigger("Leave");
		connector.backPanelAnimator.SetTrigger("Hide");
		roomLeaveSent = true;
		connector.backButton.interactable = false;
	}

	/// <summary>
	/// Stops the loading, waiting and animation coroutines and removes every connection callback
	/// registered with this window as owner.
	/// </summary>
	public override void OnFinish() {
		ConnectionHandler connectionHandler = Singleton<ConnectionHandler>.Get;
		connector.StopAllCoroutines();
		connectionHandler.UnregisterAllCallbacks(this);
	}

	public override void OnFreeze() {
	}

	public override void OnUnfreeze() {
	}

	public override void Update() {
	}
}
