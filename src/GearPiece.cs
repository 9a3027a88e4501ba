/*
 * One owned gear item (model id, upgrade level and copy count), resolved against the shared Model
 * catalogue.
 */
using Com.Dorvoro.Mango.Pvp.Messages;

public class GearPiece : MsgConvertable<Com.Dorvoro.Mango.Pvp.Messages.GearPiece> {
    public int ModelId;
    public int Level;
    public int Quantity;

    public GearPiece(Com.Dorvoro.Mango.Pvp.Messages.GearPiece msg) {
        fromMsg(msg);
    }

    /// <summary>
    /// Chest items always arrive at level 0.
    /// </summary>
    public GearPiece(Item item) {
        ModelId = item.ModelId;
        Level = 0;
        Quantity = item.Quantity;
    }

    public GearPiece(int id, int level, int quantity) {
        ModelId = id;
        Level = level;
        Quantity = quantity;
    }

    public GearModel GetModel() {
        return Singleton<Model>.Get.gear[ModelId];
    }

    /// <summary>
    /// Throws on a missing level, unlike GearModel.GetUpgrade, which returns null.
    /// </summary>
    public GearUpgradeModel GetUpgradeModel() {
        return Singleton<Model>.Get.gearToUpgrades[ModelId][Level];
    }

    public ComboBonusModel GetComboBonus() {
        GearModel model = GetModel();
        return Singleton<Model>.Get.comboBonuses[model.comboBonus];
    }
}
