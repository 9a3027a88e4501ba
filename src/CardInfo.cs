/*
 * Fills a reward card's icon, icon size, quantity label and front material from a message Item,
 * and sets the card's back material separately. The Item type string picks the branch: sc and hc
 * use fixed coin icons, while powerplay and gear load their icon by path from the model entry
 * named by ModelId. Both methods take the material from the same gearIconsMaterials table, so the
 * front and back of one item match.
 */
using System;
using Com.Dorvoro.Mango.Pvp.Messages;
using UnityEngine;
using UnityEngine.UI;


public class CardInfo : MonoBehaviour
{
    public Image cardImage;
    public Image cardAverse;
    public Image cardReverse;
    public Text quantityText;

    /// <summary>
    /// An unknown type falls through every case, leaving sprite and text untouched and tempMaterial
    /// null, which is then still assigned to the front.
    /// </summary>
    public void Fill(Item item)
    {
        Material tempMaterial = null;
        
        SpriteController spriteController = GlobalManager.instance.spriteController;

        switch (item.Type)
        {
            case "sc":
                cardImage.sprite = spriteController.biggerScIcon;
                // Each type gets its own icon size, from 245 for sc up to 316 for gear.
                cardImage.GetComponent<RectTransform>().sizeDelta = new Vector2(245, 245);
                tempMaterial = Singleton<GearManager>.Get.gearIconsMaterials[2];
                // Currencies show as an added amount (+50), while powerplays and gear show as a
                // count (x3).
                quantityText.text = "+" + item.Quantity.ToString();
                break;
            case "hc":
                cardImage.sprite = spriteController.biggerHcIcon;
                cardImage.GetComponent<RectTransform>().sizeDelta = new Vector2(265, 265);
                tempMaterial = Singleton<GearManager>.Get.gearIconsMaterials[3];
                quantityText.text = "+" + item.Quantity.ToString();
                break;
            case "powerplay":
                PowerplayModel powerplayModel = Singleton<Model>.Get.GetPowerPlay(item.ModelId);
                cardImage.sprite = Resources.Load<Sprite>(powerplayModel.icon);
                cardImage.GetComponent<RectTransform>().sizeDelta = new Vector2(285, 285);
                tempMaterial = Singleton<GearManager>.Get.gearIconsMaterials[4];
                quantityText.text = "x" + item.Quantity.ToString();
                break;
            case "gear":
                GearModel gearModel = Singleton<Model>.Get.GetGearModel(item.ModelId);
                cardImage.sprite = Resources.Load<Sprite>(gearModel.icon);
                cardImage.GetComponent<RectTransform>().sizeDelta = new Vector2(316, 316);
                // The upgrade is looked up only for owned gear, and is never used.
                GearPiece piece;
                GearUpgradeModel upgrade = Singleton<GearManager>.Get.ownedPieces.TryGetValue(item.ModelId, out piece)
                    ? gearModel.GetUpgrade(piece.Level) : null;
                quantityText.text = "x" + item.Quantity.ToString();
                // Gear indexes the material table by rarity, the same table whose slots 2, 3 and 4
                // serve the other types.
                tempMaterial = Singleton<GearManager>.Get.gearIconsMaterials[gearModel.rarity];
                break;
        }

        // Unity's object check makes the front image optional: the material is skipped when it is
        // unassigned or destroyed.
        if (cardAverse)
        {
            cardAverse.material = tempMaterial;
        }
    }

    /// <summary>
    /// Repeats Fill's material choice for the card back without touching sprite, size or text; an
    /// unknown type sets a null material.
    /// </summary>
    public void SetCardReverse(Item item)
    {
        Material tempMaterial = null;

        switch (item.Type)
        {
            case "sc":
                tempMaterial = Singleton<GearManager>.Get.gearIconsMaterials[2];
                break;
            case "hc":
                tempMaterial = Singleton<GearManager>.Get.gearIconsMaterials[3];
                break;
            case "powerplay":
                tempMaterial = Singleton<GearManager>.Get.gearIconsMaterials[4];
                break;
            case "gear":
                GearModel gearModel = Singleton<Model>.Get.GetGearModel(item.ModelId);
                tempMaterial = Singleton<GearManager>.Get.gearIconsMaterials[gearModel.rarity];
                break;
        }

        if (cardReverse)
        {
            cardReverse.material = tempMaterial;
        }
    }
}
