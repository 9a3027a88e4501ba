/*
 * A card prefab for a gear offer item, showing the gear's icon, its name, "x" plus the count, and
 * a background material picked by the gear's rarity.
 */
using UnityEngine;
using UnityEngine.UI;

[Prefab("GUI/SpecialOffers/GearOffer")]
public class OfferPackGearCard : MonoBehaviour
{
    public Text gearName;
    public Image icon;
    public Image iconBackground;
    public Text cardCount;
    
    public void SetIcon(GearModel model)
    {
        icon.sprite = Resources.Load<Sprite>(model.icon);
    }

    public void Fill(GearModel model, int count)
    {
        SetIcon(model);
       
        cardCount.text = "x" + count;
        gearName.text = L.Loc(model.name).ToUpper();
        RarityModel rarity = null;
        // A rarity key missing from the table leaves rarity null, so the background keeps its
        // current material.
        Singleton<Model>.Get.rarities.TryGetValue(model.rarity, out rarity);
        if (rarity != null)
        {
            iconBackground.material = Singleton<GearManager>.Get.gearIconsMaterials[rarity.id];
        }
    }
}
