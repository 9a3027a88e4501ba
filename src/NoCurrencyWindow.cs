/*
 * Popup shown when the player lacks currency. Start plays a sound for hard currency, picks the
 * header by currency type and passes the texts to the base SimplePopupWindow. The button opens the
 * shop tab and disables itself; three frames later it snaps the shop to the matching currency
 * section and closes. The close path only pops the window.
 */
using System.Collections;
using Com.Dorvoro.Mango.Pvp.Messages;
using UnityEngine;

public class NoCurrencyWindow : SimplePopupWindow
{
    /// <summary>
    /// Stored so that Delay knows which shop section to snap to.
    /// </summary>
    private ECurrencyPack currType;

    public void Start(ECurrencyPack currType)
    {
        Debug.LogWarning("CHECK 2");
        if (currType == ECurrencyPack.HardCurrency) SoundManager.instance.PlaySingle(SoundManager.instance.noHardCurrency, false);
        this.currType = currType;
        var title = string.Empty;
        switch (currType)
        {
            case ECurrencyPack.HardCurrency:
                title = L.Loc("store_insuficient_hc_header");
                break;
            case ECurrencyPack.SoftCurrency:
                title = L.Loc("store_insuficient_sc_header");
                break;
        }

        // The same description key is used for both currency types.
        Start(title, L.Loc("store_insuficient_hc_desc"), L.Loc("button_store"), null);
    }

    protected override void OnClose()
    {
        Singleton<WindowManager>.Get.Pop<NoCurrencyWindow>();
    }

    protected override void OnButtonClick()
    {
        BottomBarView.Get.OnClickShopButton();
        // Blocks repeat clicks while the coroutine waits.
        connector.button.interactable = false;
        connector.StartCoroutine(Delay());
    }

    private IEnumerator Delay()
    {
        // The snap and pop run three frames after the shop button handler, not in the same frame.
        yield return null;
        yield return null;
        yield return null;

        if (currType == ECurrencyPack.HardCurrency)
            MainScreenWindow.Get.ShopScreenView.SnapToHardCurrency();
        else if (currType == ECurrencyPack.SoftCurrency) MainScreenWindow.Get.ShopScreenView.SnapToSoftCurrency();

        Singleton<WindowManager>.Get.Pop<NoCurrencyWindow>();
    }

    public override void OnFinish()
    {
    }

    public override void OnFreeze()
    {
    }

    public override void OnUnfreeze()
    {
    }

    public override void Update()
    {
    }
}
