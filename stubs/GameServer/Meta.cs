// Part of the stand-in for the game server (see README): profile, name, rankings, leagues,
// powerplay first taps, the tutorial, small notifications and the debug panel's commands.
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

	public partial class Game
	{
		const int TOP_PLAYERS = 10;
		const int NEIGHBOURS = 5;
		const int SEASON_DAYS = 7;

		DateTime seasonEndsAt = DateTime.UtcNow.AddDays(SEASON_DAYS);

		void RegisterMeta()
		{
			On<PlayerProfileRequest>((s, m) => Profile(m.PlayerId));
			On<ChangeNameRequest>((s, m) => ChangeName(s.player, m.NewName.Trim()));
			On<Disconnect>((s, m) =>
			{
				LeaveRoom(s.player, false);
				return new DisconnectResponse();
			});
			On<RankingRequest>((s, m) => Ranking(s.player));
			On<LeagueUpdateRequest>((p, m) => Push(p, League(p)));
			On<LeagueResultsSeen>((p, m) =>
			{
				if (p.seasonEnd != null)
					Grant(p, p.seasonEnd.Chest.Items);
				p.seasonEnd = null;
			});
			On<PowerplayFirstTap>((p, m) =>
			{
				AddCharges(p, m.PowerplayId, 0);
				p.powerplays.Charges.First(c => c.PowerplayId == m.PowerplayId).IsFirstTap = true;
				Push(p, p.powerplays);
			});
			On<TutorialUpdate>((p, m) => p.tutorialFinished |= m.IsLastStep);
			On<OneSignalId>((p, m) => p.oneSignalId = m.Id);
			On<PerfTest>((p, m) => Console.WriteLine("perf " + m.Subject + ": " + m.Score));
			On<ConnectWithFacebookRequest>((s, m) =>
			{
				s.player.facebookUserId = m.FacebookUserId;
				return new ConnectWithFacebookResponse();
			});
			On<DisconnectFromFacebookRequest>((p, m) => p.facebookUserId = "");
			On<DevCommand>((s, m) => Dev(s.player, m));
		}

		/// <summary>
		/// Another player's message leaves out the auth id that logs in as that player.
		/// </summary>
		static PlayerMessage Public(PlayerState player)
		{
			PlayerMessage message = player.ToMessage();
			message.AuthId = "";
			return message;
		}

		PlayerState ById(long id)
		{
			return players.Values.FirstOrDefault(p => p.id == id);
		}

		/// <summary>
		/// An unknown id gets an empty profile in the first room.
		/// </summary>
		IMessage Profile(long playerId)
		{
			PlayerState player = ById(playerId);
			if (player == null)
				return new PlayerProfileResponse { BestFisheryID = Rooms().First().Value<int>("id") };
			return new PlayerProfileResponse
			{
				PlayerName = player.name, FacebookId = player.facebookUserId, Coins = player.coins, Trophies = player.trophies,
				TotalEarnedCoins = player.totalEarnedCoins, GamesWon = player.gamesWon, WinStreak = player.winStreak,
				GamesWon30 = player.wins.Count(t => t > DateTime.UtcNow.AddDays(-30)), BestFisheryID = player.bestFisheryId,
				DuelsPlayed = player.duelsPlayed
			};
		}

		/// <summary>
		/// The client's own rule (no spaces, at least one ASCII letter) plus the model's length
		/// limit and a change left; a name another player has (in any case) is taken.
		/// </summary>
		IMessage ChangeName(PlayerState player, string name)
		{
			bool valid = player.changeNameLeft > 0 && name.Length > 0 && name.Length <= (int)data["maxNameCharacters"]
				&& !name.Any(char.IsWhiteSpace) && name.Any(c => c < 128 && char.IsLetter(c));
			bool taken = valid && players.Values.Any(p => p != player && string.Equals(p.name, name, StringComparison.OrdinalIgnoreCase));
			if (valid && !taken)
			{
				player.name = name;
				player.changeNameLeft--;
				Push(player, player.ToMessage());
			}
			return new ChangeNameResponse { IsNameValid = valid && !taken, IsNameExisting = taken };
		}

		/// <summary>
		/// All players by trophies: the top ones, and the player's neighbours below them.
		/// </summary>
		IMessage Ranking(PlayerState player)
		{
			List<PlayerState> all = players.Values.Where(p => !p.house).OrderByDescending(p => p.trophies).ThenBy(p => p.id).ToList();
			RankingResponse ranking = new RankingResponse();
			for (int i = 0; i < Math.Min(TOP_PLAYERS, all.Count); i++)
				ranking.TopPlayers.Add(new PlayerRank { Player = Public(all[i]), Rank = i + 1 });
			int mine = all.IndexOf(player);
			for (int i = Math.Max(TOP_PLAYERS, mine - NEIGHBOURS); i <= Math.Min(all.Count - 1, mine + NEIGHBOURS); i++)
				ranking.Neighbors.Add(new PlayerRank { Player = Public(all[i]), Rank = i + 1 });
			return ranking;
		}

		/// <summary>
		/// One division per league holding its players, ranked by the trophies won this season;
		/// the top share moves up and the bottom share down, as the league's ratios say.
		/// </summary>
		List<LeagueUpdate.Types.LeaguePosition> Division(int leagueId)
		{
			List<JToken> leagues = Leagues().ToList();
			int order = leagues.FindIndex(l => (int)l["id"] == leagueId);
			JToken league = leagues[order];
			List<PlayerState> members = players.Values.Where(p => !p.house && p.leagueId == leagueId)
				.OrderByDescending(p => p.leagueScore).ThenBy(p => p.id).ToList();
			int promoted = order < leagues.Count - 1 ? (int)Math.Ceiling(members.Count * (double)league["promotionRatio"]) : 0;
			int relegated = order > 0 ? (int)Math.Floor(members.Count * (double)league["relegationRatio"]) : 0;
			return members.Select((p, i) => new LeagueUpdate.Types.LeaguePosition
			{
				Player = Public(p), Postion = i + 1, Score = p.leagueScore,
				NextLeagueDelta = i < promoted ? 1 : i >= members.Count - relegated ? -1 : 0
			}).ToList();
		}

		/// <summary>
		/// Carries the season end until the player has seen its results; the last seen position
		/// lets the client tell a climb.
		/// </summary>
		LeagueUpdate League(PlayerState player)
		{
			List<LeagueUpdate.Types.LeaguePosition> ranking = Division(player.leagueId);
			LeagueUpdate league = new LeagueUpdate
			{
				LeagueId = player.leagueId, DivisionId = player.leagueId, SecondsToSeasonEnd = SecondsTo(seasonEndsAt),
				SeasonEnd = player.seasonEnd, LastSeenPosition = player.lastSeenPosition
			};
			league.Ranking.AddRange(ranking);
			player.lastSeenPosition = ranking.First(p => p.Player.Id == player.id).Postion;
			return league;
		}

		void TickLeagues(DateTime now)
		{
			if (now < seasonEndsAt)
				return;
			seasonEndsAt = now.AddDays(SEASON_DAYS);
			EndSeason(Leagues().Select(l => (int)l["id"]).ToList());
		}

		/// <summary>
		/// Each player of the leagues gets the result and the reward chest of the position, moves
		/// to the next league and starts the new season at zero.
		/// </summary>
		void EndSeason(List<int> leagueIds)
		{
			List<JToken> leagues = Leagues().ToList();
			List<PlayerState> moved = new List<PlayerState>();
			foreach (int leagueId in leagueIds)
			{
				List<LeagueUpdate.Types.LeaguePosition> ranking = Division(leagueId);
				int order = leagues.FindIndex(l => (int)l["id"] == leagueId);
				foreach (LeagueUpdate.Types.LeaguePosition position in ranking)
				{
					PlayerState player = ById(position.Player.Id);
					JToken reward = Values("leagueRewards").FirstOrDefault(r => (int)r["leagueId"] == leagueId
						&& (int)r["minPosition"] <= position.Postion && position.Postion <= (int)r["maxPosition"]);
					int next = (int)leagues[order + position.NextLeagueDelta]["id"];
					player.seasonEnd = new LeagueUpdate.Types.SeasonEnd
					{
						Chest = reward == null ? new Chest() : FillChest((int)reward["chestId"]), Position = position.Postion,
						Promotion = position.NextLeagueDelta > 0, Relegation = position.NextLeagueDelta < 0, LeagueId = leagueId,
						NextLeagueId = next
					};
					player.seasonEnd.Ranking.AddRange(ranking);
					moved.Add(player);
				}
			}
			foreach (PlayerState player in moved)
			{
				player.leagueId = player.seasonEnd.NextLeagueId;
				player.leagueScore = 0;
				player.lastSeenPosition = 0;
			}
			foreach (PlayerState player in moved)
				Push(player, League(player));
		}

		/// <summary>
		/// The debug panel's commands (and the bots' addGold) that change the player.
		/// </summary>
		IMessage Dev(PlayerState player, DevCommand command)
		{
			int p1 = ParseInt(command.Param1, 0), p2 = ParseInt(command.Param2, 0);
			string result = command.Command + " done";
			switch (command.Command)
			{
				case "addGold":
				case "addSC":
					player.coins += p1;
					break;
				case "addHC":
					player.gems += p1;
					break;
				case "addGear":
					if (Row("gear", p1) == null)
						return DevAnswer(player, "no gear " + p1);
					AddGear(player, p1, Math.Max(1, p2));
					Push(player, player.gear);
					break;
				case "add_all_gear":
					foreach (JToken gear in Values("gear"))
						AddGear(player, (int)gear["id"], p1);
					Push(player, player.gear);
					break;
				case "preset":
					if (!Owns(player, p1, "reel") || !Owns(player, p2, "rod"))
						return DevAnswer(player, "not owned: reel " + p1 + ", rod " + p2);
					GearPreset preset = player.gear.Presets[player.gear.CurrentPreset];
					preset.Reel = p1;
					preset.Rod = p2;
					Push(player, player.gear);
					break;
				case "chest_info":
					if (data["chestToItems"][p1.ToString()] == null)
						return DevAnswer(player, "no chest " + p1);
					result = string.Join(", ", FillChest(p1).Items.Select(i => i.Quantity + " " + i.Type + " " + i.ModelId));
					break;
				case "add_duel_chest":
					if (AddDuelChest(player, CurrentFishery(player)) == 0)
						return DevAnswer(player, "duel chest slots full");
					Push(player, ChestsMessage(player));
					break;
				case "model_reload":
					LoadModel();
					break;
				case "add_powerplays":
					foreach (JToken powerplay in Values("powerplays").Where(pp => p2 == 0 || (int)pp["id"] == p2))
						AddCharges(player, (int)powerplay["id"], p1);
					Push(player, player.powerplays);
					break;
				case "add_round_won":
					player.wonRounds = Math.Min((int)data["requiredRoundWinsForChest"], player.wonRounds + p1);
					Push(player, ChestsMessage(player));
					break;
				case "trophies":
					player.trophies = p1;
					Push(player, Unlocks(player));
					break;
				case "end_leagues":
					if (p1 != 0 && Row("leagues", p1) == null)
						return DevAnswer(player, "no league " + p1);
					EndSeason(p1 == 0 ? Leagues().Select(l => (int)l["id"]).ToList() : new List<int> { p1 });
					break;
				default:
					result = "unknown command " + command.Command;
					break;
			}
			return DevAnswer(player, result);
		}

		static IMessage DevAnswer(PlayerState player, string result)
		{
			return new DevCommandResponse { Player = player.ToMessage(), Result = result };
		}

		bool Owns(PlayerState player, int gearId, string kind)
		{
			JToken gear = Row("gear", gearId);
			return gear != null && (string)gear["kind"] == kind && player.gear.Pieces.Any(p => p.ModelId == gearId);
		}
	}
}
