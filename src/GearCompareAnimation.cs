/*
 * Drives the pre-duel gear comparison. ShowGear fills three player slots from the equipped pieces
 * and three opponent slots from mapped models and levels, then fires the animator's Show trigger.
 * The three canvas-order methods each raise one gear kind (bow, arrow or scope) on both sides
 * above the backgrounds. ResetCanvasOrder flattens every canvas back to 0 and hides the thunder
 * effect. ShowGear must run before any slot is filled, because it caches the sprite controller
 * that both fill methods read.
 */
using System;
using Com.Dorvoro.Mango.Pvp.Messages;
using UnityEngine;
using UnityEngine.UI;

public class GearCompareAnimation : MonoBehaviour
{
    public Animator animator;

    [Header("Player gear")]
    public GearCompareDefinition playerGear1Definition;
    public GearCompareDefinition playerGear2Definition;
    public GearCompareDefinition playerGear3Definition;

    [Header("Opponent  gear")]
    public GearCompareDefinition opponentGear1Definition;
    public GearCompareDefinition opponentGear2Definition;
    public GearCompareDefinition opponentGear3Definition;

    public Canvas playerBackground;
    public Canvas playerBowCanvas;
    public Canvas playerArrowCanvas;
    public Canvas playerScopeCanvas;

    public Canvas opponentBackground;
    public Canvas opponentBowCanvas;
    public Canvas opponentArrowCanvas;
    public Canvas opponentScopeCanvas;

    public ThunderAnimation thunderAnimation;

    private SpriteController spriteController;

    public Text playerName;
    public Text enemyName;

    public void ShowGear()
    {
        spriteController = GlobalManager.instance.spriteController;
        SetPlayerGear(playerGear1Definition, GearManagerMapper.CurrentGear1);
        SetPlayerGear(playerGear2Definition, GearManagerMapper.CurrentGear2);
        SetPlayerGear(playerGear3Definition, GearManagerMapper.CurrentGear3);

        // Opponent levels come from a separate mapper and follow the same zero-based convention as
        // player pieces.
        SetOpponentGear(opponentGear1Definition, ModelMapper.OpponentGear1, PresetMapper.OpponentGear1Level);
        SetOpponentGear(opponentGear2Definition, ModelMapper.OpponentGear2, PresetMapper.OpponentGear2Level);
        SetOpponentGear(opponentGear3Definition, ModelMapper.OpponentGear3, PresetMapper.OpponentGear3Level);

        animator.SetTrigger("Show");
    }

    private void SetPlayerGear(GearCompareDefinition definition, GearPiece piece)
    {
        var model = piece.GetModel();
        definition.name.text = L.Loc(model.name);
        // Levels are stored zero-based, so a stored 0 displays as 1.
        definition.level.text = (piece.Level + 1).ToString();
        definition.icon.sprite = Resources.Load<Sprite>(model.icon);
        definition.background.sprite = spriteController.getRarity(model.rarity).beforeDuelSlot;

        // If the rarity id is missing from the model table, the level badge and background
        // material keep whatever they held before.
        Singleton<Model>.Get.rarities.TryGetValue(model.rarity, out RarityModel rarity);

        if (rarity != null)
        {
            definition.levelBG.sprite = GlobalManager.instance.spriteController.getRarity(rarity.id).levelIcon;
            definition.background.material = Singleton<GearManager>.Get.gearIconsMaterials[rarity.id];
        }
    }

    /// <summary>
    /// Works like SetPlayerGear, but takes the model and level as separate arguments, since the
    /// opponent has no owned GearPiece.
    /// </summary>
    private void SetOpponentGear(GearCompareDefinition definition, GearModel gearModel, int level)
    {
        definition.name.text = L.Loc(gearModel.name);
        definition.level.text = (level + 1).ToString();
        definition.icon.sprite = Resources.Load<Sprite>(gearModel.icon);
        definition.background.sprite = spriteController.getRarity(gearModel.rarity).beforeDuelSlot;

        Singleton<Model>.Get.rarities.TryGetValue(gearModel.rarity, out RarityModel rarity);

        if (rarity != null)
        {
            definition.levelBG.sprite = GlobalManager.instance.spriteController.getRarity(rarity.id).levelIcon;
            definition.background.material = Singleton<GearManager>.Get.gearIconsMaterials[rarity.id];
        }
    }

    /// <summary>
    /// Bow canvases go to 5, above the backgrounds at 4, while arrow and scope canvases drop to 3,
    /// beneath the backgrounds, so only the bows draw over the slot frames.
    /// </summary>
    public void SetFirstGearCanvasOrder()
    {
        playerBackground.sortingOrder = 4;
        opponentBackground.sortingOrder = 4;
        playerBowCanvas.sortingOrder = 5;
        opponentBowCanvas.sortingOrder = 5;
        playerArrowCanvas.sortingOrder = 3;
        playerScopeCanvas.sortingOrder = 3;
        opponentArrowCanvas.sortingOrder = 3;
        opponentScopeCanvas.sortingOrder = 3;
    }

    /// <summary>
    /// Uses the same layering, with arrows on top at 5 and bows and scopes under the backgrounds.
    /// </summary>
    public void SetSecondGearCanvasOrder()
    {
        playerBackground.sortingOrder = 4;
        opponentBackground.sortingOrder = 4;
        playerArrowCanvas.sortingOrder = 5;
        opponentArrowCanvas.sortingOrder = 5;
        playerBowCanvas.sortingOrder = 3;
        playerScopeCanvas.sortingOrder = 3;
        opponentBowCanvas.sortingOrder = 3;
        opponentScopeCanvas.sortingOrder = 3;
    }

    /// <summary>
    /// Uses the same layering, with scopes on top.
    /// </summary>
    public void SetThirdGearCanvasOrder()
    {
        playerBackground.sortingOrder = 4;
        opponentBackground.sortingOrder = 4;
        playerScopeCanvas.sortingOrder = 5;
        opponentScopeCanvas.sortingOrder = 5;
        playerBowCanvas.sortingOrder = 3;
        opponentBowCanvas.sortingOrder = 3;
        playerArrowCanvas.sortingOrder = 3;
        opponentArrowCanvas.sortingOrder = 3;
    }

    /// <summary>
    /// Returns every canvas to order 0, undoing whichever of the three layerings was last applied.
    /// </summary>
    public void ResetCanvasOrder()
    {
        playerBackground.sortingOrder = 0;
        opponentBackground.sortingOrder = 0;
        playerScopeCanvas.sortingOrder = 0;
        opponentScopeCanvas.sortingOrder = 0;
        playerBowCanvas.sortingOrder = 0;
        opponentBowCanvas.sortingOrder = 0;
        playerArrowCanvas.sortingOrder = 0;
        opponentArrowCanvas.sortingOrder = 0;
        thunderAnimation.HideThunder();
    }

    /// <summary>
    /// Holds the UI references for one slot, serializable so that each slot can be wired in the
    /// inspector.
    /// </summary>
    [Serializable]
    public struct GearCompareDefinition
    {
        public Text name;
        public Text level;
        public Image levelBG;
        public Image icon;
        public Image background;
    }
}
