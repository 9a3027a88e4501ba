/*
 * Shows a gear piece's two main stats, its card progress and, optionally, combo bonus bars. Fill
 * picks the stat pair by gear kind (Stat1/2, Stat3/4 or Stat5/6), sets level and progress the same
 * way GearIcon does unless the gear is a starter, then sets the name, type and rarity level
 * background. FillBonus copies the piece's upgrade stats, adds the three currently equipped combo
 * bonuses, converts the result to percentages and shows one pair on the combo bars with a "+"
 * prefix. FillNoBonus hides the combo texts and zeroes those bars.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;
using Google.Protobuf.Collections;

public class GearStatsPanel : MonoBehaviour
{
    [Header("Info")]
    public Image powerplayImage;
    public Text gearName;
    public Text type;
    public Button button;

    [Header("Stats - Progress Bar")]
    public ProgressBar firstStat;
    public ProgressBar secondStat;
    public ProgressBar thirdStat;
    public ProgressBar firstStatCmb;
    public ProgressBar secondStatCmb;
    public ProgressBar thirdStatCmb;
    public StarDisplayer stars;

    public Image comboBackground;

    [Header("Stats - Text")]
    public Text firstStatValue;
    public Text secondStatValue;
    public Text firstStatComboValue;
    public Text secondStatComboValue;

    [Header("Card info")]
    public ProgressBar levelBar;
    public Text progressText;
    public Text levelText;
    public Image levelBg;
    public GameObject upgradeArrow;
    public GameObject progressObject;
    public MangoProgressBar progressBarImage;
    public GameObject starterText;




    void Start()
    {
        // The coroutine resumes on the next frame, so the button's transition switches to
        // Animation one frame after Start.
        StartCoroutine(Delay());
    }

    IEnumerator Delay()
    {
        yield return null;
        button.transition = Selectable.Transition.Animation;
    }


    public void Fill(GearPiece piece)
    {
        var upgradeModel = piece.GetUpgradeModel();
        var stats = upgradeModel.GetStatPercent(Model.Get.minPresetStats, Model.Get.maxPresetStats);

        GearModel gearModel = Model.Get.GetGearModel(piece.ModelId);

        // The three kind checks are independent; a kind matching none of them leaves the stat bars
        // with their previous values.
        if (gearModel.kind == GearManagerMapper.Gear1Kind)
        {
            firstStat.SetProgressByPercent((float)stats.Stat1());
            secondStat.SetProgressByPercent((float)stats.Stat2());
			// The text shows the percentage value with its default ToString format, without
			// rounding.
			firstStatValue.text = stats.Stat1().ToString();
			secondStatValue.text = stats.Stat2().ToString();
        }
        if (gearModel.kind == GearManagerMapper.Gear2Kind)
        { 
            firstStat.SetProgressByPercent((float)stats.Stat3());
            secondStat.SetProgressByPercent((float)stats.Stat4());
			firstStatValue.text = stats.Stat3().ToString();
			secondStatValue.text = stats.Stat4().ToString();
        }
        if (gearModel.kind == GearManagerMapper.Gear3Kind)
        {
            firstStat.SetProgressByPercent((float)stats.Stat5());
            secondStat.SetProgressByPercent((float)stats.Stat6());
			firstStatValue.text = stats.Stat5().ToString();
			secondStatValue.text = stats.Stat6().ToString();
        }

		// Starter gear hides the whole progress block and shows only the starter label.
		if(!GearManager.Get.IsStarter(piece.ModelId))
		{
	        progressObject.SetActive(true);
	        // Quantity 4 with duplicatePrice 6 puts the bar at 4/6 and the text at "4/6".
	        levelBar.SetProgress(piece.Quantity, upgradeModel.duplicatePrice);
	        progressText.text = piece.Quantity + "/" + upgradeModel.duplicatePrice;
	        // The level is zero-based, so Level 0 is shown as "1".
	        levelText.text = (piece.Level + 1).ToString();
	        // The arrow appears only when enough duplicates are held and a next level exists.
	        upgradeArrow.SetActive(piece.Quantity >= upgradeModel.duplicatePrice && upgradeModel.GetNextLevel() != null);
			starterText.SetActive(false);
			SpriteController sprites = GlobalManager.instance.spriteController;

	        if (upgradeModel.GetNextLevel() == null)
	        {
				progressBarImage.sprite = sprites.maxLevelBar;
	            levelBar.SetProgress(1);
	            // At max level the bar is full and the text repeats duplicatePrice, for example
	            // "6/6", whatever the quantity.
	            progressText.text = upgradeModel.duplicatePrice + "/" + upgradeModel.duplicatePrice;
	        }
			else
			{
				progressBarImage.sprite = sprites.normalBar;
			}
		}
		else
		{
			starterText.SetActive(true);
			progressObject.SetActive(false);
		}

        RarityModel rarityModel = null;
        Model.Get.rarities.TryGetValue(gearModel.rarity, out rarityModel);

        // An unknown rarity leaves levelBg with its previous sprite.
        if (rarityModel != null)
        {
            levelBg.sprite = GlobalManager.instance.spriteController.getRarity(rarityModel.id).levelIcon;
        }

        gearName.text = L.Loc(gearModel.name);
        // Indexing gearTypes throws if the model's type is missing.
        type.text = L.Loc(Model.Get.gearTypes[gearModel.type].name);
    }

    public void FillBonus(GearPiece piece, string gearKind)
    {
        ComboBonusModel comboGear1Model = GearManagerMapper.CurrentGear1Combo;
        ComboBonusModel comboGear2Model = GearManagerMapper.CurrentGear2Combo;
        ComboBonusModel comboGear3Model = GearManagerMapper.CurrentGear3Combo;

        GearUpgradeModel gearStats = piece.GetUpgradeModel();

        // The combo stats start from the piece's current upgrade, then each of the three slot
        // combos is added in turn.
        GearStats combo = new GearStats(gearStats);
        combo.addCombo(comboGear1Model);
        combo.addCombo(comboGear2Model);
        combo.addCombo(comboGear3Model);
        comboBackground.enabled = true;
        firstStatComboValue.gameObject.SetActive(true);
        secondStatComboValue.gameObject.SetActive(true);

        var computedGearStats = combo.GetStatPercent(Model.Get.minPresetStats, Model.Get.maxPresetStats);

        // The Gear1 and Gear3 kinds both show Stat2 and Stat3 on the combo bars; Gear2 shows Stat4
        // and Stat5.
        if (gearKind == GearManagerMapper.Gear1Kind)
        {
            // A negative percentage deactivates that combo bar. This method never reactivates it,
            // and the "+" text is still written.
            if (computedGearStats.Stat2() < 0)
                firstStatCmb.gameObject.SetActive(false);
            if (computedGearStats.Stat3() < 0)
                secondStatCmb.gameObject.SetActive(false);

            firstStatCmb.SetProgressByPercent((float)computedGearStats.Stat2());
            secondStatCmb.SetProgressByPercent((float)computedGearStats.Stat3());
            // The value keeps its default ToString format, so 12.5 shows "+12.5".
            firstStatComboValue.text = string.Format("+{0}", computedGearStats.Stat2());
            secondStatComboValue.text = string.Format("+{0}", computedGearStats.Stat3());
        }
        if (gearKind == GearManagerMapper.Gear2Kind)
        { 
            if (computedGearStats.Stat4() < 0)
				firstStatCmb.gameObject.SetActive(false);
			if (computedGearStats.Stat5() < 0)
				secondStatCmb.gameObject.SetActive(false);
						
			firstStatCmb.SetProgressByPercent((float)computedGearStats.Stat4());
			secondStatCmb.SetProgressByPercent((float)computedGearStats.Stat5());
			firstStatComboValue.text = string.Format("+{0}", computedGearStats.Stat4());
			secondStatComboValue.text = string.Format("+{0}", computedGearStats.Stat5());
        }
        if (gearKind == GearManagerMapper.Gear3Kind)
        {
            if (computedGearStats.Stat2() < 0)
				firstStatCmb.gameObject.SetActive(false);
			if (computedGearStats.Stat3() < 0)
				secondStatCmb.gameObject.SetActive(false);
						
			firstStatCmb.SetProgressByPercent((float)computedGearStats.Stat2());
			secondStatCmb.SetProgressByPercent((float)computedGearStats.Stat3());
			firstStatComboValue.text = string.Format("+{0}", computedGearStats.Stat2());
			secondStatComboValue.text = string.Format("+{0}", computedGearStats.Stat3());
        }
    }

    public void FillNoBonus()
    {
        comboBackground.enabled = false;
        firstStatComboValue.gameObject.SetActive(false);
		secondStatComboValue.gameObject.SetActive(false);
        firstStatCmb.SetProgressByPercent(0);
        secondStatCmb.SetProgressByPercent(0);

        // thirdStatCmb is optional and is zeroed only when assigned.
        if (thirdStatCmb) thirdStatCmb.SetProgressByPercent(0);
    }
}
