/*
 * Holds the player's owned gear pieces and presets, and turns server gear messages into that
 * state. Init applies the login GearResponse and builds rarity card materials. It then registers
 * for later gear, upgrade and preset-change responses, which all end in OnGearResponse.
 * OnGearResponse replaces presets, merges pieces, runs the callbacks queued by RefreshGear and
 * tells any open gear windows to redraw. The Current getters resolve preset ids through the shared
 * Model catalogue into owned pieces, and the Total stats add all three combo bonuses when every
 * equipped piece shares one type. The Enemy members read a preset built from the opponent's
 * pieces, and their totals add no combo bonus.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Com.Dorvoro.Mango.Pvp.Messages;
using UnityEngine;

public class GearManager : Singleton<GearManager> {
    public const string ROD_KIND = "rod";
    public const string REEL_KIND = "reel";

    public const string TYPE_FLYFISHING = "Flyfishing";
    public const string TYPE_BAITCASTING = "Baitcasting";
    public const string TYPE_SPINNING = "Spinning";

    public const int WEIGHT_STAT_ID = 2;

    /// <summary>
    /// Keyed by gear model id. The code here only adds or updates entries, so a piece missing from
    /// a later response stays owned.
    /// </summary>
    public Dictionary<int, GearPiece> ownedPieces = new Dictionary<int, GearPiece>();
    /// <summary>
    /// Set from each response and through CurrentPresetIndex. CurrentPreset throws
    /// KeyNotFoundException if this is not a key of presets.
    /// </summary>
    private int currentPresetIndex = 0;
    /// <summary>
    /// Rebuilt wholesale from each GearResponse and keyed by preset Index; null until the first
    /// response is applied.
    /// </summary>
    public Dictionary<int, GearPreset> presets;
    public Dictionary<int, Material> gearIconsMaterials = new Dictionary<int, Material>();
    /// <summary>
    /// Filled by RefreshGear. The next OnGearResponse, whatever message triggered it, runs them all
    /// once and then clears the list.
    /// </summary>
    private List<Action<GearResponse>> callbacks = new List<Action<GearResponse>>();

    /// <summary>
    /// Set by SetOpponentGearPreset; every Enemy member reads it, so it must be set before any of
    /// them is used.
    /// </summary>
    public GearPreset enemyPreset;

    private const int PRESETS_NUM = 4;
    
    /// <summary>
    /// Counts owned pieces whose Quantity covers the duplicatePrice of their current level and that
    /// have a higher level. For example, 5 copies at a price of 4 on level 1 count only if level 2
    /// exists.
    /// </summary>
    public int HowManyUpgradesAreAvailable
    {
        get
        {
            int upgradesAvailbale = 0;
            foreach (var gear in ownedPieces.Values)
            {
                GearUpgradeModel upgradeModel = gear.GetUpgradeModel();
                if (gear.Quantity >= upgradeModel.duplicatePrice && upgradeModel.GetNextLevel() != null)
                {
                    upgradesAvailbale++;
                }
            }

            return upgradesAvailbale;
        }
    }

    public bool AreUpgradesAvailable
    {
        get
        {
            return HowManyUpgradesAreAvailable > 0;
        }
    }
    
    /// <summary>
    /// Applies the login message first, then registers the handlers so later pushed responses go
    /// through the same OnGearResponse path.
    /// </summary>
    public void Init (GearResponse msg) {
        OnGearResponse(msg);
        CreateGearIconsMaterials();
        Singleton<ConnectionHandler>.Get.RegisterResponseCallback<GearResponse>(OnGearResponse, this);
        Singleton<ConnectionHandler>.Get.RegisterResponseCallback<GearUpgradeResponse>(OnGearUpgradeResponse, this);
        Singleton<ConnectionHandler>.Get.RegisterResponseCallback<ChangeGearPresetResponse>(OnChangeGearPresetResponse, this);
    }

    /// <summary>
    /// Builds one card material per rarity, keyed by rarity id; a second login replaces them.
    /// </summary>
    private void CreateGearIconsMaterials() {
        foreach (RarityModel rarity in Singleton<Model>.Get.rarities.Values) {
            Material mat = new Material(Shader.Find("UI/GearCard"));
            Color lightColor;
            ColorUtility.TryParseHtmlString(rarity.lightColor, out lightColor);
            Color darkColor;
            ColorUtility.TryParseHtmlString(rarity.darkColor, out darkColor);
            mat.SetColor("_Color1", lightColor);
            mat.SetColor("_Color2", darkColor);
            gearIconsMaterials[rarity.id] = mat;
        }
    }

    

    /// <summary>
    /// Refreshes state before telling the gear screen, so OnGearPresetChange sees the new current
    /// preset; the call is skipped when MainScreenWindow.Get is null.
    /// </summary>
    void OnChangeGearPresetResponse(ChangeGearPresetResponse msg) {
        OnGearResponse(msg.Gear);
        MainScreenWindow window = MainScreenWindow.Get;
        if (window != null) {
            window.GearScreenView.OnGearPresetChange();
        }
    }

    /// <summary>
    /// Upgrade results carry a full gear snapshot, so they reuse OnGearResponse; this also fires
    /// any callbacks pending from RefreshGear.
    /// </summary>
    void OnGearUpgradeResponse(GearUpgradeResponse msg) {
        OnGearResponse(msg.Gear);
    }

    /// <summary>
    /// The callback runs when the next gear snapshot is applied, which may come from an upgrade or
    /// preset change rather than from this request. The request itself is sent without a direct
    /// handler.
    /// </summary>
    public void RefreshGear(Action<GearResponse> callback) {
        callbacks.Add(callback);
        Singleton<ConnectionHandler>.Get.SendRequest<GearResponse>(new GearRequest(), null);
    }

    public bool IsStarter(int id) {
        return (Singleton<Model>.Get.chestGearRarities.FirstOrDefault().Value ?? Singleton<Model>.Get.chestGearRarities[1]).weight == 0;
    }

    /// <summary>
    /// Write-only with no range check, so an index that is not in presets makes CurrentPreset
    /// throw.
    /// </summary>
    public int CurrentPresetIndex {
        set { currentPresetIndex = value; }
    }

    public GearPreset CurrentPreset {
        get { return presets[currentPresetIndex]; }
    }

    /// <summary>
    /// Maps the preset's rod id through the gear catalogue and then to the owned piece; throws if
    /// either lookup misses.
    /// </summary>
    public GearPiece CurrentRod {
        get {
            GearPreset preset = CurrentPreset;
            GearModel rodModel = Singleton<Model>.Get.gear[preset.Rod];
            return ownedPieces[rodModel.id];
        }
    }

    public GearPiece CurrentReel {
        get {
            GearPreset preset = CurrentPreset;
            GearModel reelModel = Singleton<Model>.Get.gear[preset.Reel];
            return ownedPieces[reelModel.id];
        }
    }

    /// <summary>
    /// Logs the lookup failure before rethrowing, so callers still receive the exception.
    /// </summary>
    public GearPiece CurrentGear3 {
        get {
            GearPreset preset = CurrentPreset;
            try {
                GearModel reelModel = Singleton<Model>.Get.gear[preset.Gear3];
                return ownedPieces[reelModel.id];
            }
            catch (Exception e) {
                Debug.LogError(e);
                throw;
            }
        }
    }

    public ComboBonusModel CurrentRodCombo {
        get {
            GearPiece rod = CurrentRod;
            return rod.GetModel().ComboBonus;
        }
    }

    public ComboBonusModel CurrentReelCombo {
        get {
            GearPiece reel = CurrentReel;
            return reel.GetModel().ComboBonus;
        }
    }

    public ComboBonusModel CurrentGear3Combo {
        get {
            GearPiece reel = CurrentGear3;
            return reel.GetModel().ComboBonus;
        }
    }

    /// <summary>
    /// Compares the model types of all three equipped pieces: types 2, 2, 2 activate the combo, but
    /// 2, 2, 3 do not. Always false when the UseGearCombos feature is off.
    /// </summary>
    public bool IsComboActivated {
        get {
            if (GlobalManager.instance.features.UseGearCombos) {
                return CurrentRod.GetModel().type == CurrentReel.GetModel().type && CurrentRod.GetModel().type == CurrentGear3.GetModel().type;
            }
            else {
                return false;
            }
        }
    }

    /// <summary>
    /// Plays the equip sound first, then writes the id into the PresetMapper slot whose kind
    /// matches. A kind that matches none changes nothing else.
    /// </summary>
    public void SetCurrentGear(int id, string gearKind) {
        SoundManager.instance.PlaySingle(SoundManager.instance.equipGear, false);

        if (gearKind.Equals(GearManagerMapper.Gear1Kind)) {
            PresetMapper.CurrentPresetGear1Id = id;
        }
        if (gearKind.Equals(GearManagerMapper.Gear2Kind)) {
            PresetMapper.CurrentPresetGear2Id = id;
        }
        if (gearKind.Equals(GearManagerMapper.Gear3Kind)) {
            PresetMapper.CurrentPresetGear3Id = id;
        }
    }

    

    /// <summary>
    /// Returns catalogue models rather than owned pieces, since the opponent's pieces exist here
    /// only as ids and levels in enemyPreset.
    /// </summary>
    public GearModel EnemyRod {
        get { return Singleton<Model>.Get.gear[enemyPreset.Rod]; }
    }

    public GearModel EnemyReel {
        get { return Singleton<Model>.Get.gear[enemyPreset.Reel]; }
    }

    public GearModel EnemyGear3 {
        get { return Singleton<Model>.Get.gear[enemyPreset.Gear3]; }
    }

    public ComboBonusModel EnemyRodCombo {
        get {
            GearModel rod = EnemyRod;
            return rod.ComboBonus;
        }
    }

    public ComboBonusModel EnemyReelCombo {
        get {
            GearModel reel = EnemyReel;
            return reel.ComboBonus;
        }
    }

    public ComboBonusModel EnemyGear3Combo {
        get {
            GearModel gear = EnemyGear3;
            return gear.ComboBonus;
        }
    }

    public bool IsEnemyComboActivated {
        get {
            if (GlobalManager.instance.features.UseGearCombos) {
                return EnemyRod.type == EnemyReel.type && EnemyRod.type == EnemyGear3.type;
            }
            else {
                return false;
            }
        }
    }

    /// <summary>
    /// The two-piece form leaves Gear3 and gear3Level at 0, so EnemyGear3 then looks up gear id 0.
    /// </summary>
    public void SetOpponentGearPreset(Com.Dorvoro.Mango.Pvp.Messages.GearPiece reel, Com.Dorvoro.Mango.Pvp.Messages.GearPiece rod) {
        enemyPreset = new GearPreset(reel, rod);
    }

    public void SetOpponentGearPreset(Com.Dorvoro.Mango.Pvp.Messages.GearPiece reel, Com.Dorvoro.Mango.Pvp.Messages.GearPiece rod, Com.Dorvoro.Mango.Pvp.Messages.GearPiece arrow) {
        enemyPreset = new GearPreset(reel, rod, arrow);
    }

    /// <summary>
    /// The base comes from one piece's current upgrade level. With an active combo, all three combo
    /// bonuses are added: base 10 with bonuses 1, 2 and 3 gives 16.
    /// </summary>
    public float TotalPower {
        get {
            float power = (float)GearManagerMapper.CurrentGear1.GetUpgradeModel().power;
            if (IsComboActivated) {
                power += (float)(GearManagerMapper.CurrentGear1Combo.power + GearManagerMapper.CurrentGear2Combo.power +
                         GearManagerMapper.CurrentGear3Combo.power);
            }
            return power;
        }
    }

    public float TotalEndurance {
        get {
            float endurance = (float)GearManagerMapper.CurrentGear2.GetUpgradeModel().endurance;
            if (IsComboActivated) {
                endurance += (float)(GearManagerMapper.CurrentGear1Combo.endurance + GearManagerMapper.CurrentGear2Combo.endurance +
                             GearManagerMapper.CurrentGear3Combo.endurance);
            }
            return endurance;
        }
    }

    public float TotalScope {
        get {
            float scope = (float)GearManagerMapper.CurrentGear1.GetUpgradeModel().scope;
            if (IsComboActivated) {
                scope += (float)(GearManagerMapper.CurrentGear1Combo.scope + GearManagerMapper.CurrentGear2Combo.scope +
                         GearManagerMapper.CurrentGear3Combo.scope);
            }
            return scope;
        }
    }


    public float TotalReelingSpeed {
        get {
            float reelingSpeed = (float)GearManagerMapper.CurrentGear2.GetUpgradeModel().reelingSpeed;
            if (IsComboActivated) {
                reelingSpeed += (float)(GearManagerMapper.CurrentGear1Combo.reelingSpeed + GearManagerMapper.CurrentGear2Combo.reelingSpeed +
                                GearManagerMapper.CurrentGear3Combo.reelingSpeed);
            }
            return reelingSpeed;
        }
    }

    /// <summary>
    /// Follows the same pattern as the float totals but stays an integer.
    /// </summary>
    public int TotalMaxStars {
        get {
            int maxStars = GearManagerMapper.CurrentGear3.GetUpgradeModel().maxStars;
            if (IsComboActivated) {
                maxStars += GearManagerMapper.CurrentGear1Combo.maxStars + GearManagerMapper.CurrentGear2Combo.maxStars +
                                GearManagerMapper.CurrentGear3Combo.maxStars;
            }
            return maxStars;
        }
    }


    public float TotalCastingSpeed {
        get {
            float castingSpeed = (float)GearManagerMapper.CurrentGear3.GetUpgradeModel().castingSpeed;
            if (IsComboActivated) {
                castingSpeed += (float)(GearManagerMapper.CurrentGear1Combo.castingSpeed + GearManagerMapper.CurrentGear2Combo.castingSpeed +
                                GearManagerMapper.CurrentGear3Combo.castingSpeed);

            }
            return castingSpeed;
        }
    }

    /// <summary>
    /// Reads each piece at the opponent's reported level and adds no combo bonus, unlike the player
    /// totals.
    /// </summary>
    public float EnemyTotalPower {
        get { return (float)EnemyRod.GetUpgrade(enemyPreset.rodLevel).power; }
    }

    public float EnemyTotalEndurance {
        get { return (float)EnemyReel.GetUpgrade(enemyPreset.reelLevel).endurance; }
    }

    public float EnemyTotalScope {
        get { return (float)EnemyRod.GetUpgrade(enemyPreset.rodLevel).scope; }
    }

    public float EnemyTotalReelingSpeed {
        get { return (float)EnemyReel.GetUpgrade(enemyPreset.reelLevel).reelingSpeed; }
    }


    public float EnemyTotalMaxStars {
        get { return EnemyGear3.GetUpgrade(enemyPreset.gear3Level).maxStars; }
    }


    public float EnemyTotalCastingSpeed {
        get { return (float)EnemyGear3.GetUpgrade(enemyPreset.gear3Level).castingSpeed; }
    }

    /// <summary>
    /// A new piece starts at level 0 with the chest quantity. An existing piece keeps its level and
    /// gains copies, so 3 owned plus 2 from the chest gives 5.
    /// </summary>
    public GearPiece AddGearFromChest(Item item) {
        if (ownedPieces.ContainsKey(item.ModelId)) {
            ownedPieces[item.ModelId].Quantity += item.Quantity;
        } else {
            ownedPieces[item.ModelId] = new GearPiece(item);
        }

        return ownedPieces[item.ModelId];
    }

    /// <summary>
    /// State is replaced and merged before callbacks and windows run, so all of them read the new
    /// snapshot.
    /// </summary>
    void OnGearResponse(GearResponse msg) {
        // ToDictionary throws if two presets share an Index.
        presets = msg.Presets.ToDictionary(p => p.Index, p => new GearPreset(p));
        currentPresetIndex = msg.CurrentPreset;
        foreach (Com.Dorvoro.Mango.Pvp.Messages.GearPiece piece in msg.Pieces) {
            // Existing pieces are updated in place, so GearPiece objects already handed out see
            // the new values.
            if (ownedPieces.ContainsKey(piece.ModelId)) {
                ownedPieces[piece.ModelId].fromMsg(piece);
            } else {
                ownedPieces[piece.ModelId] = new GearPiece(piece);
            }
        }

        // Runs every queued callback, then clears the list so each fires only once.
        foreach (Action<GearResponse> callback in callbacks) {
            callback(msg);
        }
        callbacks.Clear();

        // Each window is refreshed only if WindowManager currently finds it.
        MainScreenWindow window = Singleton<WindowManager>.Get.GetWindow<MainScreenWindow>();
        if (window != null) {
            window.GearScreenView.OnGearChange();
            window.ShopScreenView.RefreshCategoryPanels();
        }


        CompareGearWindow compare = Singleton<WindowManager>.Get.GetWindow<CompareGearWindow>();
        if (compare != null) {
            compare.OnGearResponse(msg);
        }

        GearInfoWindow upgrade = Singleton<WindowManager>.Get.GetWindow<GearInfoWindow>();
        if (upgrade != null) {
            upgrade.OnGearResponse(msg);
        }

        GearBuyWindow buy = Singleton<WindowManager>.Get.GetWindow<GearBuyWindow>();
        if (buy != null) {
            buy.OnGearResponse(msg);
        }

        // Recomputes the upgrade badge from the merged pieces.
        if (BottomBarView.Get != null) {
            BottomBarView.Get.SetUpgradeNotification(AreUpgradesAvailable);
        }
    }
}
