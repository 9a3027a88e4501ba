/*
 * Boots the client and keeps it running. Start loads the asset bundle setup and message codes,
 * clears the window stack, connects to the configured server and shows the login window. Debug
 * builds also get the server picker and debug tools. ConnectToServer hooks connection-state
 * changes into HandleConnectionStateChange: an ERROR disposes the handler, rebuilds it with the
 * same config and logs in again. Update ticks the connection handler and UI every frame, and ticks
 * the room, chest and shop managers only while the connection is not CONNECTING.
 */
using UnityEngine;
using Com.Dorvoro.Roommultiplayer.Messages;
using static BottleClient.BottleClient;
using AssetBundles;
using Com.Dorvoro.Mango.Pvp.Messages;

public class GameLoop : MonoBehaviour
{
	public const int VERSION_NUMBER = 7;
	
	bool isConnected = false;

	public ConnectionConfig connectionConfig = new ConnectionConfig("game-production.example", 443, true, "/", useEndpointSchemeName: true, urlEscape: true);

	/// <summary>
	/// Assigned only in Start, so Get returns null until this component's Start has run;
	/// ServerOption reaches ConnectToServer through it.
	/// </summary>
	static GameLoop instance;
	public static GameLoop Get
	{
		get
		{
			return instance;
		}
	}

	void Start()
	{
		instance = this;

		AndroidJNIHelper.debug = false;

		string platformFolderForAssetBundles = "/Asset_Bundles/" + Utility.GetPlatformName() + "/";
        AssetBundleManager.SetSourceAssetBundleDirectory(platformFolderForAssetBundles);
		AssetBundleManager.Initialize();

		// The message code map is built from the PvP descriptor before the first connection is
		// opened.
		MessageCodeMap.Init(PvpMessagesReflection.Descriptor);

		Singleton<WindowManager>.Get.Clear();

		// Start connects to the configured server (production unless set otherwise); the server
		// picker connects again with its own config.
		ConnectToServer(connectionConfig);
		
		Singleton<WindowManager>.Get.Push<LoginWindow>().Start();

		// Development tools: the server picker over the login window, the debug panel and the
		// FPS display.
		if (Debug.isDebugBuild)
		{
			Singleton<WindowManager>.Get.Push<SelectServerWindow>().Start();
			new DebugView();
		}
	}

    public void ConnectToServer(ConnectionConfig config)
	{
		// The state callback captures config, so a later ERROR rebuilds the connection against the
		// same server that was chosen here.
		InitConnection(config);
		GlobalManager.instance.powerPlayManager.RegisterResponseCallback();
		FacebookManager.Get.Init();

		// --- Global message callbacks ---
		RegisterGlobalResponseCallbacks();
	}

	private void InitConnection(ConnectionConfig config)
	{
		// Besides the state callback, the handler gets two callbacks: one shows a non-dismissing
		// slow-connection popup and one hides it again.
		Singleton<ConnectionHandler>.Get.Init(config, (prevState, state) => HandleConnectionStateChange(prevState, state, config),
            () => Singleton<ConnectionLost>.Get.ShowPopup("SLOW CONNECTION\nPLEASE WAIT", true),
            () => Singleton<ConnectionLost>.Get.HidePopup()
            );
	}

	private void HandleConnectionStateChange(State prevState, State state, ConnectionConfig config)
    {
		isConnected = true;

		// On ERROR the steps run in order: warn the player, dispose the handler, re-init it with
		// the same config, reset room state, then send a fresh login. When the login reply
		// arrives, a leave-room notification is sent.
		if (state == State.ERROR)
        {
			Singleton<ConnectionLost>.Get.ShowPopup("YOU HAVE DISCONNECTED!\nCHECK YOUR CONNECTION TO REJOIN", false);

			Singleton<ConnectionHandler>.Get.Dispose();

			InitConnection(config);

			LoginRequest request = LoginWindow.CreateLoginRequest();
			
			Singleton<RoomState>.Get.Reset();
			Singleton<ConnectionHandler>.Get.SendRequest(request, (LoginResponse lr) =>
			{
				Singleton<ConnectionHandler>.Get.SendNotification(new LeaveRoomRequest());
			});

			// The window stack returns to the main screen while a match is on (any phase but NONE),
			// unless it is the tutorial.
			if (Singleton<Minigame>.Get.currentPhase != Minigame.EPhase.NONE &&
				!Singleton<TutorialManager>.Get.IsTutorial)
			{
				Singleton<WindowManager>.Get.PopUntil<MainScreenWindow>();
			}


		}
		else if (state == State.CONNECTING && prevState == State.CONNECTED)
		{
			// Only a drop from CONNECTED back to CONNECTING shows the rejoining popup; CONNECTING
			// from any other state shows nothing.
			Singleton<ConnectionLost>.Get.ShowPopup("CONNECTION LOST\nREJOINING ...", true);

		}
		else if (state == State.CONNECTED)
		{
			Singleton<ConnectionLost>.Get.HidePopup();
		}
    }

    private void OnApplicationQuit()
	{
		Singleton<ConnectionHandler>.Get.Dispose();
	}

	void Update()
	{
		// The connection handler is ticked first, ahead of the UI queue and window manager in the
		// same frame.
		Singleton<ConnectionHandler>.Get.Update();

		Singleton<UIQueue>.Get.Update();
		Singleton<WindowManager>.Get.Update();
		if (Debug.isDebugBuild)
		{
			FPSDisplayer.Get.Update();
		}

		// Room, chest and shop updates are skipped for as long as the handler reports CONNECTING.
		if (Singleton<ConnectionHandler>.Get.GetState() != State.CONNECTING)
		{
            Singleton<RoomState>.Get.Update(); ;
			Singleton<ChestsManager>.Get.Update();
			Singleton<ShopManager>.Get.Update();
		}
	}

	void RegisterGlobalResponseCallbacks()
	{
		Singleton<ConnectionHandler>.Get.RegisterResponseCallback<ServerErrorResponse>(OnServerErrorResponse, this);
	}

	/// <summary>
	/// Server errors are only written to the log, wrapped in red rich-text color tags.
	/// </summary>
	private void OnServerErrorResponse(ServerErrorResponse response)
	{
		Debug.Log("<color=red>" + response.Error + "</color>");
	} 
}
