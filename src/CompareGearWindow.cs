/*
 * Shows a popup that compares one gear model, on the right, with the equipped piece of the same
 * kind, on the left. Start resolves both sides and wires the buttons, then Refresh fills the
 * icons, the upgrade panels and one stat bar per index; OnGearResponse reruns Refresh after a gear
 * update. The right side may be a model the player does not own, in which case the inactive select
 * object is shown and the model's first upgrade level supplies the stats. Selecting sends the
 * changed preset and closes the window once the reply arrives. Upgrading sends a request, or
 * replaces this window with the soft currency popup when funds are short.
 */
using Com.Dorvoro.Mango.Pvp.Messages;

public class CompareGearWindow : AWindow<CompareGearConnector>
{
	private Model model;
	private GearManager gearMgr;

	private GearModel rightGearModel;
	private GearModel selectedGearModel;
	private GearPiece rightGearPiece;
	private GearPiece leftGearPiece;

	private bool rightGearOwned;

	public CompareGearWindow()
		: base("GUI/Gear/GearCompare", ESortLayer.POPUP)
	{
		this.isFullScreen = false;
	}

	/// <summary>
	/// toCompareId is a gear model id; rightGearPiece stays null when the player owns no piece of
	/// that model.
	/// </summary>
	public void Start(int toCompareId)
	{
		model = Singleton<Model>.Get;
		gearMgr = Singleton<GearManager>.Get;
		rightGearModel = model.GetGearModel(toCompareId);
		gearMgr.ownedPieces.TryGetValue(toCompareId, out rightGearPiece);

		// The left side is the currently equipped piece of the same kind as the compared model, so
		// both sides show the same stat set.
		if (rightGearModel.kind == GearManagerMapper.Gear1Kind)
		{
			leftGearPiece = GearManagerMapper.CurrentGear1;
		}
		else if (rightGearModel.kind == GearManagerMapper.Gear2Kind)
		{
			leftGearPiece = GearManagerMapper.CurrentGear2;
		}
		else if (rightGearModel.kind == GearManagerMapper.Gear3Kind)
		{
			leftGearPiece = GearManagerMapper.CurrentGear3;
		}

		selectedGearModel = leftGearPiece.GetModel();

		connector.selectBtn.onClick.AddListener(OnSelect);
		connector.closeBtn.onClick.AddListener(OnClose);

		Refresh();
	}

	public void OnGearResponse(GearResponse msg)
	{
		Refresh();
	}

	void Refresh()
	{
		// Selecting is possible only for an owned piece; otherwise the inactive button object
		// takes its place.
		connector.selectBtn.gameObject.SetActive(rightGearPiece != null);
		connector.selectBtnInactive.SetActive(rightGearPiece == null);
		connector.leftUpgradeInfo.Init(OnClickLeftUpgradeButton, leftGearPiece);
		connector.rightUpgradeInfo.Init(OnClickRightUpgradeButton, rightGearPiece);


		connector.leftGearIcon.Fill(leftGearPiece);

		// Unowned gear is drawn from its model rather than from a piece.
		if (rightGearPiece != null)
		{
			connector.rightGearIcon.Fill(rightGearPiece);
		}
		else
		{
			connector.rightGearIcon.Fill(rightGearModel);
		}


		GearUpgradeModel rightGearUpgradeModel = null;

		if (rightGearPiece != null)
		{
			rightGearUpgradeModel = rightGearPiece.GetUpgradeModel();
		}
		else
		{
			// Unowned gear is shown at the first upgrade level listed for its model id.
			rightGearUpgradeModel = Singleton<Model>.Get.gearToUpgrades[rightGearModel.id][0];
		}

		GearStats nextUpgradeRight = rightGearUpgradeModel.GetNextLevel();
		GearStats maxStats = rightGearModel.GetMaxStats();

		// Every stats object is converted to percentages between the global min and max preset
		// stats, so both sides and all three bar segments share one scale.
		GearStats rightStats = rightGearUpgradeModel.GetStatPercent(Singleton<Model>.Get.minPresetStats, Singleton<Model>.Get.maxPresetStats);
		GearStats rightUpgradedStats = nextUpgradeRight != null ? nextUpgradeRight.GetStatPercent(Singleton<Model>.Get.minPresetStats, Singleton<Model>.Get.maxPresetStats) : null;
		GearStats maxUpgradedStats = maxStats != null ? maxStats.GetStatPercent(Singleton<Model>.Get.minPresetStats, Singleton<Model>.Get.maxPresetStats) : null;


		GearUpgradeModel leftCurentUpgrade = leftGearPiece.GetUpgradeModel();
		GearStats nextUpgradeLeft = leftCurentUpgrade.GetNextLevel();

		GearStats maxStatsLeft = selectedGearModel.GetMaxStats();
		GearStats leftStats = leftCurentUpgrade.GetStatPercent(Singleton<Model>.Get.minPresetStats, Singleton<Model>.Get.maxPresetStats);
		GearStats leftUpgradedStats = nextUpgradeLeft != null ? nextUpgradeLeft.GetStatPercent(Singleton<Model>.Get.minPresetStats, Singleton<Model>.Get.maxPresetStats) : null;
		GearStats maxUpgradedStatsLeft = maxStatsLeft != null ? maxStatsLeft.GetStatPercent(Singleton<Model>.Get.minPresetStats, Singleton<Model>.Get.maxPresetStats) : null;

		for (int i = 0; i < connector.statBars.Length; ++i)
		{
			var statBar = connector.statBars[i];

			// Names and values on both sides are looked up with the right model's kind, which
			// Start also used to pick the left piece.
			statBar.label.text = GearStats.GetName(i, rightGearModel.kind).ToUpper();

			// The next-level preview appears only when a next level exists and the piece holds at
			// least duplicatePrice copies; for example, Quantity 3 against duplicatePrice 5 gives
			// 0.
			float leftCurrentUpgradedValue = leftUpgradedStats != null &&
											 leftGearPiece.Quantity >= leftCurentUpgrade.duplicatePrice ?
				leftUpgradedStats.GetValue(i, rightGearModel.kind) : 0;

			float leftMaxUpgradedValue = maxUpgradedStatsLeft != null ?
				maxUpgradedStatsLeft.GetValue(i, rightGearModel.kind) : 0;

			// Unowned right gear never shows an upgrade preview, because an owned piece is
			// required here.
			float rightCurrentUpgradedValue = rightUpgradedStats != null &&
												(rightGearPiece != null && rightGearPiece.Quantity >= rightGearUpgradeModel.duplicatePrice) ?
				rightUpgradedStats.GetValue(i, rightGearModel.kind) : 0;

			float rightMaxUpgradedValue = maxUpgradedStats != null ?
				maxUpgradedStats.GetValue(i, rightGearModel.kind) : 0;

			statBar.SetLeftBar(leftStats.GetValue(i, rightGearModel.kind), leftCurrentUpgradedValue, leftMaxUpgradedValue);
			statBar.SetRightBar(rightStats.GetValue(i, rightGearModel.kind), rightCurrentUpgradedValue, rightMaxUpgradedValue);
		}
	}

	private void OnSelect()
	{
		// The button is disabled so the preset change can't be sent again while the reply is
		// outstanding.
		connector.selectBtn.interactable = false;

		ChangeGearPreset msg = new ChangeGearPreset();
		// The local preset is changed first and then serialized into the request.
		gearMgr.SetCurrentGear(
			rightGearModel.id,
			rightGearModel.kind);

		msg.Preset = gearMgr.CurrentPreset.toMsg();
		// On reply, the gear screen list is scrolled back to the top and this window is closed.
		Singleton<ConnectionHandler>.Get.SendRequest<ChangeGearPresetResponse>(msg, (notif) =>
		{
			MainScreenWindow.Get.GearScreenView.connector.scroll.verticalNormalizedPosition = 1f;
			OnClose();
		});
	}

	private void OnClose()
	{
		Singleton<WindowManager>.Get.Pop<CompareGearWindow>();
	}

	void Upgrade(GearPiece gear)
	{
		GearUpgradeRequest msg = new GearUpgradeRequest();
		// The request names the piece by its model id.
		msg.PieceId = gear.ModelId;
		Singleton<ConnectionHandler>.Get.SendRequest<GearUpgradeResponse>(msg);
		// The sound plays when the request is sent, without waiting for the response.
		SoundManager.instance.PlaySingle(SoundManager.instance.upgradeGear, false);
	}

	private void OnClickLeftUpgradeButton()
	{
		// Only soft currency is checked, against the price of the piece's current upgrade model.
		if (Singleton<Player>.Get.softCurrency >= leftGearPiece.GetUpgradeModel().scPrice)
		{
			// Disabled so that a repeated click can't send a second upgrade while this one is out.
			connector.leftUpgradeInfo.upgradeButton.interactable = false;
			Upgrade(leftGearPiece);
		}
		else
		{
			ShowNoCurrency();
		}
	}

	private void OnClickRightUpgradeButton()
	{
		// This handler is reached only through the right upgrade panel, which Init receives
		// together with rightGearPiece.
		if (Singleton<Player>.Get.softCurrency >= rightGearPiece.GetUpgradeModel().scPrice)
		{
			connector.rightUpgradeInfo.upgradeButton.interactable = false;
			Upgrade(rightGearPiece);
		}
		else
		{
			ShowNoCurrency();
		}
	}

	void ShowNoCurrency()
	{
		// Both this window and the gear buy window are closed before the soft currency popup
		// opens.
		Singleton<WindowManager>.Get.Pop<CompareGearWindow>();
		Singleton<WindowManager>.Get.Pop<GearBuyWindow>();
		Singleton<WindowManager>.Get.Push<NoCurrencyWindow>().Start(ECurrencyPack.SoftCurrency);
	}


	/// <summary>
	/// The base-class lifecycle hooks need no work in this window.
	/// </summary>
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
