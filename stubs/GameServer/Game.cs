// Part of the stand-in for the game server (see README): the players' state, kept in memory, the
// dispatch of the messages the client sends, login and init, and the helpers the other parts
// (Meta.cs, Shop.cs, Room.cs) share.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using BottleClient;
using Com.Dorvoro.Mango.Pvp.Messages;
using Com.Dorvoro.Roommultiplayer.Messages;
using Google.Protobuf;
using Newtonsoft.Json.Linq;

namespace GameServer
{
	using GearPiece = Com.Dorvoro.Mango.Pvp.Messages.GearPiece;
	using GearPreset = Com.Dorvoro.Mango.Pvp.Messages.GearPreset;

	public class PlayerState
	{
		public long id;
		public string authId;
		public string name;
		public string facebookUserId = "";
		/// <summary>
		/// The second player the server plays in a duel; it has no session.
		/// </summary>
		public bool house;
		public Session session;
		public DateTime created = DateTime.UtcNow;
		public int coins = 1000;
		public int gems = 50;
		public double trophies;
		public Dictionary<int, int> roomTrophies = new Dictionary<int, int>();
		public int changeNameLeft = 1;
		public bool tutorialFinished;
		public string oneSignalId;
		public bool paused;

		public GearResponse gear;
		public PowerplayUpdate powerplays;
		public List<int> selectedPowerplays = new List<int>();

		public Chest[] duelChests;
		public DateTime? duelChestOpenAt;
		public int duelChestsWon;
		public List<Chest> freeChests = new List<Chest>();
		public DateTime? nextFreeChest;
		public List<Chest> roundChests = new List<Chest>();
		public DateTime? nextRoundChest;
		public int wonRounds;
		public List<Chest> adChests = new List<Chest>();
		public DateTime? nextAdChest;

		public List<int> deals = new List<int>();
		public List<int> cardsLeft = new List<int>();
		public DateTime dealsEnd;
		public Dictionary<int, int> offerPurchases = new Dictionary<int, int>();
		public List<Chest> offerChests = new List<Chest>();
		public HashSet<string> payments = new HashSet<string>();
		public HashSet<AdPlacement> adsWatched = new HashSet<AdPlacement>();
		public bool freeEntry;
		public int lastLostFee;

		public int duelsPlayed;
		public int gamesWon;
		public int winStreak;
		public int totalEarnedCoins;
		public int bestFisheryId;
		public List<DateTime> wins = new List<DateTime>();

		public int leagueId;
		public int leagueScore;
		public int lastSeenPosition;
		public LeagueUpdate.Types.SeasonEnd seasonEnd;

		public Room room;
		public DateTime lastPing;

		public PlayerMessage ToMessage()
		{
			return new PlayerMessage
			{
				Id = id, AuthId = authId, Name = name, Gold = coins, HardCurrency = gems, Trophies = trophies,
				ChangeNameLeft = changeNameLeft, FacebookUserId = facebookUserId
			};
		}
	}

	public partial class Game
	{
		const int CLIENT_VERSION = 7;
		const int DUEL_CHEST_SLOTS = 4;
		const int PRESETS = 4;
		const int START_CHARGES = 3;
		const int TICK_MILLIS = 100;

		readonly string modelPath;
		string model;
		JObject data;
		readonly Dictionary<string, PlayerState> players = new Dictionary<string, PlayerState>();
		readonly Dictionary<Type, Func<Session, IMessage, IMessage>> handlers = new Dictionary<Type, Func<Session, IMessage, IMessage>>();
		/// <summary>
		/// Pushes made while handling a message or a tick; they go out after the answer.
		/// </summary>
		readonly List<KeyValuePair<Session, IMessage>> outbox = new List<KeyValuePair<Session, IMessage>>();
		readonly Random random = new Random();

		public Game(string modelPath)
		{
			this.modelPath = modelPath;
			LoadModel();
			On<LoginRequest>(Login);
			On<ModelRequest>((s, m) => new ModelResponse { Model = model });
			On<InitRequest>((s, m) => Init(s.player, m.Version));
			On<PlayerRequest>((s, m) => s.player.ToMessage());
			RegisterMeta();
			RegisterShop();
			RegisterRoom();
			new Thread(() =>
			{
				while (true)
				{
					Thread.Sleep(TICK_MILLIS);
					lock (this)
					{
						Tick();
						Flush();
					}
				}
			}) { IsBackground = true }.Start();
		}

		void LoadModel()
		{
			model = File.ReadAllText(modelPath);
			data = JObject.Parse(model);
		}

		void On<T>(Func<Session, T, IMessage> handler) where T : IMessage
		{
			handlers[typeof(T)] = (s, m) => handler(s, (T)m);
		}

		/// <summary>
		/// A handler for a message that changes state and answers nothing.
		/// </summary>
		void On<T>(Action<PlayerState, T> handler) where T : IMessage
		{
			handlers[typeof(T)] = (s, m) => { handler(s.player, (T)m); return null; };
		}

		/// <summary>
		/// Answers a request with exactly one frame carrying its request number, then sends the
		/// pushes the message caused; a notification (request number 0) gets no answer.
		/// </summary>
		public void Handle(Session session, Frame frame)
		{
			IMessage message = MessageCodeMap.GetMessageType(frame.code);
			message.MergeFrom(frame.payload);
			string name = message.Descriptor.Name;
			Func<Session, IMessage, IMessage> handler;
			IMessage answer = null;
			lock (this)
			{
				if (session.player == null && !(message is LoginRequest) && !(message is ModelRequest))
				{
					if (!(message is Ping))
						Console.WriteLine("not logged in: " + name);
				}
				else if (handlers.TryGetValue(message.GetType(), out handler))
				{
					try
					{
						answer = handler(session, message);
					}
					catch (Exception e)
					{
						Console.WriteLine("error in " + name + ": " + e);
					}
				}
				else
					Console.WriteLine("no handler for " + name);
				if (frame.requestNo != 0)
					session.Send(answer ?? new ServerErrorResponse { Error = "unanswered " + name }, frame.requestNo);
				Flush();
			}
		}

		void Push(PlayerState player, IMessage message)
		{
			if (player.session != null)
				outbox.Add(new KeyValuePair<Session, IMessage>(player.session, message));
		}

		void Flush()
		{
			foreach (KeyValuePair<Session, IMessage> push in outbox)
				push.Key.Send(push.Value, 0);
			outbox.Clear();
		}

		void Tick()
		{
			DateTime now = DateTime.UtcNow;
			TickRooms(now);
			TickLeagues(now);
		}

		/// <summary>
		/// The auth id finds the player again; an empty or unknown one makes a new player.
		/// </summary>
		IMessage Login(Session session, LoginRequest request)
		{
			PlayerState player;
			bool registration = !players.TryGetValue(request.Id, out player) || player.house;
			if (registration)
			{
				player = NewPlayer(request.Name);
				if (player.name == "")
					player.name = "Player" + player.id;
			}
			if (player.session != null && player.session != session)
				player.session.player = null;
			session.player = player;
			player.session = session;
			Console.WriteLine("login: player " + player.id + (registration ? " (new)" : ""));
			return new LoginResponse { Player = player.ToMessage(), Registration = registration };
		}

		PlayerState NewPlayer(string name)
		{
			PlayerState player = new PlayerState { id = players.Count + 1, authId = Guid.NewGuid().ToString("N"), name = name };
			Equip(player);
			players[player.authId] = player;
			return player;
		}

		IMessage Init(PlayerState player, int version)
		{
			return new InitResponse
			{
				UpdateNeeded = version < CLIENT_VERSION,
				Chests = ChestsMessage(player),
				Gear = player.gear,
				Shop = Shop(player),
				League = League(player),
				OfferPacks = OfferPacks(player),
				Unlocks = Unlocks(player),
				PowerplayUpdate = player.powerplays,
				MatchRejoin = Rejoin(player)
			};
		}

		/// <summary>
		/// A new player owns the model's initial pieces in every preset, a free chest, the round
		/// and ad chests, the lowest league and no charges of any powerplay seen yet.
		/// </summary>
		void Equip(PlayerState player)
		{
			int rod = (int)data["initialRod"], reel = (int)data["initialReel"], arrow = (int)data["initialArrow"];
			player.gear = new GearResponse();
			foreach (int piece in new[] { rod, reel, arrow })
				player.gear.Pieces.Add(new GearPiece { ModelId = piece });
			for (int i = 0; i < PRESETS; i++)
				player.gear.Presets.Add(new GearPreset { Index = i, Rod = rod, Reel = reel, Gear3 = arrow });

			player.duelChests = Enumerable.Range(0, DUEL_CHEST_SLOTS).Select(i => new Chest()).ToArray();
			player.freeChests.Add(FillChest(ChestOfType(CurrentFishery(player), 4)));
			player.roundChests.Add(FillChest(ChestOfType(CurrentFishery(player), 5)));
			player.adChests.Add(FillChest(ChestOfType(CurrentFishery(player), 4)));

			player.powerplays = new PowerplayUpdate();
			foreach (JProperty powerplay in data["powerplays"])
			{
				player.powerplays.Charges.Add(new PowerplayUpdate.Types.PowerplayCharge
				{
					PowerplayId = int.Parse(powerplay.Name), Charges = START_CHARGES
				});
			}
			player.leagueId = Leagues().First().Value<int>("id");
			player.bestFisheryId = Rooms().First().Value<int>("id");
		}

		IEnumerable<JToken> Values(string table)
		{
			return data[table].Children<JProperty>().Select(p => p.Value);
		}

		IEnumerable<JToken> Rooms()
		{
			return Values("rooms").OrderBy(r => (int)r["requiredTrophies"]);
		}

		IEnumerable<JToken> Leagues()
		{
			return Values("leagues").OrderBy(l => (int)l["order"]);
		}

		JToken Row(string table, int id)
		{
			return data[table][id.ToString()];
		}

		int CurrentFishery(PlayerState player)
		{
			return Rooms().Where(r => player.trophies >= (int)r["requiredTrophies"]).Select(r => (int)r["id"]).DefaultIfEmpty(1).Last();
		}

		/// <summary>
		/// The chest of this type for the fishery, else the first of the type.
		/// </summary>
		int ChestOfType(int fishery, int type)
		{
			List<JToken> chests = Values("chests").Where(c => (int)c["type"] == type).ToList();
			return (int)(chests.FirstOrDefault(c => (int)c["fishery"] == fishery) ?? chests.First())["id"];
		}

		/// <summary>
		/// Each item line of the chest in the model gives its least quantity; a gear line gives the
		/// first gear of its rarity (and kind, when the line names one).
		/// </summary>
		Chest FillChest(int id)
		{
			Chest chest = new Chest { Id = id };
			foreach (JToken line in data["chestToItems"][id.ToString()])
			{
				string type = (string)line["type"];
				int modelId = type == "gear" ? GearOf((int)line["gearRarity"], (string)line["gearKind"])
					: line["idSet"].Select(x => (int)x).FirstOrDefault();
				chest.Items.Add(new Item { Type = type, ModelId = modelId, Quantity = (int)line["minQuantity"] });
			}
			return chest;
		}

		int GearOf(int rarity, string kind)
		{
			return Values("gear").First(g => (int)g["rarity"] == rarity && (kind == null || (string)g["kind"] == kind)).Value<int>("id");
		}

		/// <summary>
		/// Adds the items to the player and pushes what changed.
		/// </summary>
		void Grant(PlayerState player, IEnumerable<Item> items)
		{
			bool wallet = false, gear = false, powerplays = false;
			foreach (Item item in items)
			{
				switch (item.Type)
				{
					case "sc":
						player.coins += item.Quantity;
						player.totalEarnedCoins += item.Quantity;
						wallet = true;
						break;
					case "hc":
						player.gems += item.Quantity;
						wallet = true;
						break;
					case "powerplay":
						AddCharges(player, item.ModelId, item.Quantity);
						powerplays = true;
						break;
					case "gear":
						AddGear(player, item.ModelId, item.Quantity);
						gear = true;
						break;
				}
			}
			if (wallet)
				Push(player, player.ToMessage());
			if (gear)
				Push(player, player.gear);
			if (powerplays)
				Push(player, player.powerplays);
		}

		void AddGear(PlayerState player, int modelId, int quantity)
		{
			GearPiece piece = player.gear.Pieces.FirstOrDefault(p => p.ModelId == modelId);
			if (piece == null)
				player.gear.Pieces.Add(new GearPiece { ModelId = modelId, Quantity = quantity });
			else
				piece.Quantity += quantity;
		}

		void AddCharges(PlayerState player, int powerplayId, int charges)
		{
			PowerplayUpdate.Types.PowerplayCharge charge = player.powerplays.Charges.FirstOrDefault(c => c.PowerplayId == powerplayId);
			if (charge == null)
				player.powerplays.Charges.Add(new PowerplayUpdate.Types.PowerplayCharge { PowerplayId = powerplayId, Charges = charges });
			else
				charge.Charges += charges;
		}

		/// <summary>
		/// The current room is the last one the player's trophies open; each room carries the
		/// trophies won in it.
		/// </summary>
		UnlocksUpdate Unlocks(PlayerState player)
		{
			UnlocksUpdate unlocks = new UnlocksUpdate { TutorialFinished = player.tutorialFinished, CurrentFisheryId = CurrentFishery(player) };
			foreach (JToken room in Rooms())
			{
				int id = (int)room["id"], won;
				player.roomTrophies.TryGetValue(id, out won);
				unlocks.RoomTrophies.Add(new UnlocksUpdate.Types.RoomTrophies { RoomId = id, Trophies = won });
			}
			return unlocks;
		}

		static int SecondsTo(DateTime? time)
		{
			return time == null ? 0 : Math.Max(1, (int)Math.Ceiling((time.Value - DateTime.UtcNow).TotalSeconds));
		}

		static int ParseInt(string text, int fallback)
		{
			int value;
			return int.TryParse(text, out value) ? value : fallback;
		}
	}
}
