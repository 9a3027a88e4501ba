/*
 * Popup that shows a chest's contents through ChestInfo in one of three EChestPopupType modes:
 * Unlock, SkipOpen or Buy. Start records the model, duel chest index and mode, wires the mode's
 * buttons and calls RefreshBottomPart, which Update calls again every frame. That repeated call
 * keeps the unlock controls and the remaining time current while the popup is open. Buy and
 * instant open check the player's HC first; if it is short, they show NoCurrencyWindow instead of
 * acting.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using Com.Dorvoro.Mango.Pvp.Messages;

public class ChestPopup : AWindow<ChestPopupConnector> {

	private ChestModel chestModel;

	// index in ChestsManager.duelChests array
	private int duelChestIndex;

	private EChestPopupType popupType;

public ChestPopup() : base("GUI/Gatcha/ChestPopup", ESortLayer.POPUP) {
		// Drawn as a popup over the current screen rather than as a full-screen window.
		isFullScreen = false;
}

public void Start(ChestModel chestModel, int duelChestIndex, EChestPopupType popupType) {

    this.chestModel = chestModel;
    this.duelChestIndex = duelChestIndex;
    this.popupType = popupType;

    connector.chestInfo.Fill(chestModel);

    connector.closeBtn.onClick.AddListener(OnClose);

    // Each mode's panel and buttons are visible only in that mode; RefreshBottomPart may later
    // swap the Unlock ones.
    connector.anotherUnlockInProgressPanel.SetActive(popupType == EChestPopupType.Unlock);
    connector.unlockButton.gameObject.SetActive(popupType == EChestPopupType.Unlock);

    connector.skipOpenPanel.SetActive(popupType == EChestPopupType.SkipOpen);

    connector.buyButton.gameObject.SetActive(popupType == EChestPopupType.Buy);

    switch (popupType) {
        case EChestPopupType.SkipOpen: {
            connector.instantOpenButton.onClick.SetListener(OnInstantOpen);
            break;
        }

        case EChestPopupType.Buy: {
            connector.shopPriceText.text = chestModel.shopPrice.ToString();
            // ShopManager colors the price text by whether the player can afford
            // chestModel.shopPrice.
            ShopManager.Get.ColorInsufficentHCText(connector.shopPriceText, chestModel.shopPrice);
            connector.buyButton.onClick.AddListener(OnBuyButton);
            break;
        }
    }

    this.RefreshBottomPart();
}

private void OnClose() {
    WindowManager.Get.Pop<ChestPopup>();
}

/// <summary>
/// The popup closes before the next window is pushed. isPurchased and notifyServer are both true,
/// so the first tap in ChestOpeningWindow calls BuyChest for the shop chest matched by id.
/// </summary>
private void OnBuyButton() {
    OnClose();

    if (Player.Get.HasEnoughHC(chestModel.shopPrice)) {
        Chest shopChest =
            ShopManager.Get.shopChests.Find(ch => ch.Id == chestModel.id);
        var chestOpening = WindowManager.Get.Push<ChestOpeningWindow>();
        chestOpening.Start(shopChest, 0.3f, true, true);
    } else {
        WindowManager.Get.Push<NoCurrencyWindow>().Start(ECurrencyPack.HardCurrency);
    }
}

/// <summary>
/// Asks ChestsManager to start opening the duel chest at the stored index, then closes.
/// </summary>
private void OnUnlockButtonClick() {
    Chest duelChest = ChestsManager.Get.duelChests[duelChestIndex];
    ChestsManager.Get.OpenChest(duelChest);
    // close this window
    OnClose();
}

public override void OnFinish() {}

public override void OnFreeze() {}

public override void OnUnfreeze() {}

private void RefreshBottomPart() {
    // A duelChestIndex of -1 has no entry in duelChests, so there is nothing to refresh.
    if (this.duelChestIndex == -1) {
        // tournament chest, we don't need to do anything
        return;
    }

	ChestsManager chestManager = ChestsManager.Get;
    Chest duelChest = chestManager.duelChests[this.duelChestIndex];

    switch (this.popupType) {
        case EChestPopupType.Unlock: {
            // unlocking chest
            if (!chestManager.duelChestOpenTime.HasValue
                || chestManager.duelChestOpenTime.Value - Time.realtimeSinceStartup <= 0
                || (duelChest != null && !duelChest.IsOpening)) {
                    if (!chestManager.IsAnotherChestOpening(duelChestIndex)) {
                        // standard open button
                        connector.unlockTimeText.text = GuiUtils.timeDiffToStr(chestModel.openTimeSeconds);
                        connector.unlockButton.onClick.SetListener(OnUnlockButtonClick);
                        connector.anotherUnlockInProgressPanel.SetActive(false);
                        connector.unlockButton.gameObject.SetActive(true);
                    } else {
                        // "You can't unlock now X is unlocking" panel
                        connector.anotherUnlockInProgressPanel.SetActive(true);
                        connector.unlockButton.gameObject.SetActive(false);
                        connector.anotherUnlockInProgressButton.onClick.SetListener(OnInstantOpen);
                        connector.instantOpenPriceText.text = chestModel.instantOpenPrice.ToString();
                        ShopManager.Get.ColorInsufficentHCText(connector.instantOpenPriceText, chestModel.instantOpenPrice);
                    }
            }
            break;
        }

        case EChestPopupType.SkipOpen: {
            // The remaining seconds are the open time minus realtimeSinceStartup, truncated to
            // int. Example: an open time of 500.7 at 380.2 gives 120.
            if (chestManager.duelChestOpenTime != null && chestManager.duelChestOpenTime > 0) {
                connector.unlockingTimeText.text = GuiUtils.timeDiffToStr(
                    (int)(chestManager.duelChestOpenTime.Value - Time.realtimeSinceStartup)
                );
            } else {
                connector.unlockingTimeText.text = L.Loc("main_chest_ready");
            }

            // The skip price comes from GetDuelChestInstantOpenPrice, whereas the Unlock branch
            // shows chestModel.instantOpenPrice.
            connector.skipOpenPriceText.text = ChestsManager.Get.GetDuelChestInstantOpenPrice().ToString();
            ShopManager.Get.ColorInsufficentHCText(connector.skipOpenPriceText,
                ChestsManager.Get.GetDuelChestInstantOpenPrice());
            break;
        }
    }
}

private void OnInstantOpen() {
    if (!Player.Get.HasEnoughHC(ChestsManager.Get.GetDuelChestInstantOpenPrice())) {
        // close this popup
        OnClose();
        // and show that the player doesn't have enough
        WindowManager.Get.Push<NoCurrencyWindow>().Start(ECurrencyPack.HardCurrency);
    } else {
        // The affordability check above uses the same GetDuelChestInstantOpenPrice value that
        // SkipOpen displays.
        ChestsManager.Get.InstantChestOpen(duelChestIndex);
        // close this window
        OnClose();
    }
}

/// <summary>
/// Runs every frame, so the countdown and unlock state stay current.
/// </summary>
public override void Update() {
    this.RefreshBottomPart();
}

}
