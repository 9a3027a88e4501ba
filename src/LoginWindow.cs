/*
 * Runs the startup handshake. Start sends a login request. The response sets up the player, stores
 * the returned auth id for the next login and starts loading the game model, over HTTP or over the
 * connection depending on config. Once the model is parsed, the window manager and UI queue are
 * initialised, an optional GDPR popup is shown, and an init request follows. The init response
 * either forces an app update and closes the connection, or initialises the game's managers from
 * its sections.
 */
using System.Collections;
using Com.Dorvoro.Mango.Pvp.Messages;
using Com.Dorvoro.Roommultiplayer.Messages;
using UnityEngine;
using UnityEngine.Networking;
using GUI;

public class LoginWindow : AWindow<LoginConnector>
{
    public LoginWindow() : base("GUI/Login/LoginWindow", ESortLayer.MAIN)
    {
        hasBlend = false;
    }

    public void Start()
    {
        SendLoginRequest();
    }

    public static LoginRequest CreateLoginRequest()
    {
        // The auth id stored by the previous login identifies the account; the name is also read
        // from PlayerPrefs.
        LoginRequest loginRequest = new LoginRequest
        {
            Id = PlayerPrefs.GetString(Constants.AUTH_ID),
            Name = PlayerPrefs.GetString("PlayerName"),
            GameId = "default",
            AppVersionId = Application.version,
            Device = GetDeviceInfo(),
            Os = SystemInfo.operatingSystem,
            OsType = GetOperatingSystemType()
        };
        return loginRequest;
    }

    public static string GetOperatingSystemType()
    {
        // Returns the same string on every platform; the actual OS description is sent in Os.
        return "android";
    }

    public static LoginRequest.Types.Device GetDeviceInfo()
    {
        // A hardware and screen snapshot attached to every login request.
        return new LoginRequest.Types.Device
        {
            DeviceModel = SystemInfo.deviceModel,
            GraphicsMemorySize = SystemInfo.graphicsMemorySize,
            GraphicsShaderLevel = SystemInfo.graphicsShaderLevel,
            ProcessorCount = SystemInfo.processorCount,
            ProcessorFrequency = SystemInfo.processorFrequency,
            SystemMemorySize = SystemInfo.systemMemorySize,
            ScreenWidth = Screen.width,
            ScreenHeight = Screen.height,
            DeviceUniqueIdentifier = SystemInfo.deviceUniqueIdentifier
        };
    }

    private void SendLoginRequest()
    {
        LoginRequest req = CreateLoginRequest();
        Singleton<ConnectionHandler>.Get.SendRequest<LoginResponse>(req, OnLoginResponse);
    }

    private void OnLoginResponse(LoginResponse msg)
    {
        Singleton<Player>.Get.Init(msg.Player);
        
        // The player id and the registration flag are passed to AppsFlyer's login.
        GlobalManager.instance.appsFlyer.Login(
            (msg.Player.Id).ToString(),
            msg.Registration
        );
        
        // Saved so that CreateLoginRequest sends it on the next launch.
        PlayerPrefs.SetString(Constants.AUTH_ID, msg.Player.AuthId);
        // The model request runs as a coroutine hosted on GlobalManager.
        GlobalManager.instance.StartCoroutine(ModelRequest(msg));
        OneSignalManager.instance.SendId();
    }

    private IEnumerator ModelRequest(LoginResponse msg)
    {
        if (Singleton<ConnectionHandler>.Get.config.httpModel)
        {
            string modelPath = msg.ModelUrl;
            if (Singleton<ConnectionHandler>.Get.config.isProductionServer)
            {
                modelPath = msg.ModelUrl.Substring(msg.ModelUrl.IndexOf('/'));
            }

            string modelUrl = "https://";
            modelUrl += Singleton<ConnectionHandler>.Get.config.host + modelPath;
            using (UnityWebRequest www = new UnityWebRequest(modelUrl, "POST")) {
                www.SetRequestHeader("Content-Type", "application/json");
                www.downloadHandler = new DownloadHandlerBuffer();
                // The POST body is a fixed JSON call with method get and empty params.
                www.uploadHandler = new UploadHandlerRaw(System.Text.Encoding.UTF8.GetBytes("{\"method\":\"get\",\"params\":{}}"));
                yield return www.Send();
     
                // On a download error the error is logged and the download is started again a
                // second later, so init is sent once the model arrives.
                if(www.isError) {
                    Debug.LogError("Can't load model: "+www.error);
                    yield return new WaitForSeconds(1);
                    GlobalManager.instance.StartCoroutine(ModelRequest(msg));
                }
                else {
                    Model.ParseHttpJson(www.downloadHandler.data);
                    OnModelLoaded();
                }            
            }
        }
        else
        {
            // Without HTTP, the model arrives as a ModelResponse over the connection and is parsed
            // from JSON.
            Singleton<ConnectionHandler>.Get.SendRequest<ModelResponse>(new ModelRequest(), (m) =>
            {
                Debug.Log("Model received");
                Model.ParseJson(m.Model);
                OnModelLoaded();
            });
        }
    }

    private void OnModelLoaded()
    {
        // The window manager and UI queue are set up here, before any popup such as the GDPR one
        // is pushed.
        Singleton<WindowManager>.Get.Init(new Blend());
        Singleton<UIQueue>.Get.Init();

        // The GDPR popup appears only if the model enables it and the seen flag is still 0. It
        // receives SendInitRequest as its callback, so init waits for it.
        if (Singleton<Model>.Get.gdprPopupEnabled && PlayerPrefs.GetInt(Constants.GDPR_SEEN, 0) == 0)
        {
            Singleton<WindowManager>.Get.Push<GDPRPopup>().Start(SendInitRequest);
        }
        else
        {
            SendInitRequest();
        }
    }

    private void SendInitRequest()
    {
        InitRequest initRequest = new InitRequest();
        initRequest.Version = 7;
        Singleton<ConnectionHandler>.Get.SendRequest<InitResponse>(initRequest, OnInitResponse);
    }

    private void OnInitResponse(InitResponse msg)
    {
        // An outdated client gets the forced-update popup and the connection is disposed; nothing
        // below runs.
        if (msg.UpdateNeeded)
        {
            Singleton<WindowManager>.Get.Push<ForcedUpdatePopup>().Start();
            Singleton<ConnectionHandler>.Get.Dispose();
            return;
        }

        // Each manager is initialised from its section of the response; RoomState also receives
        // any match to rejoin.
        Singleton<StatsManager>.Get.Init();
        Singleton<UnlocksManager>.Get.Init(msg.Unlocks);
        Singleton<ChestsManager>.Get.Init(msg.Chests);
        Singleton<GearManager>.Get.Init(msg.Gear);
        GlobalManager.instance.powerPlayManager.Init(msg.PowerplayUpdate);
        Singleton<ShopManager>.Get.Init(msg.Shop);
        Singleton<LeaguesManager>.Get.Init(msg.League);
        Singleton<OfferPackManager>.Get.Init(msg.OfferPacks);
        Singleton<RoomState>.Get.Init(msg.MatchRejoin);
        // A player request is sent with no callback.
        Singleton<ConnectionHandler>.Get.SendRequest<PlayerMessage>(new PlayerRequest(), null);
        MangoMaskedGraphic.UICamera = GlobalManager.instance.UICamera;
        GlobalManager.instance.purchaseManager.Init();
        
    }

    public override void Update()
    {
    }

    public override void OnFreeze()
    {
    }

    public override void OnUnfreeze()
    {
    }

    public override void OnFinish()
    {
    }
}
