// Part of the stand-in for the game server (see README): the players' state, kept in memory, and
// the answers to the messages the client sends.
using System;
using System.Collections.Generic;
using System.Linq;
using BottleClient;
using Com.Dorvoro.Mango.Pvp.Messages;
using Com.Dorvoro.Roommultiplayer.Messages;
using Google.Protobuf;
using Newtonsoft.Json.Linq;

namespace GameServer
{
	public class PlayerState
	{
		public long id;
		public string authId;
		public string name;
		public int coins = 1000;
		public int gems = 50;
		public double trophies;
		public Dictionary<int, int> roomTrophies = new Dictionary<int, int>();
		public int changeNameLeft = 1;
		public bool tutorialFinished;
		public string oneSignalId;
		public bool paused;
		public GearResponse gear;
		public ChestsResponse chests;
		public PowerplayUpdate powerplays;

		public PlayerMessage ToMessage()
		{
			return new PlayerMessage
			{
				Id = id, AuthId = authId, Name = name, Gold = coins, HardCurrency = gems, Trophies = trophies,
				ChangeNameLeft = changeNameLeft
			};
		}
	}

	public class Game
	{
		const int CLIENT_VERSION = 7;
		const int DUEL_CHEST_SLOTS = 4;
		const int PRESETS = 4;
		const int START_CHARGES = 3;

		readonly string model;
		readonly JObject data;
		readonly Dictionary<string, PlayerState> players = new Dictionary<string, PlayerState>();
		readonly Dictionary<Type, Func<Session, IMessage, IMessage>> handlers = new Dictionary<Type, Func<Session, IMessage, IMessage>>();

		public Game(string model)
		{
			this.model = model;
			data = JObject.Parse(model);
			On<LoginRequest>(Login);
			On<ModelRequest>((s, m) => new ModelResponse { Model = model });
			On<InitRequest>((s, m) => Init(s.player, m.Version));
			On<PlayerRequest>((s, m) => s.player.ToMessage());
			On<OneSignalId>((s, m) => { s.player.oneSignalId = m.Id; return null; });
			On<ApplicationPause>((s, m) => { s.player.paused = m.IsPaused; return null; });
			On<TutorialUpdate>((s, m) => { s.player.tutorialFinished |= m.IsLastStep; return null; });
		}

		void On<T>(Func<Session, T, IMessage> handler) where T : IMessage
		{
			handlers[typeof(T)] = (s, m) => handler(s, (T)m);
		}

		/// <summary>
		/// Answers a request with exactly one frame carrying its request number; a notification
		/// (request number 0) gets no answer.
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
				if (handlers.TryGetValue(message.GetType(), out handler))
					answer = handler(session, message);
				else
					Console.WriteLine("no handler for " + name);
			}
			if (frame.requestNo != 0)
				session.Send(answer ?? new ServerErrorResponse { Error = "unanswered " + name }, frame.requestNo);
		}

		/// <summary>
		/// The auth id finds the player again; an empty or unknown one makes a new player.
		/// </summary>
		IMessage Login(Session session, LoginRequest request)
		{
			PlayerState player;
			bool registration = !players.TryGetValue(request.Id, out player);
			if (registration)
			{
				player = new PlayerState { id = players.Count + 1, authId = Guid.NewGuid().ToString("N") };
				player.name = request.Name != "" ? request.Name : "Player" + player.id;
				Equip(player);
				players[player.authId] = player;
			}
			session.player = player;
			Console.WriteLine("login: player " + player.id + (registration ? " (new)" : ""));
			return new LoginResponse { Player = player.ToMessage(), Registration = registration };
		}

		IMessage Init(PlayerState player, int version)
		{
			return new InitResponse
			{
				UpdateNeeded = version < CLIENT_VERSION,
				Chests = player.chests,
				Gear = player.gear,
				Shop = Shop(),
				League = League(),
				OfferPacks = OfferPacks(),
				Unlocks = Unlocks(player),
				PowerplayUpdate = player.powerplays,
				MatchRejoin = new MatchRejoin()
			};
		}

		/// <summary>
		/// A new player owns the model's initial pieces in every preset, a free chest and some
		/// charges of each powerplay.
		/// </summary>
		void Equip(PlayerState player)
		{
			int rod = (int)data["initialRod"], reel = (int)data["initialReel"], arrow = (int)data["initialArrow"];
			player.gear = new GearResponse();
			foreach (int piece in new[] { rod, reel, arrow })
				player.gear.Pieces.Add(new GearPiece { ModelId = piece });
			for (int i = 0; i < PRESETS; i++)
				player.gear.Presets.Add(new GearPreset { Index = i, Rod = rod, Reel = reel, Gear3 = arrow });

			player.chests = new ChestsResponse();
			for (int i = 0; i < DUEL_CHEST_SLOTS; i++)
				player.chests.DuelChests.Add(new Chest());
			player.chests.FreeChests.Add(FillChest(Chests(c => (int)c["type"] == 4 && (int)c["fishery"] == 1).First()));

			player.powerplays = new PowerplayUpdate();
			foreach (JProperty powerplay in data["powerplays"])
			{
				player.powerplays.Charges.Add(new PowerplayUpdate.Types.PowerplayCharge
				{
					PowerplayId = int.Parse(powerplay.Name), Charges = START_CHARGES, IsFirstTap = true
				});
			}
		}

		IEnumerable<int> Chests(Func<JToken, bool> filter)
		{
			return data["chests"].Children<JProperty>().Where(c => filter(c.Value)).Select(c => int.Parse(c.Name));
		}

		/// <summary>
		/// Each item line of the chest in the model gives its least quantity.
		/// </summary>
		Chest FillChest(int id)
		{
			Chest chest = new Chest { Id = id };
			foreach (JToken line in data["chestToItems"][id.ToString()])
			{
				string type = (string)line["type"];
				int modelId = type == "gear" ? GearOfRarity((int)line["gearRarity"]) : line["idSet"].Select(x => (int)x).FirstOrDefault();
				chest.Items.Add(new Item { Type = type, ModelId = modelId, Quantity = (int)line["minQuantity"] });
			}
			return chest;
		}

		int GearOfRarity(int rarity)
		{
			return data["gear"].Children<JProperty>().Select(g => g.Value).First(g => (int)g["rarity"] == rarity).Value<int>("id");
		}

		/// <summary>
		/// The daily deals are the gear of the highest rarity, each with its full card limit.
		/// </summary>
		ShopResponse Shop()
		{
			ShopResponse shop = new ShopResponse { SecondsToDealsEnd = (int)data["dailyDealRefreshSeconds"] };
			JToken rarest = data["raritiesPrices"].Children<JProperty>().Select(r => r.Value).OrderBy(r => (int)r["rarity"]).Last();
			foreach (JToken gear in data["gear"].Children<JProperty>().Select(g => g.Value).Where(g => (int)g["rarity"] == (int)rarest["rarity"]))
			{
				shop.Deals.Add((int)gear["id"]);
				shop.HowManyCardsLeft.Add((int)rarest["cardsLimit"]);
			}
			foreach (int id in Chests(c => (int)c["shopPrice"] > 0 && (int)c["type"] != 6))
				shop.ShopChests.Add(FillChest(id));
			foreach (int id in Chests(c => (int)c["type"] == 6))
				shop.PowerplayChests.Add(FillChest(id));
			return shop;
		}

		/// <summary>
		/// One division of the lowest league holding every player, ranked by trophies.
		/// </summary>
		LeagueUpdate League()
		{
			LeagueUpdate league = new LeagueUpdate
			{
				LeagueId = data["leagues"].Children<JProperty>().Select(l => l.Value).OrderBy(l => (int)l["order"]).First().Value<int>("id"),
				DivisionId = 1,
				SecondsToSeasonEnd = 7 * 24 * 3600
			};
			int position = 1;
			foreach (PlayerState other in players.Values.OrderByDescending(p => p.trophies))
			{
				league.Ranking.Add(new LeagueUpdate.Types.LeaguePosition
				{
					Player = other.ToMessage(), Postion = position++, Score = (int)other.trophies
				});
			}
			return league;
		}

		OfferPacksUpdate OfferPacks()
		{
			OfferPacksUpdate offers = new OfferPacksUpdate();
			foreach (JToken group in data["offerGroups"].Children<JProperty>().Select(g => g.Value))
			{
				offers.OfferGroups.Add(new OfferPacksUpdate.Types.ActiveOfferGroup
				{
					OfferGroupId = (int)group["id"], SecondsToOfferEnd = (int)group["length"] * 3600
				});
			}
			return offers;
		}

		/// <summary>
		/// The current room is the last one the player's trophies open; each room carries the
		/// trophies won in it.
		/// </summary>
		UnlocksUpdate Unlocks(PlayerState player)
		{
			UnlocksUpdate unlocks = new UnlocksUpdate { TutorialFinished = player.tutorialFinished };
			foreach (JToken room in data["rooms"].Children<JProperty>().Select(r => r.Value).OrderBy(r => (int)r["requiredTrophies"]))
			{
				int id = (int)room["id"], required = (int)room["requiredTrophies"], won;
				player.roomTrophies.TryGetValue(id, out won);
				unlocks.RoomTrophies.Add(new UnlocksUpdate.Types.RoomTrophies { RoomId = id, Trophies = won });
				if (player.trophies >= required)
					unlocks.CurrentFisheryId = id;
			}
			return unlocks;
		}
	}
}
