/*
 * Renders one gear card: name, sprite, level and progress bar, lock state and rarity visuals. Both
 * public Fill overloads and FillDailyDeal go through the private Fill, with or without an owned
 * GearPiece, and then load the sprite from Resources at the model's icon path. A null piece means
 * the gear is not owned: the locked panel or, for daily deals, a kind-specific label is shown, and
 * the level and progress UI is hidden. With a piece, progress is quantity over the current
 * upgrade's duplicatePrice, and the bar switches to a max-level look when no next level exists.
 */
using Com.Dorvoro.Mango.Pvp.Messages;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System;

[Prefab("GUI/Gear/GearIcon")]
public class GearIcon : MonoBehaviour
{
    public Text gearName;
    public Image icon;
    public Button button;
    public Image iconBackground;

    [Header("Additional info")]
    public GameObject starterText;
    public GameObject maxLevelObject;
    public GameObject lockedPanel;
    public Text lockedText;
    public GameObject selectedIndicator;

    [Header("Level Bar")]
    public MangoProgressBar progressImage;
    public ProgressBar bar;
    public Image barBackground;
    public Text progress;
    public Text level;
    public Image levelBG;
    public GameObject notification;

    /// <summary>
    /// Set on every fill; GearCardsTab reads it to find the owned piece and to open windows on
    /// click.
    /// </summary>
    [HideInInspector] public int gearId;

    public void SetIcon(GearModel model)
    {
        // Resources.Load returns null when no Sprite exists at that path, which leaves the image
        // without a sprite.
        icon.sprite = Resources.Load<Sprite>(model.icon);
    }

    public void Fill(GearPiece piece)
    {
        GearModel model = piece.GetModel();
        Fill(model, piece);
        SetIcon(model);
    }

    public void Fill(GearModel model)
    {
        Fill(model, null);
        SetIcon(model);
    }

    /// <summary>
    /// dailyDeal matters only when piece is null; it suppresses the locked panel and shows the
    /// "new" label instead.
    /// </summary>
    private void Fill(GearModel model, GearPiece piece, bool dailyDeal = false)
    {
        gearId = model.id;

        // Set Title Text
        gearName.text = L.Loc(model.name).ToUpper();

        // The level text is visible only for owned pieces.
        level.gameObject.SetActive(!(piece is null));

        // Set Locked Gear Text
        if (piece is null)
        {
            // Optional references are tested with Unity's object-to-bool check, so prefabs without
            // a locked panel or locked text skip this block.
            if (!dailyDeal && lockedText && lockedPanel)
            {
                lockedPanel.SetActive(true);
                // The locked text names the gear's fishery through the "fishery_no" placeholder.
                lockedText.text = L.Loc("room_no", "fishery_no", model.fishery.ToString());
            }

            if (maxLevelObject)
                maxLevelObject.SetActive(false);

            if (dailyDeal)
            {
                // starterText is reused here as the "new" label for unowned daily-deal gear, keyed
                // by gear kind.
                starterText.SetActive(true);
                starterText.GetComponent<Text>().text = L.Loc("gear_new_" + model.kind);
            }

            notification.SetActive(false);
            bar.transform.parent.gameObject.SetActive(false);
            level.transform.parent.gameObject.SetActive(false);
        }
        else
        {
            SpriteController sprites = GlobalManager.instance.spriteController;
            if (button) button.interactable = true;
            if (lockedPanel) lockedPanel.SetActive(false);
            GearUpgradeModel upgrade = model.GetUpgrade(piece.Level);
            // Upgrade levels are zero-based, so upgrade.level 0 is shown as "1".
            level.text = (upgrade.level + 1).ToString();
            var quantity = piece.Quantity;
            var length = upgrade.duplicatePrice;

            // Quantity 3 with duplicatePrice 10 shows "3/10".
            progress.text = quantity + "/" + length;
            if (maxLevelObject) maxLevelObject.SetActive(false);
            // Starter gear shows the starter label and, in the else branch below, hides the bar,
            // notification and level.
            if (starterText) starterText.SetActive(Singleton<GearManager>.Get.IsStarter(model.id));
            if (!Singleton<GearManager>.Get.IsStarter(model.id))
            {
                bar.transform.parent.gameObject.SetActive(true);
                bar.SetProgress(quantity, length);
                level.transform.parent.gameObject.SetActive(true);
                // The notification needs both enough duplicates and an existing next level: 10/10
                // at max level shows none.
                notification.SetActive(quantity >= length && upgrade.GetNextLevel() != null);
                if (upgrade.GetNextLevel() == null)
                {
                    if (maxLevelObject) maxLevelObject.SetActive(true);
                    // At max level the text and bar are pinned full whatever the quantity, so 14
                    // cards with duplicatePrice 10 shows "10/10".
                    progress.text = length + "/" + length;
                    progressImage.sprite = sprites.maxLevelBar;
                    bar.SetProgress(1);
                }
                else
                {
                    progressImage.sprite = sprites.normalBar;
                }
            }
            else
            {
                bar.transform.parent.gameObject.SetActive(false);
                notification.SetActive(false);
                level.transform.parent.gameObject.SetActive(false);
            }

            // Marked selected when this gear is equipped in any of the three current gear slots.
            if (selectedIndicator)
                selectedIndicator.SetActive(
                    GearManagerMapper.CurrentGear1.ModelId == model.id ||
                    GearManagerMapper.CurrentGear2.ModelId == model.id ||
                    GearManagerMapper.CurrentGear3.ModelId == model.id);
        }

        // Applies to owned and unowned gear alike; an unknown rarity leaves the previous sprites
        // and material in place.
        RarityModel rarityModel = null;
        Model.Get.rarities.TryGetValue(model.rarity, out rarityModel);
        if (rarityModel != null)
        {
            barBackground.sprite = GlobalManager.instance.spriteController.getRarity(rarityModel.id).bar;
            levelBG.sprite = GlobalManager.instance.spriteController.getRarity(rarityModel.id).levelIcon;
            iconBackground.material = GearManager.Get.gearIconsMaterials[rarityModel.id];
        }
    }

    public void FillDailyDeal(GearModel model)
    {
        // An owned piece is used when one exists, so owned daily-deal gear shows normal progress;
        // the dailyDeal flag then changes nothing.
        GearPiece piece = null;
        if (GearManager.Get.ownedPieces.ContainsKey(model.id))
        {
            piece = GearManager.Get.ownedPieces[model.id];
        }
        Fill(model, piece, true);
        SetIcon(model);
    }
}
