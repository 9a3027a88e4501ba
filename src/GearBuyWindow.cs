/*
 * Shows a purchase popup for one gear piece, owned or not, with its stat bars, the remaining card
 * count and the hard-currency price. Start resolves the model, calls Refresh, and then wires the
 * compare, close and buy buttons; OnGearResponse reruns Refresh after gear changes. Refresh
 * rereads ownership each time, draws the bars and hides the compare button for equipped gear, then
 * RefreshBuyPanel shows either the price or the sold-out state. Buying checks hard currency first
 * and swaps this window for the currency popup when funds are short.
 */
using Com.Dorvoro.Mango.Pvp.Messages;
using UnityEngine.UI;

public class GearBuyWindow : AWindow<GearBuyConnector>
{
	private int pieceId;
	private GearPiece gear;
	private GearModel gearModel;

	private GearManager gearManager;

	public GearBuyWindow()
		: base("GUI/Gear/BuyGear", ESortLayer.POPUP)
	{
		this.isFullScreen = false;
	}

	public void Start(int pieceId, int howManyCardsLeft = 0)
	{
		gearManager = Singleton<GearManager>.Get;

		this.pieceId = pieceId;
		gearManager.ownedPieces.TryGetValue(pieceId, out gear);

		// An owned piece supplies its own model; otherwise the model is looked up by id.
		if (gear != null)
		{
			gearModel = gear.GetModel();
		}
		else
		{
			gearModel = Singleton<Model>.Get.GetGearModel(pieceId);
		}

		Refresh();

		connector.compareButton.onClick.AddListener(() =>
		{
			Singleton<WindowManager>.Get.Push<CompareGearWindow>().Start(this.gearModel.id);
		});

		connector.closeBtn.onClick.AddListener(OnClose);
		connector.buyButton.onClick.AddListener(OnBuyCard);
	}

	void Refresh()
	{
		// Ownership is reread on every refresh, so a piece acquired since Start switches the bars
		// from the model's first level to the piece's current level.
		gearManager.ownedPieces.TryGetValue(pieceId, out gear);

		GearUpgradeModel gearUpgradeModel;

		if (gear != null)
		{
			gearUpgradeModel = gear.GetUpgradeModel();
		}
		else
		{
			// Unowned gear uses the first upgrade level listed for its id.
			gearUpgradeModel = Singleton<Model>.Get.gearToUpgrades[pieceId][0];
		}

		GearStats nextUpgrade = gearUpgradeModel.GetNextLevel();
		GearStats maxStats = gearModel.GetMaxStats();

		GearStats stats = gearUpgradeModel.GetStatPercent(
			Singleton<Model>.Get.minPresetStats,
			Singleton<Model>.Get.maxPresetStats);

		GearStats upgradedStats = nextUpgrade != null ?
			nextUpgrade.GetStatPercent(
				Singleton<Model>.Get.minPresetStats,
				Singleton<Model>.Get.maxPresetStats) : null;

		GearStats maxUpgradedStats = maxStats != null ?
			maxStats.GetStatPercent(
				Singleton<Model>.Get.minPresetStats,
				Singleton<Model>.Get.maxPresetStats) : null;


		for (int i = 0, count = connector.statsBars.Length; i < count; ++i)
		{
			var statBar = connector.statsBars[i];
			statBar.label.text = GearStats.GetName(i, gearModel.kind).ToUpper();

			// The upgrade preview appears only for owned gear with enough duplicates for the next
			// level; for example, Quantity 2 with duplicatePrice 4 shows 0.
			float upgradedValue = upgradedStats != null
								  && gear != null
								  && gear.Quantity >= gearUpgradeModel.duplicatePrice ?
				upgradedStats.GetValue(i, gearModel.kind) : 0;

			// The max segment shows the model's max stats on the same percentage scale, or 0 when
			// the model has none.
			float maxPossibleValue = maxUpgradedStats != null ?
				maxUpgradedStats.GetValue(i, gearModel.kind) : 0;

			statBar.SetBar(stats.GetValue(i, gearModel.kind), upgradedValue, maxPossibleValue);
		}

		// Gear that is already equipped in any of the three slots gets no compare button, since
		// the comparison window would set it against itself.
		if (gearModel.id == GearManagerMapper.CurrentGear1.ModelId ||
			gearModel.id == GearManagerMapper.CurrentGear2.ModelId ||
			gearModel.id == GearManagerMapper.CurrentGear3.ModelId)
        {
			connector.compareButton.gameObject.SetActive(false);
		}
		else
        {
			connector.compareButton.gameObject.SetActive(true);
		}

	

		RefreshBuyPanel();
	}

	public void RefreshBuyPanel()
	{
		connector.gearIcon.FillDailyDeal(gearModel);
		connector.gearIcon.SetIcon(gearModel);
		connector.cardsLeft.text = L.Loc("store_gear_popup_desc2", "cards_left",
			Singleton<ShopManager>.Get.HowManyCardsLeftForGear(pieceId).ToString());

		int price = Singleton<ShopManager>.Get.CalculatePrice(gearModel);

		// A price of 0 is treated as sold out: the card count text is replaced and the buy button
		// is disabled, with a color-tint transition.
		if (price == 0)
		{
			connector.cardsLeft.text = L.Loc("store_sold_out");
			connector.buyButton.transition = Selectable.Transition.ColorTint;
			connector.buyButton.interactable = false;
		}
		else
		{
			Singleton<ShopManager>.Get.ColorInsufficentHCText(connector.priceText, price);
			connector.priceText.text = price.ToString();
		}
	}

	private void OnBuyCard()
	{
		int price = Singleton<ShopManager>.Get.CalculatePrice(gearModel);
		// With too little hard currency, this popup closes and the hard currency popup opens in
		// its place.
		if (Singleton<Player>.Get.hardCurrency < price)
		{
			Singleton<WindowManager>.Get.Pop<GearBuyWindow>();
			Singleton<WindowManager>.Get.Push<NoCurrencyWindow>().Start(ECurrencyPack.HardCurrency);
		}
		else
		{
			// The purchase goes through ShopManager, and this popup stays open.
			Singleton<ShopManager>.Get.BuyDailyDeal(gearModel, price);
		}
	}

	private void OnClose()
	{
		Singleton<WindowManager>.Get.Pop<GearBuyWindow>();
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
