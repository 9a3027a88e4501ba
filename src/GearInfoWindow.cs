/*
 * Popup that shows a gear's stat bars, its card icon and upgrade controls. Start resolves the
 * model from the owned piece or from the static model, sets the title by kind, calls Refresh and
 * hooks the close button. Refresh looks the owned piece up again on each call, so calling it after
 * a gear response shows the new level. An upgrade click checks soft currency, then either sends a
 * GearUpgradeRequest with the button disabled or swaps this window for the currency shop.
 */
using Com.Dorvoro.Mango.Pvp.Messages;
using UnityEngine;
using UnityEngine.Events;

public class GearInfoWindow : AWindow<GearInfoConnector>
{
    private int pieceId;
    private GearPiece gear;
    private GearModel gearModel;
    private GearManager gearManager;

    private bool isToBuy;

    private const int weightId = 2;

    public GearInfoWindow() : base("GUI/Gear/GearInfo", ESortLayer.POPUP)
    {
        isFullScreen = false;
    }

    public void Start(int pieceId, bool isToBuy = false, int howManyCardsLeft = 0)
    {
        this.isToBuy = isToBuy;

        gearManager = GearManager.Get;
        this.pieceId = pieceId;
        // TryGetValue leaves gear null for unowned ids, and the model then comes from the static
        // data.
        gearManager.ownedPieces.TryGetValue(pieceId, out gear);

        if (gear != null)
        {
            gearModel = gear.GetModel();
        }
        else
        {
            gearModel = Model.Get.GetGearModel(pieceId);
        }

        connector.titleText.text = L.Loc("gear_selected_" + gearModel.kind);

        Refresh();

        connector.closeBtn.onClick.AddListener(OnClose);
    }

    private void Refresh()
    {
        gearManager.ownedPieces.TryGetValue(pieceId, out gear);

        // Without an owned piece there are no upgrade stats to show.
        if (gear == null)
        {
            return;
        }

        GearUpgradeModel currentUpgrade = gear.GetUpgradeModel();

        connector.upgradeInfo.Init(OnClickUpgradeButton, gear);

        GearStats nextLevel = currentUpgrade.GetNextLevel();
        var maxLevel = gearModel.GetMaxStats();
        // Stats are converted to percentages between the minimum and maximum preset stats before
        // display.
        var currentStats = currentUpgrade.GetStatPercent(Model.Get.minPresetStats, Model.Get.maxPresetStats);
        var nextStats = nextLevel != null ? nextLevel.GetStatPercent(Model.Get.minPresetStats, Model.Get.maxPresetStats) : null;
        var maxStats = maxLevel != null ? maxLevel.GetStatPercent(Model.Get.minPresetStats, Model.Get.maxPresetStats) : null;

        // The bar index doubles as the stat index passed to GetName and GetValue along with the
        // gear kind.
        for (int barIndex = 0; barIndex < connector.statsBars.Length; barIndex++)
        {
            var bar = connector.statsBars[barIndex];
            bar.label.text = GearStats.GetName(barIndex, gearModel.kind).ToUpper();

            // The upgrade preview appears only when a next level exists and enough duplicates are
            // held; otherwise it is 0, which SetBar shows with no delta text.
            float upgradeValue = (nextStats != null && gear.Quantity >= currentUpgrade.duplicatePrice ? nextStats.GetValue(barIndex, gearModel.kind) : 0);
            float maxValue = maxStats != null ? maxStats.GetValue(barIndex, gearModel.kind) : 0;

            bar.SetBar(currentStats.GetValue(barIndex, gearModel.kind), upgradeValue, maxValue);
        }

        GearIcon gearIcon = connector.gearIcon;
        // The icon is refilled last, from the piece just read again.
        gearIcon.Fill(gear);
    }

    private void OnClose()
    {
        WindowManager.Get.Pop<GearInfoWindow>();
    }

    private void OnClickUpgradeButton()
    {
        // The price comes from the current upgrade model; when the player is short, this window is
        // popped and the soft-currency shop is pushed.
        if (Player.Get.softCurrency >= gear.GetUpgradeModel().scPrice)
        {
            OnUpgrade();
        }
        else
        {
            // open shop window
            WindowManager.Get.Pop<GearInfoWindow>();
            WindowManager.Get.Push<NoCurrencyWindow>().Start(ECurrencyPack.SoftCurrency);
        }
    }

    private void OnUpgrade()
    {
        // Disabled so the request cannot be sent again; upgradeInfo.Init sets it interactable
        // again on the next Refresh with an owned piece.
        connector.upgradeInfo.upgradeButton.interactable = false;
        GearUpgradeRequest gearMsg = new GearUpgradeRequest();
        gearMsg.PieceId = pieceId;
        // Sent with no callback, and the sound plays at once without waiting for a reply.
        ConnectionHandler.Get.SendRequest<GearUpgradeResponse>(gearMsg, null);
        SoundManager.instance.PlaySingle(SoundManager.instance.upgradeGear);
    }

    public void OnGearResponse(GearResponse msg)
    {
        Refresh();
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
