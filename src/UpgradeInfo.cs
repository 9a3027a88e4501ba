/*
 * Upgrade section of the gear info popup. Init shows one of four states, chosen from the piece's
 * quantity against duplicatePrice, whether a next level exists and whether the gear is a starter:
 * price with upgrade button, cards still needed, max level, or nothing. Each Set method toggles
 * the same three objects, so only the one for its state stays visible.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class UpgradeInfo : MonoBehaviour
{
    public GameObject upgradeAvailable;
    public Text collectMoreInfo;
    public Button upgradeButton;
    public Text upgradePrice;

    private GearPiece gearPiece;

    public void Init(UnityAction upgradeAction, GearPiece gear)
    {
        // A null piece hides the whole section without binding the button.
        if(gear == null)
        {
            Disable();
            return;
        } 

        // The handler is bound and the button re-enabled before the state is chosen, so a button
        // disabled during an earlier upgrade becomes clickable again.
        upgradeButton.onClick.SetListener(upgradeAction);
        upgradeButton.interactable = true;

        GearUpgradeModel currentUpgrade = gear.GetUpgradeModel();

        // Conditions are tested in order, e.g. quantity 7 with duplicatePrice 10 and a next level
        // shows "collect 3 more".
        if (gear.Quantity >= currentUpgrade.duplicatePrice && currentUpgrade.GetNextLevel() != null && !GearManager.Get.IsStarter(gear.ModelId))
        {
            // The price text is colored through ShopManager against scPrice.
            ShopManager.Get.ColorInsufficentSCText(upgradePrice, currentUpgrade.scPrice);

            SetUpgradeAvailable(currentUpgrade.scPrice);
        }
        else if (gear.Quantity < currentUpgrade.duplicatePrice && currentUpgrade.GetNextLevel() != null && !GearManager.Get.IsStarter(gear.ModelId))
        {
            SetUpgradeCollectMore(currentUpgrade.duplicatePrice - gear.Quantity);
        }
        else if (GearManager.Get.IsStarter(gear.ModelId))
        {
            Disable();
        }
        else if (currentUpgrade.GetNextLevel() == null)
        {
            // Reached only by non-starter gear with no next level; starter gear at max level is
            // caught by the branch above and hidden.
            SetMaxLevel();
        }
    }

    public void Disable()
    {
        upgradeAvailable.SetActive(false);
        collectMoreInfo.gameObject.SetActive(false);
        upgradeButton.gameObject.SetActive(false);
    }

    public void SetUpgradeAvailable(int price)
    {
        upgradeAvailable.SetActive(true);
        collectMoreInfo.gameObject.SetActive(false);
        upgradeButton.gameObject.SetActive(true);

        upgradePrice.text = price.ToString();
    }

    public void SetUpgradeCollectMore(int count)
    {
        upgradeAvailable.SetActive(false);
        collectMoreInfo.gameObject.SetActive(true);
        upgradeButton.gameObject.SetActive(false);

        // The number of missing cards fills the "cards_amount" placeholder.
        collectMoreInfo.text = L.Loc("gear_collect_more", "cards_amount", count.ToString());
    }

    public void SetMaxLevel()
    {
        upgradeAvailable.SetActive(false);
        collectMoreInfo.gameObject.SetActive(true);
        upgradeButton.gameObject.SetActive(false);

        collectMoreInfo.text = L.Loc("gear_max_level");
    }
}
