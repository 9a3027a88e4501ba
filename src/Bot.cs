/*
 * Runs one automated client through login, room join, rounds and leaving, as a state machine
 * driven from two sides. Server callbacks registered in createConnection move the state when
 * messages arrive. Action, which the owner calls every frame, sends pings, counts down a random
 * delay and then performs the step for the current state. A connection error resets the state to
 * START and builds a new connection. Whether the bot catches or loses each fish depends on how its
 * strength compares with its opponent's, which it looks up through BotManager.
 */
using System;
using System.Linq;
using BottleClient;
using Com.Dorvoro.Mango.Pvp;
using Com.Dorvoro.Mango.Pvp.Messages;
using Com.Dorvoro.Roommultiplayer.Messages;
using Google.Protobuf;
using UnityEngine;
using Gameplay;

public class Bot
{
    /// <summary>
    /// States ending in _SENT mean a message has gone out, and the next Action tick after the delay
    /// moves on. WAIT_ states are advanced by server callbacks, except START and WAIT_JOIN_ROOM,
    /// which Action itself handles.
    /// </summary>
    public enum State
    {
        START,
        WAIT_LOGIN_RESPONSE,
        WAIT_JOIN_ROOM,
        WAIT_JOIN_ROOM_RESPONSE,
        WAIT_START_ROUND,
        WAIT_MINI_ROUND_START,
        START_TARGET_SENT,
        CAST_ROD_SENT,
        FISH_LOST_SENT,
        FISH_BITE_SENT,
        FISH_CAUGHT_SENT,
        WAIT_MINI_ROUND_END,
        WAIT_LEAVE_ROOM_RESPONSE
    }

    public ConnectionHandler connection;
    /// <summary>
    /// Stays -1 until OnLoginResponse. GetBot, OnKickOut and OnRoomInfo match players against it.
    /// </summary>
    public long playerId = -1;
    public State currentState {
        get
        {
            return _currentState;
        }
        set
        {
            _currentState = value;
        }
    }
    private State _currentState;
    public double strength;
    /// <summary>
    /// Seconds left before Action may run its state switch. Callbacks and the switch set it to
    /// random values, and while it is positive only connection updates and pings happen.
    /// </summary>
    private float nextActionDelay;
    /// <summary>
    /// Stored in Time.realtimeSinceStartup seconds, to space pings about one second apart.
    /// </summary>
    private float lastPingTime;
    private string authId;
    private int roomId;
    private System.Random random;
    private System.Action<string, int> logger;
    public double Trophies;
    /// <summary>
    /// Set in OnRoomInfo and read when the fish bite step decides between FishLost and FishCaught.
    /// </summary>
    private bool isLoser;
    public int NumMatches;
    /// <summary>
    /// Marks when the join request went out, so OnJoinRoomResponse can log the round-trip time.
    /// </summary>
    private float joinRequestTime;
    public int leagueId;

    /// <summary>
    /// The connection is created right away, but nothing is sent until Action sees it CONNECTED
    /// while in START.
    /// </summary>
    public Bot(string host, ushort port, double strenght, System.Action<string, int> logger)
    {
        this.logger = logger;
        random = new System.Random();
        strength = strenght;
        createConnection(host, port);
    }

    private void createConnection(string host, ushort port)
    {
        connection = new ConnectionHandler();
        MessageCodeMap.Init(Com.Dorvoro.Mango.Pvp.Messages.PvpMessagesReflection.Descriptor);

        var config = new ConnectionConfig()
        {
            host = host,
            port = port,
            isEncrypted = false,
            isProductionServer = false,
            path = "/bottle/8701"
        };
        // Only ERROR is handled. Setting START before rebuilding makes the bot log in again once
        // the new connection reports CONNECTED, and the old connection is disposed first.
        connection.Init(config,
            (prevSt, st) =>
            {
                if (st == BottleClient.BottleClient.State.ERROR)
                {
                    logger.Invoke("CONNECTION ERROR", 3);
                    currentState = State.START;
                    connection.Dispose();
                    createConnection(host, port);
                }
            }, null, null);
        connection.RegisterResponseCallback<StartRoundMessage>(OnStartRound, this);
        connection.RegisterResponseCallback<MiniRoundStart>(OnMiniroundStart, this);
        connection.RegisterResponseCallback<MiniRoundEnd>(OnMiniroundEnd, this);
        connection.RegisterResponseCallback<LeaveRoomResponse>(OnLeaveRoomResponse, this);
        connection.RegisterResponseCallback<EndRoundMessage>(OnEndRound, this);
        connection.RegisterResponseCallback<JoinRoomResponse>(OnJoinRoomResponse, this);
        connection.RegisterResponseCallback<KickedOut>(OnKickOut, this);
        connection.RegisterResponseCallback<ServerErrorResponse>(OnServerError, this);
        connection.RegisterResponseCallback<LeagueUpdate>(OnLeagueUpdate, this);
    }

    private void OnLeagueUpdate(LeagueUpdate msg)
    {
        leagueId = msg.LeagueId;
    }

    private void OnServerError(ServerErrorResponse msg)
    {
        logger.Invoke(msg.Error.Replace('\n', ' '), 3);
    }

    private void OnKickOut(KickedOut msg)
    {
        if (msg.PlayerId == playerId)
        {
            currentState = State.WAIT_LEAVE_ROOM_RESPONSE;
        }
    }

    /// <summary>
    /// Only the first two listed players are compared. A player not owned by BotManager counts as 0
    /// trophies and 0 strength. With strength 3 against an opponent's 5, this bot gets isLoser =
    /// true; with equal strengths both bots get false and both catch. With fewer than two players,
    /// isLoser keeps its previous value.
    /// </summary>
    void OnRoomInfo(RoomInfoResponse msg)
    {
        if (msg.Players.Count > 1)
        {
            var mgr = BotManager.Instance;
            var bot1 = mgr.GetBot(msg.Players[0].Id);
            var bot2 = mgr.GetBot(msg.Players[1].Id);
            var bot1cups = bot1 == null ? 0 : bot1.Trophies;
            var bot2cups = bot2 == null ? 0 : bot2.Trophies;
            logger.Invoke(string.Format("{0} (trophies={1}) vs {2} (trophies={3})", msg.Players[0].Id, bot1cups,
                msg.Players[1].Id, bot2cups), 2);
            double bot1strength = bot1 == null ? 0 : bot1.strength;
            double bot2strength = bot2 == null ? 0 : bot2.strength;
            // The comparison flips depending on which slot holds this bot, so isLoser always means
            // this bot is the weaker one.
            if (msg.Players[0].Id == playerId)
                isLoser = bot1strength < bot2strength;
            else
                isLoser = bot1strength > bot2strength;
        }
    }

    void OnEndRound(EndRoundMessage msg)
    {
        // Once leaving, which a kick-out also triggers, a further EndRound sends no second leave
        // request and is not counted.
        if (currentState == State.WAIT_LEAVE_ROOM_RESPONSE)
            return;
        connection.SendNotification(new LeaveRoomRequest());
        currentState = State.WAIT_LEAVE_ROOM_RESPONSE;
        // Counts rounds that ended while the bot was still in the room.
        NumMatches++;
    }

    void OnLeaveRoomResponse(LeaveRoomResponse obj)
    {
        if (currentState != State.WAIT_LEAVE_ROOM_RESPONSE)
            return;
        currentState = State.WAIT_JOIN_ROOM;
        // A random 0–10 second wait before rejoining spreads the bots' join requests apart.
        nextActionDelay = (float)random.NextDouble() * 10;
    }

    void OnMiniroundEnd(MiniRoundEnd obj)
    {
        // Leaving takes priority, so a late MiniRoundEnd does not pull the bot back into play.
        if (currentState == State.WAIT_LEAVE_ROOM_RESPONSE)
            return;
        currentState = State.WAIT_MINI_ROUND_START;
    }

    void OnMiniroundStart(MiniRoundStart msg)
    {
        // A MiniRoundStart is ignored unless the previous mini-round has finished or the round has
        // just started.
        if (currentState != State.WAIT_MINI_ROUND_START) return;
        currentState = State.START_TARGET_SENT;

        var m = new StartTarget();

        connection.SendNotification(m);
        // Waits 0–2 seconds before Action casts the rod.
        nextActionDelay = UnityEngine.Random.Range(0f, 2);
    }

    private void OnStartRound(StartRoundMessage msg)
    {
        // Accepted only after PlayerReady. Room info is requested to set isLoser, and isLoser
        // changes only when that response arrives.
        if (currentState == State.WAIT_START_ROUND)
        {
            currentState = State.WAIT_MINI_ROUND_START;
            connection.SendRequest<RoomInfoResponse>(new RoomInfoRequest(), OnRoomInfo);
        }
    }

    /// <summary>
    /// Called once per frame by BotManager.Update. connection.Update runs first so callbacks fire
    /// before this frame's step.
    /// </summary>
    public void Action()
    {
        connection.Update();

        // send ping message at intervals
        var stateIsPingable = (new[]
        {
            State.WAIT_START_ROUND,
            State.WAIT_MINI_ROUND_START,
            State.START_TARGET_SENT,
            State.CAST_ROD_SENT,
            State.FISH_LOST_SENT,
            State.FISH_BITE_SENT,
            State.FISH_CAUGHT_SENT,
            State.WAIT_MINI_ROUND_END
        }).Contains(currentState);
        // Pings are limited to in-room states and sent at most about once per second, even while
        // the action delay is still counting.
        if (Time.realtimeSinceStartup - lastPingTime > 1
            && stateIsPingable)
        {
            lastPingTime = Time.realtimeSinceStartup;
            connection.SendNotification(new Com.Dorvoro.Roommultiplayer.Messages.Ping());
        }

        // show some diversity on bot action moments
        nextActionDelay -= Time.deltaTime;
        // The countdown runs in every state, so a delay set by a callback is used up before the
        // next step.
        if (nextActionDelay > 0) return;

        switch (currentState)
        {
            case State.START:
                // Login waits until the connection is established. The state stays START, so the
                // check repeats every frame.
                if (connection.GetState() != BottleClient.BottleClient.State.CONNECTED) return;

                var loginReq = new LoginRequest();
                loginReq.Id = string.Empty;
                loginReq.Name = string.Empty;
                loginReq.GameId = "default";
                loginReq.AppVersionId = Application.version;
                loginReq.Device = LoginWindow.GetDeviceInfo();

                connection.SendRequest<LoginResponse>(loginReq, OnLoginResponse);
                currentState = State.WAIT_LOGIN_RESPONSE;
                break;
            case State.WAIT_LOGIN_RESPONSE:
                break;

            case State.WAIT_JOIN_ROOM:
                // A dev command is sent without a response callback, then the join request. The
                // state moves on at once, and OnJoinRoomResponse takes over.
                var giveGoldReq = new DevCommand();
                giveGoldReq.Command = "addGold";
                giveGoldReq.Param1 = "10000";
                connection.SendRequest<DevCommandResponse>(giveGoldReq);
                joinRequestTime = Time.realtimeSinceStartup;
                var req = new JoinRoomRequest();
                req.Id = 2;
                connection.SendNotification(req);
                
                currentState = State.WAIT_JOIN_ROOM_RESPONSE;
                break;
            case State.WAIT_JOIN_ROOM_RESPONSE:
                break;
            case State.WAIT_START_ROUND:
                break;
            case State.WAIT_MINI_ROUND_START:
                break;
            case State.START_TARGET_SENT:
                var rodCastReq = new CastRod();
                // Cast coordinates are drawn independently in the 0–1 range.
                rodCastReq.X = UnityEngine.Random.Range(0, 1f);
                rodCastReq.Y = UnityEngine.Random.Range(0, 1f);
                connection.SendRequest<CastRodResponse>(rodCastReq);
                currentState = State.CAST_ROD_SENT;
                nextActionDelay = UnityEngine.Random.Range(0f, 0.5f);
                break;
            case State.CAST_ROD_SENT:
                var fishBiteRequest = new FishBite();
                // Requires Model.Get.fishes to be loaded and accuracyBonus to hold at least one
                // entry. A random fish is chosen, and the first bonus key is used.
                var fishKeys = Model.Get.fishes.Keys.ToList();
                var fishKey = fishKeys[random.Next(fishKeys.Count)];
                var anyBonus = Model.Get.accuracyBonus.First().Key;
                fishBiteRequest.FishId = fishKey;
                fishBiteRequest.AccuracyBonus = anyBonus;
                fishBiteRequest.Stars = 1;
                connection.SendNotification(fishBiteRequest);
                currentState = State.FISH_BITE_SENT;
                nextActionDelay = UnityEngine.Random.Range(0.5f, 1f);
                break;
            case State.FISH_BITE_SENT:
                // Weaker bots report a lost fish and stronger ones a caught fish, so the stronger
                // bot in a pair keeps scoring.
                if (isLoser)
                {
                    connection.SendNotification(new FishLost());
                    currentState = State.FISH_LOST_SENT;
                    nextActionDelay = UnityEngine.Random.Range(0f, .5f);
                }
                else
                {
                    var fishCaught = new FishCaught();
                    // random.Next(10) gives 0 to 9 seconds.
                    fishCaught.RemainingSeconds = random.Next(10);
                    connection.SendRequest<FishCaughtResponse>(fishCaught);
                    currentState = State.FISH_CAUGHT_SENT;
                    nextActionDelay = UnityEngine.Random.Range(0f, .5f);
                }

                break;
            // Both result states just move to waiting after their delay. MiniRoundEnd then sends
            // the bot back to WAIT_MINI_ROUND_START.
            case State.FISH_LOST_SENT:
                currentState = State.WAIT_MINI_ROUND_END;
                break;
            case State.FISH_CAUGHT_SENT:
                currentState = State.WAIT_MINI_ROUND_END;
                break;
            case State.WAIT_MINI_ROUND_END:
                break;
        }
    }

    /// <summary>
    /// authId is stored but only read here. playerId becomes the identity used for kicks, room info
    /// and ranking.
    /// </summary>
    void OnLoginResponse(LoginResponse msg)
    {
        authId = msg.Player.AuthId;
        playerId = msg.Player.Id;
        currentState = State.WAIT_JOIN_ROOM;
    }

    /// <summary>
    /// Trophies are refreshed on every join. If the model isn't loaded yet, PlayerReady is
    /// postponed to OnModelResponse and the state stays WAIT_JOIN_ROOM_RESPONSE.
    /// </summary>
    void OnJoinRoomResponse(JoinRoomResponse msg)
    {
        var joinRequestDeltaTime = Time.realtimeSinceStartup - joinRequestTime;
        logger.Invoke("join request time: " + joinRequestDeltaTime, 1);

        Trophies = msg.Player.Trophies;
        // Model.Get is reached statically, so once its fishes are set, later joins by any bot skip
        // the model request.
        if (Model.Get.fishes == null)
        {
            connection.SendRequest<ModelResponse>(new ModelRequest(), OnModelResponse);
            return;
        }

        var readyReq = new PlayerReady();
        connection.SendNotification(readyReq);
        currentState = State.WAIT_START_ROUND;
        return;
    }

    /// <summary>
    /// PlayerReady goes out before the model is parsed. The state then moves to WAIT_START_ROUND so
    /// OnStartRound will accept the round.
    /// </summary>
    private void OnModelResponse(ModelResponse msg)
    {
        var readyReq = new PlayerReady();
        connection.SendNotification(readyReq);
        Model.ParseJson(msg.Model);
        currentState = State.WAIT_START_ROUND;
    }
}
