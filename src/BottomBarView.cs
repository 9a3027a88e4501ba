using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// View of the bottom bar.
/// </summary>
public class BottomBarView : ViewBase<BottomBarConnector>, System.IDisposable
{
    #region Static

    /// <summary>
    /// The instance.
    /// </summary>
    public static BottomBarView instance;

    #endregion Static

    /// <summary>
    /// The current button.
    /// </summary>
    private BottomButtonAnimator currentButton;

    /// <summary>
    /// The position.
    /// </summary>
    private Vector3 position;

    /// <summary>
    /// Is the notification already seen.
    /// </summary>
    private bool notificationSeen;

    /// <summary>
    /// The glow's Y position.
    /// </summary>
    private float glowYPosition;

    /// <summary>
    /// Initializes a new instance of the <see cref="BottomBarView"/> class.
    /// </summary>
    public BottomBarView() : base("GUI/MainScreen/BottomBar", ESortLayer.TOP_BAR)
    {
        // instance
        instance = this;
        // The glow is first parked under the home button; the hide animation's end event moves it
        // to whatever position was stored last.
        position = new Vector2(connector.homeButton.transform.parent.localPosition.x, connector.selectedGlow.localPosition.y);
        OnEndHideAnim();

        // Invoking the click here runs before the bar's own listeners are added below, so only
        // listeners already on the button react to this first press.
        connector.homeButton.button.onClick.Invoke();
        currentButton = connector.homeButton;

        // on click events
        connector.homeButton.button.onClick.AddListener(() => OnClickHomeButton());
        // The gear handler is private, so it is reachable only through this listener.
        connector.gearButton.button.onClick.AddListener(() => OnClickGearButton());
        connector.shopButton.button.onClick.AddListener(() => OnClickShopButton());

        // The glow moves only when the hide animation fires its event, so it never jumps while
        // still visible.
        connector.selectedAnimator.GetComponent<AnimationEventWrapper>().onEvent += OnEndHideAnim;
        // Clears any "Idle" trigger left set, so the first "Hide" is not queued behind it.
        connector.selectedAnimator.ResetTrigger("Idle");

        // Registered so that a scene reload can dispose every view and singleton together.
        AllSingletons.singletons.Add(this);
    }

    /// <summary>
    /// Gets the instance of the view.
    /// </summary>
    /// <value>The instance.</value>
    public static BottomBarView Get
    {
        get
        {
            return instance;
        }
    }

    /// <summary>
    /// Start this instance.
    /// </summary>
    public void Start()
    {
        // Start must run after the main screen exists, because it reads MainScreenWindow.Get.
        MainScreenWindow.Get.OnChangeScreenButton(ViewType.Home);

        SetUpgradeNotification(GearManager.Get.AreUpgradesAvailable);
    }

    /// <summary>
    /// Sets the upgrade notification.
    /// </summary>
    /// <param name="value">If set to <c>true</c> show the notification.</param>
    public void SetUpgradeNotification(bool value)
    {
        // The badge must be the first child of the gear button, and its label the first Text
        // beneath it.
        var notification = connector.gearButton.transform.GetChild(0).gameObject;
        var text = notification.GetComponentInChildren<Text>();

        notification.SetActive(value);
        // The count is written even while the badge is hidden, so the label is current when it
        // next shows.
        text.text = GearManager.Get.HowManyUpgradesAreAvailable.ToString();
    }

    /// <summary>
    /// Called when clicking on the Home button.
    /// </summary>
    public void OnClickHomeButton()
    {
        // Pressing the tab that is already shown does nothing, so its animations are not replayed.
        if (MainScreenWindow.Get.HomeScreenView.Visible)
        {
            return;
        }

        // Only X follows the button; Y keeps the glow's current height.
        var pos = new Vector2(connector.homeButton.transform.parent.localPosition.x, connector.selectedGlow.localPosition.y);
        ChangeSelectionPosition(pos);
        currentButton = connector.homeButton;
        MainScreenWindow.Get.OnChangeScreenButton(ViewType.Home);
    }

    /// <summary>
    /// Called when clicking on the Gear button.
    /// </summary>
    private void OnClickGearButton()
    {
        if (MainScreenWindow.Get.GearScreenView.Visible)
        {
            return;
        }

        var pos = new Vector2(connector.gearButton.transform.parent.localPosition.x, connector.selectedGlow.localPosition.y);
        ChangeSelectionPosition(pos);
        currentButton = connector.gearButton;
        MainScreenWindow.Get.OnChangeScreenButton(ViewType.Gear);
    }

    /// <summary>
    /// Called when clicking on the Shop button.
    /// </summary>
    public void OnClickShopButton()
    {
        if (MainScreenWindow.Get.ShopScreenView.Visible)
        {
            return;
        }

        var pos = new Vector2(connector.shopButton.transform.parent.localPosition.x, connector.selectedGlow.localPosition.y);
        ChangeSelectionPosition(pos);
        currentButton = connector.shopButton;
        MainScreenWindow.Get.OnChangeScreenButton(ViewType.Shop);
    }

    /// <summary>
    /// Unselects the buttons.
    /// </summary>
    public void Unselect()
    {
        if (currentButton != null)
        {
            currentButton.Unselect();
        }
        currentButton = null;

        // Three screen widths to the right puts the glow well outside the bar without hiding its
        // object.
        position.x = Screen.width * 3;
        connector.selectedGlow.localPosition = position;
    }

    /// <summary>
    /// Changes the selection position.
    /// </summary>
    /// <param name="position">The position.</param>
    private void ChangeSelectionPosition(Vector3 position)
    {
        if (currentButton != null)
        {
            currentButton.Unselect();
        }

        // The new position is only stored here and is applied when the hide animation ends.
        this.position = position;

        connector.selectedAnimator.SetTrigger("Hide");
    }

    /// <summary>
    /// Refresh the glow position after the end of the hide animation of it.
    /// </summary>
    private void OnEndHideAnim()
    {
        connector.selectedGlow.localPosition = position;
    }

    /// <summary>
    /// Dispose this instance.
    /// </summary>
    public override void Dispose()
    {
        base.Dispose();
        // Clears the static reference so Get returns null until a new bar is built.
        instance = null;
    }
}
