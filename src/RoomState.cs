/*
 * Tracks which multiplayer room the client is in and serializes room requests, so that at most one
 * join or leave awaits a reply and at most one waits behind it. Join and LeaveRoom send at once
 * when nothing is pending and queue the request otherwise; each response goes through
 * ProcessResponse, which checks the reply type, then promotes and sends the queued request. Other
 * registered callbacks track opponent readiness, player count and match pauses. Init rebuilds a
 * match after a rejoin by loading the scene and fishery, pushing the HUD and restoring the
 * opponent's rod one frame later. Update pings once a second while in a room and counts down the
 * pause popup.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Linq;

using Google.Protobuf;

using RoomMsg = Com.Dorvoro.Roommultiplayer.Messages;
using MangoMsg = Com.Dorvoro.Mango.Pvp.Messages;

public class RoomState : Singleton<RoomState>
{
    /// <summary>
    /// This is null whenever the client is not in a room, and InRoom reads it.
    /// </summary>
    public long? CurrentRoomId;
    /// <summary>
    /// A request waiting behind pendingRequest; ProcessResponse sends it when the pending request's
    /// reply arrives.
    /// </summary>
    private IMessage enqueuedRequest = null;
    /// <summary>
    /// The request that has been sent and still awaits its response; it is null when nothing is
    /// outstanding.
    /// </summary>
    private IMessage pendingRequest = null;

    public bool opponentReady = false;
    public int playersNum;

    /// <summary>
    /// Starts at 0, so the first ping goes out as soon as a room is set and more than a second has
    /// passed since startup.
    /// </summary>
    private float lastPingTime = 0f;
    public int choosedRoomIndex = 1;
    
    /// <summary>
    /// The realtime at which the opponent's pause began; 0 means not paused, and Update then skips
    /// the countdown.
    /// </summary>
    private float matchPausedTime = 0f;
    /// <summary>
    /// Set only by a rejoin message that carries no room info.
    /// </summary>
    public bool readyToInit = false;

    public RoomState()
    {
        RegisterCallbacks();
    }

    private void RegisterCallbacks()
    {
        ConnectionHandler conn = Singleton<ConnectionHandler>.Get;
        // Every callback is registered with this object as owner, so Reset can drop them all in
        // one call.
        conn.RegisterResponseCallback<RoomMsg.LeaveRoomResponse>(OnLeaveRoomResponse, this);
        conn.RegisterResponseCallback<RoomMsg.JoinRoomResponse>(OnJoinRoomResponse, this);
        conn.RegisterResponseCallback<RoomMsg.JoinRoundResponse>(OnJoinRoundResponse, this);
        conn.RegisterResponseCallback<RoomMsg.KickedOut>(OnKickedOut, this);
        conn.RegisterResponseCallback<RoomMsg.EndRoundMessage>(OnEndRound, this);
        conn.RegisterResponseCallback<RoomMsg.OpponentReady>(OnOpponentReady, this);
        conn.RegisterResponseCallback<MangoMsg.MatchPaused>(OnMatchPaused, this);
        conn.RegisterResponseCallback<RoomMsg.RoomInfoResponse>(OnRoomInfo, this);
    }

    /// <summary>
    /// Clears the room and request state, and removes the callbacks before registering them again
    /// so none are doubled; playersNum, choosedRoomIndex and readyToInit are kept.
    /// </summary>
    public void Reset()
    {
        CurrentRoomId = null;
        enqueuedRequest = null;
        pendingRequest = null;
        
        opponentReady = false;
        matchPausedTime = 0f;

        Singleton<ConnectionHandler>.Get.UnregisterAllCallbacks(this);
        RegisterCallbacks();
    }

    public void Init(MangoMsg.MatchRejoin msg)
    {
        // A rejoin without room info has no match to restore, so only readyToInit is set.
        if (msg.RoomInfo == null)
        {
            readyToInit = true;
            return;
        }
        
        Singleton<Minigame>.Get.selectedPowerplays = msg.SelectedPowerplays.ToArray();
        CurrentRoomId = msg.RoomInfo.RoomInstanceId;
        Singleton<GearManager>.Get.SetOpponentGearPreset(
            msg.OpponentInfo.Reel,
            msg.OpponentInfo.Rod,
            msg.OpponentInfo.Gear3);

        // The room model is looked up by RoomId, which also becomes choosedRoomIndex.
        RoomModel model = Singleton<Model>.Get.rooms[msg.RoomId];
        choosedRoomIndex = msg.RoomId;
        // Runs after the scene and the fishery have loaded: it snaps the camera fully into
        // first-person view and hides the main screen and bars beneath the HUD.
        GlobalManager.instance.StartCoroutine(LoadSceneCo(model, () =>
        {
            FisheryCameraAnimationController cameraAC = Singleton<Minigame>.Get.cameraAC;
            cameraAC.FirstPersonView(true);
            cameraAC.transitioner.Progress = 1f;

            MainScreenWindow main = Singleton<WindowManager>.Get.Push<MainScreenWindow>();
            main.Visible = false;
            TopBarView.Get.Visible = false;
            BottomBarView.Get.Visible = false;

            GameHudWindow wnd = Singleton<WindowManager>.Get.Push<GameHudWindow>();
            wnd.Start(msg.RoomInfo);
            // Fish positions and the miniround are applied here and again in InitMinigame one
            // frame later, after the camera has updated.
            wnd.OnNewFishPostitions(msg.FisheryInit);
            wnd.InitMiniRound(msg.CurrentMiniround, msg.SecondsToMiniroundEnd);
            
            GlobalManager.instance.StartCoroutine(InitMinigame(wnd, msg));
        }));
    }

    /// <summary>
    /// Waits frame by frame for the scene and then for the fishery asset, hands the loaded prefab
    /// and the callback to Minigame, and then starts the room's music.
    /// </summary>
    private IEnumerator LoadSceneCo(RoomModel roomModel, Action OnSceneLoaded)
    {
        AsyncOperation sceneLoad = Singleton<Minigame>.Get.LoadScene();
        while (!sceneLoad.isDone)
            yield return null;
        
        AssetBundles.AssetBundleLoadAssetOperation fisheryLoad = Singleton<Minigame>.Get.LoadFishery(roomModel);
        while (!fisheryLoad.IsDone())
            yield return null;
        
        Singleton<Minigame>.Get.OnFisheryLoaded(fisheryLoad.GetAsset<GameObject>(), OnSceneLoaded);

        GlobalManager.instance.soundManager.PlayFisheryMusic(roomModel);
    }

    private IEnumerator InitMinigame(GameHudWindow wnd, MangoMsg.MatchRejoin msg)
    {
        // The rest runs one frame after the load callback has pushed the HUD.
        yield return null;

        Minigame minigame = Singleton<Minigame>.Get;
        FisheryCameraAnimationController cameraAC = minigame.cameraAC;
        // Update camera AC immediately so we can set positions of line, lure and fish correctly.
        cameraAC.transitioner.LateUpdate();

        wnd.OnNewFishPostitions(msg.FisheryInit);
        wnd.InitMiniRound(msg.CurrentMiniround, msg.SecondsToMiniroundEnd);
        Debug.Log("Rejoin: seconds to miniround end " + msg.SecondsToMiniroundEnd);

        minigame.OnNewFishPostitions(msg.FisheryInit);

        // States 8 and 9 rebuild an opponent lure that is already fighting a fish, state 7 sets
        // the line to wait for fighting, and any other state leaves the enemy rod untouched.
        int opponentState = msg.OpponentInfo.State;
        Debug.Log("Rejoin: opponent phase: " + opponentState);
        if (opponentState == 9 || opponentState == 8)
        {
            // Setup enemy lure.
            minigame.enemyRodLineAC.LureAttach(Vector3.zero);
            minigame.enemyLureAC.AttachToLine();
            // The throw target is a fishery point built from two random values in the range 0 to
            // 1.
            minigame.enemyRodLineAC.ThrowTargetPosition = minigame.fisheryAC.GetWorldPosition(UnityEngine.Random.value, UnityEngine.Random.value);
            minigame.enemyRodLineAC.Follow(minigame.enemyLureAC.gameObject);
            minigame.enemyRodLineAC.SwitchState(RodLineAnimationController.LineState.FIGHTING);
            minigame.enemyRodLineAC.lineInWater = true;

            FishModel fishModel = Singleton<Model>.Get.GetFishModel(msg.OpponentInfo.Fish.FishId);
            RoomModel roomModel = Singleton<Model>.Get.rooms[msg.RoomId];
            // The fish prefab loads from the room's bundle through a callback, so enemyFishAC is
            // set only when that callback runs.
            AssetBundles.AssetBundleManager.GetAsset<GameObject>(roomModel.assetsBundle, fishModel.prefab, prefab =>
            {
                minigame.enemyFishAC = minigame.CreateFish(prefab, minigame.enemyRodLineAC.ThrowTargetPosition, minigame.fisheryAC.fishEnemyReelInTransform.position);
            });
            minigame.enemyLureAC.FishFightAnimation();
            
            // Enemy progress restarts at 0.25, with the previous value equal to it and the
            // timestamp taken now.
            minigame.lastEnemyProgress = 0.25f;
            minigame.lastEnemyProgressTimestamp = Time.realtimeSinceStartup;
            minigame.prevEnemyProgress = minigame.lastEnemyProgress;
        }
        else if (opponentState == 7)
        {
            minigame.enemyRodLineAC.SwitchState(RodLineAnimationController.LineState.WAIT_FOR_FIGHTING);
            minigame.enemyRodLineAC.ThrowTargetPosition = minigame.fisheryAC.GetWorldPosition(UnityEngine.Random.value, UnityEngine.Random.value);
        }
    }
    
    private void OnRoomInfo(RoomMsg.RoomInfoResponse msg)
    {
        playersNum = msg.Players.Count;
    }
    
    private void OnMatchPaused(MangoMsg.MatchPaused msg)
    {
        if (msg.IsPaused)
        {
            matchPausedTime = Time.realtimeSinceStartup;
            Singleton<OpponentConnectionLost>.Get.ShowPopup(msg.PlayerName);
        }
        else
        {
            matchPausedTime = 0f;
            Singleton<OpponentConnectionLost>.Get.HidePopup();
        }
    }

    private void OnOpponentReady(RoomMsg.OpponentReady msg)
    {
        opponentReady = true;
    }

    private void OnEndRound(RoomMsg.EndRoundMessage msg)
    {
        opponentReady = false;
    }

    /// <summary>
    /// A queued request, when there is one, decides the answer, since it runs after the pending
    /// one; for example, a pending leave with a queued JoinRoomRequest returns true.
    /// </summary>
    public bool IsJoinPending()
    {
        if (enqueuedRequest != null)
            return (enqueuedRequest is RoomMsg.JoinRoomRequest) ||
                   (enqueuedRequest is RoomMsg.JoinRoundRequest);
        return (pendingRequest is RoomMsg.JoinRoomRequest) ||
               (pendingRequest is RoomMsg.JoinRoundRequest);
    }

    public bool IsLeavePending()
    {
        if (enqueuedRequest != null)
            return (enqueuedRequest is RoomMsg.LeaveRoomRequest);
        return (pendingRequest is RoomMsg.LeaveRoomRequest);
    }

    private void OnKickedOut(RoomMsg.KickedOut msg)
    {
        Debug.Log("Kicked out: " + msg.PlayerId);
        // Only a kick of this player clears the room and request state; the popup is hidden in
        // either case.
        if (msg.PlayerId == Singleton<Player>.Get.playerID)
        {
            CurrentRoomId = null;
            enqueuedRequest = null;
            pendingRequest = null;
        }

        Singleton<OpponentConnectionLost>.Get.HidePopup();
    }

    private void OnJoinRoundResponse(RoomMsg.JoinRoundResponse msg)
    {
        ProcessResponse(msg, typeof(RoomMsg.JoinRoundRequest));
    }

    private void OnJoinRoomResponse(RoomMsg.JoinRoomResponse msg)
    {
        if (msg.Result)
        {
            // The joined room id comes from the pending JoinRoomRequest.
            CurrentRoomId = (pendingRequest as RoomMsg.JoinRoomRequest).Id;
        }
        else
        {
            CurrentRoomId = null;
        }
        ProcessResponse(msg, typeof(RoomMsg.JoinRoomRequest));
    }

    private void OnLeaveRoomResponse(RoomMsg.LeaveRoomResponse msg)
    {
        CurrentRoomId = null;
        ProcessResponse(msg, typeof(RoomMsg.LeaveRoomRequest));
    }

    private void ProcessResponse(IMessage msg, Type expectedType)
    {
        // With no pending request, a reply of any type is accepted; a mismatched type throws
        // before any state changes.
        if (pendingRequest != null && pendingRequest.GetType() != expectedType)
            throw new Exception("Request sent "+ pendingRequest.GetType() + " but received "+ expectedType);
        // The queued request becomes pending, or null, and is sent now; for example, with a join
        // pending and a leave queued, the join reply sends the leave and leaves the queue empty.
        pendingRequest = enqueuedRequest;
        if (enqueuedRequest != null)
        {
            Singleton<ConnectionHandler>.Get.SendNotification(enqueuedRequest);
            enqueuedRequest = null;
        }
    }

    public void JoinRoom(int roomId)
    {
        RoomMsg.JoinRoomRequest msg = new RoomMsg.JoinRoomRequest();
        msg.Id = roomId;
        Join(msg);
        // Reset after Join, so it is skipped when Join throws.
        opponentReady = false;
    }
    
    public void PlayerReady()
    {
        // A ready notification is sent only while in a room.
        if (InRoom)
        {
            Singleton<ConnectionHandler>.Get.SendNotification(new RoomMsg.PlayerReady());
        }
    }

    public bool InRoom => CurrentRoomId != null;

    public void JoinRound()
    {
        // A round can be joined only from inside a room.
        if (!InRoom)
            throw new Exception("Cannot join round.");
        var msg = new RoomMsg.JoinRoundRequest();
        
        Join(msg);
    }

    private void Join(IMessage msg)
    {
        // Sends at once when idle. Behind a pending join it throws; behind a pending leave the
        // join is queued, replacing any earlier queued request.
        if (pendingRequest == null)
        {
            Singleton<ConnectionHandler>.Get.SendNotification(msg);
            pendingRequest = msg;
        }
        else
        {
            if (pendingRequest is RoomMsg.JoinRoomRequest ||
                pendingRequest is RoomMsg.JoinRoundRequest)
                throw new Exception("Another join operation is still in progress");
            enqueuedRequest = msg;
        }
    }

    public void LeaveRoom()
    {
        // Without a current room there is nothing to leave.
        if (CurrentRoomId == null)
            return;
        var msg = new RoomMsg.LeaveRoomRequest();
        if (pendingRequest == null)
        {
            Singleton<ConnectionHandler>.Get.SendNotification(msg);
            // The room is cleared at once, so InRoom turns false and a second LeaveRoom call
            // returns early.
            CurrentRoomId = null;
            pendingRequest = msg;
        }
        else if (pendingRequest is RoomMsg.LeaveRoomRequest)
            enqueuedRequest = null;
        else
            enqueuedRequest = msg;
    }

    public void Update()
    {
        // At most one ping per second while in a room, and the pause countdown is updated on the
        // same tick. For example, rejoinTimeout 30, a pause at 100 and now 112.5 give a timeLeft
        // of 17.5, shown as 17 after the cast.
        if (CurrentRoomId != null && lastPingTime + 1f < Time.realtimeSinceStartup)
        {
            lastPingTime = Time.realtimeSinceStartup;
            Singleton<ConnectionHandler>.Get.SendNotification(new RoomMsg.Ping(), false);

            if (matchPausedTime > 0f)
            {
                float timeLeft = Singleton<Model>.Get.rejoinTimeout
                                 - (Time.realtimeSinceStartup - matchPausedTime);

                if (timeLeft > 0f)
                    Singleton<OpponentConnectionLost>.Get.UpdateTimer((int)timeLeft);
                else
                    Singleton<OpponentConnectionLost>.Get.HidePopup();
            }
        }
    }
}
