/*
 * Sets up gameplay from room data. GameplayContext finds a loader among its children on Awake.
 * LoadGame stores a GameplayInput and hands it to that loader, and the tutorial and gameplay
 * window openers reuse the stored input, so LoadGame has to run before either opener.
 * GameplayInput combines both sides' gear with a RoomModel's settings and the optional room info
 * response. GameplayGear copies six stat totals and three prefab paths out of the GearManager and
 * ModelMapper singletons at the moment it is built.
 */
using UnityEngine;
using Game.Shooting;
using Brarimex.Xcraft.Server;

namespace Game {
	public class GameplayContext : MonoBehaviour {

		public string gameName;

		public UIColors colors = new UIColors();

		private void Awake() {
			// Only the first AbstractGameplayLoader found in this object or its children is kept.
			// LoadGame and both window openers depend on it, so they cannot work before Awake has
			// run.
			loader = GetComponentInChildren<AbstractGameplayLoader>();
		}

		public GameplayInput gameplayInput { get; private set; }

		private AbstractGameplayLoader loader;

		public LoadGameInstruction LoadGame(GameplayInput input) {
			gameplayInput = input;
			return loader.LoadGameplay(input);
		}

		public void OpenTutorialWindow() {
			loader.OpenTutorialWindow(gameplayInput);
		}

		public void OpenGameplayWindow() {
			loader.OpenGameplayWindow(gameplayInput);
		}

		private static GameplayContext instance;

		public static GameplayContext Get {
			get {
				// Uses Unity's overloaded ==, so a destroyed context counts as null and triggers a
				// new search. If no context exists in the scene, Get returns null and searches
				// again on the next call.
				if (instance == null) {
					instance = FindObjectOfType<GameplayContext>();
				}
				return instance;
			}
		}
	}

	public class GameplayInput {

		public GameplayGear playerGear;
		public GameplayGear enemyGear;

		public string name;
		public string sceneBundle;

		public int miniRoundTime;

		public bool amIAFirstPlayer;
		public Com.Dorvoro.Roommultiplayer.Messages.RoomInfoResponse roomInfoResponse;


		/// <summary>
		/// With no room info, the local player is treated as first. Otherwise the local player is
		/// first only when Players[0] has the local Id. While a tutorial is active, sceneBundle is
		/// replaced with "tutorial" whatever the room model says.
		/// </summary>
		public static GameplayInput FromModelAndResponse(RoomModel roomModel, Com.Dorvoro.Roommultiplayer.Messages.RoomInfoResponse roomInfo = null) {
			var ret = new GameplayInput() {
				playerGear = GameplayGear.FromGearManagerPlayer(),
				enemyGear = GameplayGear.FromGearManagerEnemy(),
				roomInfoResponse = roomInfo,
				name = roomModel.name,
				sceneBundle = roomModel.sceneBundle,
				miniRoundTime = roomModel.miniRoundTime,
				amIAFirstPlayer = roomInfo==null? true : Singleton<Player>.Get.IsMe(roomInfo.Players[0].Id),
			};
			if (Singleton<TutorialManager>.Get.IsTutorial) {
				ret.sceneBundle = "tutorial";
			}
			return ret;
		}


	}


	public class GameplayGear {

		public float stat1;
		public float stat2;
		public float stat3;
		public float stat4;
		public float stat5;
		public float stat6;

		public string gear1PrefabPath;
		public string gear2PrefabPath;
		public string gear3PrefabPath;

		public static GameplayGear FromGearManagerPlayer() {
			return new GameplayGear() {
				stat1 = Singleton<GearManager>.Get.TotalPower,
				stat2 = Singleton<GearManager>.Get.TotalScope,
				stat3 = Singleton<GearManager>.Get.TotalEndurance,
				stat4 = Singleton<GearManager>.Get.TotalReelingSpeed,
				stat5 = Singleton<GearManager>.Get.TotalCastingSpeed,
				stat6 = Singleton<GearManager>.Get.TotalMaxStars,
				gear1PrefabPath = ModelMapper.CurrentGear1.model,
				gear2PrefabPath = ModelMapper.CurrentGear2.model,
				gear3PrefabPath = ModelMapper.CurrentGear3.model,
			};
		}

		/// <summary>
		/// If enemyPreset is null, the opponent gets a copy of the player's own stats and models,
		/// so both sides match. Otherwise the Enemy* totals and the ModelMapper opponent models are
		/// used.
		/// </summary>
		public static GameplayGear FromGearManagerEnemy() {
			var ret = new GameplayGear();

			if (Singleton<GearManager>.Get.enemyPreset == null) {
				return FromGearManagerPlayer();
			}
			ret.stat1 = Singleton<GearManager>.Get.EnemyTotalPower;
			ret.stat2 = Singleton<GearManager>.Get.EnemyTotalScope;
			ret.stat3 = Singleton<GearManager>.Get.EnemyTotalEndurance;
			ret.stat4 = Singleton<GearManager>.Get.EnemyTotalReelingSpeed;
			ret.stat5 = Singleton<GearManager>.Get.EnemyTotalCastingSpeed;
			ret.stat5 = Singleton<GearManager>.Get.EnemyTotalCastingSpeed;
			ret.stat6 = Singleton<GearManager>.Get.EnemyTotalMaxStars;

			ret.gear1PrefabPath = ModelMapper.OpponentGear1.model;
			ret.gear2PrefabPath = ModelMapper.OpponentGear2.model;
			ret.gear3PrefabPath = ModelMapper.OpponentGear3.model;
			return ret;
		}

		public override string ToString() {
			return $"stat1: {stat1} stat2: {stat2} stat3: {stat3} stat4: {stat4} stat5: {stat5}";
		}
	}
}
