/*
 * Owns the main menu: it creates the top and bottom bars, builds the gear, home, shop, room
 * selection and ranking views on first access, and switches between them in OnChangeScreenButton.
 * That method hides the old screen, picks the new one, sets the top bar animation, bottom bar
 * selection and background, then shows the new screen. A static instance lets other views reach
 * it; building a second window disposes the existing bars first. Only the first construction ends
 * the load time measurement and sets up the social login, whose conflict popup can disconnect and
 * reload the scene.
 */
using UnityEngine;
using Com.Dorvoro.Roommultiplayer.Messages;

/// <summary>
/// The main screen window.
/// </summary>
public class MainScreenWindow : AWindow<MainScreenConnector>
{
    /// <summary>
    /// The gear view.
    /// </summary>
    private GearScreenView gearScreenView;

    /// <summary>
    /// The home view.
    /// </summary>
    private HomeScreenView homeScreenView;

    /// <summary>
    /// The shop view.
    /// </summary>
    private ShopScreenView shopScreenView;

    /// <summary>
    /// The room selection screen.
    /// </summary>
    private RoomSelectionView roomSelectionView;

    private RankingWindow rankingWindow;

    /// <summary>
    /// The current screen.
    /// </summary>
    public IMainScreenElement currentScreen;

    /// <summary>
    /// The instance.
    /// </summary>
    public static MainScreenWindow instance;

    /// <summary>
    /// Should show the room unlock animation.
    /// </summary>
    public bool showRoomUnlock;

    /// <summary>
    /// Initializes a new instance of the <see cref="MainScreenWindow"/> class.
    /// </summary>
    public MainScreenWindow() : base("GUI/MainScreen/MainScreen", ESortLayer.MAIN)
    {
        // A non-null instance means a main screen was built before, so its bars still exist.
        bool isInMainScreenAlready = instance != null;

        if (isInMainScreenAlready)
        {
            // done so that the multiple singletons are killed properly (Dispose), otherwise they're all instantiated again
            TopBarView.Get.Dispose();
            TopBarView.instance = null;

            BottomBarView.Get.Dispose();
            BottomBarView.instance = null;
        }

        instance = this;
        // The new bars replace any disposed above and set their own static instances.
        new TopBarView();
        new BottomBarView();

        // Scales the background by the inverse of the canvas scale, e.g. a canvas scale of 0.5
        // gives 2, cancelling the canvas scaling, and moves it to the world origin.
        connector.background.transform.localScale = Vector3.one * (1 / FindObjectOfType<MainCanvas>().transform.localScale.x);
        connector.background.transform.position = Vector3.zero;

        if (!isInMainScreenAlready)
        {
            Singleton<StatsManager>.Get.End("game_load_time");

            SocialManager.Get.Init((response) =>
            {
                // On conflict, the popup's first action stores the AuthId, disconnects, clears
                // connection callbacks, reloads the active scene and disposes and clears every
                // registered singleton; the second connects the social account. LoadScene takes
                // effect on the next frame, so the disposal runs before the scene changes.
                Singleton<WindowManager>.Get.Push<AccountConflictPopup>().Start(response.PlayerName,
                () =>
                {
                    // We have AuthId only when disconnected deliberately.
                    PlayerPrefs.SetString(Constants.AUTH_ID, response.AuthId);

                    Singleton<ConnectionHandler>.Get.SendRequest<DisconnectResponse>(new Disconnect(), (resp) =>
                    {
                        ConnectionHandler.ClearAsyncCallbacks();
                        Singleton<ConnectionHandler>.Get.Dispose();
                        UnityEngine.SceneManagement.SceneManager.LoadScene(UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
                        AllSingletons.singletons.ForEach(s => s.Dispose());
                        AllSingletons.singletons.Clear();
                    });
                },
                () =>
                {
                    SocialManager.Get.DoConnectSocial();
                });
            });
        }

        Singleton<UnlocksManager>.Get.OnRoomUnlocked += OnRoomUnlocked;
        Singleton<UIQueue>.Get.IsEnabled = true;

        // Registered so the conflict reload disposes this window too.
        AllSingletons.singletons.Add(this);
    }

    /// <summary>
    /// Gets the view.
    /// </summary>
    /// <value>The view.</value>
    public GearScreenView GearScreenView
    {
        get
        {
            // Reading the property builds the view if needed, so any access, even a comparison,
            // creates it.
            return gearScreenView ?? (gearScreenView = new GearScreenView(connector.transform));
        }
    }

    /// <summary>
    /// Gets the view.
    /// </summary>
    /// <value>The view.</value>
    public HomeScreenView HomeScreenView
    {
        get
        {
            return homeScreenView ?? (homeScreenView = new HomeScreenView(connector.transform));
        }
    }

    /// <summary>
    /// Gets the view.
    /// </summary>
    /// <value>The view.</value>
    public ShopScreenView ShopScreenView
    {
        get
        {
            return shopScreenView ?? (shopScreenView = new ShopScreenView(connector.transform));
        }
    }

    /// <summary>
    /// Gets the view.
    /// </summary>
    /// <value>The view.</value>
    public RoomSelectionView RoomSelectionView
    {
        get
        {
            return roomSelectionView ?? (roomSelectionView = new RoomSelectionView(connector.transform));
        }
    }

    public RankingWindow RankingWindow
    {
        get
        {
            return rankingWindow ?? (rankingWindow = new RankingWindow(connector.transform));
        }
    }

    /// <summary>
    /// Gets the current instance.
    /// </summary>
    /// <value>The instance.</value>
    public static MainScreenWindow Get
    {
        get
        {
            return instance;
        }
    }

    /// <summary>
    /// Called when the room is unlocked.
    /// </summary>
    private void OnRoomUnlocked()
    {
        UIQueue.Get.AddElement(UIQueueElementType.FISHERY_UNLOCK, () =>
        {
            OnChangeScreenButton(ViewType.Room);
            // Uses the field, which the Room switch just filled through the RoomSelectionView
            // property.
            roomSelectionView.ShowRoomUnlockAnimation();
        });
    }

    /// <summary>
    /// Called when changing the screen through the button.
    /// </summary>
    /// <param name="viewType">The view type.</param>
    public void OnChangeScreenButton(ViewType viewType)
    {
        // The old screen is hidden before currentScreen changes.
        if (currentScreen != null)
        {
            currentScreen.IsVisible = false;
        }

        // These reads build any of the three views not yet created, so the first screen change
        // builds gear, shop and ranking. Leaving one of them unhides the top bar they hide.
        if (currentScreen == GearScreenView || currentScreen == ShopScreenView || currentScreen == RankingWindow)
        {
            TopBarView.Get.UnhideAnimation();
        }

        switch (viewType)
        {
            case ViewType.Gear:
                currentScreen = GearScreenView;
                TopBarView.Get.HideAnimation();
                break;

            case ViewType.Home:
                currentScreen = HomeScreenView;
                // The bottom bar's home button is selected here too, so calls not coming from that
                // button, such as BottomBarView.Start, also mark it.
                BottomBarView.instance.connector.homeButton.Select();
                break;

            case ViewType.Room:
                currentScreen = RoomSelectionView;
                break;

            case ViewType.Ranking:
                currentScreen = RankingWindow;
                TopBarView.Get.HideAnimation();
                break;

            case ViewType.Shop:
                currentScreen = ShopScreenView;
                TopBarView.Get.HideAnimation();
                break;

            // None and None_Bg both leave no screen shown; they differ only in the background.
            case ViewType.None:
            case ViewType.None_Bg:
                currentScreen = null;
                break;
        }

        if (currentScreen != null)
        {
            currentScreen.IsVisible = true;
        }

        // Room and Ranking have no bottom bar button, so the selection is cleared and the glow
        // moved off screen, e.g. x becomes 3240 on a 1080-wide screen.
        if (viewType == ViewType.Room || viewType == ViewType.Ranking)
        {
            BottomBarView.instance.Unselect();
        }

        // The background shows for Home, Room, Ranking, None_Bg and Collection and is hidden for
        // Gear, Shop and None.
        var showBackground = viewType == ViewType.Home || viewType == ViewType.Room || viewType == ViewType.Ranking || viewType == ViewType.None_Bg || viewType == ViewType.Collection;

        connector.background.SetActive(showBackground);
    }

    public override void OnFinish()
    {
        // Drops the top bar's registered connection callbacks when the window finishes.
        Singleton<ConnectionHandler>.Get.UnregisterAllCallbacks(TopBarView.Get);
    }

    public override void OnFreeze()
    {
        // The UI queue is disabled on freeze and re-enabled on unfreeze and at construction, so
        // queued elements such as the room unlock wait meanwhile.
        Singleton<UIQueue>.Get.IsEnabled = false;
    }

    public override void OnUnfreeze()
    {
        // send player message to evaluate rank up
        Singleton<ConnectionHandler>.Get.SendRequest<PlayerMessage>(new Com.Dorvoro.Roommultiplayer.Messages.PlayerRequest(), null);

        // The arrow uses whatever delta LeaguesManager holds at this moment.
        HomeScreenView.SetLeagueArrow();
        Singleton<UIQueue>.Get.IsEnabled = true;
    }

    public override void Update()
    {
        // While visible, both bars are shown whenever a screen is set, the connection lost popup
        // is hidden and showRoomUnlock is reset, every frame.
        if (Visible)
        {
            if (currentScreen != null)
            {
                TopBarView.Get.Visible = true;
                BottomBarView.Get.Visible = true;
            }

            OpponentConnectionLost.Get.HidePopup();
            if (RankingWindow != null)
            {
                RankingWindow.Update();
            }
            showRoomUnlock = false;
        }

        if (GearScreenView != null)
        {
            // The gear view is updated every frame, whether or not this window is visible.
            GearScreenView.Update();
        }
    }

    public override void Dispose()
    {
        base.Dispose();
        // With instance cleared, the next construction counts as the first and runs the first-time
        // setup again.
        instance = null;
    }
}
