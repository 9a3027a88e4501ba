/*
 * A card prefab for a chest offer item. Fill looks up the chest type's name and icon and the
 * room's name in the Model singleton, keyed by the chest's type and fishery. It wires the button
 * to push a ChestPopup for that chest.
 */
using UnityEngine;
using UnityEngine.UI;

[Prefab("GUI/SpecialOffers/ChestOffer")]
public class OfferPackChestCard : MonoBehaviour
{
    public Text title;
    public Text fishery;
    public Image chestIcon;
    public Button button;

    public void Fill(ChestModel chestModel)
    {
        title.text = L.Loc(Singleton<Model>.Get.chestTypes[chestModel.type].name).ToUpper();
        fishery.text = L.Loc(Singleton<Model>.Get.rooms[chestModel.fishery].name).ToUpper();
        chestIcon.sprite = Resources.Load<Sprite>(Singleton<Model>.Get.chestTypes[chestModel.type].icon);
        button.onClick.SetListener(() =>
        {
			ShowChestInfo(chestModel);
        });
    }

	private void ShowChestInfo(ChestModel chestModel)
	{
        Singleton<WindowManager>.Get.Push<ChestPopup>().Start(chestModel, -1, EChestPopupType.OfferPack);
	}
}
