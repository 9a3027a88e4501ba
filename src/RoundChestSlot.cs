/*
 * Draws the round chest slot, whose chest is the last in the round chest list and which fills as
 * the player earns round stars. Update calls Refresh every frame, and Refresh picks one of four
 * displays. These are an empty slot with a countdown, a waiting state while the base's
 * NeedsRefresh is true, a star progress bar, or a ready chest that jumps. A click opens the chest
 * when it is ready and otherwise shows a popup with the number of stars still missing.
 */
using Com.Dorvoro.Mango.Pvp.Messages;
using Game;
using UnityEngine;
using UnityEngine.UI;

public class RoundChestSlot : ChestSlot
{
	public GameObject timeLabelBackground;
	public GameObject textOpen;
	public Text timeLabel;
	public Text progressLabel;
	public ProgressBar progressBar;
	public GameObject progressBarObject;
	public Image background;
	public Image chestIcon;
	public Sprite lockedIcon;
	public GameObject frame;
	public GameObject shadow;
	public Animator chestAnimator;

	private const string idleTrigger = "Idle";
	private const string jumpTrigger = "Jump";

	/// <summary>
	/// Read from the background in Awake and may be null, so every use is guarded.
	/// </summary>
	private UIColorController uiColorController;

    public override Com.Dorvoro.Mango.Pvp.Messages.Chest NextChest
    {
        get
        {
            if (Singleton<ChestsManager>.Get.roundChests != null && Singleton<ChestsManager>.Get.roundChests.Count > 0)
            {
                return Singleton<ChestsManager>.Get.roundChests[Singleton<ChestsManager>.Get.roundChests.Count - 1];
            }

            return null;
        }
    }

    private void Awake()
	{
		uiColorController = background.GetComponent<UIColorController>();
	}

	public override void UpdateRemainingTime()
	{
		// Seconds until the next round chest, or 0 when no time is set.
		if (Singleton<ChestsManager>.Get.nextRoundChestTime != null)
		{
			timeToNextChest = Singleton<ChestsManager>.Get.nextRoundChestTime.Value - Time.realtimeSinceStartup;
		}
		else
		{
			timeToNextChest = 0f;
		}
	}

	public override void OnClick()
	{
		if (NextChest != null)
		{
			// Ready or not, the click does nothing when there is no round chest.
			if (Singleton<ChestsManager>.Get.RoundChestReady)
			{
				Singleton<WindowManager>.Get.Push<ChestOpeningWindow>().Start(NextChest);
			}
			else
			{
				// Stars still missing, e.g. max 10 and 7 earned gives 3, shown in place of X.
				int chestStars = Singleton<ChestsManager>.Get.roundChestStarsMax - Singleton<ChestsManager>.Get.roundChestStars;
				Singleton<WindowManager>.Get.Push<SimplePopupWindow>().Start(L.Loc("chest_type.round"), L.Loc("win_x_more_rounds", "X", chestStars.ToString()), string.Empty);
                Debug.LogWarning("CHECK 1 ");
            }
		}
	}

	public override void Refresh()
	{
		UpdateRemainingTime();
		SpriteController spriteController = GlobalManager.instance.spriteController;
		// Branch order matters: the first branch takes no chest with no refresh needed, and the
		// second takes any refresh-needed case. So the last two branches always have a chest, and
		// reading NextChest.Id there cannot hit null.
		if (NextChest == null && !NeedsRefresh())
		{
			if (uiColorController != null)
			{
				uiColorController.SetColorType(UIColors.ColorType.NEUTRAL_BUTTONS);
			}
			background.sprite = spriteController.noChestFreeOrRound;
			frame.SetActive(false);
			shadow.SetActive(false);
			progressBarObject.SetActive(false);
			timeLabel.text = GuiUtils.timeDiffToStr(Mathf.CeilToInt(timeToNextChest));
			timeLabelBackground.SetActive(true);
			textOpen.SetActive(false);
			button.interactable = false;
			chestIcon.sprite = lockedIcon;
			chestAnimator.SetTrigger(idleTrigger);
		}
		else if (NeedsRefresh())
		{
			progressBarObject.SetActive(false);
			timeLabel.text = string.Empty;
			chestAnimator.SetTrigger(idleTrigger);
		}
		else if (!Singleton<ChestsManager>.Get.RoundChestReady)
		{
			if (uiColorController != null)
			{
				uiColorController.SetColorType(UIColors.ColorType.WINDOW_BACKGROUNDS);
			}
			background.sprite = spriteController.inProgressChestRound;
			frame.SetActive(false);
			shadow.SetActive(false);
			// Shows earned over required stars, e.g. "7/10".
			progressLabel.text = Singleton<ChestsManager>.Get.roundChestStars + "/" + Singleton<ChestsManager>.Get.roundChestStarsMax;
			SetProgressBar(Singleton<ChestsManager>.Get.roundChestStars, Singleton<ChestsManager>.Get.roundChestStarsMax);
			progressBarObject.SetActive(true);
			timeLabel.text = string.Empty;
			timeLabelBackground.SetActive(false);
			textOpen.SetActive(false);
			button.interactable = true;
			chestAnimator.SetTrigger(idleTrigger);
			ChestModel chestModel = Singleton<Model>.Get.chests[NextChest.Id];
			chestIcon.sprite = Resources.Load<Sprite>(Singleton<Model>.Get.chestTypes[chestModel.type].icon);
		}
		else
		{
			if (uiColorController != null)
			{
				uiColorController.SetColorType(UIColors.ColorType.NEUTRAL_BUTTONS);
			}
			background.sprite = spriteController.readyChestFree;
			frame.SetActive(true);
			shadow.SetActive(true);
			progressBarObject.SetActive(false);
			timeLabelBackground.SetActive(false);
			textOpen.SetActive(true);
			button.interactable = true;
			chestAnimator.SetTrigger(jumpTrigger);
			ChestModel chestModel = Singleton<Model>.Get.chests[NextChest.Id];
			chestIcon.sprite = Resources.Load<Sprite>(Singleton<Model>.Get.chestTypes[chestModel.type].icon);
		}
	}

	public void Update()
	{
		Refresh();
	}

	private void SetProgressBar(int value, int max)
	{
		// Passes the raw star counts; the scaling is left to ProgressBar.
		progressBar.SetProgress(value, max);
	}
}
