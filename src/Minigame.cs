/*
 * Runs one fishing minigame round for the local player and mirrors an opponent's round from server
 * messages. A phase state machine, currentPhase, moves through waiting, aiming, casting, the bite,
 * reeling, and then either a pull-out or a lost fish. ChangePhase switches phases, and
 * OnChangePhase, which LoadScene subscribes, does each phase's entry work. Setup must run in
 * order: LoadScene adds the scene additively, LoadFishery fetches the fishery prefab, and
 * OnFisheryLoaded instantiates it, binds the rod, line and lure controllers, and outside the
 * tutorial registers the network handlers. Update advances the reeling simulation each frame,
 * sends local progress at a fixed interval and interpolates the opponent's reported progress;
 * UnloadScene tears all of this down.
 */
using Com.Dorvoro.Mango.Pvp.Messages;
using Com.Dorvoro.Roommultiplayer.Messages;
using DG.Tweening;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityStandardAssets.ImageEffects;
using AssetBundles;

public class Minigame : Singleton<Minigame>
{
	/// <summary>
	/// Raised by ChangePhase with (old phase, new phase) after currentPhase is updated. LoadScene
	/// and UnloadScene strip every subscriber, so outside listeners have to subscribe again after
	/// each load.
	/// </summary>
	public event Action<EPhase, EPhase> onChangePhase;

	public enum EPhase
	{
		NONE,
		WAIT_FOR_START,
		PRECAST,
		PREPULL,
		TARGETING,
		THROWING,
		WAIT_FOR_CATCH,
		REELING,
		FISH_LOST,
		PULL_OUT,
		DISPLAY_RESULT
	}

	/// <summary>
	/// Changed through ChangePhase so that onChangePhase fires and FPS stats bracket REELING.
	/// LoadScene, UnloadScene and OnFisheryLoaded assign it directly, and those assignments raise
	/// no event.
	/// </summary>
	public EPhase currentPhase;
	public GameObject fishery;
	public Scene scene;
	/// <summary>
	/// Reel value in the 0..1 range during REELING. It starts at 0.5, the fish curve drains it and
	/// taps raise it, and progress grows only while it lies inside reelZone.
	/// </summary>
	public float aggression;
	/// <summary>
	/// Catch progress: reaching 1 or more ends in PULL_OUT, and reaching 0 or less ends in
	/// FISH_LOST. REELING entry seeds it from the accuracy bonus, the gear power and fishHP.
	/// </summary>
	public float progress;
	/// <summary>
	/// The progress value at reeling start, used as the zero point when progress drives the camera
	/// transition.
	/// </summary>
	private float initialProgress;
	/// <summary>
	/// During WAIT_FOR_CATCH, the share of waitForCatchTime that has elapsed. It is not clamped, so
	/// it passes 1 if the phase outlasts the wait.
	/// </summary>
	public float lineTension;
	public bool isReelControllerTapped;
	/// <summary>
	/// Random 1 to 3 seconds, chosen on entry to WAIT_FOR_CATCH; it only feeds lineTension.
	/// </summary>
	private float waitForCatchTime;
	private float waitForCatchStartTime;
	/// <summary>
	/// Width of the green band, set by SetReelZone; the vibration and reel-speed calls also use it.
	/// </summary>
	private float reelZoneSize;
	/// <summary>
	/// Lower (x) and upper (y) bounds of the green band, always centred on 0.5.
	/// </summary>
	private Vector2 reelZone = new Vector2(0.5f, 0.5f);
	public RodAnimationController rodAC;
	public RodLineAnimationController rodLineAC;
	public FisheryAnimationController fisheryAC;
	public FisheryCameraAnimationController cameraAC;
	private LureAnimationController lureAC;
	public FishAnimationController fishAC;
	public GameObject cylinder;
	public RodAnimationController enemyRodAC;
	public RodLineAnimationController enemyRodLineAC;
	public LureAnimationController enemyLureAC;
	public FishAnimationController enemyFishAC;
	public AccuracyBonus accuracyBonus;
	public RoomModel roomModel;
	/// <summary>
	/// Realtime of the last DrawingProgress sent, which throttles the sends in Update.
	/// </summary>
	private float lastDrawTimestamp;
	/// <summary>
	/// This field and the next two hold the two latest opponent progress samples and the time the
	/// newer one arrived, for EnemyProgress.
	/// </summary>
	public float prevEnemyProgress;
	public float lastEnemyProgress;
	public float lastEnemyProgressTimestamp;
	private float pullStr;
	private float pullDir;
	/// <summary>
	/// Divides frame time to form progressStep. With all multipliers at 1 and the aggression in the
	/// band, progress rises by 1/fishHP per second, so the default 5 needs 5 seconds from 0.
	/// REELING entry rerolls it.
	/// </summary>
	public float fishHP = 5f;
	/// <summary>
	/// Counts down in unscaled time while a round is started and stops at 0. REELING entry seeds
	/// it, and FishCaught sends its whole seconds.
	/// </summary>
	public float roundTimeLeft;
	public FishSilhouette silhouetteHooked;
	/// <summary>
	/// Aggression model of the hooked fish: a curve, its length and a tap multiplier.
	/// OnFellIntoWater picks it.
	/// </summary>
	private FishAggression aggressionCurve;
	/// <summary>
	/// Time position on aggressionCurve. It grows while reeling, wraps by CurveLength, and starts
	/// at a random point for each bite.
	/// </summary>
	private float aggressionOffset;
	/// <summary>
	/// False until the player's first tap while reeling. Before that, progress cannot grow and the
	/// shake weight ramps with elapsed time.
	/// </summary>
	public bool isFirstTap;
	private Grid grid;
	public Transform crabStartingPosition;
	public GameObject playerRodLineAttachPoint;
	public int[] selectedPowerplays = new int[3] { -1, -1, -1 };
	public int[] enemySelectedPowerplays = new int[3] { -1, -1, -1 };
	public List<FishSilhouette> fishSilhouettes = new List<FishSilhouette>();
	/// <summary>
	/// Holds -100 while the aggression is inside the band after the first tap. Outside the band,
	/// Max(0, value) drops the sentinel so the time counts up from 0.
	/// </summary>
	public float timeOutOfGreenZone = -100f;
	/// <summary>
	/// Filled from FisheryInit when fish are spawned at runtime. OnCameraTopDown reads it and then
	/// sets it to null.
	/// </summary>
	public List<SpawnedFish> fishToBeSpawned;
	public int roundChestStarsBeforeDuel;
	/// <summary>
	/// True when the fishery prefab already holds FishGrid fish. Those prebuilt fish are reused
	/// between rounds rather than spawned and destroyed.
	/// </summary>
	public bool areFishSpawned;
	/// <summary>
	/// Scales how fast progress drops per second while the aggression is outside the band.
	/// </summary>
	private float hpRegeneration;
	private float startReelingTime;
	/// <summary>
	/// Fish model id the round asks for; 0 makes every fish a target in CalcAccuracyScoring.
	/// </summary>
	private int targetFishId;
	/// <summary>
	/// Set once the opponent's catch is shown, which stops Update from moving the enemy fish by
	/// progress.
	/// </summary>
	private bool isEnemyDisplayFish;
	/// <summary>
	/// Counts frames so that out-of-band vibration fires only every vibrationFrameSkip frames.
	/// </summary>
	private int frameCounter;
	private bool isFishLoading;
	/// <summary>
	/// Last GetCameraTilt result, returned again while the fish is in the dead band between the
	/// thresholds.
	/// </summary>
	private int previousTilt;
	public MiniRoundEnd lastMiniRoundEndMsg;
	private int vibrationFrameSkip = 6;

	public bool IsRoundStarted => currentPhase != EPhase.WAIT_FOR_START && currentPhase != EPhase.NONE;

	/// <summary>
	/// True while an enemy fish exists and is not yet in its caught display.
	/// </summary>
	public bool IsOpponentReeling => enemyFishAC != null && !isEnemyDisplayFish;

	/// <summary>
	/// Linear blend from the previous to the latest opponent sample over drawingUpdateTime.
	/// Example: samples 0.3 and 0.5, update time 0.5 s, 0.25 s since arrival gives t 0.5 and 0.4;
	/// from 0.5 s on it holds 0.5.
	/// </summary>
	public float EnemyProgress => Mathf.Lerp(prevEnemyProgress, lastEnemyProgress, Mathf.Clamp01((Time.realtimeSinceStartup - lastEnemyProgressTimestamp) / Singleton<Model>.Get.drawingUpdateTime));

	public float BaseReelZoneSize => 0.315f;

	/// <summary>
	/// Resets the phase to NONE and leaves OnChangePhase as the only subscriber. OnSceneLoaded is
	/// hooked to capture the added scene, and the caller waits on the returned operation.
	/// </summary>
	public AsyncOperation LoadScene()
	{
		currentPhase = EPhase.NONE;
		if (this.onChangePhase != null)
		{
			// Removing each delegate of the invocation list empties the event, so the Combine
			// below registers OnChangePhase exactly once however often LoadScene runs.
			Delegate[] invocationList = this.onChangePhase.GetInvocationList();
			foreach (Delegate action in invocationList)
			{
				this.onChangePhase = (Action<EPhase, EPhase>)Delegate.Remove(this.onChangePhase, action);
			}
		}
		this.onChangePhase = (Action<EPhase, EPhase>)Delegate.Combine(this.onChangePhase, new Action<EPhase, EPhase>(OnChangePhase));
		// OnFisheryLoaded unhooks this handler again, so the fishery has to load after this scene.
		SceneManager.sceneLoaded += OnSceneLoaded;
		return SceneManager.LoadSceneAsync("scene_minigame", LoadSceneMode.Additive);
	}

	/// <summary>
	/// Stores roomModel, whose bundle names and id later steps use for asset loads and stat keys,
	/// and starts the load-time stat.
	/// </summary>
	public AssetBundleLoadAssetOperation LoadFishery(RoomModel roomModel)
	{
		this.roomModel = roomModel;
		Singleton<StatsManager>.Get.Begin("fishery_load_time_" + roomModel.id);
		return AssetBundleManager.LoadAssetAsync(roomModel.assetsBundle, roomModel.sceneBundle, typeof(GameObject));
	}

	/// <summary>
	/// Silhouettes are destroyed one by one only when they were spawned at runtime; prebuilt ones
	/// go with the fishery object below.
	/// </summary>
	public void UnloadScene()
	{
		if (!areFishSpawned)
		{
			foreach (FishSilhouette fishSilhouette in fishSilhouettes)
			{
				grid.RemoveFish(fishSilhouette.gameObject);
				UnityEngine.Object.Destroy(fishSilhouette.gameObject);
			}
		}
		fishSilhouettes.Clear();
		DestroyFish();
		DestroyEnemyFish();
		if (fishery != null)
		{
			UnityEngine.Object.Destroy(fishery);
		}
		// Any fish object left in the scene is destroyed through its parent root, including fish
		// made by CreateFish or SpawnFishSilhouette that no field tracks.
		List<GameObject> list = (from fishAC in UnityEngine.Object.FindObjectsOfType<FishAnimationController>().ToList()
			select fishAC.transform.parent.gameObject).ToList();
		foreach (GameObject item in list)
		{
			UnityEngine.Object.Destroy(item);
		}
		GlobalManager.instance.soundManager.StopMusic();
		currentPhase = EPhase.NONE;
		// Clears every phase subscriber, OnChangePhase included, so later ChangePhase calls run no
		// entry logic until LoadScene subscribes it again.
		if (this.onChangePhase != null)
		{
			Delegate[] invocationList = this.onChangePhase.GetInvocationList();
			foreach (Delegate action in invocationList)
			{
				this.onChangePhase = (Action<EPhase, EPhase>)Delegate.Remove(this.onChangePhase, action);
			}
		}
		if (Singleton<TutorialManager>.Get.IsTutorial)
		{
			Singleton<TutorialManager>.Get.SendTutorialUpdate(TutorialModule.FISHERY, TutorialStep.FINISH_TUTORIAL);
		}
		// Drops the network handlers that OnFisheryLoaded registered with this object as owner.
		Singleton<ConnectionHandler>.Get.UnregisterAllCallbacks(this);
	}

	private void OnSceneLoaded(Scene scene, LoadSceneMode sceneLoadMode)
	{
		this.scene = scene;
	}

	/// <summary>
	/// Finds the rod, line, lure and grid objects by name, so the minigame scene has to be loaded
	/// first. The setupUI callback runs before the phase becomes WAIT_FOR_START.
	/// </summary>
	public void OnFisheryLoaded(GameObject fishery, Action setupUI)
	{
		this.fishery = UnityEngine.Object.Instantiate(fishery);
		grid = GameObject.Find("Grid").GetComponent<Grid>();
		SceneManager.sceneLoaded -= OnSceneLoaded;
		rodAC = GameObject.Find("Rod_pos").GetComponent<RodAnimationController>();
		rodLineAC = GameObject.Find("loch_ness_line").GetComponent<RodLineAnimationController>();
		lureAC = GameObject.Find("basic_loch_ness_lure").GetComponent<LureAnimationController>();
		// An empty rod anchor means the gear is loaded asynchronously, and the bones are bound in
		// SpawnGear's callback. Otherwise the rod already placed there is bound right away.
		if (rodAC.transform.childCount == 0)
		{
			SpawnGear(Singleton<GearManager>.Get.CurrentPreset);
		}
		else
		{
			rodLineAC.Init(rodAC.gameObject.GetChildRecursively("RodLineEnd").transform, rodAC.gameObject.GetChildRecursively("LureBone").transform);
			lureAC.SetupLineBone(rodLineAC.LureBoneTransform);
			lureAC.SetupRodBone(rodLineAC.rodLureBoneTransform);
			rodAC.SetCastSpeed(Singleton<GearManager>.Get.TotalCastingSpeed);
		}
		fisheryAC = UnityEngine.Object.FindObjectOfType<FisheryAnimationController>();
		cameraAC = UnityEngine.Object.FindObjectOfType<FisheryCameraAnimationController>();
		// The rod animation's lure release calls OnReleaseLure, and the fishery's pull-out moment
		// calls OnFishPulledOutOfTheWater.
		rodAC.Init(OnReleaseLure);
		fisheryAC.Init(OnFishPulledOutOfTheWater);
		rodLineAC.Init(cameraAC.GetComponentInChildren<Camera>(), fisheryAC.fishPulledOutTransform.position);
		rodLineAC.LureAttach(lureAC.transform.position);
		rodLineAC.SwitchState(RodLineAnimationController.LineState.IDLE);
		rodLineAC.castingSpeed = Singleton<GearManager>.Get.TotalCastingSpeed;
		// OnFellIntoWater is where hook detection starts after every cast.
		rodLineAC.fellIntoWater += OnFellIntoWater;
		setupUI();
		// This direct assignment skips onChangePhase, so the WAIT_FOR_START entry work in
		// OnChangePhase does not run here.
		currentPhase = EPhase.WAIT_FOR_START;
		GlobalManager.instance.LensCamera.GetComponent<GlobalTextureCreator>().Init(Camera.main);
		// The tutorial places one fish. The screen's left and right edges are cast onto the water
		// at the near and far depths, each edge is taken 70% toward the far side, and the fish
		// goes midway between the two edges.
		if (Singleton<TutorialManager>.Get.IsTutorial)
		{
			Vector3 nearWorldPosition = fisheryAC.GetWorldPosition(0.5f, 1f);
			Vector3 nearScreenPosition = Camera.main.WorldToScreenPoint(nearWorldPosition);
			Vector3 farWorldPosition = fisheryAC.GetWorldPosition(0.5f, 0f);
			Vector3 farScreenPosition = Camera.main.WorldToScreenPoint(farWorldPosition);
			Vector3 nearLeftPosition = ScreenToWorldPositionOnWater(new Vector3(0f, nearScreenPosition.y, nearScreenPosition.z));
			Vector3 farLeftPosition = ScreenToWorldPositionOnWater(new Vector3(0f, farScreenPosition.y, farScreenPosition.z));
			Vector3 nearRightPosition = ScreenToWorldPositionOnWater(new Vector3(Screen.width, nearScreenPosition.y, nearScreenPosition.z));
			Vector3 farRightPosition = ScreenToWorldPositionOnWater(new Vector3(Screen.width, farScreenPosition.y, farScreenPosition.z));
			// Uses the model's tutorial list entry, or entry 20 when that id is 0.
			FishListEntryModel fishListEntryModel = ((Singleton<Model>.Get.tutorialFishListId != 0) ? Singleton<Model>.Get.fishListEntries[Singleton<Model>.Get.tutorialFishListId] : Singleton<Model>.Get.fishListEntries[20]);
			Vector3 position = Vector3.Lerp(Vector3.Lerp(nearLeftPosition, farLeftPosition, 0.7f), Vector3.Lerp(nearRightPosition, farRightPosition, 0.7f), 0.5f);
			AssetBundleManager.GetAsset<GameObject>(roomModel.assetsBundle, fishListEntryModel.Fish.prefab, delegate(GameObject prefab)
			{
				grid.StartCoroutine(SpawnFishSilhouette(fishListEntryModel.Fish, fishListEntryModel, prefab, position, 1f, 1));
			});
			// An empty list, so OnCameraTopDown has nothing more to spawn in the tutorial.
			fishToBeSpawned = new List<SpawnedFish>();
		}
		// Opponent gear, prebuilt fish and network handlers are set up only outside the tutorial,
		// so the enemy controllers stay unset there.
		if (!Singleton<TutorialManager>.Get.IsTutorial)
		{
			enemyRodAC = GameObject.Find("Rod_pos_enemy").GetComponent<RodAnimationController>();
			enemyRodLineAC = GameObject.Find("loch_ness_line_enemy").GetComponent<RodLineAnimationController>();
			enemyLureAC = GameObject.Find("basic_loch_ness_lure_enemy").GetComponent<LureAnimationController>();
			if (enemyRodAC.transform.childCount == 0)
			{
				SpawnEnemyGear(Singleton<GearManager>.Get.EnemyRod, Singleton<GearManager>.Get.EnemyReel);
			}
			else
			{
				enemyRodLineAC.Init(enemyRodAC.gameObject.GetChildRecursively("RodLineEnd").transform, enemyRodAC.gameObject.GetChildRecursively("LureBone").transform);
				enemyLureAC.SetupLineBone(enemyRodLineAC.LureBoneTransform);
				enemyLureAC.SetupRodBone(enemyRodLineAC.rodLureBoneTransform);
				enemyRodAC.SetCastSpeed(Singleton<GearManager>.Get.EnemyTotalCastingSpeed);
			}
			enemyRodAC.Init(OnEnemyReleaseLure);
			enemyRodLineAC.Init(cameraAC.GetComponentInChildren<Camera>(), new Vector3(0.0466f, 0f, -4.849608f));
			enemyRodLineAC.LureAttach(enemyLureAC.transform.position);
			enemyRodLineAC.SwitchState(RodLineAnimationController.LineState.IDLE);
			enemyRodLineAC.castingSpeed = Singleton<GearManager>.Get.EnemyTotalCastingSpeed;
			enemyRodLineAC.fellIntoWater += OnEnemyFellIntoWater;
			// Each FishGrid in the prefab becomes a silhouette with an aim helper, scaled by its
			// override's star size multiplier. OnNewFishPostitions assigns their fish model and
			// stars later.
			FishGrid[] array = UnityEngine.Object.FindObjectsOfType<FishGrid>();
			foreach (FishGrid fishGrid in array)
			{
				FishSilhouette fishSilhouette = fishGrid.gameObject.AddComponent<FishSilhouette>();
				fishSilhouettes.Add(fishSilhouette);
				FishModelOverride fishModelOverride = fishSilhouette.GetComponent<FishModelOverride>();
				if (fishModelOverride != null)
				{
					fishSilhouette.transform.localScale = fishSilhouette.transform.localScale * Singleton<Model>.Get.fishStars[fishModelOverride.fishStarModelId].sizeMultiplier;
				}
				GlobalManager.instance.GameHUD.CreateAimHelper(fishSilhouette);
			}
			// Prebuilt mode turns on when at least one FishGrid was found.
			areFishSpawned = array.Length > 0;
			roundChestStarsBeforeDuel = Singleton<ChestsManager>.Get.roundChestStars;
			ConnectionHandler connectionHandler = Singleton<ConnectionHandler>.Get;
			connectionHandler.RegisterResponseCallback<StartRoundMessage>(OnRoundStart, this);
			connectionHandler.RegisterResponseCallback<OpponentCastRod>(OnOpponentCastRod, this);
			connectionHandler.RegisterResponseCallback<OpponentFishBite>(OnOpponentFishBite, this);
			connectionHandler.RegisterResponseCallback<OpponentFishCaught>(OnOpponentFishCaught, this);
			connectionHandler.RegisterResponseCallback<OpponentFishLost>(OnOpponentFishLost, this);
			connectionHandler.RegisterResponseCallback<OpponentDrawingProgress>(OnOpponentDrawingProgress, this);
			connectionHandler.RegisterResponseCallback<FisheryInit>(OnNewFishPostitions, this);
			connectionHandler.RegisterResponseCallback<MiniRoundEnd>(OnMiniRoundEnd, this);
		}
	}

	/// <summary>
	/// The rod loads first and the reel loads inside the rod's callback, so the reel sockets exist
	/// when it is placed. Animators and cast speed are set only after both loads.
	/// </summary>
	private void SpawnGear(GearPreset currentPreset)
	{
		GearModel gearModel = Singleton<Model>.Get.GetGearModel(currentPreset.Rod);
		GearModel reelModel = Singleton<Model>.Get.GetGearModel(currentPreset.Reel);
		AssetBundleManager.GetAsset<GameObject>(gearModel.model, gearModel.model, delegate(GameObject rodPrefab)
		{
			GameObject gameObject = UnityEngine.Object.Instantiate(rodPrefab, rodAC.transform, false);
			gameObject.gameObject.AddComponent<AnimationEventWrapper>();
			rodLineAC.Init(rodAC.gameObject.GetChildRecursively("RodLineEnd").transform, rodAC.gameObject.GetChildRecursively("LureBone").transform);
			lureAC.SetupLineBone(rodLineAC.LureBoneTransform);
			lureAC.SetupRodBone(rodLineAC.rodLureBoneTransform);
			Animator rodAnimator = gameObject.GetComponent<Animator>();
			AssetBundleManager.GetAsset<GameObject>(reelModel.model, reelModel.model, delegate(GameObject reelPrefab)
			{
				GearTypeModel gearTypeModel = Singleton<Model>.Get.gearTypes[reelModel.type];
				GameObject reelObject = null;
				// The reel is parented to the socket that matches its gear type. A type other than
				// these three leaves reelObject null.
				if (gearTypeModel.lockit == "Baitcasting")
				{
					reelObject = UnityEngine.Object.Instantiate(reelPrefab, rodAC.gameObject.GetChildRecursively("Reel_Start_Baitcasting").transform, false);
				}
				if (gearTypeModel.lockit == "Flyfishing")
				{
					reelObject = UnityEngine.Object.Instantiate(reelPrefab, rodAC.gameObject.GetChildRecursively("Reel_Start_Flyfishing").transform, false);
				}
				if (gearTypeModel.lockit == "Spinning")
				{
					reelObject = UnityEngine.Object.Instantiate(reelPrefab, rodAC.gameObject.GetChildRecursively("Reel_Start_Spinning").transform, false);
				}
				Animator reelAnimator = reelObject.GetComponent<Animator>();
				rodAC.SetAnimators(rodAnimator, reelAnimator);
				rodAC.SetCastSpeed(Singleton<GearManager>.Get.TotalCastingSpeed);
			});
		});
	}

	/// <summary>
	/// Mirrors SpawnGear for the opponent's rod and reel, using the enemy controllers and the enemy
	/// cast speed, with the same reel socket rule.
	/// </summary>
	private void SpawnEnemyGear(GearModel rodModel, GearModel reelModel)
	{
		AssetBundleManager.GetAsset<GameObject>(rodModel.model, rodModel.model, delegate(GameObject rodPrefab)
		{
			GameObject gameObject = UnityEngine.Object.Instantiate(rodPrefab, enemyRodAC.transform, false);
			gameObject.gameObject.AddComponent<AnimationEventWrapper>();
			enemyRodLineAC.Init(enemyRodAC.gameObject.GetChildRecursively("RodLineEnd").transform, enemyRodAC.gameObject.GetChildRecursively("LureBone").transform);
			enemyLureAC.SetupLineBone(enemyRodLineAC.LureBoneTransform);
			enemyLureAC.SetupRodBone(enemyRodLineAC.rodLureBoneTransform);
			Animator rodAnimator = gameObject.GetComponent<Animator>();
			AssetBundleManager.GetAsset<GameObject>(reelModel.model, reelModel.model, delegate(GameObject reelPrefab)
			{
				GearTypeModel gearTypeModel = Singleton<Model>.Get.gearTypes[reelModel.type];
				GameObject reelObject = null;
				if (gearTypeModel.lockit == "Baitcasting")
				{
					reelObject = UnityEngine.Object.Instantiate(reelPrefab, enemyRodAC.gameObject.GetChildRecursively("Reel_Start_Baitcasting").transform, false);
				}
				if (gearTypeModel.lockit == "Flyfishing")
				{
					reelObject = UnityEngine.Object.Instantiate(reelPrefab, enemyRodAC.gameObject.GetChildRecursively("Reel_Start_Flyfishing").transform, false);
				}
				if (gearTypeModel.lockit == "Spinning")
				{
					reelObject = UnityEngine.Object.Instantiate(reelPrefab, enemyRodAC.gameObject.GetChildRecursively("Reel_Start_Spinning").transform, false);
				}
				Animator reelAnimator = reelObject.GetComponent<Animator>();
				enemyRodAC.SetAnimators(rodAnimator, reelAnimator);
				enemyRodAC.SetCastSpeed(Singleton<GearManager>.Get.EnemyTotalCastingSpeed);
			});
		});
	}

	/// <summary>
	/// Example: size 0.315 gives a band of (0.3425, 0.6575).
	/// </summary>
	public void SetReelZone(float reelZoneSize)
	{
		this.reelZoneSize = reelZoneSize;
		reelZone = new Vector2(0.5f - reelZoneSize / 2f, 0.5f + reelZoneSize / 2f);
	}

	/// <summary>
	/// Projects swim-constraint corners 0 and 3 to canvas space. The height is the first y minus
	/// the second, because canvas y grows upward.
	/// </summary>
	public void SetFishArea(RectTransform fishArea)
	{
		Vector3 topLeftCanvasPosition = GuiUtils.WorldToCanvasPosition(fisheryAC.fishSwimConstraint[0].position, Camera.main);
		Vector3 bottomRightCanvasPosition = GuiUtils.WorldToCanvasPosition(fisheryAC.fishSwimConstraint[3].position, Camera.main);
		fishArea.localPosition = topLeftCanvasPosition;
		fishArea.sizeDelta = new Vector2(bottomRightCanvasPosition.x - topLeftCanvasPosition.x, topLeftCanvasPosition.y - bottomRightCanvasPosition.y);
	}

	/// <summary>
	/// Only PULL_OUT, WAIT_FOR_CATCH and REELING do per-frame work in the switch. The round timer
	/// and the opponent interpolation below run in every phase where their conditions hold.
	/// </summary>
	public void Update()
	{
		frameCounter++;
		switch (currentPhase)
		{
		case EPhase.WAIT_FOR_START:
		case EPhase.PRECAST:
		case EPhase.PREPULL:
		case EPhase.TARGETING:
		case EPhase.THROWING:
		case EPhase.FISH_LOST:
		case EPhase.DISPLAY_RESULT:
			break;
		case EPhase.PULL_OUT:
			if (fishAC != null)
			{
				// Pins the fish each frame so its hook bone stays on the pull-out point while it
				// animates.
				fishAC.transform.parent.position = fisheryAC.fishPullOutTransform.position - fishAC.hookBoneOffset;
			}
			break;
		case EPhase.WAIT_FOR_CATCH:
		{
			// Example: a 2 s wait with 1 s elapsed gives a tension of 0.5.
			float value = (Time.realtimeSinceStartup - waitForCatchStartTime) / waitForCatchTime;
			lineTension = value;
			break;
		}
		case EPhase.REELING:
		{
			// While Freeze is active, the whole reeling simulation pauses, end checks included,
			// but the progress send below still runs.
			if (!Singleton<FreezePowerplay>.Get.isFreezed)
			{
				aggressionOffset += Time.deltaTime;
				// The curve is sampled at the wrapped offset. curveFactor moves the sample toward
				// 1 as endurance drops: endurance 0.5 and f 1.4 give 1.2, and endurance 0 gives 1
				// whatever the curve says.
				float f = aggressionCurve.curve.Evaluate(aggressionOffset % aggressionCurve.CurveLength);
				float curveFactor = Singleton<GearManager>.Get.TotalEndurance * (f - 1f) + 1f;
				// Per-frame drain: curveFactor times 0.91 under Tranquilizer or 1.19 otherwise,
				// times frame time. The Lerp multiplier climbs from 1 at the top of the band to
				// 1.5 at aggression 1, and below the band its t clamps to 0, so it is 1. Example:
				// factor 1, 0.02 s, aggression 0.5 gives 0.0238.
				float aggressionDrain = curveFactor * (Singleton<TranquilizerPowerplay>.Get.tranquilizerActive ? 0.91f : 1.19f) * Time.deltaTime * Mathf.Lerp(1f, 1.5f, (aggression - reelZone.y) / (1f - reelZone.y));
				float progressStep = Time.deltaTime / fishHP;
				float timeSinceReelingStart = (Singleton<TutorialManager>.Get.IsTutorial ? 0f : (Time.realtimeSinceStartup - startReelingTime));
				// Aggression starts to drain only after the first tap, or after a 2-second grace
				// period. In the tutorial timeSinceReelingStart is forced to 0, so only a tap starts
				// the drain.
				if (isFirstTap || timeSinceReelingStart > 2f)
				{
					if (Singleton<ElectricEelPowerplay>.Get.electricEelAggressionModifierEnabled)
					{
						// Under Electric Eel, the drain is the eel's own rate per second plus the
						// normal drain scaled by the eel model's parameter2.
						aggression -= Singleton<ElectricEelPowerplay>.Get.GetAggression() * Time.deltaTime + aggressionDrain * Singleton<ElectricEelPowerplay>.Get.GetModel.parameter2;
					}
					else
					{
						aggression -= aggressionDrain;
					}
				}
				// Holding the tap adds 2.1 per second, doubled at aggression 0 and falling to 1 at
				// the lower band edge (1 above it), times the eel or curve tap multiplier.
				// Example: band edge 0.34 and aggression 0.17 give a factor of 1.5.
				if (isReelControllerTapped)
				{
					aggression += 2.1f * Time.deltaTime * Mathf.Lerp(2f, 1f, aggression / reelZone.x) * (Singleton<ElectricEelPowerplay>.Get.electricEelAggressionModifierEnabled ? Singleton<ElectricEelPowerplay>.Get.AggressionIncreaseMultiplier : aggressionCurve.aggressionIncreaseMultiplier);
					isFirstTap = true;
				}
				// Keeps the value in 0..1 for the rod calls, the sound index and the shake below.
				aggression = Mathf.Clamp01(aggression);
				rodAC.SetReelSpeed(aggression, reelZoneSize);
				float fishHorizontalPosition = Mathf.InverseLerp(fisheryAC.fishSwimConstraint[0].transform.position.x, fisheryAC.fishSwimConstraint[1].transform.position.x, fishAC.gameObject.transform.position.x);
				// Maps 0..1 onto -1..1 for the rod's side lean.
				rodAC.SetLeftRight(aggression * 2f - 1f, progress);
				rodAC.SetDownLayerWeight(progress);
				// Picks a reel sound by aggression band. Aggression 1 would give Count, which is
				// one past the end, so it is stepped back. Example: 4 sounds and 0.6 give index 2.
				int reelingSoundIndex = (int)(aggression * (float)rodAC.reelingSounds.Count);
				if (reelingSoundIndex == rodAC.reelingSounds.Count)
				{
					reelingSoundIndex--;
				}
				rodAC.PlayReelingSound(reelingSoundIndex);
				// Outside the green band: vibrate, count time outside, and lose progress.
				if (aggression < reelZone.x || reelZone.y < aggression)
				{
					if (!Singleton<ConnectionLost>.Get.Visible && frameCounter % vibrationFrameSkip == 0)
					{
						// Vibration length in ms is frame time times the skip count, scaled by
						// depth past the band over the half-width 0.5 - x. Example: size 0.3,
						// aggression 0.9, 1/60 s gives 100 * 0.25/0.15, about 166 ms.
						VibrationController.Vibrate((long)(1000f * Time.unscaledDeltaTime * (float)vibrationFrameSkip * (Mathf.Abs(aggression - 0.5f) - reelZoneSize / 2f) / (0.5f - reelZone.x)));
					}
					timeOutOfGreenZone = Mathf.Max(0f, timeOutOfGreenZone) + Time.deltaTime;
					// In the tutorial progress never drops, so the fish there can only be caught.
					if (!Singleton<TutorialManager>.Get.IsTutorial)
					{
						progress -= progressStep * hpRegeneration;
					}
				}
				else
				{
					// Inside the band, progress grows only after the first tap, scaled by the
					// Speed powerplay and reeling speed. Example: fishHP 5 and both at 1 give 0.2
					// per second.
					if (isFirstTap)
					{
						progress += progressStep * Singleton<SpeedPowerplay>.Get.speedReelingModifier * Singleton<GearManager>.Get.TotalReelingSpeed;
						timeOutOfGreenZone = -100f;
					}
				}
				SetShakeValue(aggression, progress);
				// The camera transition never moves backward. It maps progress from
				// initialProgress..1 onto 0..1.
				cameraAC.transitioner.Progress = Mathf.Max(cameraAC.transitioner.Progress, Mathf.InverseLerp(initialProgress, 1f, progress));
				previousTilt = GetCameraTilt(GetFishWorldPosition());
				fishAC.SetWobbleSpeed(Mathf.Lerp(1.8f, 1f, progress));
				if (fishAC != null)
				{
					fishAC.UpdateFishReelingPosition(progress, aggression);
				}
				lureAC.transform.parent.position = fishAC.HookBone.position;
				rodAC.transform.parent.localRotation = Quaternion.Slerp(rodAC.transform.parent.localRotation, rodAC.initialRotation, Time.deltaTime / 10f);
				// Reeling ends when progress crosses either bound; the phase change stops this
				// branch on the next frame.
				if (progress <= 0f)
				{
					ChangePhase(EPhase.FISH_LOST);
				}
				else if (progress >= 1f)
				{
					ChangePhase(EPhase.PULL_OUT);
				}
			}
			// Progress goes out at most once per drawingUpdateTime and stops in the last 2 seconds
			// of the round.
			if (Time.realtimeSinceStartup - lastDrawTimestamp > Singleton<Model>.Get.drawingUpdateTime && roundTimeLeft > 2f)
			{
				DrawingProgress msg = new DrawingProgress
				{
					Progress = progress
				};
				Singleton<ConnectionHandler>.Get.SendNotification(msg, verbose: true);
				lastDrawTimestamp = Time.realtimeSinceStartup;
			}
			break;
		}
		case EPhase.NONE:
			break;
		}
		// Unscaled time keeps the round clock independent of Time.timeScale.
		if (IsRoundStarted)
		{
			roundTimeLeft -= Time.unscaledDeltaTime;
			roundTimeLeft = Mathf.Max(roundTimeLeft, 0f);
		}
		// The opponent's fish follows the interpolated progress unless a Freeze on the opponent is
		// active.
		if (IsOpponentReeling && !Singleton<FreezePowerplay>.Get.isEnemyFreezed)
		{
			enemyFishAC.UpdateEnemyFishReelingPosition(EnemyProgress);
			enemyLureAC.transform.parent.position = enemyFishAC.HookBone.position;
		}
	}

	/// <summary>
	/// Works on the aggression field. Within shakeInterval of 0 or 1 it returns full strength; in
	/// the next band inward it ramps linearly; in the middle it returns 0. Example: interval 0.1
	/// and aggression 0.85 give (0.7 - 0.6) / 0.4 = 0.25 of full strength.
	/// </summary>
	private float GetIntervalShake(float aggresion)
	{
		float shakeInterval = rodAC.shakeInterval;
		if (aggression <= shakeInterval || aggression >= 1f - shakeInterval)
		{
			return rodAC.shakeStrength;
		}
		if (aggression <= 2f * rodAC.shakeInterval || aggression >= 1f - 2f * shakeInterval)
		{
			float shakeFactor = (2f * Mathf.Abs(aggression - 0.5f) - (1f - 4f * shakeInterval)) / (4f * shakeInterval);
			return shakeFactor * rodAC.shakeStrength;
		}
		return 0f;
	}

	/// <summary>
	/// A step function of progress: full low-HP shake below lowHPShakeInterval, none above.
	/// </summary>
	private float GetLowHpShake(float hp)
	{
		if (hp < rodAC.lowHPShakeInterval)
		{
			return rodAC.lowHPShakeStrength;
		}
		return 0f;
	}

	/// <summary>
	/// Before the first tap, the weight is the seconds since reeling began; after it, the weight
	/// comes from the aggression bands. The low-progress shake then acts as a floor.
	/// </summary>
	private void SetShakeValue(float aggresion, float progress)
	{
		float shakeWeight = 0f;
		shakeWeight = ((!isFirstTap) ? (Time.realtimeSinceStartup - startReelingTime) : GetIntervalShake(aggression));
		shakeWeight = Mathf.Max(shakeWeight, GetLowHpShake(progress));
		rodAC.SetShakeLayerWeight(shakeWeight);
	}

	/// <summary>
	/// Hysteresis on the fish's x: -1 below -0.3, 1 above 0.3, 0 inside ±0.2, and the previous
	/// value in between. Example: x 0.25 right after a 1 stays 1.
	/// </summary>
	private int GetCameraTilt(Vector3 position)
	{
		if (position.x < -0.3f)
		{
			return -1;
		}
		if (position.x > 0.3f)
		{
			return 1;
		}
		if (position.x > -0.2f && position.x < 0.2f)
		{
			return 0;
		}
		return previousTilt;
	}

	/// <summary>
	/// The line raises this when the lure hits the water. It scores the throw: a miss or a wrong
	/// fish schedules a recast, and a hit picks the fish's aggression curve and enters
	/// WAIT_FOR_CATCH.
	/// </summary>
	public void OnFellIntoWater()
	{
		if (currentPhase == EPhase.WAIT_FOR_START || currentPhase == EPhase.DISPLAY_RESULT)
		{
			return;
		}
		// Every aim helper gets the throw point in canvas virtual coordinates to compute its own
		// distance.
		Vector3 throwScreenPosition = Camera.main.WorldToScreenPoint(Singleton<Minigame>.Get.rodLineAC.throwTargetPosition);
		Vector3 thrwVirtualPoint = GlobalManager.instance.CanvasScaler.GetVirtualPosition(throwScreenPosition);
		(Singleton<TutorialManager>.Get.IsTutorial ? GlobalManager.instance.TutorialGameHUD.aimHelpers : GlobalManager.instance.GameHUD.aimHelpers).Values.ToList().ForEach(delegate(TargetHelper x)
		{
			x.CalculateDistance(thrwVirtualPoint);
		});
		accuracyBonus = CalcAccuracyScoring(rodLineAC.ThrowTargetPosition, out silhouetteHooked);
		if (accuracyBonus.id == Singleton<Model>.Get.wrongFishAccuracyBonus.id)
		{
			lureAC.WrongFishSound();
		}
		else
		{
			lureAC.PlayAccuracyBonusSound(accuracyBonus);
		}
		// On a miss or a wrong fish, the HUD notice and FishMissed are sent only outside the
		// tutorial, but the recast is scheduled either way.
		if (accuracyBonus.id == Singleton<Model>.Get.missedAccuracyBonus.id || accuracyBonus.id == Singleton<Model>.Get.wrongFishAccuracyBonus.id)
		{
			if (!Singleton<TutorialManager>.Get.IsTutorial)
			{
				GlobalManager.instance.GameHUD.connector.playerAccuracyBonusNotification.ShowBonus(accuracyBonus, true);
				Singleton<ConnectionHandler>.Get.SendNotification(new FishMissed(), verbose: true);
			}
			fisheryAC.StartCoroutine(GoToRecast());
			return;
		}
		// Curve choice: the fish and stars model first, an override's star model over that, and a
		// non-empty CustomAggression preference over both, with its modifier text defaulting to
		// "1".
		aggressionCurve = Singleton<Model>.Get.GetFishStarsModel(silhouetteHooked.fishModel.id, silhouetteHooked.stars).FishAggression;
		FishModelOverride component = silhouetteHooked.GetComponent<FishModelOverride>();
		if (component != null)
		{
			aggressionCurve = Singleton<Model>.Get.fishStars[component.fishStarModelId].FishAggression;
		}
		string aggressionText = PlayerPrefs.GetString("CustomAggression", string.Empty);
		if (aggressionText != string.Empty)
		{
			string modifierText = PlayerPrefs.GetString("CustomAggressionModifier", "1");
			float result = 1f;
			float.TryParse(modifierText, out result);
			aggressionCurve = FishAggression.ParseFishAggression(aggressionText, result);
		}
		// A random start point means bites do not all begin at the same place on the curve.
		aggressionOffset = UnityEngine.Random.Range(0f, aggressionCurve.CurveLength);
		ChangePhase(EPhase.WAIT_FOR_CATCH);
	}

	/// <summary>
	/// Returns to PRECAST after recastDelayTime, but only if the phase is still THROWING, so any
	/// phase change in the meantime cancels the recast.
	/// </summary>
	private IEnumerator GoToRecast()
	{
		yield return new WaitForSeconds(Singleton<Model>.Get.recastDelayTime);
		if (currentPhase == EPhase.THROWING)
		{
			if (lureAC != null)
			{
				lureAC.AttachToRod();
			}
			if (rodLineAC != null)
			{
				rodLineAC.SwitchState(RodLineAnimationController.LineState.IDLE);
			}
			ChangePhase(EPhase.PRECAST);
		}
	}

	/// <summary>
	/// Does nothing when the phase is unchanged, so listeners never see a self-transition. Leaving
	/// REELING ends the FPS stat and entering it begins one.
	/// </summary>
	public void ChangePhase(EPhase phase)
	{
		EPhase ePhase = currentPhase;
		if (ePhase == phase)
		{
			return;
		}
		if (ePhase == EPhase.REELING)
		{
			Singleton<StatsManager>.Get.EndFPS("fishery_fps_" + roomModel.id);
		}
		else if (phase == EPhase.REELING)
		{
			Singleton<StatsManager>.Get.BeginFPS("fishery_fps_" + roomModel.id);
		}
		Debug.Log($"Transition from {ePhase} to {phase}");
		currentPhase = phase;
		if (this.onChangePhase != null)
		{
			this.onChangePhase(ePhase, phase);
		}
	}

	/// <summary>
	/// No guard: this enters TARGETING from any phase other than TARGETING itself.
	/// </summary>
	public void StartDrag()
	{
		ChangePhase(EPhase.TARGETING);
	}

	/// <summary>
	/// The normalized coordinates are kept for the CastRod message sent on THROWING entry. The
	/// throw target updates in any phase, but only TARGETING advances to THROWING.
	/// </summary>
	public void Cast(Vector3 screenPosition)
	{
		Vector2 normalizedPosition = NormalizeVector(screenPosition);
		pullStr = normalizedPosition.y;
		pullDir = normalizedPosition.x;
		rodLineAC.ThrowTargetPosition = ScreenToWorldPositionOnWater(screenPosition);
		if (currentPhase == EPhase.TARGETING)
		{
			ChangePhase(EPhase.THROWING);
		}
	}

	/// <summary>
	/// Water is taken as the plane y = 0 through the origin. The result is the ray origin plus the
	/// direction times the distance Raycast reports.
	/// </summary>
	public Vector3 ScreenToWorldPositionOnWater(Vector2 screenPosition)
	{
		Plane plane = new Plane(Vector3.up, Vector3.zero);
		Ray ray = Camera.main.ScreenPointToRay(screenPosition);
		plane.Raycast(ray, out var enter);
		return ray.origin + ray.direction * enter;
	}

	/// <summary>
	/// Corners 0 and 1 form the near edge and corners 2 and 3 the far edge. y is the point's
	/// projection on the near-centre-to-far-centre axis over its squared length: 0 at the near
	/// edge, 1 at the far edge. x is the position between the side edges at that depth, so the pool
	/// centre gives (0.5, 0.5).
	/// </summary>
	public Vector2 NormalizeVector(Vector3 screenPosition)
	{
		Vector3 waterPosition = ScreenToWorldPositionOnWater(screenPosition);
		Vector3 farEdgeCenter = Vector3.Lerp(fisheryAC.fishSwimConstraint[2].position, fisheryAC.fishSwimConstraint[3].position, 0.5f);
		Vector3 nearEdgeCenter = Vector3.Lerp(fisheryAC.fishSwimConstraint[0].position, fisheryAC.fishSwimConstraint[1].position, 0.5f);
		Vector3 depthAxis = farEdgeCenter - nearEdgeCenter;
		Vector3 offsetFromNearEdge = waterPosition - nearEdgeCenter;
		float depthProjection = Vector3.Dot(offsetFromNearEdge, depthAxis);
		Vector2 result = default(Vector2);
		result.y = depthProjection / depthAxis.sqrMagnitude;
		// Lerping with 1 - y gives the near corners at y 0 and the far corners at y 1, so a and b
		// lie on the side edges at the point's depth.
		Vector3 a = Vector3.Lerp(fisheryAC.fishSwimConstraint[2].position, fisheryAC.fishSwimConstraint[0].position, 1f - result.y);
		Vector3 b = Vector3.Lerp(fisheryAC.fishSwimConstraint[3].position, fisheryAC.fishSwimConstraint[1].position, 1f - result.y);
		result.x = waterPosition.InverseLerp(a, b);
		return result;
	}

	/// <summary>
	/// Entry work for the phase just entered; phases without a case, such as NONE, do nothing here.
	/// </summary>
	private void OnChangePhase(EPhase phaseFrom, EPhase phaseTo)
	{
		switch (phaseTo)
		{
		// Clears any leftover fish, moves the camera out of first person under manual control, and
		// stops the grid steering fish from the bait.
		case EPhase.PRECAST:
			DestroyFish();
			cameraAC.FirstPersonView(false);
			cameraAC.transitioner.manualMode = true;
			grid.shouldSwimFromBait = false;
			break;
		// The tutorial reports the start of aiming to its manager; a duel sends StartTarget to the
		// server instead.
		case EPhase.TARGETING:
			if (Singleton<TutorialManager>.Get.IsTutorial)
			{
				Singleton<TutorialManager>.Get.SendTutorialUpdate(TutorialModule.FISHERY, TutorialStep.STARTED_AIMING);
				break;
			}
			{
				StartTarget msg2 = new StartTarget();
				Singleton<ConnectionHandler>.Get.SendNotification(msg2, verbose: true);
				break;
			}
		// Starts the cast animation; the lure leaves the rod when the animation calls
		// OnReleaseLure. Outside the tutorial, the x and y stored by Cast go out in CastRod.
		case EPhase.THROWING:
		{
			rodAC.CastAnimation(rodLineAC.castingSpeed);
			rodLineAC.lineInWater = false;
			if (!Singleton<TutorialManager>.Get.IsTutorial)
			{
				CastRod msg = new CastRod
				{
					X = pullDir,
					Y = pullStr
				};
				Singleton<ConnectionHandler>.Get.SendRequest<CastRodResponse>(msg, OnCastRodResponse);
			}
			break;
		}
		// REELING does not follow waitForCatchTime. It starts once the Bezier move below finishes
		// and the fish prefab has loaded.
		case EPhase.WAIT_FOR_CATCH:
		{
			rodLineAC.Follow(lureAC.gameObject);
			lureAC.FishSplashAnimation();
			waitForCatchTime = UnityEngine.Random.Range(1f, 3f);
			waitForCatchStartTime = Time.realtimeSinceStartup;
			rodLineAC.SwitchState(RodLineAnimationController.LineState.FIGHTING);
			silhouetteHooked.GetComponent<FishGrid>().enabled = false;
			// With runtime-spawned fish, every other silhouette swims away from the bait's x and
			// is destroyed once it leaves the water.
			if (!areFishSpawned)
			{
				grid.shouldSwimFromBait = true;
				grid.baitPointX = lureAC.transform.position.x;
				foreach (FishSilhouette fishSilhouette in fishSilhouettes)
				{
					if (!(fishSilhouette == silhouetteHooked))
					{
						FishSilhouette fish = fishSilhouette;
						fish.StartCoroutine(DisappearFishCo(fish));
					}
				}
			}
			// The hooked silhouette glides along a Bezier curve to the throw point. On arrival,
			// the full fish is loaded, created at the silhouette's position, and REELING is
			// entered from the load callback.
			FishBezierMover fishBezierMover = silhouetteHooked.gameObject.AddComponent<FishBezierMover>();
			fishBezierMover.MoveToInTimeBezier(rodLineAC.throwTargetPosition, rodLineAC.throwTargetPosition + Vector3.forward * Singleton<Model>.Get.fishBezierTangentMultiplier2, Vector3.forward * Singleton<Model>.Get.fishBezierTangentMultiplier1, Singleton<Model>.Get.fishBezierMoveTime, delegate
			{
				isFishLoading = true;
				FishModel fishModel = silhouetteHooked.fishModel;
				AssetBundleManager.GetAsset<GameObject>(roomModel.assetsBundle, fishModel.prefab, delegate(GameObject prefab)
				{
					fishAC = CreateFish(prefab, silhouetteHooked.transform.position, fisheryAC.fishReelInTransform.position);
					fishAC.transform.parent.GetComponent<FishGrid>().enabled = false;
					rodLineAC.Follow(fishAC.HookBone.gameObject);
					isFishLoading = false;
					ChangePhase(EPhase.REELING);
				});
			});
			break;
		}
		// Fish HP is rolled between the star model's bounds. With an override, that fish's model
		// is used at min(TotalMaxStars, 10) stars.
		case EPhase.REELING:
		{
			startReelingTime = Time.realtimeSinceStartup;
			cameraAC.FirstPersonView(toFirstPerson: true);
			cameraAC.transitioner.Progress = 0f;
			VibrationController.Vibrate(600L);
			FishStarModel fishStarModel = Singleton<Model>.Get.GetFishStarsModel(silhouetteHooked.fishModel.id, silhouetteHooked.stars);
			FishModelOverride component = silhouetteHooked.GetComponent<FishModelOverride>();
			if (component != null)
			{
				fishStarModel = Singleton<Model>.Get.GetFishStarsModel(Singleton<Model>.Get.fishStars[component.fishStarModelId].FishModel.id, Math.Min(Singleton<GearManager>.Get.TotalMaxStars, 10));
			}
			fishHP = UnityEngine.Random.Range(fishStarModel.minHealthPoints, fishStarModel.maxHealthPoints);
			hpRegeneration = fishStarModel.hpRegeneration;
			// A prebuilt silhouette is switched back on for later rounds; a runtime one is removed
			// and destroyed.
			if (areFishSpawned)
			{
				silhouetteHooked.GetComponent<FishGrid>().enabled = true;
			}
			else if (!areFishSpawned)
			{
				fishSilhouettes.Remove(silhouetteHooked);
				UnityEngine.Object.Destroy(silhouetteHooked.gameObject);
				grid.RemoveFish(silhouetteHooked.gameObject);
			}
			if (!Singleton<TutorialManager>.Get.IsTutorial)
			{
				FishBite fishBite = new FishBite();
				fishBite.FishId = silhouetteHooked.fishModel.id;
				fishBite.AccuracyBonus = accuracyBonus.id;
				fishBite.Stars = silhouetteHooked.stars;
				Singleton<ConnectionHandler>.Get.SendNotification(fishBite, verbose: true);
			}
			isFirstTap = false;
			lureAC.PlayBobberUnderWaterSound();
			isReelControllerTapped = false;
			aggression = 0.5f;
			// Example: bonus 2, power 0.5 and fishHP 5 give a start of 0.2. A start of 1 or more
			// makes the next Update end in PULL_OUT.
			progress = initialProgress = (float)accuracyBonus.bonus * Singleton<GearManager>.Get.TotalPower / fishHP;
			fishAC.GetComponent<Animator>().enabled = true;
			lureAC.FishFightAnimation();
			break;
		}
		// Moves the fish under the pull-out point with its hook offset, makes it fully visible on
		// the Default layer, and outside the tutorial sends FishCaught; the response is only
		// logged.
		case EPhase.PULL_OUT:
		{
			Singleton<JollyRogerPowerplay>.Get.OnPowerplayEnd();
			rodAC.StopAudio();
			VibrationController.Vibrate(1000L);
			lureAC.FishReelInAnimation();
			fishAC.transform.localPosition = Vector3.zero;
			fishAC.transform.localRotation = Quaternion.identity;
			fishAC.transform.parent.SetParent(fisheryAC.fishPullOutTransform, worldPositionStays: false);
			fishAC.transform.parent.position = fisheryAC.fishPullOutTransform.position - fishAC.hookBoneOffset;
			fishAC.PullOutAnimation();
			rodAC.ReelInAnimation();
			fisheryAC.FishPullOutAnimation();
			fishAC.transform.parent.gameObject.SetLayerRecursively(LayerMask.NameToLayer("Default"));
			fishAC.GetComponentInChildren<SkinnedMeshRenderer>().material.SetFloat("_VisibilityFactor", 1f);
			fishAC.SkinnedMeshRenderer.gameObject.AddComponent<RenderTargetClearer>().clearDepth = true;
			rodLineAC.SwitchState(RodLineAnimationController.LineState.PULL_OUT);
			if (!Singleton<TutorialManager>.Get.IsTutorial)
			{
				FishCaught msg2 = new FishCaught
				{
					RemainingSeconds = Mathf.FloorToInt(roundTimeLeft)
				};
				Singleton<ConnectionHandler>.Get.SendRequest<FishCaughtResponse>(msg2, OnFishCaughtResponse);
			}
			break;
		}
		// Plays the loss, sends FishLost, and destroys the fish a second later through
		// WaitForDestroyFish, which also returns the line to idle.
		case EPhase.FISH_LOST:
		{
			rodAC.FishLostAnimation();
			long[] pattern = new long[4] { 50L, 450L, 300L, 1000L };
			VibrationController.Vibrate(pattern, -1);
			lureAC.FishReelInAnimation();
			fishAC.JumpAnimation();
			fishAC.gameObject.SetLayerRecursively(LayerMask.NameToLayer("FishDisplay"));
			rodAC.StopAudio();
			rodAC.ResetAnimation();
			FishLost msg = new FishLost();
			Singleton<ConnectionHandler>.Get.SendNotification(msg, verbose: true);
			fishAC.StartCoroutine(WaitForDestroyFish(1f));
			Singleton<JollyRogerPowerplay>.Get.OnPowerplayEnd();
			lureAC.FishLostSound();
			break;
		}
		// Shows the result for fishDisplayTime, then EndDisplayRoundEnd returns to WAIT_FOR_START.
		case EPhase.DISPLAY_RESULT:
			fisheryAC.StartCoroutine(EndDisplayRoundEnd(Singleton<Model>.Get.fishDisplayTime));
			GlobalManager.instance.powerPlayManager.EndAllPowerplays();
			enemyLureAC.StopAnimationAndSound();
			enemyRodAC.StopAudio();
			break;
		// Round time comes from the first room in the model's rooms minus 5 seconds. Both players'
		// fish, lure, line and rod are reset for the next round.
		case EPhase.WAIT_FOR_START:
			GlobalManager.instance.powerPlayManager.EndAllPowerplays();
			roundTimeLeft = Singleton<Model>.Get.rooms.First().Value.miniRoundTime - 5f;
			DestroyFish();
			lureAC.StopAnimationAndSound();
			rodAC.StopAudio();
			rodAC.IdleAnimation();
			DestroyEnemyFish();
			enemyLureAC.StopAnimationAndSound();
			enemyRodAC.StopAudio();
			isFirstTap = false;
			if (lureAC != null)
			{
				lureAC.AttachToRod();
			}
			if (rodLineAC != null)
			{
				rodLineAC.SwitchState(RodLineAnimationController.LineState.IDLE);
			}
			DestroyEnemyFish();
			isEnemyDisplayFish = false;
			if (enemyLureAC != null)
			{
				enemyLureAC.AttachToRod();
			}
			if (enemyRodLineAC != null)
			{
				enemyRodLineAC.SwitchState(RodLineAnimationController.LineState.IDLE);
			}
			fisheryAC.FishPullInAnimation();
			// With runtime-spawned fish, every fish object in the scene is destroyed, and those
			// with a FishGrid are removed from the grid first; prebuilt fish stay.
			if (!areFishSpawned)
			{
				List<GameObject> list = (from fishAC in UnityEngine.Object.FindObjectsOfType<FishAnimationController>().ToList()
					select fishAC.transform.parent.gameObject).ToList();
				foreach (GameObject item in list)
				{
					FishGrid component = item.GetComponent<FishGrid>();
					if (component != null)
					{
						grid.RemoveFish(item);
					}
					UnityEngine.Object.Destroy(item);
				}
			}
			break;
		}
	}

	/// <summary>
	/// While the fish is within ±2 on x, its speeds are scaled by a factor moving from
	/// fishExitSpeed to 1 over fishExitSpeedTime. Example: exit speed 3 halfway through gives
	/// double speed. The fish is removed once it crosses the bound.
	/// </summary>
	private IEnumerator DisappearFishCo(FishSilhouette fishSilhouette)
	{
		float timeElapsed = 0f;
		FishGrid fishGrid = fishSilhouette.GetComponent<FishGrid>();
		float initialSpeedMin = fishGrid.minSpeed;
		float initialSpeedMax = fishGrid.maxSpeed;
		while (fishSilhouette.transform.position.x < 2f && fishSilhouette.transform.position.x > -2f)
		{
			timeElapsed += Time.deltaTime;
			float t = Mathf.Lerp(Singleton<Model>.Get.fishExitSpeed, 1f, timeElapsed / Singleton<Model>.Get.fishExitSpeedTime);
			fishGrid.minSpeed = initialSpeedMin * t;
			fishGrid.maxSpeed = initialSpeedMax * t;
			yield return null;
		}
		fishSilhouettes.Remove(fishSilhouette);
		UnityEngine.Object.Destroy(fishSilhouette.gameObject);
		grid.RemoveFish(fishSilhouette.gameObject);
	}

	/// <summary>
	/// Returns to WAIT_FOR_START after the delay and puts the camera back into automatic
	/// first-person mode.
	/// </summary>
	private IEnumerator EndDisplayRoundEnd(float time)
	{
		yield return new WaitForSeconds(time);
		ChangePhase(EPhase.WAIT_FOR_START);
		cameraAC.FirstPersonView(toFirstPerson: true);
		cameraAC.transitioner.ResetTransition();
		cameraAC.transitioner.manualMode = false;
	}

	/// <summary>
	/// Returns null with a null silhouette when nothing in the list is hit, so the caller can try
	/// the next list. The nearest fish by world distance is scored by its canvas distance to the
	/// throw.
	/// </summary>
	private AccuracyBonus CheckFishAccuracy(List<FishSilhouette> fishToCheck, Vector3 throwTargetPosition, bool isTargetFish, out FishSilhouette silhouette)
	{
		if (fishToCheck.Count == 0)
		{
			silhouette = null;
			return null;
		}
		float closestSqrDistance = float.MaxValue;
		FishSilhouette fishSilhouette = null;
		foreach (FishSilhouette item in fishToCheck)
		{
			float sqrMagnitude = (item.GetTargetHelperCenter() - throwTargetPosition).sqrMagnitude;
			if (closestSqrDistance > sqrMagnitude)
			{
				closestSqrDistance = sqrMagnitude;
				fishSilhouette = item;
			}
		}
		// Distances are measured in canvas virtual units so the bonus thresholds do not depend on
		// screen resolution.
		Vector3 fishScreenPosition = Camera.main.WorldToScreenPoint(fishSilhouette.GetTargetHelperCenter());
		Vector3 fishVirtualPosition = GlobalManager.instance.CanvasScaler.GetVirtualPosition(fishScreenPosition);
		Vector3 throwScreenPosition = Camera.main.WorldToScreenPoint(throwTargetPosition);
		Vector3 throwVirtualPosition = GlobalManager.instance.CanvasScaler.GetVirtualPosition(throwScreenPosition);
		float magnitude = (throwVirtualPosition - fishVirtualPosition).magnitude;
		// The nearest fish's spine is switched off even if the throw then counts as a miss.
		fishSilhouette.gameObject.GetComponent<FishSpine>().enabled = false;
		AccuracyBonus accuracyBonus = Singleton<Model>.Get.CalculateAccuracyBonus((int)magnitude);
		if (accuracyBonus.id != Singleton<Model>.Get.missedAccuracyBonus.id)
		{
			silhouette = fishSilhouette;
			return isTargetFish ? accuracyBonus : Singleton<Model>.Get.wrongFishAccuracyBonus;
		}
		foreach (FishSilhouette candidate in fishToCheck)
		{
			candidate.GetComponentInChildren<FishAnimationController>().UpdateCollider();
		}
		LayerMask mask = LayerMask.NameToLayer("Fishes");
		// Fallback for a throw that missed the helper ring: colliders are refreshed and a camera
		// ray is cast at the throw point. A hit on a fish in this list earns noAccuracyBonus, or
		// the wrong-fish bonus for a non-target.
		if (Physics.Raycast(Camera.main.transform.position, throwTargetPosition - Camera.main.transform.position, out var hitInfo))
		{
			silhouette = hitInfo.collider.gameObject.transform.parent.parent.GetComponent<FishSilhouette>();
			if (fishToCheck.Contains(silhouette))
			{
				return isTargetFish ? Singleton<Model>.Get.noAccuracyBonus : Singleton<Model>.Get.wrongFishAccuracyBonus;
			}
		}
		silhouette = null;
		return null;
	}

	/// <summary>
	/// Target fish are scored first and other fish only if that finds nothing. With targetFishId 0,
	/// every fish is a target and wrongFish is empty; the missed bonus is the final fallback.
	/// </summary>
	public AccuracyBonus CalcAccuracyScoring(Vector3 throwTargetPosition, out FishSilhouette silhouette)
	{
		List<FishSilhouette> fishToCheck = (from fish in fishSilhouettes
			where targetFishId == 0 || fish.fishModel.id == targetFishId
			select fish).ToList();
		List<FishSilhouette> wrongFish = (from fish in fishSilhouettes
			where targetFishId != 0 && !(fish.fishModel.id == targetFishId)
			select fish).ToList();
		AccuracyBonus accuracyBonus = CheckFishAccuracy(fishToCheck, throwTargetPosition, isTargetFish: true, out silhouette);
		if (accuracyBonus == null)
		{
			accuracyBonus = CheckFishAccuracy(wrongFish, throwTargetPosition, isTargetFish: false, out silhouette);
		}
		return accuracyBonus ?? Singleton<Model>.Get.missedAccuracyBonus;
	}

	/// <summary>
	/// Looks for the hook bone under either capitalization and returns null if both are absent.
	/// </summary>
	public GameObject GetHookBone(GameObject fish)
	{
		GameObject childRecursively = fish.gameObject.GetChildRecursively("Hook_Bone");
		if (childRecursively == null)
		{
			childRecursively = fish.gameObject.GetChildRecursively("Hook_bone");
		}
		return childRecursively;
	}

	/// <summary>
	/// The same nearest-fish canvas distance as CheckFishAccuracy, taken over all silhouettes; 0
	/// when there are none.
	/// </summary>
	public float CalculateAccuracyDistance(Vector3 throwTargetPosition)
	{
		float closestSqrDistance = float.MaxValue;
		FishSilhouette fishSilhouette = null;
		foreach (FishSilhouette candidate in fishSilhouettes)
		{
			float sqrMagnitude = (candidate.GetTargetHelperCenter() - throwTargetPosition).sqrMagnitude;
			if (closestSqrDistance > sqrMagnitude)
			{
				closestSqrDistance = sqrMagnitude;
				fishSilhouette = candidate;
			}
		}
		if (fishSilhouette != null)
		{
			Vector3 fishScreenPosition = Camera.main.WorldToScreenPoint(fishSilhouette.GetTargetHelperCenter());
			Vector3 fishVirtualPosition = GlobalManager.instance.CanvasScaler.GetVirtualPosition(fishScreenPosition);
			Vector3 throwScreenPosition = Camera.main.WorldToScreenPoint(throwTargetPosition);
			Vector3 throwVirtualPosition = GlobalManager.instance.CanvasScaler.GetVirtualPosition(throwScreenPosition);
			return (throwVirtualPosition - fishVirtualPosition).magnitude;
		}
		return 0f;
	}

	/// <summary>
	/// For runtime-spawned fish, old silhouettes and helpers are cleared and the new list waits for
	/// OnCameraTopDown. For prebuilt fish, helpers reset and each fish is redefined in place. The
	/// target id is stored in both cases.
	/// </summary>
	public void OnNewFishPostitions(FisheryInit msg)
	{
		if (!areFishSpawned)
		{
			foreach (FishSilhouette fishSilhouette in fishSilhouettes)
			{
				grid.RemoveFish(fishSilhouette.gameObject);
				UnityEngine.Object.Destroy(fishSilhouette.gameObject);
			}
			fishSilhouettes.Clear();
			if (Singleton<TutorialManager>.Get.IsTutorial)
			{
				GlobalManager.instance.TutorialGameHUD.ClearAimHelpers();
			}
			else
			{
				GlobalManager.instance.GameHUD.ClearAimHelpers();
			}
			fishToBeSpawned = msg.Fishes.ToList();
		}
		else
		{
			(Singleton<TutorialManager>.Get.IsTutorial ? GlobalManager.instance.TutorialGameHUD.aimHelpers : GlobalManager.instance.GameHUD.aimHelpers).Values.ToList().ForEach(delegate(TargetHelper x)
			{
				x.ResetValues();
			});
			// Every prebuilt silhouette becomes fish model 1 with one star, and its material
			// starts hidden with visibility 0.
			foreach (FishSilhouette prebuiltFish in fishSilhouettes)
			{
				FishModel fishModel = Singleton<Model>.Get.GetFishModel(1);
				FishAnimationController componentInChildren = prebuiltFish.gameObject.GetComponentInChildren<FishAnimationController>();
				Material material = componentInChildren.GetComponentInChildren<SkinnedMeshRenderer>().material;
				material.SetFloat("_VisibilityFactor", 0f);
				prebuiltFish.stencilMaterial = material;
				prebuiltFish.fishModel = fishModel;
				prebuiltFish.stars = 1;
			}
		}
		targetFishId = msg.TargetFishId;
	}

	/// <summary>
	/// If the player is still reeling, the fish is dropped and the gear idled. Either way, the
	/// message is kept and the result display begins.
	/// </summary>
	private void OnMiniRoundEnd(MiniRoundEnd msg)
	{
		if (currentPhase == EPhase.REELING)
		{
			rodAC.FishLostAnimation();
			DestroyFish();
			if (rodLineAC != null)
			{
				rodLineAC.SwitchState(RodLineAnimationController.LineState.IDLE);
			}
			lureAC.StopAnimationAndSound();
			rodAC.StopAudio();
		}
		rodAC.ResetAnimation();
		lastMiniRoundEndMsg = msg;
		ChangePhase(EPhase.DISPLAY_RESULT);
		GlobalManager.instance.soundManager.StopSound(GlobalManager.instance.soundManager.ticking);
	}

	/// <summary>
	/// Starts the player's part of a mini round by entering PRECAST.
	/// </summary>
	public void StartMiniRound()
	{
		ChangePhase(EPhase.PRECAST);
	}

	private void OnFishCaughtResponse(FishCaughtResponse response)
	{
		Debug.Log("FishCaughtResponce received: " + response.MiniroundScore + " points");
	}

	/// <summary>
	/// Waits a random delay, then spawns the fish just above the water with speeds boosted by a
	/// random multiplier. The boost is undone after a second random wait. The silhouette joins
	/// fishSilhouettes only after the first delay, so throws before then cannot hit it.
	/// </summary>
	private IEnumerator SpawnFishSilhouette(FishModel fishModel, FishListEntryModel entryModel, GameObject prefab, Vector3 position, float scale, int stars)
	{
		yield return new WaitForSeconds(UnityEngine.Random.Range(0f, Singleton<Model>.Get.fishSpawnMaxDelay));
		float speedMultiplier = UnityEngine.Random.Range(Singleton<Model>.Get.fishSpawnMinSpeed, Singleton<Model>.Get.fishSpawnMaxSpeed);
		GameObject gameObject = UnityEngine.Object.Instantiate(prefab);
		gameObject.transform.position = position + new Vector3(0f, 0.051f, 0f);
		FishAnimationController componentInChildren = gameObject.GetComponentInChildren<FishAnimationController>();
		FishGrid component = gameObject.GetComponent<FishGrid>();
		component.FillBehaviourModel(entryModel.Fish.FishBehaviourModel);
		component.maxSpeed *= speedMultiplier;
		component.minSpeed *= speedMultiplier;
		component.boids = entryModel.boidsEnabled;
		component.boidId = entryModel.boidID;
		component.targetBoidId = entryModel.boidTarget;
		component.boidWeight = entryModel.boidWeight;
		Material material = componentInChildren.GetComponentInChildren<SkinnedMeshRenderer>().material;
		material.SetInt("_StencilRef", 128);
		FishSilhouette fishSilhouette = gameObject.AddComponent<FishSilhouette>();
		fishSilhouette.stencilMaterial = material;
		fishSilhouette.fishModel = fishModel;
		fishSilhouette.stars = stars;
		if (Singleton<TutorialManager>.Get.IsTutorial)
		{
			GlobalManager.instance.TutorialGameHUD.CreateAimHelper(fishSilhouette);
			component.enabled = false;
			componentInChildren.GetComponent<Animator>().enabled = true;
			componentInChildren.GetComponent<Animator>().SetTrigger("Wiggle");
			componentInChildren.GetComponent<Animator>().SetBool("Idle", value: true);
			Vector3 eulerAngles = gameObject.transform.localRotation.eulerAngles;
			eulerAngles.y += 180f;
			gameObject.transform.localRotation = Quaternion.Euler(eulerAngles);
			gameObject.transform.localScale *= 1.5f;
		}
		else
		{
			GlobalManager.instance.GameHUD.CreateAimHelper(fishSilhouette);
		}
		gameObject.transform.localScale = gameObject.transform.localScale * scale;
		fishSilhouettes.Add(fishSilhouette);
		// The grid's speeds are divided by the same multiplier, which restores their values from
		// before the spawn boost.
		yield return new WaitForSeconds(UnityEngine.Random.Range(Singleton<Model>.Get.fishSpawnMinSpeedTime, Singleton<Model>.Get.fishSpawnMaxSpeedTime));
		component.maxSpeed /= speedMultiplier;
		component.minSpeed /= speedMultiplier;
	}

	/// <summary>
	/// Makes the full fish used for reeling: placed at the position, hidden with visibility 0, with
	/// grid swimming and spine off. Its controller is returned; the parent is the root object.
	/// </summary>
	public FishAnimationController CreateFish(GameObject prefab, Vector3 position, Vector3 reelInPosition)
	{
		GameObject gameObject = UnityEngine.Object.Instantiate(prefab);
		gameObject.transform.position = position;
		// The negative z scale mirrors the model along its depth axis.
		gameObject.transform.localScale = new Vector3(0.15f, 0.15f, -0.15f);
		FishAnimationController componentInChildren = gameObject.GetComponentInChildren<FishAnimationController>();
		componentInChildren.Init(fisheryAC, reelInPosition);
		componentInChildren.GetComponentInChildren<SkinnedMeshRenderer>().material.SetFloat("_VisibilityFactor", 0f);
		componentInChildren.transform.parent.GetComponent<FishGrid>().enabled = false;
		componentInChildren.transform.parent.GetComponent<FishSpine>().enabled = false;
		return componentInChildren;
	}

	public Vector3 GetFishWorldPosition()
	{
		return fishAC.transform.position;
	}

	public Vector3 GetEnemyFishWorldPosition()
	{
		return enemyFishAC.transform.position;
	}

	private void OnReleaseLure()
	{
		rodLineAC.LureAttach(Vector3.zero);
		rodLineAC.SwitchState(RodLineAnimationController.LineState.THROWING);
		lureAC.AttachToLine();
	}

	private void OnEnemyReleaseLure()
	{
		enemyRodLineAC.LureAttach(Vector3.zero);
		enemyRodLineAC.SwitchState(RodLineAnimationController.LineState.THROWING);
		enemyLureAC.AttachToLine();
	}

	/// <summary>
	/// The root is removed from the grid before it is destroyed, and fishAC is cleared so later
	/// checks see no fish.
	/// </summary>
	private void DestroyFish()
	{
		if (fishAC != null && fishAC.gameObject != null)
		{
			grid.RemoveFish(fishAC.transform.parent.gameObject);
			UnityEngine.Object.Destroy(fishAC.transform.parent.gameObject);
			fishAC = null;
		}
	}

	/// <summary>
	/// Does nothing in the tutorial, where no enemy fish is created.
	/// </summary>
	private void DestroyEnemyFish()
	{
		if (!Singleton<TutorialManager>.Get.IsTutorial && enemyFishAC != null && enemyFishAC.gameObject != null)
		{
			grid.RemoveFish(enemyFishAC.transform.parent.gameObject);
			UnityEngine.Object.Destroy(enemyFishAC.transform.parent.gameObject);
			enemyFishAC = null;
		}
	}

	/// <summary>
	/// Runs on the fish itself, so destroying the fish before the delay ends stops this coroutine
	/// with it.
	/// </summary>
	private IEnumerator WaitForDestroyFish(float time)
	{
		yield return new WaitForSeconds(time);
		if (rodLineAC != null)
		{
			rodLineAC.SwitchState(RodLineAnimationController.LineState.IDLE);
		}
		DestroyFish();
	}

	private void OnCastRodResponse(CastRodResponse msg)
	{
	}

	/// <summary>
	/// The opponent's Y is flipped before GetWorldPosition, whose second argument runs the other
	/// way from NormalizeVector's y; OnFisheryLoaded treats 1 as the near side.
	/// </summary>
	private void OnOpponentCastRod(OpponentCastRod msg)
	{
		enemyRodLineAC.ThrowTargetPosition = fisheryAC.GetWorldPosition((float)msg.X, 1f - (float)msg.Y);
		enemyRodAC.CastAnimation(enemyRodLineAC.castingSpeed);
		enemyRodLineAC.lineInWater = false;
	}

	private void OnEnemyFellIntoWater()
	{
		enemyLureAC.FishSplashAnimation();
		enemyRodLineAC.SwitchState(RodLineAnimationController.LineState.FIGHTING);
	}

	/// <summary>
	/// The enemy fish loads asynchronously and takes over the line when it arrives. The powerplay
	/// bar shows according to whether the local player is reeling.
	/// </summary>
	private void OnOpponentFishBite(OpponentFishBite msg)
	{
		Debug.Log("OpponentFishBite received");
		enemyRodLineAC.Follow(enemyLureAC.gameObject);
		enemyRodLineAC.SwitchState(RodLineAnimationController.LineState.FIGHTING);
		enemyLureAC.FishCatchAnimation();
		FishModel fishModel = Singleton<Model>.Get.GetFishModel(msg.FishId);
		AssetBundleManager.GetAsset<GameObject>(roomModel.assetsBundle, fishModel.prefab, delegate(GameObject prefab)
		{
			enemyFishAC = CreateFish(prefab, enemyRodLineAC.ThrowTargetPosition, fisheryAC.fishEnemyReelInTransform.position);
			enemyFishAC.GetComponent<Animator>().enabled = true;
			enemyRodLineAC.Follow(enemyFishAC.HookBone.gameObject);
		});
		GlobalManager.instance.GameHUD.SetPowerplayVisibility(currentPhase == EPhase.REELING, true);
		enemyLureAC.FishFightAnimation();
		// Both samples start at 0.25, so the enemy fish begins a quarter of the way in and does
		// not move until the first progress message.
		lastEnemyProgress = 0.25f;
		lastEnemyProgressTimestamp = Time.realtimeSinceStartup;
		prevEnemyProgress = 0.25f;
	}

	/// <summary>
	/// The previous sample becomes the value currently shown, not the older sample, so the new
	/// blend starts where the fish is and does not jump.
	/// </summary>
	private void OnOpponentDrawingProgress(OpponentDrawingProgress msg)
	{
		prevEnemyProgress = EnemyProgress;
		lastEnemyProgress = (float)msg.Progress;
		lastEnemyProgressTimestamp = Time.realtimeSinceStartup;
	}

	/// <summary>
	/// Marks the opponent's fish as on display so Update stops moving it, then plays the pull-out.
	/// </summary>
	private void OnOpponentFishCaught(OpponentFishCaught msg)
	{
		enemyRodAC.StopAudio();
		isEnemyDisplayFish = true;
		enemyLureAC.FishReelInAnimation();
		fisheryAC.StartCoroutine(EnemyFishPullOutAnim());
		enemyRodAC.ReelInAnimation();
		enemyRodLineAC.SwitchState(RodLineAnimationController.LineState.PULL_OUT);
		enemyRodAC.IdleAnimation();
	}

	/// <summary>
	/// Moves and turns the enemy fish over 0.7 s toward a pose set relative to the enemy rod; Lerp
	/// and Slerp clamp t, so the last frame lands exactly on the target.
	/// </summary>
	private IEnumerator EnemyFishPullOutAnim()
	{
		Vector3 startRodPos = enemyRodAC.transform.position;
		Vector3 fishStartPos = enemyFishAC.transform.position;
		Quaternion fishStartRot = enemyFishAC.transform.rotation;
		Vector3 targetPos = startRodPos - enemyRodAC.transform.rotation * Quaternion.Inverse(Quaternion.Euler(-31.313f, 315.761f, 30.99f)) * new Vector3(-0.30002207f, -0.1200111f, 1.0572306f);
		Quaternion targetRot = Quaternion.Euler(new Vector3(-257.0655f, 130.6536f, -316.354f));
		enemyFishAC.transform.parent.gameObject.SetLayerRecursively(LayerMask.NameToLayer("Default"));
		enemyFishAC.transform.parent.localScale = new Vector3(0.1f, 0.1f, -0.1f);
		float animTime = 0.7f;
		float time = 0f;
		while (time <= animTime)
		{
			time += Time.deltaTime;
			enemyFishAC.transform.position = Vector3.Lerp(fishStartPos, targetPos, time / animTime);
			enemyFishAC.transform.rotation = Quaternion.Slerp(fishStartRot, targetRot, time / animTime);
			yield return null;
		}
	}

	/// <summary>
	/// Removes the opponent's fish and walks its line through PULL_OUT to IDLE with the reel-in and
	/// loss effects.
	/// </summary>
	private void OnOpponentFishLost(OpponentFishLost msg)
	{
		DestroyEnemyFish();
		enemyRodLineAC.SwitchState(RodLineAnimationController.LineState.PULL_OUT);
		enemyRodLineAC.SwitchState(RodLineAnimationController.LineState.IDLE);
		enemyLureAC.FishReelInAnimation();
		enemyRodAC.ReelInAnimation();
		enemyRodAC.IdleAnimation();
		enemyRodAC.StopAudio();
		enemyLureAC.FishLostSound();
	}

	/// <summary>
	/// Sizes the aiming area. Only with runtime-spawned fish does it then spawn the fish list along
	/// the screen's left and right edges.
	/// </summary>
	public void OnCameraTopDown()
	{
		SetFishArea(Singleton<TutorialManager>.Get.IsTutorial ? GlobalManager.instance.TutorialGameHUD.connector.aimButton.aimingArea : GlobalManager.instance.GameHUD.connector.aimButton.aimingArea);
		if (areFishSpawned)
		{
			return;
		}
		Vector3 nearWorldPosition = fisheryAC.GetWorldPosition(0.5f, 1f);
		Vector3 nearScreenPosition = Camera.main.WorldToScreenPoint(nearWorldPosition);
		Vector3 farWorldPosition = fisheryAC.GetWorldPosition(0.5f, 0f);
		Vector3 farScreenPosition = Camera.main.WorldToScreenPoint(farWorldPosition);
		Vector3 nearLeftPosition = ScreenToWorldPositionOnWater(new Vector3(0f, nearScreenPosition.y, nearScreenPosition.z));
		Vector3 farLeftPosition = ScreenToWorldPositionOnWater(new Vector3(0f, farScreenPosition.y, farScreenPosition.z));
		Vector3 nearRightPosition = ScreenToWorldPositionOnWater(new Vector3(Screen.width, nearScreenPosition.y, nearScreenPosition.z));
		Vector3 farRightPosition = ScreenToWorldPositionOnWater(new Vector3(Screen.width, farScreenPosition.y, farScreenPosition.z));
		List<int> list = new List<int>();
		// Slots spaced fishSpawnDistance apart along a 0..2 path are shuffled; each fish takes its
		// own slot, so the list needs no more entries than slots. Example: 0.25 gives slots 0 to
		// 8.
		for (int i = 0; i <= (int)(2f / Singleton<Model>.Get.fishSpawnDistance); i++)
		{
			list.Add(i);
		}
		list = list.OrderBy((int item) => UnityEngine.Random.value).ToList();
		// Collects each species' star counts so a fish's size can follow its star rank within its
		// species.
		Dictionary<int, List<int>> starsByFishId = new Dictionary<int, List<int>>();
		for (int j = 0; j < fishToBeSpawned.Count; j++)
		{
			FishListEntryModel fishListEntryModel = Singleton<Model>.Get.fishListEntries[fishToBeSpawned[j].FishEntryId];
			if (!starsByFishId.ContainsKey(fishListEntryModel.fishId))
			{
				starsByFishId[fishListEntryModel.fishId] = new List<int>();
			}
			starsByFishId[fishListEntryModel.fishId].Add(fishToBeSpawned[j].Stars);
		}
		Dictionary<int, List<int>> sortedStarsByFishId = new Dictionary<int, List<int>>();
		foreach (KeyValuePair<int, List<int>> starsEntry in starsByFishId)
		{
			sortedStarsByFishId[starsEntry.Key] = starsEntry.Value.OrderBy((int stars) => stars).ToList();
		}
		for (int k = 0; k < fishToBeSpawned.Count; k++)
		{
			SpawnedFish fish = fishToBeSpawned[k];
			// Slot 6 at spacing 0.25 gives 1.5, which is halfway up the left edge.
			float edgePosition = (float)list[k] * Singleton<Model>.Get.fishSpawnDistance;
			FishListEntryModel fishListEntryModel = Singleton<Model>.Get.fishListEntries[fish.FishEntryId];
			// Scale grows by fishScaleStep per rank, capped at maxNumberOfScaleSteps - 1. IndexOf
			// returns the first match, so equal stars share a size: stars 1, 3, 3 with step 0.1
			// give 1.0, 1.1, 1.1.
			float scale = 1f + (float)Mathf.Min(Singleton<Model>.Get.maxNumberOfScaleSteps - 1, sortedStarsByFishId[fishListEntryModel.fishId].IndexOf(fish.Stars)) * Singleton<Model>.Get.fishScaleStep;
			Vector3 position;
			// Path values 0..1 run near to far on the right edge, and values above 1 run near to
			// far on the left edge.
			if (edgePosition > 1f)
			{
				position = Vector3.Lerp(nearLeftPosition, farLeftPosition, edgePosition - 1f);
			}
			else
			{
				position = Vector3.Lerp(nearRightPosition, farRightPosition, edgePosition);
			}
			AssetBundleManager.GetAsset<GameObject>(roomModel.assetsBundle, fishListEntryModel.Fish.prefab, delegate(GameObject prefab)
			{
				grid.StartCoroutine(SpawnFishSilhouette(fishListEntryModel.Fish, fishListEntryModel, prefab, position, scale, fish.Stars));
			});
		}
		// The list is used up; later fish come from the next FisheryInit.
		fishToBeSpawned = null;
	}

	public void OnCameraFirstPerson()
	{
	}

	/// <summary>
	/// Moves the caught fish onto the display layer once the fishery's pull-out animation reports
	/// it out of the water.
	/// </summary>
	private void OnFishPulledOutOfTheWater()
	{
		if (fishAC != null)
		{
			fishAC.transform.parent.gameObject.SetLayerRecursively(LayerMask.NameToLayer("FishDisplay"));
		}
	}

	/// <summary>
	/// Jumps the camera straight to the end of its first-person transition and removes the camera's
	/// blur effect if one is attached.
	/// </summary>
	private void OnRoundStart(StartRoundMessage msg)
	{
		cameraAC.FirstPersonView(toFirstPerson: true);
		cameraAC.transitioner.Progress = 1f;
		Camera main = Camera.main;
		if ((bool)main && (bool)main.GetComponent<BlurOptimized>())
		{
			UnityEngine.Object.Destroy(main.GetComponent<BlurOptimized>());
		}
	}
}
