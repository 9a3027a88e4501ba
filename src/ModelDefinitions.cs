/*
 * Plain data classes for chest configuration, one public field per setting. ChestsManager uses
 * ChestModel's type to choose how a chest opens (4 free, 5 round, any other value duel), and its
 * time and price fields set the instant-open cost.
 */
using System.Collections.Generic;

public class ChestGearRarityModel
{
	public int id;
	public int gearRarity;
	public double weight;
}

public class ChestItemModel {
	public int id;
	public int chest;
	public string type;
	public double probabilityWeight;
	public int genDifferentNum;
	public int minQuantity;
	public int maxQuantity;
	public List<int> idSet;
	public int? gearRarity;
	public string gearKind;
	public int? gearType;
}

public class ChestModel
{
	public int id;
	public int type;
	public int fishery;
	public int openTimeSeconds;
	public int instantOpenPrice;
	public int nonGuaranteedGearNumber;
	public int shopPrice;
}

public class ChestTypeModel 
{
	public int id;
	public string name;
	public string icon;
	public string texture;
}
