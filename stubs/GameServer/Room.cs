// Part of the stand-in for the game server (see README): rooms and duels. Two players who join the
// same room play each other; a player left alone for a few seconds gets a second player the server
// plays. A duel is the room's mini rounds: the higher score wins a mini round, the more mini rounds
// (then points) win the duel, which pays the pot, trophies and a duel chest.
using System;
using System.Collections.Generic;
using System.Linq;
using Com.Dorvoro.Mango.Pvp.Messages;
using Com.Dorvoro.Roommultiplayer.Messages;
using Google.Protobuf;
using Newtonsoft.Json.Linq;

namespace GameServer
{
	using GearPiece = Com.Dorvoro.Mango.Pvp.Messages.GearPiece;
	using GearPreset = Com.Dorvoro.Mango.Pvp.Messages.GearPreset;

	public enum Stage
	{
		Waiting,
		Playing,
		Ended
	}

	public class Seat
	{
		public PlayerState player;
		/// <summary>
		/// In the next duel (by joining the room or the round), and loaded for it.
		/// </summary>
		public bool joined, ready;
		public int feePaid;
		public double points, roundPoints;
		public int roundsWon;
		/// <summary>
		/// What the fishing player does, as the rejoin reads it: 7 cast, 8 a fish on the line.
		/// </summary>
		public int phase;
		public Fish fish;
		public bool done;
		public DateTime? castAt, biteAt, landAt;
	}

	public class Room
	{
		public long instanceId;
		public JToken model;
		public int botId;
		public List<Seat> seats = new List<Seat>();
		public Stage stage;
		public DateTime since = DateTime.UtcNow;
		public int matchNo;
		public int round;
		public DateTime roundEndsAt;
		public DateTime? nextRoundAt;
		public FisheryInit fishery = new FisheryInit();

		public int Id
		{
			get { return (int)model["id"]; }
		}
	}

	public partial class Game
	{
		const double HOUSE_JOIN_SECONDS = 3;
		const double HOUSE_CAST_SECONDS = 1;
		const int NEXT_ROUND_SECONDS = 5;
		const int PHASE_CAST = 7;
		const int PHASE_BITE = 8;

		readonly List<Room> rooms = new List<Room>();
		readonly Dictionary<int, PlayerState> houses = new Dictionary<int, PlayerState>();
		long nextRoomInstance = 1;

		void RegisterRoom()
		{
			On<SelectedPowerplays>((p, m) => p.selectedPowerplays = m.Powerplays.Where(id => Charges(p, id) > 0).ToList());
			On<JoinRoomRequest>((p, m) => JoinRoom(p, m.Id));
			On<JoinRoundRequest>((p, m) => JoinRound(p));
			On<LeaveRoomRequest>((p, m) => LeaveRoom(p, false));
			On<RoomInfoRequest>((s, m) => s.player.room == null ? new RoomInfoResponse { RoomId = m.RoomId } : RoomInfo(s.player.room));
			On<OpponentInfoRequest>((s, m) =>
			{
				Seat seat = s.player.room == null ? null : s.player.room.seats.FirstOrDefault(x => x.player.id == m.PlayerId);
				return OpponentInfo(seat == null ? ById(m.PlayerId) : seat.player, seat);
			});
			On<PlayerReady>((p, m) => Ready(p));
			On<Ping>((p, m) => p.lastPing = DateTime.UtcNow);
			On<ServerTimeRequest>((p, m) =>
			{
				Seat seat = Playing(p);
				Push(p, new ServerTimeResponse
				{
					ServerTicks = DateTime.Now.Ticks, TimeToEndMatch = seat == null ? 0 : (p.room.roundEndsAt - DateTime.UtcNow).TotalMilliseconds
				});
			});
			On<ApplicationPause>((p, m) =>
			{
				p.paused = m.IsPaused;
				if (Playing(p) != null)
					ToOthers(p, new MatchPaused { IsPaused = m.IsPaused, PlayerName = p.name });
			});
			On<PowerplayUse>((p, m) =>
			{
				if (p.room == null || Charges(p, m.PowerplayId) == 0)
					return;
				AddCharges(p, m.PowerplayId, -1);
				Push(p, p.powerplays);
				ToOthers(p, new OpponentUsedPowerplay { PlayerId = p.id, PowerplayId = m.PowerplayId });
			});

			// The archery duel: the client plays the server's player and tells its hits.
			On<DrawBow>((p, m) => ToOthers(p, new OpponentDrawBow { Pointx = m.Pointx, Pointy = m.Pointy, Pointz = m.Pointz }));
			On<PlayerShootArow>((p, m) => ToOthers(p, new OpponentShootArow
			{
				PlayerId = p.id, Strength = m.Strength, Dirx = m.Dirx, Diry = m.Diry, Dirz = m.Dirz
			}));
			On<PlayerScored>((p, m) =>
			{
				Seat seat = Playing(p);
				if (seat == null)
					return;
				Score(seat, m.Score);
				ToOthers(p, new OpponentScored { Score = m.Score, Pointx = m.Pointx, Pointy = m.Pointy, Pointz = m.Pointz, MobId = m.MobId });
			});
			On<BotScored>((p, m) =>
			{
				Seat seat = Playing(p) == null ? null : Opponent(p);
				if (seat != null && seat.player.house)
					Score(seat, m.Score);
			});

			// The fishing duel.
			On<StartTarget>((p, m) => ToOthers(p, new OpponentStartTarget()));
			On<CastRod>((s, m) => CastRod(s.player, m.X, m.Y));
			On<FishBite>((p, m) =>
			{
				Seat seat = Playing(p);
				if (seat == null)
					return;
				Bite(p.room, seat, m.FishId, m.Stars, m.AccuracyBonus);
				ToOthers(p, new OpponentFishBite { FishId = m.FishId, AccuracyBonus = m.AccuracyBonus });
			});
			On<FishMissed>((p, m) => ToOthers(p, new OpponentFishMissed()));
			On<DrawingProgress>((p, m) => ToOthers(p, new OpponentDrawingProgress { Progress = m.Progress }));
			On<FishCaught>((s, m) =>
			{
				Seat seat = Playing(s.player);
				double score = seat == null ? 0 : Land(s.player.room, seat, m.RemainingSeconds);
				return new FishCaughtResponse { MiniroundScore = score };
			});
			On<FishLost>((p, m) =>
			{
				Seat seat = Playing(p);
				if (seat != null)
					Lose(p.room, seat);
			});
		}

		int Charges(PlayerState player, int powerplayId)
		{
			PowerplayUpdate.Types.PowerplayCharge charge = player.powerplays.Charges.FirstOrDefault(c => c.PowerplayId == powerplayId);
			return charge == null ? 0 : charge.Charges;
		}

		static Seat SeatOf(PlayerState player)
		{
			return player.room == null ? null : player.room.seats.FirstOrDefault(s => s.player == player);
		}

		static Seat Opponent(PlayerState player)
		{
			return player.room == null ? null : player.room.seats.FirstOrDefault(s => s.player != player);
		}

		/// <summary>
		/// The player's seat while a mini round of the duel runs, else null.
		/// </summary>
		static Seat Playing(PlayerState player)
		{
			return player.room != null && player.room.stage == Stage.Playing && player.room.nextRoundAt == null ? SeatOf(player) : null;
		}

		void ToOthers(PlayerState player, IMessage message)
		{
			if (player.room == null)
				return;
			foreach (Seat seat in player.room.seats.Where(s => s.player != player))
				Push(seat.player, message);
		}

		void ToAll(Room room, IMessage message)
		{
			foreach (Seat seat in room.seats)
				Push(seat.player, message);
		}

		bool FreeEntry(PlayerState player, JToken room)
		{
			return player.freeEntry && (int)room["id"] == (int)Rooms().First()["id"];
		}

		bool CanPay(PlayerState player, JToken room)
		{
			return player.house || FreeEntry(player, room) || player.coins >= (int)room["entryFee"];
		}

		RoomInfoResponse RoomInfo(Room room)
		{
			bool playing = room.stage == Stage.Playing;
			RoomInfoResponse info = new RoomInfoResponse
			{
				RoomId = room.Id, IsRoundStarted = playing, TimeLeft = playing ? SecondsTo(room.roundEndsAt) : 0,
				Gold = (int)room.model["entryFee"] * room.seats.Count, RoomInstanceId = room.instanceId
			};
			foreach (Seat seat in room.seats)
			{
				info.Players.Add(new RoomPlayerMessage
				{
					Id = seat.player.id, Name = seat.player.name, Points = seat.points, FacebookUserId = seat.player.facebookUserId,
					Trophies = seat.player.trophies
				});
			}
			return info;
		}

		/// <summary>
		/// The pieces of the player's current preset, and what the player does in the duel.
		/// </summary>
		OpponentInfoResponse OpponentInfo(PlayerState player, Seat seat)
		{
			if (player == null)
				return new OpponentInfoResponse();
			GearPreset preset = player.gear.Presets[player.gear.CurrentPreset];
			Func<int, GearPiece> piece = id => player.gear.Pieces.FirstOrDefault(p => p.ModelId == id) ?? new GearPiece { ModelId = id };
			return new OpponentInfoResponse
			{
				Rod = piece(preset.Rod), Reel = piece(preset.Reel), Gear3 = piece(preset.Gear3), State = seat == null ? 0 : seat.phase,
				Fish = seat == null ? null : seat.fish
			};
		}

		/// <summary>
		/// The player waiting alone in the room is joined; else the player waits in a new room.
		/// </summary>
		void JoinRoom(PlayerState player, int roomId)
		{
			if (player.room != null)
				LeaveRoom(player, false, false);
			JToken model = Row("rooms", roomId);
			if (model == null || !CanPay(player, model))
			{
				Push(player, new JoinRoomResponse { Result = false, Player = player.ToMessage() });
				return;
			}
			Room room = rooms.FirstOrDefault(r => r.Id == roomId && r.stage == Stage.Waiting && r.seats.Count == 1 && !r.seats[0].player.house);
			if (room == null)
			{
				room = new Room { instanceId = nextRoomInstance++, model = model };
				rooms.Add(room);
			}
			Sit(room, player);
			Push(player, new JoinRoomResponse { Result = true, Player = player.ToMessage() });
			ToAll(room, RoomInfo(room));
		}

		void Sit(Room room, PlayerState player)
		{
			room.seats.Add(new Seat { player = player, joined = true, ready = player.house });
			room.since = DateTime.UtcNow;
			if (player.house)
				Push(room.seats[0].player, new OpponentReady { PlayerId = player.id });
			else
			{
				player.room = room;
				player.lastPing = DateTime.UtcNow;
			}
		}

		/// <summary>
		/// After a duel both players join the next round of the same room for a rematch.
		/// </summary>
		void JoinRound(PlayerState player)
		{
			Seat seat = SeatOf(player);
			bool joined = seat != null && player.room.stage != Stage.Playing && player.room.seats.Count == 2 && CanPay(player, player.room.model);
			if (joined)
				seat.joined = true;
			Push(player, new JoinRoundResponse { Result = joined, Player = player.ToMessage() });
			if (joined)
				Push(player, RoomInfo(player.room));
		}

		/// <summary>
		/// Ready before joining the next round asks the opponent for a rematch; after joining it
		/// says the player has loaded the duel, which starts once both have.
		/// </summary>
		void Ready(PlayerState player)
		{
			Seat seat = SeatOf(player);
			if (seat == null || player.room.stage == Stage.Playing)
				return;
			seat.ready = seat.joined;
			ToOthers(player, new OpponentReady { PlayerId = player.id });
			Room room = player.room;
			if (room.seats.Count == 2 && room.seats.All(s => s.joined && s.ready))
				StartDuel(room);
		}

		/// <summary>
		/// A player leaving a duel forfeits it; one who stops pinging is kicked out the same way.
		/// </summary>
		void LeaveRoom(PlayerState player, bool kicked, bool answer = true)
		{
			Room room = player.room;
			if (answer && !kicked)
				Push(player, new LeaveRoomResponse { Result = room != null });
			if (room == null)
				return;
			Seat seat = SeatOf(player);
			if (room.stage == Stage.Playing)
				EndDuel(room, seat);
			room.seats.Remove(seat);
			room.since = DateTime.UtcNow;
			player.room = null;
			if (kicked)
				Push(player, new KickedOut { PlayerId = player.id });
			ToAll(room, new KickedOut { PlayerId = player.id });
			ToAll(room, RoomInfo(room));
			if (room.seats.All(s => s.player.house))
				rooms.Remove(room);
		}

		PlayerState House(Room room)
		{
			PlayerState house;
			if (!houses.TryGetValue(room.Id, out house))
			{
				house = NewPlayer((string)Row("bots", room.botId)["name"]);
				house.house = true;
				house.trophies = (int)room.model["requiredTrophies"];
				houses[room.Id] = house;
			}
			return house;
		}

		void TickRooms(DateTime now)
		{
			foreach (Room room in rooms.ToList())
			{
				foreach (Seat seat in room.seats.Where(s => !s.player.house && (now - s.player.lastPing).TotalSeconds > (int)data["rejoinTimeout"]).ToList())
					LeaveRoom(seat.player, true);
				if (!rooms.Contains(room))
					continue;
				if (room.stage == Stage.Waiting && room.seats.Count == 1 && !room.seats[0].player.house && (now - room.since).TotalSeconds >= HOUSE_JOIN_SECONDS)
				{
					room.botId = Bot(room.seats[0].player, room.Id);
					Sit(room, House(room));
					ToAll(room, RoomInfo(room));
				}
				if (room.stage == Stage.Ended && room.nextRoundAt != null && now >= room.nextRoundAt)
				{
					room.nextRoundAt = null;
					ToAll(room, RoomInfo(room));
				}
				if (room.stage != Stage.Playing)
					continue;
				if (room.nextRoundAt == null)
				{
					HouseFishing(room, now);
					if (now >= room.roundEndsAt || room.seats.All(s => s.done))
						EndMiniRound(room);
				}
				else if (now >= room.nextRoundAt)
					StartMiniRound(room, room.round + 1);
			}
		}

		/// <summary>
		/// The model's bot for the room and the player's trophies, else the first bot.
		/// </summary>
		int Bot(PlayerState player, int roomId)
		{
			List<JToken> bots = Values("bots").ToList();
			return (int)(bots.FirstOrDefault(b => (int)b["fisheryId"] == roomId && (int)b["minTrophies"] <= player.trophies
				&& player.trophies <= (int)b["maxTrophies"]) ?? bots.First())["id"];
		}

		/// <summary>
		/// Each player pays the entry fee into the pot (a free entry pays nothing).
		/// </summary>
		void StartDuel(Room room)
		{
			foreach (Seat seat in room.seats.Where(s => !CanPay(s.player, room.model)).ToList())
				LeaveRoom(seat.player, true);
			if (room.seats.Count < 2)
				return;
			room.stage = Stage.Playing;
			room.matchNo++;
			Seat house = room.seats.FirstOrDefault(s => s.player.house);
			foreach (Seat seat in room.seats)
			{
				seat.points = 0;
				seat.roundsWon = 0;
				seat.feePaid = FreeEntry(seat.player, room.model) ? 0 : (int)room.model["entryFee"];
				if (seat.player.house)
					continue;
				if (seat.feePaid == 0)
					seat.player.freeEntry = false;
				seat.player.coins -= seat.feePaid;
				Push(seat.player, seat.player.ToMessage());
			}
			ToAll(room, new StartRoundMessage { RoundId = room.matchNo, RoundTime = (int)room.model["miniRoundNumber"] * (int)room.model["miniRoundTime"] });
			ToAll(room, new ChoosedPlayer
			{
				PlayerId = room.seats.First(s => !s.player.house).player.id, Bots = house == null ? 0 : 1, ChoosedBotId = house == null ? 0 : room.botId
			});
			StartMiniRound(room, 0);
		}

		void StartMiniRound(Room room, int round)
		{
			room.round = round;
			room.roundEndsAt = DateTime.UtcNow.AddSeconds((int)room.model["miniRoundTime"]);
			room.nextRoundAt = null;
			room.fishery = Fishery(room);
			foreach (Seat seat in room.seats)
			{
				seat.roundPoints = 0;
				seat.phase = 0;
				seat.fish = null;
				seat.done = false;
				seat.castAt = seat.biteAt = seat.landAt = null;
			}
			foreach (Seat seat in room.seats)
			{
				Push(seat.player, FisheryFor(room, seat));
				Push(seat.player, new MiniRoundStart { Round = round, MiniRoundTime = (int)room.model["miniRoundTime"] });
			}
		}

		/// <summary>
		/// The room's fish lists take turns by mini round; each entry spawns its least number of
		/// fish with stars counting up, and the turn's entry gives the target fish.
		/// </summary>
		FisheryInit Fishery(Room room)
		{
			FisheryInit fishery = new FisheryInit();
			List<JToken> lists = Values("fishLists").Where(l => (int)l["roomId"] == room.Id).ToList();
			if (lists.Count == 0)
				return fishery;
			int listId = (int)lists[room.round % lists.Count]["id"];
			List<JToken> entries = Values("fishListEntries").Where(e => (int)e["fishListId"] == listId).ToList();
			foreach (JToken entry in entries)
			{
				int stars = Values("fishStars").Count(s => (int)s["fishId"] == (int)entry["fishId"]);
				for (int i = 0; i < (int)entry["minNumber"]; i++)
					fishery.Fishes.Add(new SpawnedFish { FishEntryId = (int)entry["id"], Stars = 1 + (i + room.round) % Math.Max(1, stars) });
			}
			if ((bool)room.model["hasTargetFish"] && entries.Count > 0)
				fishery.TargetFishId = (int)entries[room.round % entries.Count]["fishId"];
			return fishery;
		}

		FisheryInit FisheryFor(Room room, Seat seat)
		{
			FisheryInit fishery = room.fishery.Clone();
			Seat opponent = room.seats.FirstOrDefault(s => s != seat);
			if (opponent != null)
				fishery.EnemyPowerplays.AddRange(opponent.player.selectedPowerplays);
			return fishery;
		}

		void Score(Seat seat, double points)
		{
			seat.roundPoints += points;
			seat.points += points;
		}

		/// <summary>
		/// The cast lands on the spawned fish under its x; the fish that bites is the client's.
		/// </summary>
		IMessage CastRod(PlayerState player, double x, double y)
		{
			Seat seat = Playing(player);
			if (seat == null)
				return new CastRodResponse();
			seat.phase = PHASE_CAST;
			ToOthers(player, new OpponentCastRod { PlayerId = player.id, X = x, Y = y });
			List<SpawnedFish> fishes = player.room.fishery.Fishes.ToList();
			if (fishes.Count == 0)
				return new CastRodResponse();
			SpawnedFish spawned = fishes[Math.Max(0, Math.Min(fishes.Count - 1, (int)(x * fishes.Count)))];
			int fishId = (int)Row("fishListEntries", spawned.FishEntryId)["fishId"];
			return new CastRodResponse { Fish = new Fish { FishId = fishId, Stars = spawned.Stars, IsTargetFish = fishId == player.room.fishery.TargetFishId } };
		}

		void Bite(Room room, Seat seat, int fishId, int stars, int accuracyBonus)
		{
			JToken star = Values("fishStars").FirstOrDefault(s => (int)s["fishId"] == fishId && (int)s["stars"] == stars);
			seat.phase = PHASE_BITE;
			seat.fish = new Fish
			{
				FishId = fishId, Stars = stars, AccuracyBonus = accuracyBonus, IsTargetFish = fishId == room.fishery.TargetFishId,
				Weight = star == null ? 0 : (double)star["minWeight"]
			};
		}

		/// <summary>
		/// A caught fish scores its stars' least points, ten per accuracy bonus point, a point per
		/// second left, and its points again when it is the target fish.
		/// </summary>
		double Land(Room room, Seat seat, int remainingSeconds)
		{
			if (seat.fish == null)
				seat.fish = new Fish();
			Fish fish = seat.fish;
			JToken star = Values("fishStars").FirstOrDefault(s => (int)s["fishId"] == fish.FishId && (int)s["stars"] == fish.Stars);
			JToken bonus = Row("accuracyBonus", fish.AccuracyBonus);
			fish.IsCaught = true;
			fish.RemainingSeconds = remainingSeconds;
			fish.WeightScore = star == null ? 0 : (int)star["minPoints"];
			fish.AimingScore = bonus == null ? 0 : 10 * (double)bonus["bonus"];
			fish.TimeScore = Math.Max(0, remainingSeconds);
			fish.TargetScore = fish.IsTargetFish ? fish.WeightScore : 0;
			fish.TotalScore = fish.WeightScore + fish.AimingScore + fish.TimeScore + fish.TargetScore;
			seat.done = true;
			seat.phase = 0;
			Score(seat, fish.TotalScore);
			ToOthers(seat.player, new OpponentFishCaught { MiniroundScore = fish.TotalScore });
			return fish.TotalScore;
		}

		void Lose(Room room, Seat seat)
		{
			seat.done = true;
			seat.phase = 0;
			ToOthers(seat.player, new OpponentFishLost());
		}

		/// <summary>
		/// The server's player fishes once its opponent has cast: it casts a second later, the
		/// target fish bites after the model's least bite delay, and it lands the fish after a
		/// fishing time between the bot's least and most, losing it on the way at the bot model's
		/// rate per second.
		/// </summary>
		void HouseFishing(Room room, DateTime now)
		{
			Seat house = room.seats.FirstOrDefault(s => s.player.house);
			Seat other = room.seats.FirstOrDefault(s => !s.player.house);
			if (house == null || other == null || house.done)
				return;
			if (house.castAt == null)
			{
				if (other.phase >= PHASE_CAST || other.done)
					house.castAt = now.AddSeconds(HOUSE_CAST_SECONDS);
			}
			else if (house.phase == 0 && now >= house.castAt)
			{
				house.phase = PHASE_CAST;
				house.biteAt = now.AddMilliseconds((int)data["fishBiteDelayMinMillis"]);
				Push(other.player, new OpponentCastRod { PlayerId = house.player.id, X = 0.5, Y = 0.5 });
			}
			else if (house.phase == PHASE_CAST && now >= house.biteAt && room.fishery.Fishes.Count > 0)
			{
				int fishId = room.fishery.TargetFishId != 0 ? room.fishery.TargetFishId
					: (int)Row("fishListEntries", room.fishery.Fishes[0].FishEntryId)["fishId"];
				SpawnedFish spawned = room.fishery.Fishes.FirstOrDefault(f => (int)Row("fishListEntries", f.FishEntryId)["fishId"] == fishId);
				int bonus = (int)Values("accuracyBonus").Where(b => (double)b["bonus"] > 0 && (double)b["range"] > 0).OrderBy(b => (double)b["bonus"]).First()["id"];
				Bite(room, house, fishId, spawned == null ? 1 : spawned.Stars, bonus);
				double min = (double)data["botMinimumFishingTime"], max = (double)data["botMaximumFishingTime"];
				house.landAt = now.AddSeconds(min + random.NextDouble() * (max - min));
				Push(other.player, new OpponentFishBite { FishId = fishId, AccuracyBonus = bonus });
			}
			else if (house.phase == PHASE_BITE && now >= house.landAt)
			{
				double seconds = (house.landAt.Value - house.biteAt.Value).TotalSeconds;
				if (random.NextDouble() < (double)Row("bots", room.botId)["fishLosingPbbPerSec"] * seconds)
					Lose(room, house);
				else
					Land(room, house, (int)(room.roundEndsAt - now).TotalSeconds);
			}
		}

		void EndMiniRound(Room room)
		{
			Seat first = room.seats[0], second = room.seats[1];
			Seat winner = first.roundPoints > second.roundPoints ? first : second.roundPoints > first.roundPoints ? second : null;
			if (winner != null)
			{
				winner.roundsWon++;
				if (winner.fish != null)
					winner.fish.IsWinner = true;
			}
			foreach (Seat seat in room.seats)
			{
				Seat opponent = seat == first ? second : first;
				Push(seat.player, new MiniRoundEnd { NextRound = room.round + 1, RoomInfo = RoomInfo(room), Fish = seat.fish, OpponentFish = opponent.fish });
			}
			if (room.round + 1 < (int)room.model["miniRoundNumber"])
				room.nextRoundAt = DateTime.UtcNow.AddSeconds((int)data["miniRoundBreak"]);
			else
				EndDuel(room, null);
		}

		/// <summary>
		/// The winner takes the pot, the room's win trophies and the next duel chest; the loser
		/// loses the room's loss trophies; a draw gives each fee back. Mini rounds won fill the
		/// round chest. A forfeit loses. The room tells who is left for the next round a few
		/// seconds later.
		/// </summary>
		void EndDuel(Room room, Seat forfeit)
		{
			room.stage = Stage.Ended;
			room.nextRoundAt = DateTime.UtcNow.AddSeconds(NEXT_ROUND_SECONDS);
			Seat first = room.seats[0], second = room.seats[1];
			Seat winner = forfeit != null ? room.seats.First(s => s != forfeit)
				: first.roundsWon != second.roundsWon ? (first.roundsWon > second.roundsWon ? first : second)
				: first.points != second.points ? (first.points > second.points ? first : second) : null;
			int pot = room.seats.Sum(s => s.feePaid);
			EndRoundMessage end = new EndRoundMessage { RoundId = room.matchNo, NextRoundIn = NEXT_ROUND_SECONDS };
			foreach (Seat seat in room.seats)
			{
				PlayerState player = seat.player;
				bool won = seat == winner;
				int reward = won ? pot : winner == null ? seat.feePaid : 0;
				int delta = won ? (int)room.model["winTrophies"] : winner == null ? 0 : -Math.Min((int)room.model["lossTrophies"], (int)player.trophies);
				player.trophies += delta;
				RoundWinnerMessage result = new RoundWinnerMessage
				{
					PlayerId = player.id, Name = player.name, Score = seat.roundsWon, Position = won || winner == null ? 1 : 2,
					Reward = reward, IsWinner = won, Trophies = (int)player.trophies, TrophiesDelta = delta
				};
				end.Winners.Add(result);
				if (player.house)
					continue;
				player.coins += reward;
				player.totalEarnedCoins += reward;
				int roomTrophies;
				player.roomTrophies.TryGetValue(room.Id, out roomTrophies);
				player.roomTrophies[room.Id] = Math.Max(0, roomTrophies + delta);
				player.leagueScore += Math.Max(0, delta);
				player.duelsPlayed++;
				player.winStreak = won ? player.winStreak + 1 : 0;
				player.lastLostFee = won || winner == null ? 0 : seat.feePaid;
				player.wonRounds = Math.Min((int)data["requiredRoundWinsForChest"], player.wonRounds + seat.roundsWon);
				if (won)
				{
					player.gamesWon++;
					player.wins.Add(DateTime.UtcNow);
					player.bestFisheryId = Math.Max(player.bestFisheryId, room.Id);
					int chest = AddDuelChest(player, room.Id);
					if (chest != 0)
						result.RewardItems.Add(chest.ToString());
				}
			}
			foreach (Seat seat in room.seats)
			{
				seat.joined = seat.ready = seat.player.house;
				if (seat.player.house)
					continue;
				if (seat != forfeit)
				{
					Push(seat.player, end);
					Push(seat.player, new MatchEnd());
				}
				Push(seat.player, seat.player.ToMessage());
				Push(seat.player, ChestsMessage(seat.player));
				Push(seat.player, Unlocks(seat.player));
			}
			// The server's player always wants a rematch.
			Seat house = room.seats.FirstOrDefault(s => s.player.house);
			if (house != null)
				ToAll(room, new OpponentReady { PlayerId = house.player.id });
		}

		/// <summary>
		/// A player still in a running duel at login gets back into it.
		/// </summary>
		MatchRejoin Rejoin(PlayerState player)
		{
			Seat seat = SeatOf(player);
			if (seat == null || player.room.stage != Stage.Playing)
				return new MatchRejoin();
			Room room = player.room;
			Seat opponent = Opponent(player);
			MatchRejoin rejoin = new MatchRejoin
			{
				RoomInfo = RoomInfo(room), OpponentInfo = OpponentInfo(opponent.player, opponent), RoomId = room.Id,
				TargetFishId = room.fishery.TargetFishId, CurrentMiniround = room.round, FishLost = seat.done && (seat.fish == null || !seat.fish.IsCaught),
				State = seat.phase, FisheryInit = FisheryFor(room, seat), SecondsToMiniroundEnd = room.nextRoundAt == null ? SecondsTo(room.roundEndsAt) : 0,
				Fish = seat.fish
			};
			rejoin.SelectedPowerplays.AddRange(player.selectedPowerplays);
			return rejoin;
		}
	}
}
