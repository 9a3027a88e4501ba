/*
 * Scene-level MonoBehaviour reached through the static instance, holding references to other
 * managers and the feature flags. It finds and caches the named cameras and the canvas scaler on
 * first use. Every frame it ticks the stats manager and captures a screenshot when S is pressed.
 * It also notifies the server when the app pauses or resumes.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


using Assets.Code.Analytics;
using Facebook.Unity;
using Com.Dorvoro.Mango.Pvp.Messages;
using Newtonsoft.Json;
using Object = UnityEngine.Object;
using UnityEngine.Rendering;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;

public class GlobalManager : MonoBehaviour {
	public static GlobalManager instance;
    
    public PowerplayManager powerPlayManager;

	public ColorController colorController     = null;
	public ParticlesController particleController = null;
	public SpriteController spriteController     = null;

    public Shader blurShader;

    public PurchaseManager purchaseManager;
    public SoundManager soundManager;

    public AppsFlyerAnalytics appsFlyer;

    public Features features;

    private string supportEmail;

    [HideInInspector]
	public DebugConnector debug;

    private Camera uiCamera;
    private Camera lensCamera;
    private CanvasScaler canvasScaler;

    private Dictionary<string, int> screenshots = new Dictionary<string, int>();

    /// <summary>
    /// Only the first instance to wake is stored; later ones keep running but cannot be reached
    /// through instance.
    /// </summary>
    void Awake() {
		if (instance == null) {
			instance                  = this;
		}
		
	}

    public static String SupportEmail {
        get { return L.Loc("support_email"); }
    }

    /// <summary>
    /// Found by object name on first use and then cached. Unity's null check makes it search again
    /// if the cached camera was destroyed.
    /// </summary>
    public Camera UICamera {
        get {
            if (uiCamera == null) {
                uiCamera = GameObject.Find("UICamera").GetComponent<Camera>();
            }
            return uiCamera;
        }
    }

    public Camera LensCamera {
        get {
            if (lensCamera == null) {
                lensCamera = GameObject.Find("LensCamera").GetComponent<Camera>();
            }
            return lensCamera;
        }
    }

    public CanvasScaler CanvasScaler {
        get {
            if (canvasScaler == null) {
                canvasScaler = GameObject.Find("Canvas").GetComponent<CanvasScaler>();
            }
            return canvasScaler;
        }
    }

    public GameHudWindow GameHUD {
        get { return Singleton<WindowManager>.Get.GetWindow<GameHudWindow>(); }
    }

    public TutorialHudWindow TutorialGameHUD
    {
        get { return Singleton<WindowManager>.Get.GetWindow<TutorialHudWindow>(); }
    }

    /// <summary>
    /// Floors to the given number of decimal places: 3.14159 at precision 2 becomes 314.159, floors
    /// to 314, then divides back to 3.14. Ceil does the same rounding upward.
    /// </summary>
    public double Floor(double number, int precision) {
        return Math.Floor(number * Math.Pow(10, precision)) / Math.Pow(10, precision);
    }
    public double Ceil(double number, int precision) {
        return Math.Ceiling(number * Math.Pow(10, precision)) / Math.Pow(10, precision);
    }

    void Update () {
	    Singleton<StatsManager>.Get.Update();

	    // Each file is named by the top window's string plus a per-window counter, so repeated
	    // captures of one window don't overwrite each other.
	    if (Input.GetKeyDown(KeyCode.S)) {
	        String window = Singleton<WindowManager>.Get.Peek().ToString();
	        if (!screenshots.ContainsKey(window)) {
	            screenshots[window] = 0;
	        }
            Application.CaptureScreenshot("c:/lockits/" + window + screenshots[window] + ".png");
	        screenshots[window]++;
	    }
	}

    void OnApplicationFocus( bool focus ){
    }

    void OnApplicationPause(bool pauseStatus) {
        // Skipped until the message codes are initialized.
        if (MessageCodeMap.isInitialized) {
            ApplicationPause notification = new ApplicationPause {IsPaused = pauseStatus};
            Singleton<ConnectionHandler>.Get.SendNotification(notification, true);
        }
    }
}
