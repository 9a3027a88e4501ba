/*
 * Shows one side of a round result: avatar and name, the fish icon and name, point lines colored
 * against the opponent, and the star count. Fill must run first, because the animation methods
 * read the fish it stores. Animation event wrappers chain the sequence. The winner animation's
 * events run the fill-points and fish-animation callbacks, the fish animation's event starts the
 * stars, and the caller gets a callback when the stars finish.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using AssetBundles;
using DG.Tweening;

public class PlayerFishSummary: MonoBehaviour
{
    [Header("Player Info")]
    public Image playerAvatar;
    public Text playerNameText;
    public GameObject winnerPanel;
    public Animator winnerAnimator;
    public AnimationEventWrapper winnerAnimEvent;

    [Header("Fish Info")]
    public Image fishIcon;
    public GameObject fishShadow;
    public Text fishNameText;
    public GameObject lostSign;
    public Material lostFishMaterial;
    public Animator fishIconAnimator;
    public AnimationEventWrapper fishAnimEvent;

    [Header("Fish Points")]
    public Text totalPointsText;
    public Text sizePointsText;
    public StarDisplayer starDisplayer;
    public Text timePointsText;

    /// <summary>
    /// A fish counts as present only when the message is non-null and FishId is not 0, so id 0 is
    /// handled like a missing fish.
    /// </summary>
    bool IsFishExists => fish != null && fish.FishId != 0;

    private int stars;
    private Com.Dorvoro.Mango.Pvp.Messages.Fish fish;

    /// <summary>
    /// Fill sets this to true when there is no fish, so a caller waiting for both sides' stars is
    /// not held up by this side; otherwise the caller sets it.
    /// </summary>
    [HideInInspector]
    public bool starsFilled;

    public void Fill(Com.Dorvoro.Mango.Pvp.Messages.Fish msg, Com.Dorvoro.Mango.Pvp.Messages.Fish enemy, Sprite avatar, string playerName)
    {
        fish = msg;

        if (avatar != null)
        {
            playerAvatar.material = null;
            playerAvatar.sprite = avatar;
        }

        playerNameText.text = playerName.ToUpper();

        FillScoringInfo(enemy);

        if (!IsFishExists)
        {
            fishIcon.enabled = false;
            fishShadow.SetActive(false);
            starsFilled = true;
            return;
        }
        else if (msg.FishId != -1)
        {
            // Reached only for ids other than 0 and -1; an id of -1 skips this lookup and the icon
            // load, leaving the name text and sprite as they were.
            FishModel model = Model.Get.GetFishModel(msg.FishId);
            fishNameText.text = L.Loc(model.name);
            // The sprite arrives through a callback, so the icon keeps its previous sprite until
            // then; a fish that was not caught is tinted black.
            AssetBundleManager.GetAsset<Sprite>(Minigame.Get.roomModel.assetsBundle, model.icon, sprite =>
            {
                fishIcon.sprite = sprite;
                fishIcon.color = msg.IsCaught ? Color.white : Color.black;
            });
        }

        fishIcon.enabled = true;
        fishShadow.SetActive(true);
        stars = msg.Stars;

        // With no lostSign assigned, this takes the else branch, which then leaves lostSign
        // untouched.
        if (lostSign && !msg.IsCaught)
        {
            lostSign.SetActive(true);
            fishIcon.material = lostFishMaterial;
        }
        else
        {
            fishIcon.material = null;
            if (lostSign)
                lostSign.SetActive(false);
        }
    }

    public void FillScoringInfo(Com.Dorvoro.Mango.Pvp.Messages.Fish enemy)
    {
        if (fish != null && fish.IsCaught)
        {
            // Scores are shown with one decimal and a plus sign, so 28.7 becomes "+28.7".
            sizePointsText.text = "+" + fish.WeightScore.ToString("0.0");
            timePointsText.text = "+" + fish.TimeScore.ToString("0.0");

            // Colors are compared only when both fish were caught; otherwise these texts keep
            // their current color.
            if (enemy != null && enemy.IsCaught)
            {
                ColorScore((float)fish.WeightScore, (float)enemy.WeightScore, sizePointsText);
                ColorScore((float)fish.TimeScore, (float)enemy.TimeScore, timePointsText);
            }
        }
        else
        {
            ColorController colorController = GlobalManager.instance.colorController;
            sizePointsText.text = "-";
            sizePointsText.color = colorController.greyBlueColor;
            timePointsText.text = "-";
            timePointsText.color = colorController.greyBlueColor;
        }
    }

    private void ColorScore(float myValue, float enemyValue, Text text)
    {
        ColorController colorController = GlobalManager.instance.colorController;

        // The higher score gets the better color, the lower gets the worse color, and a tie gets
        // grey-blue; weight 28.7 against 45.6 is colored worse.
        if (myValue > enemyValue)
            text.color = colorController.betterPointsColor;
        else if (enemyValue > myValue)
            text.color = colorController.worsePointsColor;
        else
            text.color = colorController.greyBlueColor;
    }

    public void WinnerAnimation()
    {
        winnerAnimator.SetTrigger("Show");
    }

    public void FishAnimation()
    {
        if (IsFishExists)
        {
            fishIconAnimator.SetTrigger("Show");
        }
    }

    public void SetFishAnimationEvent(Action animEvent)
    {
        // These setters use +=, so every call adds another handler and a repeated call makes the
        // callback run more than once per event.
        winnerAnimEvent.onSecondEvent += animEvent;
    }

    public void SetFillPointsEvent(Action animEvent)
    {
        winnerAnimEvent.onEvent += animEvent;
    }

    public void SetStarsFillEvent(Action animEvent)
    {
        fishAnimEvent.onEvent += animEvent;
    }

    public void AnimateStars(Action onStarsFilled)
    {
        if (IsFishExists && fish.IsCaught)
        {
            starDisplayer.AnimateStars(stars, onStarsFilled);

            GlobalManager.instance.soundManager.PlaySingle(GlobalManager.instance.soundManager.roundSummaryStars);
        }
        else
        {
            // With no caught fish the callback runs at once, so the stars-finished chain still
            // completes for this side.
            onStarsFilled.Invoke();
        }
    }
}
