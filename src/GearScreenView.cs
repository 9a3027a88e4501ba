/*
 * Builds the gear screen: four card tabs filled from the gear model lists, a tab switcher, preset
 * selection, stat panels for the three pieces of the current preset, and a 3D preview of that gear
 * rendered by a dedicated camera. Preset changes and gear changes both lead to RefreshGearPreset,
 * which destroys the previous preview, fills the stat panels, rewires their buttons and starts a
 * new spawn. Spawning uses the loadingGear and pendingGear pair so only one load runs at a time; a
 * request made mid-load is remembered and replayed by FinishLoading when the asset-bundle chain
 * ends. The Resources path loads and places everything within the call.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using AssetBundles;
using Com.Dorvoro.Mango.Pvp.Messages;

/// <summary>
/// View of the gear screen.
/// </summary>
public class GearScreenView : ViewBase<GearScreenConnector>, IMainScreenElement
{
    /// <summary>
    /// The current tab.
    /// </summary>
    private int currentTab;

    /// <summary>
    /// The spawned gear.
    /// </summary>
    private GameObject spawnedGear1GameObject;
    /// <summary>
    /// The spawned third gear; the asset-bundle path attaches it under the first gear's parent.
    /// </summary>
    private GameObject spawnedGear3GameObject;

    /// <summary>
    /// Is loading gear.
    /// </summary>
    private bool loadingGear;

    /// <summary>
    /// A spawn was requested while gear was loading.
    /// </summary>
    private bool pendingGear;

    /// <summary>
    /// Is initialized.
    /// </summary>
    private bool isInitialized;

    /// <summary>
    /// Initializes a new instance of the <see cref="GearScreenView"/> class.
    /// </summary>
    /// <param name="parent">The parent.</param>
    public GearScreenView(Transform parent) : base("GUI/MainScreen/Gear", parent, ESortLayer.MAIN)
    {
        // Starts hidden; the main screen window shows it through IsVisible when the Gear view is
        // chosen.
        Visible = false;

        // Tabs 0 to 2 each hold one gear kind, in the same index order RefreshTab and OnGearChange
        // use; tab 3 combines all three lists, so tabs needs at least four entries.
        connector.tabs[0].GetComponent<GearCardsTab>().FillWithCategories(ModelMapper.GetListOfGear1Model);
        connector.tabs[1].GetComponent<GearCardsTab>().FillWithCategories(ModelMapper.GetListOfGear2Model);
        connector.tabs[2].GetComponent<GearCardsTab>().FillWithoutCategories(ModelMapper.GetListOfGear3Model, "gear_gear3");
        // The combined list is in kind order: every first-kind model, then every second-kind, then
        // every third-kind.
        var allGear = new List<GearModel>();
        allGear.AddRange(ModelMapper.GetListOfGear1Model);
        allGear.AddRange(ModelMapper.GetListOfGear2Model);
        allGear.AddRange(ModelMapper.GetListOfGear3Model);
        connector.tabs[3].GetComponent<GearCardsTab>().FillWithoutCategories(allGear, "gear_all");

        // currentTab is still 0 here, so the first tab is shown and its button made
        // non-interactable before any click.
        RefreshTab();

        for (int i = 0; i < connector.tabButtons.Length; i++)
        {
            // Copying the loop variable gives each lambda its own index; capturing i directly
            // would make every button use the value i has after the loop, the array length.
            var index = i;
            Button button = connector.tabButtons[i];

            button.onClick.AddListener(() =>
            {
                currentTab = index;
                RefreshTab();
            });
        }

        // Matches the preview camera's aspect to the image it draws into, e.g. a 400 by 300 rect
        // gives 1.333, so the gear is not stretched.
        connector.gearCamera.aspect = connector.gearImage.rect.width / connector.gearImage.rect.height;
        // SelectPreset already calls RefreshGearPreset, so construction requests two spawns; if
        // the first asset-bundle load is still running, the second is queued through pendingGear.
        SelectPreset(GearManager.Get.CurrentPreset.Index);
        RefreshGearPreset();

        // Only the preset buttons depend on the GearPresets flag; the preset selection above runs
        // either way.
        connector.presetsButtonsContent.SetActive(GlobalManager.instance.features.GearPresets);
    }

    public bool IsVisible
    {
        set
        {
            // Every show or hide scrolls the list back to the top, since a vertical normalized
            // position of 1 is the top edge.
            connector.GetComponentInChildren<ScrollRectEx>().verticalNormalizedPosition = 1;
            Visible = value;

            // The deferred tab button change runs once, the first time the screen is shown.
            if (value && !isInitialized)
            {
                isInitialized = true;
                // The coroutine is started on the connector, a MonoBehaviour.
                connector.StartCoroutine(Delay());
            }
        }
    }

    /// <summary>
    /// Update this instance.
    /// </summary>
    public void Update()
    {
    }

    /// <summary>
    /// Load one frame later to avoid unity graphic glitch on Unity 2018.2.19f1.
    /// </summary>
    /// <returns>The delay.</returns>
    private IEnumerator Delay()
    {
        yield return null;
        foreach (var button in connector.tabButtons)
        {
            button.transition = Selectable.Transition.Animation;
        }
    }

    /// <summary>
    /// Called when the gear preset changes.
    /// </summary>
    public void OnGearPresetChange()
    {
        RefreshGearPreset();
    }

    /// <summary>
    /// Called when gears changes.
    /// </summary>
    public void OnGearChange()
    {
        // Every tab is updated, whichever is active, with the same kind keys RefreshTab uses,
        // including the "all" key for the combined tab.
        connector.tabs[0].GetComponent<GearCardsTab>().UpdateContent(GearManagerMapper.Gear1Kind);
        connector.tabs[1].GetComponent<GearCardsTab>().UpdateContent(GearManagerMapper.Gear2Kind);
        connector.tabs[2].GetComponent<GearCardsTab>().UpdateContent(GearManagerMapper.Gear3Kind);
        connector.tabs[3].GetComponent<GearCardsTab>().UpdateContent("all");
        RefreshGearPreset();
    }

    /// <summary>
    /// Select the preset.
    /// </summary>
    /// <param name="index">The index of the preset.</param>
    public void SelectPreset(int index)
    {
        // Remove last index
        connector.selectPresetButtons[GearManager.Get.CurrentPreset.Index].SetSelected(false);
        // Set between the two SetSelected calls so the unmark uses the preset current before and
        // the mark uses the one current after; selecting the current index unmarks and re-marks
        // the same button.
        GearManager.Get.CurrentPresetIndex = index;

        connector.selectPresetButtons[GearManager.Get.CurrentPreset.Index].SetSelected(true);
        // A SelectPresetNotification with the new index is sent on every call, including the one
        // from the constructor.
        var message = new SelectPresetNotification();
        message.Index = index;
        ConnectionHandler.Get.SendNotification(message, true);

        // Preview and stats are rebuilt first, then the active tab's cards are updated.
        RefreshGearPreset();
        RefreshTab();
    }

    /// <summary>
    /// Refresh the selected preset.
    /// </summary>
    public void RefreshGearPreset()
    {
        var currentPreset = GearManager.Get.CurrentPreset;

        // Remove current instance
        Object.Destroy(spawnedGear1GameObject);
        Object.Destroy(spawnedGear3GameObject);

        // Clearing the fields lets an asset-bundle load still in flight see, at its next step,
        // that its rod is gone and hand over to FinishLoading.
        spawnedGear1GameObject = null;
        spawnedGear3GameObject = null;

        // SpawnGear does not use the preset it is given; both load paths read the current gear
        // through ModelMapper.
        SpawnGear(currentPreset);

        // Each preset slot gives a key into Model.Get.gear; the model's id then keys the owned
        // piece whose stats are shown.
        var gear1Model = Model.Get.gear[PresetMapper.Gear1(currentPreset)];
        var gear2Model = Model.Get.gear[PresetMapper.Gear2(currentPreset)];
        var gear3Model = Model.Get.gear[PresetMapper.Gear3(currentPreset)];

        var gear1 = GearManager.Get.ownedPieces[gear1Model.id];
        var gear2 = GearManager.Get.ownedPieces[gear2Model.id];
        var gear3 = GearManager.Get.ownedPieces[gear3Model.id];

        connector.gear1Stats.Fill(gear1);
        connector.gear2Stats.Fill(gear2);
        connector.gear3Stats.Fill(gear3);

        // With the combo active each panel gets bonus values for its own kind; otherwise each is
        // set to its no-bonus state.
        if (GearManager.Get.IsComboActivated)
        {
            connector.gear1Stats.FillBonus(gear1, GearManagerMapper.Gear1Kind);
            connector.gear2Stats.FillBonus(gear2, GearManagerMapper.Gear2Kind);
            connector.gear3Stats.FillBonus(gear3, GearManagerMapper.Gear3Kind);
        }
        else
        {
            connector.gear1Stats.FillNoBonus();
            connector.gear2Stats.FillNoBonus();
            connector.gear3Stats.FillNoBonus();
        }

        // This method runs on every preset or gear change, so without clearing, each refresh would
        // stack another OpenGearInfo listener on the same button.
        connector.gear1Stats.button.onClick.RemoveAllListeners();
        connector.gear2Stats.button.onClick.RemoveAllListeners();
        connector.gear3Stats.button.onClick.RemoveAllListeners();

        // Each lambda captures its own model, so a click opens the piece shown at the last
        // refresh.
        connector.gear1Stats.button.onClick.AddListener(() => OpenGearInfo(gear1Model.id));
        connector.gear2Stats.button.onClick.AddListener(() => OpenGearInfo(gear2Model.id));
        connector.gear3Stats.button.onClick.AddListener(() => OpenGearInfo(gear3Model.id));
    }

    private void SpawnGear(GearPreset currentPreset)
    {
        // Only one spawn can run at a time; while one runs, a later request waits until it ends.
        if (loadingGear)
        {
            pendingGear = true;
            return;
        }

        // Set before branching so later requests stay queued while the asset-bundle callbacks,
        // which can finish frames later, are pending.
        loadingGear = true;

        // The feature flag chooses asset-bundle loading, which ends in FinishLoading, or Resources
        // loading, which clears the flag itself.
        if (GlobalManager.instance.features.AssetBundles)
        {
            LoadPrefabFromAssetBundle();
        }
        else
        {
            LoadPrefabFromLocal();
        }
    }

    /// <summary>
    /// Ends the current gear load and starts the one requested meanwhile, if any.
    /// </summary>
    private void FinishLoading()
    {
        loadingGear = false;
        if (pendingGear)
        {
            pendingGear = false;
            // A queued request re-runs the whole refresh: it destroys what the finished load
            // spawned and loads the current gear again.
            RefreshGearPreset();
        }
    }

    /// <summary>
    /// Opens the gear information.
    /// </summary>
    /// <param name="gearId">The gear id.</param>
    private void OpenGearInfo(int gearId)
    {
        WindowManager.Get.Push<GearInfoWindow>().Start(gearId, false);
    }

    /// <summary>
    /// Refresh to the tab.
    /// </summary>
    private void RefreshTab()
    {
        // Only the current tab stays active, e.g. currentTab 2 shows tabs[2] and hides tabs 0, 1
        // and 3; currentTab comes only from button indices, so tabButtons and tabs must line up by
        // index.
        for (int i = 0; i < connector.tabs.Length; i++)
        {
            connector.tabs[i].SetActive(i == currentTab);
        }

        if (currentTab == 0)
        {
            connector.tabs[currentTab].GetComponent<GearCardsTab>().UpdateContent(GearManagerMapper.Gear1Kind);
        }
        else if (currentTab == 1)
        {
            connector.tabs[currentTab].GetComponent<GearCardsTab>().UpdateContent(GearManagerMapper.Gear2Kind);
        }
        else if (currentTab == 2)
        {
            connector.tabs[currentTab].GetComponent<GearCardsTab>().UpdateContent(GearManagerMapper.Gear3Kind);
        }
        else if (currentTab == 3)
        {
            connector.tabs[currentTab].GetComponent<GearCardsTab>().UpdateContent("all");
        }

        // Every button is reset first, then the current one gets the selected sprite and is made
        // non-interactable so it cannot be clicked again.
        foreach (Button button in connector.tabButtons)
        {
            button.GetComponentInChildren<Image>().sprite = connector.unselectedTabImage;
            button.interactable = true;
        }

        connector.tabButtons[currentTab].GetComponentInChildren<Image>().sprite = connector.selectedTabImage;
        connector.tabButtons[currentTab].interactable = false;

        // Forces the layout of the newly active tab now instead of waiting for the next layout
        // pass.
        LayoutRebuilder.ForceRebuildLayoutImmediate(connector.tabs[currentTab].GetComponent<RectTransform>());
    }

    private void LoadPrefabFromAssetBundle()
    {
        // The three assets load in sequence, each request made inside the previous callback: rod,
        // then reel, then the third piece; bundle name and asset name are both the model string.
        GearModel gear1Model = ModelMapper.CurrentGear1;
        GearModel gear2Model = ModelMapper.CurrentGear2;
        GearModel gear3Model = ModelMapper.CurrentGear3;

        AssetBundleManager.GetAsset<GameObject>(gear1Model.model, gear1Model.model, (rodPrefab) =>
        {
            spawnedGear1GameObject = Object.Instantiate(rodPrefab, connector.gear1Parent.transform, false);
            // The Straight trigger is set only if the screen is visible when the rod arrives.
            if (Visible)
            {
                spawnedGear1GameObject.GetComponent<Animator>().SetTrigger("Straight");
            }

            AssetBundleManager.GetAsset<GameObject>(gear2Model.model, gear2Model.model, (reelPrefab) =>
            {
                // A null rod means RefreshGearPreset cleared it meanwhile; the chain stops and
                // FinishLoading runs any queued refresh.
                if (spawnedGear1GameObject == null)
                {
                    FinishLoading();
                    return;
                }
                // The reel goes under the mount point named after its type's lockit; a type
                // matching none of the three strings places no reel, but the chain still
                // continues.
                GearTypeModel gearTypeModel = Model.Get.gearTypes[gear2Model.type];
                if (gearTypeModel.lockit == "Baitcasting")
                {
                    Object.Instantiate(reelPrefab, connector.gear1Parent.GetChildRecursively("Reel_Start_Baitcasting").transform, false);
                }
                if (gearTypeModel.lockit == "Flyfishing")
                {
                    Object.Instantiate(reelPrefab, connector.gear1Parent.GetChildRecursively("Reel_Start_Flyfishing").transform, false);
                }
                if (gearTypeModel.lockit == "Spinning")
                {
                    Object.Instantiate(reelPrefab, connector.gear1Parent.GetChildRecursively("Reel_Start_Spinning").transform, false);
                }

                AssetBundleManager.GetAsset<GameObject>(gear3Model.model, gear3Model.model, (gear3Prefab) =>
                {
                    if (spawnedGear1GameObject == null)
                    {
                        FinishLoading();
                        return;
                    }
                    spawnedGear3GameObject = Object.Instantiate(gear3Prefab, connector.gear1Parent.transform, false);

                    // Both spawned trees move to the layer named by connector.gearLayer.
                    spawnedGear1GameObject.SetLayerRecursively(LayerMask.NameToLayer(connector.gearLayer));
                    spawnedGear3GameObject.SetLayerRecursively(LayerMask.NameToLayer(connector.gearLayer));
                    // loadingGear is released only when a load returns, so a failed load
                    // leaves spawning blocked.
                    FinishLoading();
                });
            });
        });
    }

    /// <summary>
    /// The second-kind and third-kind pieces are attached through the rod's PlayerWeaponAttacher
    /// rather than under named mount points, and the third piece gets its own copy under
    /// gear3Parent.
    /// </summary>
    private void LoadPrefabFromLocal()
    {
        GearModel gear1Model = ModelMapper.CurrentGear1;
        GearModel gear2Model = ModelMapper.CurrentGear2;
        GearModel gear3Model = ModelMapper.CurrentGear3;

        var gear1Prefab = Resources.Load<GameObject>(gear1Model.model);
        var gear3Prefab = Resources.Load<GameObject>(gear3Model.model);

        spawnedGear1GameObject = Object.Instantiate(gear1Prefab, connector.gear1Parent.transform, false);

        spawnedGear3GameObject = Object.Instantiate(gear3Prefab, connector.gear3Parent.transform, false);

        spawnedGear1GameObject.GetComponent<PlayerWeaponAttacher>().SetGearAttachments(gear2Model, gear3Model);
        // The arrow renderer, the rod's animator and the arm_FPS_LP child are turned off, so the
        // rod is shown without them and does not animate.
        spawnedGear1GameObject.GetComponent<PlayerWeaponAttacher>().arrowMeshRenderer.enabled = false;
        spawnedGear1GameObject.GetComponentInChildren<Animator>().enabled = false;
        spawnedGear1GameObject.transform.FindChildRecursively("arm_FPS_LP").gameObject.SetActive(false);
        spawnedGear1GameObject.SetLayerRecursively(LayerMask.NameToLayer(connector.gearLayer));
        spawnedGear3GameObject.SetLayerRecursively(LayerMask.NameToLayer(connector.gearLayer));
        // The load is already complete here, so the flag is cleared directly.
        loadingGear = false;
    }
}
