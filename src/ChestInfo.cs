/*
 * Summarizes a chest model's contents for display by summing the min and max quantities of its
 * item entries, grouped by type. Each total is written as one number or as a "min - max" range.
 * Coin and powerplay entries with probabilityWeight of at least 1 add to both bounds; lighter ones
 * add to the max only. Guaranteed rare (2) and epic (3) gear drives the "at least" row, and
 * sections with nothing to show are hidden.
 */
using System;
using System.Collections.Generic;
using Com.Dorvoro.Mango.Pvp.Messages;
using UnityEngine;
using UnityEngine.UI;

public class ChestInfo : MonoBehaviour {
	public Text chestName;
	public Text fisheryName;
	public Text coinsRange;
	public Text cardsRange;
	public Text powerplayRange;
	public Image rareCardImage;
	public Text rareQuantity;
	public Image epicCardImage;
	public Text epicQuantity;
	public Image chestIcon;
	public GameObject atLeastObj;
	public GameObject rareObj; 
	public GameObject epicObj;
	public GameObject cardsObj;
	public GameObject coinsObj;
	public GameObject spaceObj;
	public GameObject powerplayObject;

	public void Fill(ChestModel chestModel) {
		Model m = Model.Get;
		
		// Card totals start from nonGuaranteedGearNumber in both bounds, and guaranteed gear
		// entries then add to them.
		int cardsGuarantee = chestModel.nonGuaranteedGearNumber;
		int cardsMax = cardsGuarantee;
		int rareCards = 0;
		int epicCards = 0;

		int powerplayGuarantee = 0;
		int powerplayMax = 0;

		int coinsGuarantee = 0;
		int coinsMax = 0;

		List<ChestItemModel> items = m.chestToItems[chestModel.id];
		
		chestIcon.sprite = Resources.Load<Sprite>(Model.Get.chestTypes[chestModel.type].icon);
		chestName.text = L.Loc(m.chestTypes[chestModel.type].name).ToUpper();
		fisheryName.text = L.Loc(m.GetRoomModel(chestModel.fishery).name).ToUpper();
		coinsObj.SetActive(false);

		foreach(ChestItemModel i in items) {
			if (i.type == "sc") {
				if (i.probabilityWeight >= 1f) {
					coinsGuarantee += i.minQuantity;
					coinsMax += i.maxQuantity;
				} else {
					coinsMax += i.maxQuantity;
				}
			}

			if (i.type == "powerplay") {
				if (i.probabilityWeight >= 1f) {
					powerplayGuarantee += i.minQuantity;
					powerplayMax += i.maxQuantity;
				} else {
					powerplayMax += i.maxQuantity;
				}
			}

			// Gear entries weighted below 1 add nothing, not even to the max. Rare and epic counts
			// use minQuantity only.
			if (i.probabilityWeight >= 1 && i.type == "gear") {
				cardsGuarantee += i.minQuantity;
				cardsMax += i.maxQuantity;
				switch(i.gearRarity) {
				case 2:
					rareCards += i.minQuantity;
					break;
				case 3:
					epicCards += i.minQuantity;
					break;
				default:
					break;
				}
			}
		}

		// Example: a guaranteed 100–200 coin entry plus an optional entry with max 50 gives "100 -
		// 250". Equal bounds print a single number.
		if (coinsGuarantee == coinsMax) {
			coinsRange.text = coinsGuarantee.ToString();
		} else {
			coinsRange.text = string.Format("{0} - {1}", coinsGuarantee, coinsMax);
		}

		coinsObj.SetActive(coinsGuarantee > 0 || coinsMax > 0);
		
		rareQuantity.text = "x" + rareCards;
		epicQuantity.text = "x" + epicCards;

		if (powerplayGuarantee == powerplayMax) {
			powerplayRange.text = powerplayGuarantee.ToString();
		} else {
			powerplayRange.text = string.Format("{0} - {1}", powerplayGuarantee, powerplayMax); 
		}

		if (cardsMax != cardsGuarantee) {
			cardsRange.text = string.Format("{0} - {1}", cardsGuarantee, cardsMax);
		} else {
			cardsRange.text = cardsGuarantee.ToString();
		}

		rareCardImage.material = GearManager.Get.gearIconsMaterials[2];
		epicCardImage.material = GearManager.Get.gearIconsMaterials[3];

		rareObj.SetActive(rareCards != 0);
		epicObj.SetActive(epicCards != 0);
		atLeastObj.SetActive(rareCards != 0 || epicCards != 0);
		cardsObj.SetActive(cardsGuarantee > 0 || cardsMax > 0);
		spaceObj.SetActive(cardsGuarantee > 0 || cardsMax > 0 || powerplayGuarantee > 0 || powerplayMax > 0);

		// When the Powerplays feature is off, powerplayObject's active state is not changed here.
		if (GlobalManager.instance.features.Powerplays) {
			powerplayObject.SetActive(powerplayGuarantee > 0 || powerplayMax > 0);
		}
	}
}
