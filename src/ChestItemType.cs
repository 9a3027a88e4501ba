using Com.Dorvoro.Mango.Pvp.Messages;
using System;
/// <summary>
/// This class handles all unique item's types in the game.
/// ( constants defined are the same as IDs(names) in Json - server response)
/// For an item, a NameAndType object is created with the translated name, type
/// and, where used, the additional value label, to display the item on a target UI place.
/// </summary>
public class ChestItemType
{	public const string SOFT_CURRENCY="sc";
	public const string HARD_CURRENCY="hc";
	public const string GEAR="gear";
	public const string POWERPLAY="powerplay";
	public static NameAndType GetItemNameAndType (Item item)
	{
		switch (item.Type) {
		case ChestItemType.SOFT_CURRENCY:
			return new NameAndType (L.Loc (ChestItemType.SOFT_CURRENCY), L.Loc ("resource"), L.Loc("chest_your_gold"));
		case ChestItemType.HARD_CURRENCY:
			return new NameAndType (L.Loc (ChestItemType.HARD_CURRENCY), L.Loc ("resource"), L.Loc("chest_your_pearls"));
		case ChestItemType.POWERPLAY:
				PowerplayModel powerplay = Model.Get.GetPowerPlay (item.ModelId);
				return new NameAndType (L.Loc(ChestItemType.POWERPLAY), L.Loc (powerplay.name).ToUpper(), L.Loc("chest_charges"));
		case ChestItemType.GEAR:
			GearModel gear = Model.Get.GetGearModel (item.ModelId);
			RarityModel rarity = Model.Get.rarities [gear.rarity];
			// Gear shows no "your value" label, so yourValue stays empty.
			return new NameAndType (L.Loc(rarity.name),L.Loc(gear.name).ToUpper());
		default:
			return new NameAndType (string.Empty, string.Empty);
		}
	}
}

//helper class to retreive quickly a string name and its type as translated
public class NameAndType {
	public string name;
	public string type;
	public string yourValue = string.Empty;
	public NameAndType(string name, string type, string yourValue = ""){
		this.name = name;
		this.type = type;
		this.yourValue = yourValue;
	}
}
