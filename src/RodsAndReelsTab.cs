/*
 * Gear catalogue tab that lays out one icon per gear model, under one category per gear type, and
 * later refreshes those icons against the owned pieces. Fill must run before UpdateContent, since
 * it builds the icons and category map that UpdateContent reuses.
 */
using System.Collections.Generic;
using System.Linq;
using Com.Dorvoro.Mango.Pvp.Messages;
using UnityEngine;
using UnityEngine.UI;

public class RodsAndReelsTab : MonoBehaviour {
	public GameObject[] categories;

	private Dictionary<int, GearCategory> categoriesMap;

    private List<GearModel> gearList;
    private List<GearIcon> icons = new List<GearIcon>();

    void Start() {
	}

    public void Fill(List<GearModel> gearList) {
        // Sorted by fishery, then rarity, then id, so icons appear in that order within each
        // category.
        this.gearList = gearList.OrderBy(gear => gear.fishery).ThenBy(gear => gear.rarity).ThenBy(gear => gear.id).ToList();

        categoriesMap = new Dictionary<int, GearCategory>();
        int count = 0;
        // Category objects are bound to gear types in the dictionary's enumeration order, so
        // categories needs at least as many entries as there are types.
        foreach (KeyValuePair<int, GearTypeModel> pair in Singleton<Model>.Get.gearTypes) {
            GameObject go = categories[count++];
            GearCategory cat = go.GetComponent<GearCategory>();
            cat.title.text = L.Loc(pair.Value.name);
            categoriesMap[pair.Value.id] = cat;
        }
        foreach (GearModel gear in this.gearList) {
            GearIcon icon = Singleton<PrefabManager>.Get.CreatePrefab<GearIcon>();
            icon.Fill(gear);
            icons.Add(icon);
            // Throws if a gear's type has no category.
            icon.gameObject.transform.SetParent(categoriesMap[gear.type].content.transform, false);
        }
        // Forces the layout now so sizes are correct within the same frame.
        LayoutRebuilder.ForceRebuildLayoutImmediate(GetComponent<RectTransform>());
    }

    public void UpdateContent(string kind) {
        foreach (GearIcon gearIcon in icons) {
            if (Singleton<GearManager>.Get.ownedPieces.ContainsKey(gearIcon.gearId)) {
                gearIcon.Fill(Singleton<GearManager>.Get.ownedPieces[gearIcon.gearId]);
                gearIcon.button.GetComponent<ButtonSound>().Refresh();
                // The check runs at click time, so it follows the current rod and reel. Those two
                // open the info window, and other owned gear opens the compare window.
                gearIcon.button.onClick.SetListener(() => {
                    if (gearIcon.gearId == Singleton<GearManager>.Get.CurrentRod.ModelId || gearIcon.gearId == Singleton<GearManager>.Get.CurrentReel.ModelId) {
                        Singleton<WindowManager>.Get.Push<GearInfoWindow>().Start(gearIcon.gearId);
                    } else {
                        Singleton<WindowManager>.Get.Push<CompareGearWindow>().Start(gearIcon.gearId);    
                    }
                });
            } else {
                gearIcon.Fill(Singleton<Model>.Get.GetGearModel(gearIcon.gearId));
                gearIcon.button.onClick.SetListener(() => {
                    Singleton<WindowManager>.Get.Push<CompareGearWindow>().Start(gearIcon.gearId);
                });
            }
        }
    }
}
