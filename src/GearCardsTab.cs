/*
 * Builds a grid of gear icons, either grouped into one section per gear type or all placed in the
 * first section, and later refreshes them against the player's owned pieces. Both fill methods
 * sort the incoming list, hide every category, create one GearIcon prefab per gear, parent it
 * under a category's content, and force an immediate layout rebuild of this object's
 * RectTransform. Every icon created is appended to the icons list; neither fill method clears that
 * list. UpdateContent walks the list to refill each icon and rebind its click.
 */
using Com.Dorvoro.Mango.Pvp.Messages;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class GearCardsTab : MonoBehaviour
{
    public GameObject[] categories;

    private List<GearModel> gearList;

    private List<GearIcon> icons = new List<GearIcon>();

    void Start()
    {

    }

    public void FillWithCategories(List<GearModel> gearList)
    {
        // Sorted by rarity, then id as tiebreak: (rarity 1, id 7), (rarity 0, id 9), (rarity 1, id
        // 3) become id 9, 3, 7.
        this.gearList = gearList
            .OrderBy(gear => gear.rarity)
            .ThenBy(gear => gear.id)
            .ToList();

        // Maps a gear type id to its section so each gear can be routed by gear.type below.
        Dictionary<int, GearCategory> categoriesCache = new Dictionary<int, GearCategory>();

        int i = 0;
        // Slots are taken in the dictionary's enumeration order, so categories needs at least as
        // many entries as there are gear types; otherwise categories[i++] throws.
        foreach (KeyValuePair<int, GearTypeModel> pair in Model.Get.gearTypes)
        {
            GameObject category = categories[i++];
            GearCategory gearCategory = category.GetComponent<GearCategory>();
            gearCategory.title.text = L.Loc(pair.Value.name);
            categoriesCache[pair.Value.id] = gearCategory;
        }

        // All sections are hidden after being titled, so only sections that receive at least one
        // gear are turned back on in the loop below.
        foreach (GameObject category in categories)
            category.SetActive(false);

        foreach (GearModel gear in this.gearList)
        {
            GearIcon gearIcon = PrefabManager.Get.CreatePrefab<GearIcon>();
            gearIcon.Fill(gear);
            icons.Add(gearIcon);

            // A gear whose type is not a key in gearTypes throws KeyNotFoundException here.
            if (!categoriesCache[gear.type].gameObject.activeSelf)
            {
                categoriesCache[gear.type].gameObject.SetActive(true);
            }

            // Passing false keeps the prefab's local layout values rather than preserving its
            // world placement under the new parent.
            gearIcon.gameObject.transform.SetParent(categoriesCache[gear.type].content.transform, false);
        }

        // Rebuilds layout now so sizes are correct in this frame rather than after the next layout
        // pass.
        LayoutRebuilder.ForceRebuildLayoutImmediate(GetComponent<RectTransform>());
    }

    public void FillWithoutCategories(List<GearModel> gearList, string categoryTitleLLocId = null)
    {
        // Fishery sorts first: a gear at fishery 2 with rarity 0 comes after a gear at fishery 1
        // with rarity 3.
        this.gearList = gearList
            .OrderBy(gear => gear.fishery)
            .ThenBy(gear => gear.rarity)
            .ThenBy(gear => gear.id)
            .ToList();

        foreach (GameObject category in categories)
            category.SetActive(false);

        categories[0].SetActive(true);
        // With a title key the single section is titled; without one, the title object is hidden
        // and the section's top padding is set to 40.
        if(categoryTitleLLocId.IsNOTNullOrEmpty())
        {         
            categories[0].GetComponent<GearCategory>().title.text = L.Loc(categoryTitleLLocId);
        }
        else
        {
            categories[0].GetComponent<GearCategory>().title.gameObject.SetActive(false);
            categories[0].GetComponent<VerticalLayoutGroup>().padding.top = 40;
        }
        foreach (GearModel gear in this.gearList)
        {
            GearIcon gearIcon = PrefabManager.Get.CreatePrefab<GearIcon>();
            gearIcon.Fill(gear);
            icons.Add(gearIcon);

            gearIcon.gameObject.transform.SetParent(categories[0].GetComponent<GearCategory>().content.transform, false);
        }

        LayoutRebuilder.ForceRebuildLayoutImmediate(GetComponent<RectTransform>());
    }

    public void UpdateContent(string kind)
    {
        foreach (GearIcon gearIcon in icons)
        {
            // Owned gear is refilled from its piece, which shows level and progress; unowned gear
            // is filled from the static model, which shows the locked panel.
            if (GearManager.Get.ownedPieces.ContainsKey(gearIcon.gearId))
            {
                gearIcon.Fill(GearManager.Get.ownedPieces[gearIcon.gearId]);
                gearIcon.button.GetComponent<ButtonSound>().Refresh();
                gearIcon.button.onClick.SetListener(() =>
                {
                    // Gear equipped in any of the three current slots opens the info window; other
                    // owned gear opens the compare window.
                    if (gearIcon.gearId == GearManagerMapper.CurrentGear1.ModelId ||
                        gearIcon.gearId == GearManagerMapper.CurrentGear2.ModelId ||
                        gearIcon.gearId == GearManagerMapper.CurrentGear3.ModelId)
                    {
                        // Opened with isToBuy false and zero cards left.
                        WindowManager.Get.Push<GearInfoWindow>().Start(gearIcon.gearId, false, 0);
                    }
                    else
                    {
                        WindowManager.Get.Push<CompareGearWindow>().Start(gearIcon.gearId);
                    }
                });
            }
            else
            {
                // Unowned gear always opens the compare window on click.
                gearIcon.Fill(Model.Get.GetGearModel(gearIcon.gearId));
                gearIcon.button.onClick.SetListener(() =>
                {
                    WindowManager.Get.Push<CompareGearWindow>().Start(gearIcon.gearId);
                });
            }
        }
    }
}
