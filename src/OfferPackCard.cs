/*
 * A card prefab for one offer item, showing a title, quantity and icon. The first Fill takes the
 * item's own label and icon and shows the sc or hc marker to match the item type. The second Fill
 * takes a powerplay definition and a count, showing "x" plus the count and hiding both markers.
 */
using UnityEngine;
using UnityEngine.UI;

[Prefab("GUI/SpecialOffers/CardOffer")]
public class OfferPackCard : MonoBehaviour
{
    public Text titleText;
    public Text quantityText;
    public Image icon;
    public GameObject scIcon;
    public GameObject hcIcon;

    public void Fill(OfferItemModel model)
    {
        titleText.text = L.Loc(model.label).ToUpper();
        quantityText.text = model.quantity.ToString();
        icon.sprite = Resources.Load<Sprite>(model.icon);
        scIcon.SetActive(model.itemType == "sc");
        hcIcon.SetActive(model.itemType == "hc");
    }

    public void Fill(PowerplayModel powerplayModel, int count)
    {
        titleText.text = L.Loc(powerplayModel.name).ToUpper();
        quantityText.text = "x" + count;
        icon.sprite = Resources.Load<Sprite>(powerplayModel.icon);
        scIcon.SetActive(false);
        hcIcon.SetActive(false);
    }
}
