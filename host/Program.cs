// The start: plays the Unity player's part for the game scripts, and no more. It registers the
// scene builders, loads the first scene, runs frames, and reads commands from standard input that
// stand in for the screen and the fingers (see README).
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using Com.Dorvoro.Mango.Pvp.Messages;
using Game;
using Game.Shooting;
using Gameplay;
using Gameplay.Enemies;
using Gameplay.Player;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Host
{
	static ConnectionConfig connection;
	static readonly string[] levels = { "tutorial", "Scene1", "Scene2", "Scene3" };

	public static void Main(string[] args)
	{
		connection = new ConnectionConfig { host = "127.0.0.1", port = 8701, isEncrypted = false, path = "/bottle/8702" };
		string data = Path.Combine(Path.GetTempPath(), "mango-player");
		string scene = "Initial";
		for (int i = 0; i < args.Length; i++)
		{
			switch (args[i])
			{
				case "--dev": Engine.developmentBuild = true; break;
				case "--host": connection.host = args[++i]; break;
				case "--port": connection.port = ushort.Parse(args[++i]); break;
				case "--path": connection.path = args[++i]; break;
				case "--data": data = args[++i]; break;
				case "--scene": scene = args[++i]; break;
				default: Console.Error.WriteLine("usage: Host.exe [--dev] [--host H] [--port P] [--path PATH] [--data DIR] [--scene NAME]"); return;
			}
		}
		Directory.CreateDirectory(data);
		Engine.persistentDataPath = data;
		RegisterScenes();
		// The prefabs' lists all run top to bottom.
		Engine.SetConcreteType(typeof(BarrelScroll), typeof(BarrelScrollVertical));
		PlaceRows();
		PlaceRoomCard();
		PlacePrefabContent();
		UnityEngine.SceneManagement.SceneManager.LoadScene(scene);

		var commands = new BlockingCollection<string>();
		new Thread(() =>
		{
			string line;
			while ((line = Console.ReadLine()) != null)
			{
				commands.Add(line);
			}
		}) { IsBackground = true }.Start();

		var waitUntil = Stopwatch.StartNew();
		double waitSeconds = 0;
		while (true)
		{
			string command;
			if (waitUntil.Elapsed.TotalSeconds >= waitSeconds && commands.TryTake(out command))
			{
				waitSeconds = 0;
				string[] words = command.Trim().Split(new[] { ' ' }, 2);
				if (words[0] == "quit")
				{
					break;
				}
				if (words[0] == "wait")
				{
					waitSeconds = double.Parse(words[1], System.Globalization.CultureInfo.InvariantCulture);
					waitUntil.Restart();
				}
				else if (words[0].Length > 0)
				{
					try
					{
						Console.WriteLine(Execute(words[0], words.Length > 1 ? words[1] : ""));
					}
					catch (Exception e)
					{
						// As in Unity, an exception in an input handler is logged and the frames go on.
						Console.WriteLine("Exception: " + e);
					}
				}
			}
			Engine.RunFrame();
			Thread.Sleep(15);
		}
		Engine.Quit();
		// As the Unity player does, the process ends once the scripts had OnApplicationQuit, without
		// the runtime's shutdown: Mono's Environment.Exit could wait for ever on a socket callback of
		// the game's connection, caught on the connection's lock while the runtime tears it down.
		Console.Out.Flush();
		EndProcess(0);
	}

	[System.Runtime.InteropServices.DllImport("libc", EntryPoint = "_exit")]
	static extern void EndProcess(int status);

	/// <summary>
	/// Each scrolled list's row prefab carries its row script, as in the prefabs.
	/// </summary>
	static void PlaceRows()
	{
		PlaceRow<RankingWindowConnector, GUI.DivisionElement>("GUI/RankingWindow/RankingWindow", c => c.barrelScrollDivision);
		PlaceRow<DivisionResultsConnector, GUI.DivisionElement>("GUI/LeaguePopups/DivisionResultsPopup", c => c.barrelScroll);
		PlaceRow<RoomDetailsConnector, FishDetails>("GUI/RoomSelection/RoomDetailsPanel", c => c.scroll);
		// A player's row is a button that opens the player's profile.
		foreach (RankingElement row in new[] {
			PlaceRow<RankingWindowConnector, RankingElement>("GUI/RankingWindow/RankingWindow", c => c.barrelScrollRanking),
			PlaceRow<DivisionPopupConnector, RankingElement>("GUI/LeaguePopups/DivisionPopup", c => c.barrelScroll) })
		{
			Engine.AddPersistentListener(row.gameObject.AddComponent<Button>().onClick, row.OnClick);
		}
	}

	/// <summary>
	/// A room card's locked bottom sits in its own bar, which the card hides for a room without wind.
	/// </summary>
	static void PlaceRoomCard()
	{
		RoomViewConnector card = Resources.Load<GameObject>("GUI/RoomSelection/RoomView").GetComponent<RoomViewConnector>();
		Transform bar = Engine.CreatePlaceholder("bottomBar").transform;
		bar.SetParent(card.transform, false);
		card.lockedBottom.transform.SetParent(bar, false);
	}

	static TRow PlaceRow<TConnector, TRow>(string prefab, Func<TConnector, BarrelScroll> scroll) where TConnector : Component where TRow : Component
	{
		// The list's layout: a viewport of ten rows.
		BarrelScroll list = scroll(Resources.Load<GameObject>(prefab).GetComponent<TConnector>());
		list.GetComponent<RectTransform>().sizeDelta = new Vector2(1000, 1000);
		list.screensContainerParent.GetComponent<RectTransform>().sizeDelta = new Vector2(1000, 1000);
		list.elementPrefab.GetComponent<RectTransform>().sizeDelta = new Vector2(100, 100);
		return list.elementPrefab.AddComponent<TRow>();
	}

	/// <summary>
	/// Prefab content that no field names. The home screen carries four duel chest slots, each in a
	/// container whose order is the chest's index, the free (or ad) chest, the round chest, the free
	/// coins and the special offer banner.
	/// </summary>
	static void PlacePrefabContent()
	{
		Transform home = Resources.Load<GameObject>("GUI/MainScreen/HomeScreen").transform;
		for (int i = 0; i < 4; i++)
		{
			home.Find("duelChests").Find("duelChest" + i).Find("slot").gameObject.AddComponent<DuelChestSlot>();
		}
		home.Find("freeChest").gameObject.AddComponent<FreeChestSlot>();
		home.Find("roundChest").gameObject.AddComponent<RoundChestSlot>();
		home.Find("freeCoins").gameObject.AddComponent<FreeCoinsSlot>();
		home.Find("offerBanner").gameObject.AddComponent<OfferPackBanner>();
		// The gear windows show the two stats of a piece: their prefabs hold two stat bars.
		GearInfoConnector info = Resources.Load<GameObject>("GUI/Gear/GearInfo").GetComponent<GearInfoConnector>();
		info.statsBars = info.statsBars.Take(2).ToArray();
		CompareGearConnector compare = Resources.Load<GameObject>("GUI/Gear/GearCompare").GetComponent<CompareGearConnector>();
		compare.statBars = compare.statBars.Take(2).ToArray();
		GearBuyConnector buy = Resources.Load<GameObject>("GUI/Gear/BuyGear").GetComponent<GearBuyConnector>();
		buy.statsBars = buy.statsBars.Take(2).ToArray();
		// The shop's category panels, top to bottom.
		ShopScreenConnector shop = Resources.Load<GameObject>("GUI/MainScreen/ShopScreen").GetComponent<ShopScreenConnector>();
		shop.categoryPanels.AddRange(new ShopCategoryPanel[] {
			shop.transform.Find("dailyDeals").gameObject.AddComponent<DailyDealsPanel>(),
			shop.transform.Find("shopChests").gameObject.AddComponent<ChestShopPanel>(),
			shop.transform.Find("powerplayPacks").gameObject.AddComponent<PowerplayShopPanel>(),
			shop.transform.Find("gemPacks").gameObject.AddComponent<HardCurrencyPanel>(),
			shop.transform.Find("coinPacks").gameObject.AddComponent<SoftCurrencyPanel>() });
		// One button per preset, each with its index.
		GearScreenConnector gear = Resources.Load<GameObject>("GUI/MainScreen/Gear").GetComponent<GearScreenConnector>();
		gear.selectPresetButtons = gear.selectPresetButtons.Take(4).ToArray();
		for (int i = 0; i < 4; i++)
		{
			gear.selectPresetButtons[i].presetIndex = i;
		}
		// The matchmaking window's looping avatars: five avatar images in a container under their
		// animator.
		MatchmakingConnector matchmaking = Resources.Load<GameObject>("GUI/Duel/MatchmakingWindow").GetComponent<MatchmakingConnector>();
		matchmaking.avatarsContainer.SetParent(matchmaking.loopingAvatarsAnimator.transform, false);
		for (int i = 0; i < 5; i++)
		{
			matchmaking.avatarsContainer.Find("avatar" + i).gameObject.AddComponent<Image>();
		}
		// A chest's card jumps to its end on a second tap, without the card clip's events.
		Engine.SetClipEvents(Resources.Load<GameObject>("GUI/Gatcha/ChestOpenPanel").GetComponent<ChestOpeningWindowConnector>().cardsAnimator, "FastForward");
		// The matchmaking window's animator sits on its root: the "Leave" clip closes the window.
		matchmaking.windowAnimator = matchmaking.GetComponent<Animator>();
		Engine.SetClipEvents(matchmaking.windowAnimator, "Leave", "LeaveMatchmakingWindow");
		PlaceDuelSummaryClips();
	}

	/// <summary>
	/// The duel summary's clips: the players' panel shows the opponent's score as it starts, and
	/// again with the result as the scores go out; a player's panel counts the trophies as the
	/// winner shows and as the loser's trophies go, and shows the prize ribbon after its prize; the
	/// ribbon pays out as it shows. The other states have no events. One medal a mini round.
	/// </summary>
	static void PlaceDuelSummaryClips()
	{
		DuelSummaryConnector summary = Resources.Load<GameObject>("GUI/Duel/DuelSummaryWindow").GetComponent<DuelSummaryConnector>();
		Engine.SetClipEvents(summary.playersAnimator, "Start", "OnEvent");
		foreach (string state in new[] { "Chest", "playerHasPoints", "enemyHasPoints" })
		{
			Engine.SetClipEvents(summary.playersAnimator, state);
		}
		foreach (DuelSummaryPlayerInfo info in new[] { summary.playerInfo, summary.opponentInfo })
		{
			Engine.SetClipEvents(info.playerAnimator, "Show", "OnEvent");
			Engine.SetClipEvents(info.playerAnimator, "TrophyLoser", "OnEvent");
			Engine.SetClipEvents(info.playerAnimator, "ShowPrize", "OnSecondEvent");
			Engine.SetClipEvents(info.playerAnimator, "noTrophies");
			Engine.SetClipEvents(info.playerAnimator, "draw");
		}
		Engine.SetClipEvents(summary.prizeRibbonAnimator, "Close");
		for (int i = 0; i < 3; i++)
		{
			summary.medals.Add(Engine.CreatePlaceholder("medal" + i).AddComponent<Animator>());
			summary.medals[i].transform.SetParent(summary.transform, false);
		}
	}

	static void RegisterScenes()
	{
		Engine.RegisterScene("Initial", () => Place<LoadMainScene>("LoadMainScene"));
		Engine.RegisterScene("MainScene", BuildMainScene);
		foreach (string level in levels)
		{
			Engine.RegisterScene(level, () => Place<Scenery>("Scenery"));
		}
		Engine.RegisterScene("Bots", BuildBots);
		Engine.RegisterScene("scene_minigame", BuildMinigame);
	}

	/// <summary>
	/// The fishing match's scene (Minigame loads it beside MainScene): the grid, the player's and
	/// the opponent's rod, line and lure, the fishery and its camera.
	/// </summary>
	static void BuildMinigame()
	{
		Place<Grid>("Grid");
		foreach (string side in new[] { "", "_enemy" })
		{
			// The scene's rods hold no model: the match spawns the gear under them.
			foreach (Transform child in Place<RodAnimationController>("Rod_pos" + side).transform.Cast<Transform>().ToArray())
			{
				UnityEngine.Object.Destroy(child.gameObject);
			}
			// The line's shapes: a straight one for the throw and one for the fight.
			GameObject line = Engine.CreatePlaceholder("loch_ness_line" + side);
			line.SetActive(false);
			RodLineElements shapes = line.AddComponent<RodLineElements>();
			foreach (string field in new[] { "throwingLineShapes", "fightingLineShapes" })
			{
				typeof(RodLineElements).GetField(field, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
					.SetValue(shapes, new[] { new RodLineElements.LinePosition { curve = AnimationCurve.Linear(0, 0, 1, 0), progress = 1, length = 1 } });
			}
			line.AddComponent<RodLineAnimationController>();
			line.SetActive(true);
			Place<LureAnimationController>("basic_loch_ness_lure" + side);
		}
		Place<FisheryAnimationController>("Fishery");
		Place<FisheryCameraAnimationController>("FisheryCamera");
	}

	/// <summary>
	/// The load tester's screen: its fields, buttons and lists sit on a canvas; each list's row
	/// prefab carries its row script, and the list views have their layout sizes (ten rows).
	/// </summary>
	static void BuildBots()
	{
		BotManager manager = Place<Canvas>("Canvas").gameObject.AddComponent<BotManager>();
		foreach (BarrelScroll list in new BarrelScroll[] { manager.logScroll, manager.rankingScroll })
		{
			list.screensContainerParent.GetComponent<RectTransform>().sizeDelta = new Vector2(1000, 1000);
			// The rows' container hangs from the top of the view, across its width.
			RectTransform content = list.GetComponent<ScrollRect>().content;
			content.anchorMin = new Vector2(0, 1);
			content.anchorMax = new Vector2(1, 1);
			content.pivot = new Vector2(0.5f, 1);
			list.elementPrefab = Engine.CreatePlaceholder("row");
			list.elementPrefab.GetComponent<RectTransform>().sizeDelta = new Vector2(1000, 100);
		}
		manager.logScroll.elementPrefab.AddComponent<BotLogLine>();
		manager.rankingScroll.elementPrefab.AddComponent<BotRankingLine>();
	}

	static void BuildMainScene()
	{
		Place<GameLoop>("GameLoop").connectionConfig = connection;
		// The scene's art data has one entry per gear rarity (1 to 4, as the cards read them); the
		// sprites are missing art.
		GlobalManager global = Place<GlobalManager>("GlobalManager");
		global.spriteController.rarities.AddRange(Enumerable.Range(1, 4)
			.Select(id => new SpriteController.RarityDesc { id = id }));
		// One medal sound a mini round (the clips are missing art).
		global.soundManager.medals = Enumerable.Range(0, 3).Select(i => new SoundManager.MangoSound()).ToArray();
		// The scene's feature switches: leagues and powerplays are on, the others off.
		foreach (string feature in new[] { "leagues", "powerplays" })
		{
			typeof(Features).GetField(feature, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
				.SetValue(global.features, true);
		}
		Place<FacebookManager>("FacebookManager");
		Place<OneSignalManager>("OneSignalManager");
		GameObject canvas = Engine.CreatePlaceholder("Canvas");
		canvas.AddComponent<Canvas>();
		canvas.AddComponent<CanvasScaler>();
		canvas.AddComponent<GraphicRaycaster>();
		canvas.AddComponent<MainCanvas>();
		Place<Camera>("UICamera");
		// The lens camera renders into a global texture.
		Place<Camera>("LensCamera").gameObject.AddComponent<GlobalTextureCreator>().textureName = "_LensTexture";
		GameplayContext context = Place<GameplayContext>("GameplayContext");
		GameObject loader = Engine.CreatePlaceholder("ShootingLoader");
		loader.transform.SetParent(context.transform, false);
		loader.AddComponent<ShootingLoader>();
		GameObject player = Engine.CreatePlaceholder("PlayerArchery");
		player.AddComponent<PlayerInput>();
		// The player's camera is the scene's main camera.
		player.AddComponent<PlayerMainCamera>().mainCamera.gameObject.tag = "MainCamera";
		player.AddComponent<PlayerHitCamera>();
		player.AddComponent<PlayerWeapon>();
		player.AddComponent<PlayerWeaponAnimator>();
		player.AddComponent<PlayerMonitor>();
		player.AddComponent<PlayerArchery>();
		Place<ParticlesManager>("ParticlesManager").gameObject.AddComponent<ParticlesSpawner>();
		// The scene's level list: the tutorial, then one level a room, indexed by room id. Each level
		// spawns one standing mob (a prefab on the "Enemy" layer; its art is missing).
		GameObject mob = Resources.Load<GameObject>("Enemies/mob");
		mob.layer = LayerMask.NameToLayer("Enemy");
		Place<LevelsManager>("LevelsManager").levels = levels.Select(name => new LevelConfig
		{
			sceneName = name,
			enemies = { new EnemiesSpawnConfiguration { enemy = mob.GetComponent<Enemy>(), movement = Resources.Load<GameObject>("Enemies/standing").GetComponent<Gameplay.Enemies.Movements.StandingEnemyMovement>(), spawnOnStart = 1 } }
		}).ToList();
		// The scene's aim shake curve: it grows over 3 s, when the shot goes on its own.
		Place<GlobalConfig>("GlobalConfig").weaponShakeFactorByTime = AnimationCurve.Linear(0, 0, 3, 1);
		Place<Gameplay.Enemies.Movements.MovementsManager>("MovementsManager");
		Place<EnemiesSpawnersManager>("EnemiesSpawnersManager");
		Place<ServerBetting>("ServerBetting");
		Place<ShootingManager>("ShootingManager");
		GameObject bot = Engine.CreatePlaceholder("BotArchery");
		bot.AddComponent<BotWeapon>();
		// The server's player shoots through the scene's opponent.
		BotArchery botArchery = bot.AddComponent<BotArchery>();
		UnityEngine.Object.Destroy(botArchery.actuator.gameObject);
		botArchery.actuator = Place<OpponentActuator>("OpponentActuator");
		Place<Common.Audio.ClipsManager>("ClipsManager");
		Place<Common.Managers.IronSourceManager>("IronSourceManager");
		Place<QuaroVio.Crosspromo.CrosspromoController>("CrosspromoController");
		// The scene leaves every weapon unset: each match spawns it.
		foreach (PlayerWeaponAnimator animator in UnityEngine.Object.FindObjectsOfType<PlayerWeaponAnimator>())
		{
			animator.GetComponent<PlayerWeapon>().weapon = null;
		}
		bot.GetComponent<BotWeapon>().weapon = null;
	}

	static T Place<T>(string name) where T : Component
	{
		return Engine.CreatePlaceholder(name).AddComponent<T>();
	}

	/// <summary>
	/// Runs one command of the screen and the fingers and returns what it prints.
	/// </summary>
	public static string Execute(string verb, string argument)
	{
		if (verb == "show")
		{
			return Show();
		}
		if (verb == "hit")
		{
			// The bow's animations are missing art, so its aim state never comes and a release shoots
			// nothing; with no physics an arrow hits nothing. This is the game's own shot, and the
			// collision the physics would report when it strikes the first live mob.
			PlayerArchery.get.Shoot();
			Arrow arrow = ShootingManager.get.GetComponentsInChildren<Arrow>().Last();
			Enemy mob = EnemiesSpawnersManager.get.Mobs.Values.First(e => e != null && !e.isDead);
			arrow.SendMessage("OnCollisionEnter", new Collision { collider = mob.GetComponent<Collider>(), contacts = new[] { new ContactPoint { normal = -arrow.transform.forward } } });
			return "hit mob " + mob.mobId;
		}
		if (verb == "click" && argument.Length == 0)
		{
			// A tap on the screen: the button is down for one frame.
			Input.SetMouseButton(0, true);
			Engine.RunFrame();
			Input.SetMouseButton(0, false);
			return "tap";
		}
		// Only "type" takes a text after the name; the other verbs take a whole label as the name.
		string[] words = verb == "type" ? argument.Split(new[] { ' ' }, 2) : new[] { argument };
		GameObject target = FindUnderCanvas(words[0]);
		if (target == null)
		{
			return "no active object named " + words[0];
		}
		switch (verb)
		{
			case "click":
				// A finger on an object whose button sits on a child hits that button.
				Button button = target.GetComponentsInChildren<Button>().FirstOrDefault();
				// Else the object takes the tap itself (an EventTrigger's click).
				IPointerClickHandler[] taps = target.GetComponents<IPointerClickHandler>();
				if (button == null && taps.Length == 0)
				{
					return "no button on " + words[0];
				}
				if (button == null)
				{
					foreach (IPointerClickHandler handler in taps)
					{
						handler.OnPointerClick(new PointerEventData(null));
					}
					break;
				}
				button.onClick.Invoke();
				break;
			case "toggle":
				Toggle toggle = Get<Toggle>(target);
				toggle.isOn = !toggle.isOn;
				break;
			case "type":
				InputField input = Get<InputField>(target);
				input.text = words.Length > 1 ? words[1] : "";
				input.onEndEdit.Invoke(input.text);
				break;
			case "press":
				foreach (IPointerDownHandler handler in target.GetComponents<IPointerDownHandler>())
				{
					handler.OnPointerDown(new PointerEventData(null));
				}
				break;
			case "release":
				foreach (IPointerUpHandler handler in target.GetComponents<IPointerUpHandler>())
				{
					handler.OnPointerUp(new PointerEventData(null));
				}
				break;
			default:
				return "unknown command " + verb;
		}
		return verb + " " + words[0];
	}

	/// <summary>
	/// The last active object of that name under the canvas: the one drawn on top. Failing that,
	/// the button nearest to a text that shows the name, as a finger finds a labelled entry.
	/// </summary>
	static GameObject FindUnderCanvas(string name)
	{
		Transform[] all = UnderCanvas();
		GameObject named = all.Where(t => t.name == name).Select(t => t.gameObject).LastOrDefault();
		if (named != null)
		{
			return named;
		}
		// "LABEL/NAME": the object of that name nearest to a text that shows the label (a field of
		// a labelled row).
		string[] parts = name.Split(new[] { '/' }, 2);
		foreach (Transform t in all.Where(t => Get<Text>(t.gameObject) != null && Get<Text>(t.gameObject).text == parts[0]).Reverse())
		{
			for (Transform up = t; up != null; up = up.parent)
			{
				Button button = up.GetComponentsInChildren<Button>().FirstOrDefault();
				Transform field = up.GetComponentsInChildren<Transform>().LastOrDefault(c => parts.Length > 1 && c.name == parts[1]);
				if (parts.Length > 1 ? field != null : button != null)
				{
					return parts.Length > 1 ? field.gameObject : button.gameObject;
				}
			}
		}
		return null;
	}

	/// <summary>
	/// Reads a component without the placeholder's habit of adding one when asked.
	/// </summary>
	static T Get<T>(GameObject target) where T : Component
	{
		return target.GetComponents<T>().FirstOrDefault();
	}

	/// <summary>
	/// Everything under the screen's canvases, the main one first.
	/// </summary>
	static Transform[] UnderCanvas()
	{
		return UnityEngine.Object.FindObjectsOfType<Canvas>().Select(c => c.transform.root).OrderBy(root => Get<MainCanvas>(root.gameObject) == null)
			.Distinct().SelectMany(root => root.GetComponentsInChildren<Transform>()).ToArray();
	}

	static string Show()
	{
		var lines = new List<string>();
		var stack = (List<IWindowStackElement>)typeof(WindowManager).GetField("stateStack", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(Singleton<WindowManager>.Get);
		lines.Add("windows: " + string.Join(" > ", stack.Select(w => w.GetType().Name)));
		foreach (Transform t in UnderCanvas())
		{
			Text text = Get<Text>(t.gameObject);
			if (text != null && text.enabled && !string.IsNullOrEmpty(text.text))
			{
				lines.Add("text " + t.name + ": " + text.text);
			}
			Button button = Get<Button>(t.gameObject);
			if (button != null)
			{
				lines.Add("button " + t.name + (button.interactable ? "" : " (disabled)"));
			}
			Toggle toggle = Get<Toggle>(t.gameObject);
			if (toggle != null)
			{
				lines.Add("toggle " + t.name + ": " + (toggle.isOn ? "on" : "off"));
			}
			Slider slider = Get<Slider>(t.gameObject);
			if (slider != null)
			{
				lines.Add("slider " + t.name + ": " + slider.value.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture));
			}
			InputField input = Get<InputField>(t.gameObject);
			if (input != null)
			{
				lines.Add("input " + t.name + ": " + input.text);
			}
		}
		return string.Join(Environment.NewLine, lines);
	}
}
