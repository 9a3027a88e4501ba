/*
 * Runs the top bar showing avatar, trophies and currencies. Get recreates the static instance when
 * it is missing or its view is gone, and each new bar subscribes to Player.OnChange to refresh its
 * labels. The add-coin and add-gem buttons set a snap flag and open the shop. After two frames
 * they snap the shop to the matching currency section and clear the flag.
 */
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.Events;
using System.Collections;

using Com.Dorvoro.Roommultiplayer.Messages;
using System.Collections.Generic;
using Com.Dorvoro.Mango.Pvp.Messages;

public class TopBarView : ViewBase<TopbarConnector>
{
    public static TopBarView instance;
    private AnimatorTransitionInfo currentTransition;

    /// <summary>
    /// Read by ShopScreenView.IsVisible; while either flag is true, the shop skips resetting its
    /// scroll to the top.
    /// </summary>
    public bool snapToHC;
    public bool snapToSC;

    public TopBarView() : base("GUI/MainScreen/TopBar", ESortLayer.TOP_BAR)
    {
        instance = this;

        connector.playAnimationSample.Init();

        connector.settingsButton.onClick.AddListener(OnSettingsClick);
        connector.profileButton.onClick.AddListener(OnProfileClick);

        connector.addGold.InjectedInstance.GetComponentInChildren<Button>().onClick.AddListener(new UnityAction(()=>
        {
            snapToSC = true;

            BottomBarView.Get.OnClickShopButton();
            connector.StartCoroutine(DelaySC());
        }));

        connector.addGems.InjectedInstance.GetComponentInChildren<Button>().onClick.AddListener(new UnityAction(()=>
        {
            snapToHC = true;

            BottomBarView.Get.OnClickShopButton();
            connector.StartCoroutine(DelayHC());
        }));

        Singleton<Player>.Get.OnChange += OnPlayerChange;
        Refresh();
    }

    public static TopBarView Get
    {
        get
        {
            // A null view also triggers a rebuild, so callers never get a bar whose UI is gone.
            if (instance == null || instance.view == null)
            {
                instance = new TopBarView();
            }

            return instance;
        }
    }

    private IEnumerator DelaySC()
    {
        // Two frames pass between opening the shop and snapping, and the flag stays set
        // throughout.
        yield return null;
        yield return null;

        MainScreenWindow.Get.ShopScreenView.SnapToSoftCurrency();

        snapToSC = false;
    }

    private IEnumerator DelayHC()
    {
        yield return null;
        yield return null;

        MainScreenWindow.Get.ShopScreenView.SnapToHardCurrency();

        snapToHC = false;
    }

    private void OnProfileClick()
    {
        Singleton<WindowManager>.Get.Push<ProfileWindow>().Start(Singleton<Player>.Get.playerID);
    }

    private void OnPlayerChange(Player plr)
    {
        // A stale bar, such as one replaced by Get, unsubscribes itself on the next change rather
        // than when it is destroyed.
        if (view == null)
        {
            Singleton<Player>.Get.OnChange -= OnPlayerChange;
            return;
        }

        Refresh();
    }

    private void OnSettingsClick()
    {
        Singleton<WindowManager>.Get.Push<SettingsWindow>().Start();
    }

    public void Refresh()
    {
        Player plr = Singleton<Player>.Get;
        connector.trophies.text = plr.trophies.ToString();

        // Shows the default avatar until OnAvatarGet delivers the player's own image.
        connector.avatar.sprite = GlobalManager.instance.spriteController.defaultAvatar;
        FacebookManager.Get.GetMyAvatar(OnAvatarGet);

        connector.gold.text = plr.softCurrency.ToString();
        connector.gems.text = plr.hardCurrency.ToString();
    }

    private void OnAvatarGet(string id, Sprite image)
    {
        connector.avatar.material = null;

        connector.avatar.sprite = image;
    }

    public void HideAnimation()
    {
        connector.playAnimationSample.PlayForward();
    }

    public void UnhideAnimation()
    {
        connector.playAnimationSample.PlayBackward();
    }
}
