/*
 * Maps numbered gear slots to GearModel data. The full catalog lists come from the Model
 * singleton. The local player's current models come from GearManager's current pieces, and the
 * opponent's models are read straight from GearManager's enemy fields.
 */
using System.Collections.Generic;
using UnityEngine;

public static class ModelMapper {

	public static List<GearModel> GetListOfGear1Model {
		get {
			return Singleton<Model>.Get.GetRods();
		}
	}

	public static List<GearModel> GetListOfGear2Model {
		get {
			return Singleton<Model>.Get.GetReels();
		}
	}

	public static List<GearModel> GetListOfGear3Model {
		get {
			return Singleton<Model>.Get.GetAllGear3();
		}
	}

	/// <summary>
	/// These call GetModel on GearManager's current piece, so they need a current rod, reel and
	/// gear3 to be set.
	/// </summary>
	public static GearModel CurrentGear1 {
		get { return Singleton<GearManager>.Get.CurrentRod.GetModel(); }
	}
	public static GearModel CurrentGear2 {
		get { return Singleton<GearManager>.Get.CurrentReel.GetModel(); }
	}
	public static GearModel CurrentGear3 {
		get { return Singleton<GearManager>.Get.CurrentGear3.GetModel(); }
	}

	public static GearModel OpponentGear1 {
		get { return Singleton<GearManager>.Get.EnemyRod; }
	}
	public static GearModel OpponentGear2 {
		get { return Singleton<GearManager>.Get.EnemyReel; }
	}
	public static GearModel OpponentGear3 {
		get { return Singleton<GearManager>.Get.EnemyGear3; }
	}
}
