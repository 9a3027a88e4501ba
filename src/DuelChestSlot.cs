/*
 * Draws one duel chest slot, whose chest is taken from the duel chest list at the index of this
 * slot's parent among its siblings. Update calls Refresh every frame. Refresh keeps a small state
 * machine of empty, closed, unlocking and unlocked, so the setup for a state only runs when that
 * state changes. That setup toggles objects, swaps the background sprite and fires animator
 * triggers. Only the instant-open price and the countdown are rewritten on every frame while
 * unlocking. A click opens a skip popup, the opening window or an unlock popup, depending on
 * whether the chest is opening, opened or neither.
 */
using UnityEngine;
using UnityEngine.UI;
using Com.Dorvoro.Mango.Pvp.Messages;

public class DuelChestSlot : ChestSlot
{
	private enum ChestSlotState
	{
		UNKNOWN,
		EMPTY,
		CLOSED,
		UNLOCKING,
		UNLOCKED
	}

	[Header("Groups of objects")]
	public GameObject chest;
	public GameObject noChest;
	[Header("Text labels")]
	public Text wholeTimeLabel;
	public Text fasterOpenCostLabel;
	public Text tapToUnlockLabel;
	public Text timerLabel;
	public Text chestTypeLabel;
	[Header("Effects")]
	public Color outlineColorBasic;
	public Color outlineColorOpen;
	public BlinkEffect blinkEffect;
	public Animator chestAnimator;
	public Image chestIcon;
	[Header("Other")]
	public GameObject notificationLabelBackground;
	public Image background;
	public GameObject openPrice;
	public GameObject timerObjects;
	public GameObject glow;
	public GameObject frame;
	public GameObject shadow;
	public GameObject openTextObject;

	private int chestIndex = 0;

	private const string idleTrigger = "Idle";
	private const string jumpTrigger = "Jump";

	/// <summary>
	/// UNKNOWN exists only before the first Refresh, so both the empty path and the chest path do
	/// their setup on the first call.
	/// </summary>
	private ChestSlotState currentState = ChestSlotState.UNKNOWN;

    /// <summary>
    /// Uses chestIndex as last set by Refresh, which is 0 before the first Refresh; the list is
    /// checked for null but the index is not range-checked.
    /// </summary>
    public override Com.Dorvoro.Mango.Pvp.Messages.Chest NextChest
    {
        get
        {
            if (Singleton<ChestsManager>.Get.duelChests != null)
            {
                return Singleton<ChestsManager>.Get.duelChests[chestIndex];
            }

            return null;
        }
    }

    public override void OnClick()
	{
		// The three branches cover opening, opened and neither; with no chest the click does
		// nothing.
		if (NextChest != null && NextChest.IsOpening)
		{
			Singleton<WindowManager>.Get.Push<ChestPopup>().Start(Singleton<Model>.Get.chests[NextChest.Id], chestIndex, EChestPopupType.SkipOpen);
		}
		else if (NextChest != null && NextChest.IsOpened)
		{
			// Disabled before pushing the opening window. Refresh re-enables the button only when
			// coming from the empty or unknown state, so it stays off while the slot remains
			// unlocked.
			button.interactable = false;
			Singleton<WindowManager>.Get.Push<ChestOpeningWindow>().Start(NextChest);
		}
		else if (NextChest != null && !NextChest.IsOpened && !NextChest.IsOpening)
		{
			Singleton<WindowManager>.Get.Push<ChestPopup>().Start(Singleton<Model>.Get.chests[NextChest.Id], chestIndex, EChestPopupType.Unlock);
		}
	}

	public override void UpdateRemainingTime()
	{
		if (Singleton<ChestsManager>.Get.duelChestOpenTime != null)
		{
			// Remaining seconds, which go negative once the open time has passed; e.g. open time
			// 500 at realtime 380 gives 120.
			timeToNextChest = Singleton<ChestsManager>.Get.duelChestOpenTime.Value - Time.realtimeSinceStartup;
		}
		else
		{
			timeToNextChest = 0f;
		}
	}

	public override void Start()
	{
		base.Start();
	}

	public override void Refresh()
	{
		// The slot's index comes from its parent's position in the hierarchy, so reordering
		// parents changes which duel chest it shows.
		chestIndex = transform.parent.GetSiblingIndex();
		UpdateRemainingTime();
		SpriteController spriteController = GlobalManager.instance.spriteController;
		if (NextChest == null)
		{
			// The empty setup runs once; later frames with no chest return straight away.
			if (currentState != ChestSlotState.EMPTY)
			{
				currentState = ChestSlotState.EMPTY;
				frame.SetActive(false);
				shadow.SetActive(false);
				glow.SetActive(false);
				chest.SetActive(false);
				notificationLabelBackground.SetActive(false);
				noChest.SetActive(true);
				button.interactable = false;
				background.sprite = spriteController.noChestDuel;
				blinkEffect.enabled = false;
				chestAnimator.SetTrigger(idleTrigger);
			}
			return;
		}
		string text = Singleton<Model>.Get.chestTypes[Singleton<Model>.Get.chests[NextChest.Id].type].name;
		// The common setup runs when a chest appears after empty or unknown; the state-specific
		// block below then runs in the same call because currentState is not yet one of the chest
		// states.
		if (currentState == ChestSlotState.EMPTY || currentState == ChestSlotState.UNKNOWN)
		{
			chestTypeLabel.text = L.Loc(text);
			button.interactable = true;
			chest.SetActive(true);
			noChest.SetActive(false);
			wholeTimeLabel.gameObject.SetActive(NextChest.IsOpening || NextChest.IsOpened);
			openTextObject.SetActive(false);
			ChestModel chestModel = Singleton<Model>.Get.chests[NextChest.Id];
			chestIcon.sprite = Resources.Load<Sprite>(Singleton<Model>.Get.chestTypes[chestModel.type].icon);
			chestTypeLabel.GetComponent<MangoOutline>().effectColor = outlineColorBasic;
		}
		if (NextChest.IsOpening)
		{
			if (currentState != ChestSlotState.UNLOCKING)
			{
				currentState = ChestSlotState.UNLOCKING;
				frame.SetActive(false);
				shadow.SetActive(false);
				glow.SetActive(false);
				wholeTimeLabel.gameObject.SetActive(false);
				openPrice.gameObject.SetActive(true);
				timerObjects.SetActive(true);
				tapToUnlockLabel.gameObject.SetActive(false);
				notificationLabelBackground.SetActive(true);
				background.sprite = spriteController.chestUnlockingDuel;
				blinkEffect.enabled = true;
				chestAnimator.SetTrigger(idleTrigger);
			}
			// Rewritten every frame while unlocking, outside the state-change guard.
			fasterOpenCostLabel.text = Singleton<ChestsManager>.Get.GetDuelChestInstantOpenPrice().ToString();
			// The cast truncates, so 119.7 seconds shows as 119.
			timerLabel.text = GuiUtils.timeDiffToStr((int)timeToNextChest);
		}
		else if (NextChest.IsOpened)
		{
			if (currentState != ChestSlotState.UNLOCKED)
			{
				currentState = ChestSlotState.UNLOCKED;
				glow.SetActive(true);
				notificationLabelBackground.SetActive(false);
				wholeTimeLabel.gameObject.SetActive(true);
				openPrice.gameObject.SetActive(false);
				wholeTimeLabel.gameObject.SetActive(false);
				openTextObject.SetActive(true);
				background.sprite = spriteController.readyChestDuel;
				frame.SetActive(true);
				shadow.SetActive(true);
				chestTypeLabel.GetComponent<MangoOutline>().effectColor = outlineColorOpen;
				blinkEffect.enabled = false;
				// Clears any Idle trigger still pending, so the Jump trigger decides the next
				// animator transition.
				chestAnimator.ResetTrigger(idleTrigger);
				chestAnimator.SetTrigger(jumpTrigger);
			}
		}
		else if (currentState != ChestSlotState.CLOSED)
		{
			currentState = ChestSlotState.CLOSED;
			frame.SetActive(false);
			shadow.SetActive(false);
			glow.SetActive(false);
			timerObjects.SetActive(false);
			wholeTimeLabel.gameObject.SetActive(true);
			// The closed state shows the chest's full open duration from the model rather than a
			// countdown.
			wholeTimeLabel.text = GuiUtils.timeDiffToStr(Singleton<Model>.Get.chests[NextChest.Id].openTimeSeconds);
			openPrice.gameObject.SetActive(false);
			tapToUnlockLabel.gameObject.SetActive(true);
			notificationLabelBackground.SetActive(true);
			background.sprite = spriteController.lockedChestDuel;
			blinkEffect.enabled = false;
			chestAnimator.SetTrigger(idleTrigger);
		}
	}

	public void Update()
	{
		Refresh();
	}
}
