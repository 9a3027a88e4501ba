/*
 * Fills the card-reveal panel for one chest item and switches rarity-based trails and effects
 * during the card animation. FillReverse is called first for an item: it sets the animated card's
 * back face and stores the gear rarity, or -1, in the shared rarity field. OnTrailOn and
 * OnCardFxOn later read that field to enable orange visuals for rarity 2 or purple ones for rarity
 * 3, and OnCardsFxOff turns both effects off. Fill then sets the front-face widgets for the item
 * type, passes the item to both CardInfo children, and takes the name, type and value texts from
 * ChestItemType.GetItemNameAndType.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using Com.Dorvoro.Mango.Pvp.Messages;
using DG.Tweening;

public class CardsInfo : MonoBehaviour {
	public CardInfo animatedCardInfo;
	public CardInfo revealedCardInfo;
	public Text cardName;
	public Text cardType;
	public ProgressBar progressBar;
	public MangoProgressBar progressBarImage;
	public Text progressText;
	public Image currencyIcon;
	public Image levelBackground;
	public Text levelLabel;
	public Text yourValueText;
	public GameObject yourValueObject;
	public GameObject upgradeAvailable;
	public GameObject unlockedText;
	public GameObject pearlsText;
	[Header("VFXs")]
	public GameObject orangeTrail;
	public GameObject orangeFx;
	public GameObject purpleTrail;
	public GameObject purpleFx;

	[Header("Font Material")]
	public Material fontMaterial;

	/// <summary>
	/// Rarity recorded by the last FillReverse call, or -1 for non-gear items. Before any call it
	/// holds the int default 0, which matches no case in the effect switches.
	/// </summary>
	private int rarity;

	/// <summary>
	/// When addGear is true, the gear case adds the item through GearManager before reading counts.
	/// When addPowerplay is true, item.Quantity is added to the displayed charge count. Item types
	/// outside the four cases leave the per-type widgets as the previous call left them.
	/// </summary>
	public void Fill(Item item, bool addGear, bool addPowerplay) {
		SpriteController sc = GlobalManager.instance.spriteController;
		ColorController cc = GlobalManager.instance.colorController;

		// Only some cases set these again, so they are reset on every call to keep state from a
		// previous item from carrying over.
		cardName.gameObject.SetActive(true);
		pearlsText.SetActive(false);
		unlockedText.SetActive(false);
		cardName.material = null;

		switch(item.Type) {
		case "sc":
			cardName.color = cc.yellowColor;
			yourValueObject.SetActive(true);
			progressBar.SetProgress(0);
			levelBackground.gameObject.SetActive(false);
			currencyIcon.gameObject.SetActive(true);
			upgradeAvailable.SetActive(false);
			currencyIcon.sprite = sc.scIcon;
			progressText.text = Player.Get.softCurrency.ToString();
			break;
		case "hc":
			// For "hc" the name text is hidden and pearlsText is shown in its place.
			cardName.gameObject.SetActive(false);
			pearlsText.SetActive(true);
			yourValueObject.SetActive(true);
			progressBar.SetProgress(0);
			levelBackground.gameObject.SetActive(false);
			currencyIcon.gameObject.SetActive(true);
			upgradeAvailable.SetActive(false);
			currencyIcon.sprite = sc.hcIcon;
			progressText.text = Player.Get.hardCurrency.ToString();
			break;
		case "powerplay":
			cardName.color = cc.lightBlueColor;
			PowerplayManager ppm = GlobalManager.instance.powerPlayManager;
			// Example: with 3 charges held and item.Quantity 2, addPowerplay true shows "5" and
			// false shows "3".
			progressText.text = addPowerplay ? (ppm.GetChargesNum(item.ModelId) + item.Quantity).ToString() : ppm.GetChargesNum(item.ModelId).ToString();
			yourValueObject.SetActive(true);
			levelBackground.gameObject.SetActive(false);
			currencyIcon.gameObject.SetActive(false);
			progressBar.SetProgress(0);
			upgradeAvailable.SetActive(false);
			break;
		case "gear":
			if (addGear) {
				// This runs before ownedPieces is read below, so any change AddGearFromChest makes
				// to the piece already shows in the counts.
				GearManager.Get.AddGearFromChest(item);
			}
			yourValueObject.SetActive(false);
			levelBackground.gameObject.SetActive(true);
			currencyIcon.gameObject.SetActive(false);
			GearModel gm = Model.Get.GetGearModel(item.ModelId);
			RarityModel rm = Model.Get.rarities[gm.rarity];
			levelBackground.sprite = GlobalManager.instance.spriteController.getRarity(rm.id).levelIcon;
			GearPiece gp = GearManager.Get.ownedPieces[gm.id];
			// Stored levels are zero-based and displayed one-based: level 0 shows "1".
			levelLabel.text = (gp.Level + 1).ToString();
			GearUpgradeModel guModel = gm.GetUpgrade(gp.Level);
			int curQuantity = gp.Quantity;
			int neededQuantity = guModel.duplicatePrice;
			progressText.text = curQuantity + "/" + neededQuantity;
			// Both conditions are required: enough copies for this level's duplicatePrice, and a
			// next level to reach. Example: Quantity 7 and duplicatePrice 5 show "7/5", with the
			// indicator on only if a next level exists.
			upgradeAvailable.SetActive(curQuantity >= neededQuantity && guModel.GetNextLevel() != null);
			progressBar.SetProgress(curQuantity, neededQuantity);
			// At the last level the text is pinned to "price/price", the bar uses maxLevelBar, and
			// the bar is forced full, overriding the ratio set just above.
			if (guModel.GetNextLevel() == null) {
				progressText.text = neededQuantity + "/" + neededQuantity;
				progressBarImage.sprite = sc.maxLevelBar;
				progressBar.SetProgress(1f);
			} else {
				progressBarImage.sprite = sc.normalBar;
			}
			// The piece counts as newly unlocked when it is still level 0 and its whole quantity
			// equals this drop's quantity, so every copy came from this item.
			if (gp.Level == 0 && gp.Quantity == item.Quantity) {
				unlockedText.SetActive(true);
				GlobalManager.instance.soundManager.PlaySingle(GlobalManager.instance.soundManager.newGear);
			}
			// Only rarity 1 gets fontMaterial; the others keep the null material set at the top. A
			// value outside 1–3 leaves the name color as it was.
			switch (gm.rarity) {
			case 1:
				cardName.color = cc.commonColor;
				cardName.material = fontMaterial;
				break;
			case 2:
				cardName.color = cc.yellowColor;
				break;
			case 3:
				cardName.color = cc.epicColor;
				break;
			}
			break;
		}

		animatedCardInfo.Fill(item);
		revealedCardInfo.Fill(item);

		// All four types share this lookup for their texts; the cases above differ only in colors,
		// visibility and progress.
		NameAndType nt = ChestItemType.GetItemNameAndType(item);
		cardName.text = nt.name;
		cardType.text = nt.type;
		yourValueText.text = nt.yourValue;
	}

	public void OnTrailOn() {
		// Both trails are cleared first, so only the trail for the current rarity stays on.
		orangeTrail.SetActive(false);
		purpleTrail.SetActive(false);

		if (rarity != -1) {
			switch (rarity) {
				case 2:
					orangeTrail.SetActive(true);
					break;
				case 3:
					purpleTrail.SetActive(true);
					break;
			}
		}
	}

	/// <summary>
	/// Unlike OnTrailOn, this does not switch the other effect off. OnCardsFxOff clears both
	/// effects, and GiveItem calls it for each new card.
	/// </summary>
	public void OnCardFxOn() {
		if (rarity != -1) {
			switch (rarity) {
				case 2:
					orangeFx.SetActive(true);
					break;
				case 3:
					purpleFx.SetActive(true);
					break;
			}
		}
	}

	public void OnCardsFxOff() {
		orangeFx.SetActive(false);
		purpleFx.SetActive(false);
	}

	public void FillReverse(Item item) {
		animatedCardInfo.SetCardReverse(item);

		if (item.Type == "gear") {
			GearModel gm = Model.Get.GetGearModel(item.ModelId);
			rarity = gm.rarity;
		} else {
			rarity = -1;
		}
	}
}
