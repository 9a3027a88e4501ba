// Part of the stand-in for the game server (see README): gear, the shop, chests, ads, payments and
// special offers. Spending more than the player has is refused; real money is never taken.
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
		const int KEEP_COINS_PERCENT = 50;

		void RegisterShop()
		{
			On<GearRequest>((s, m) => s.player.gear);
			On<GearUpgradeRequest>((s, m) => Upgrade(s.player, m.PieceId));
			On<ChangeGearPreset>((s, m) => ChangePreset(s.player, m.Preset));
			On<SelectPresetNotification>((p, m) =>
			{
				if (m.Index >= 0 && m.Index < p.gear.Presets.Count)
					p.gear.CurrentPreset = m.Index;
				Push(p, p.gear);
			});
			On<BuyDailyDealMessage>((p, m) => BuyDeal(p, m.BoughtGearId));
			On<BuySCPackMessage>((p, m) =>
			{
				JToken pack = Row("scPacks", m.ScPackId);
				if (pack != null && Spend(p, 0, (int)pack["price"]))
					Grant(p, new[] { new Item { Type = "sc", Quantity = (int)pack["quantity"] } });
			});
			On<InitPaymentRequest>((p, m) => Push(p, InitPayment(p, m.ItemId)));
			On<VerifyReceiptRequest>((p, m) => Push(p, new VerifyReceiptResponse
			{
				// Billing is never paid here, so no receipt is good: neither completed nor
				// already claimed.
				ItemId = m.ItemId, Result = false, Reason = "receipt not verified", VerificationResult = (ReceiptVerification)2
			}));
			On<BuyShopChest>((p, m) => BuyChest(p, m.Id));

			On<ChestsRequest>((s, m) => ChestsMessage(s.player));
			On<DuelChestOpen>((p, m) => OpenDuelChest(p, m.Index));
			On<ChestInstantOpen>((p, m) => InstantOpen(p, m.Index));
			On<FreeChestOpen>((p, m) => OpenChest(p, p.freeChests, ref p.nextFreeChest, (int)data["freeChestCooldownSeconds"]));
			On<RoundChestOpen>((p, m) =>
			{
				RefreshChests(p);
				if (p.wonRounds < (int)data["requiredRoundWinsForChest"] || p.roundChests.Count == 0)
					return;
				p.wonRounds = 0;
				OpenChest(p, p.roundChests, ref p.nextRoundChest, (int)data["roundChestCooldownSeconds"]);
			});
			On<AdChestOpen>((p, m) =>
			{
				if (p.adsWatched.Remove(AdPlacement.FreeChest))
					OpenChest(p, p.adChests, ref p.nextAdChest, (int)data["freeChestCooldownSeconds"]);
			});
			On<AdRequest>((s, m) => Ad(s.player, m.AdPlacement));
			On<AdWatchedRequest>((s, m) => AdWatched(s.player, m.AdPlacement));

			On<OfferPacksRequest>((p, m) => Push(p, OfferPacks(p)));
			On<OfferPackPurchaseRequest>((p, m) => BuyOffer(p, m.OfferPackId));
			On<OpenOfferPackChest>((p, m) =>
			{
				if (p.offerChests.Count == 0)
					return;
				Chest chest = p.offerChests[0];
				p.offerChests.RemoveAt(0);
				Grant(p, chest.Items);
			});
			// The stand-in keeps no statistics of offers shown.
			On<OfferPackSeen>((p, m) => { });
		}

		/// <summary>
		/// Takes the coins and gems if the player has both, and pushes the new wallet.
		/// </summary>
		bool Spend(PlayerState player, int coins, int gems)
		{
			if (player.coins < coins || player.gems < gems)
				return false;
			player.coins -= coins;
			player.gems -= gems;
			Push(player, player.ToMessage());
			return true;
		}

		JToken UpgradeRow(int gearId, int level)
		{
			return Values("gearUpgrades").FirstOrDefault(u => (int)u["gearId"] == gearId && (int)u["level"] == level);
		}

		/// <summary>
		/// The level's coins and duplicate cards buy the next level, if the model has one.
		/// </summary>
		IMessage Upgrade(PlayerState player, int pieceId)
		{
			GearPiece piece = player.gear.Pieces.FirstOrDefault(p => p.ModelId == pieceId);
			JToken upgrade = piece == null ? null : UpgradeRow(pieceId, piece.Level);
			if (upgrade != null && UpgradeRow(pieceId, piece.Level + 1) != null && piece.Quantity >= (int)upgrade["duplicatePrice"]
				&& Spend(player, (int)upgrade["scPrice"], 0))
			{
				piece.Quantity -= (int)upgrade["duplicatePrice"];
				piece.Level++;
			}
			return new GearUpgradeResponse { Gear = player.gear };
		}

		/// <summary>
		/// A preset holds owned pieces of the kind of each slot.
		/// </summary>
		IMessage ChangePreset(PlayerState player, GearPreset preset)
		{
			if (preset != null && preset.Index >= 0 && preset.Index < player.gear.Presets.Count && Owns(player, preset.Rod, "rod")
				&& Owns(player, preset.Reel, "reel") && Owns(player, preset.Gear3, "gear3"))
				player.gear.Presets[preset.Index] = preset;
			return new ChangeGearPresetResponse { Gear = player.gear };
		}

		/// <summary>
		/// The daily deals are the gear of the highest rarity, each with its full card limit, new
		/// every refresh period.
		/// </summary>
		ShopResponse Shop(PlayerState player)
		{
			DateTime now = DateTime.UtcNow;
			if (now >= player.dealsEnd)
			{
				player.dealsEnd = now.AddSeconds((int)data["dailyDealRefreshSeconds"]);
				JToken rarest = Values("raritiesPrices").OrderBy(r => (int)r["rarity"]).Last();
				player.deals = Values("gear").Where(g => (int)g["rarity"] == (int)rarest["rarity"]).Select(g => (int)g["id"]).ToList();
				player.cardsLeft = player.deals.Select(d => (int)rarest["cardsLimit"]).ToList();
			}
			ShopResponse shop = new ShopResponse { SecondsToDealsEnd = SecondsTo(player.dealsEnd) };
			shop.Deals.AddRange(player.deals);
			shop.HowManyCardsLeft.AddRange(player.cardsLeft);
			foreach (JToken chest in Values("chests").Where(c => (int)c["shopPrice"] > 0))
				((int)chest["type"] == 6 ? shop.PowerplayChests : shop.ShopChests).Add(FillChest((int)chest["id"]));
			return shop;
		}

		/// <summary>
		/// A card's price in gems rises from the start price with each card bought, as the client
		/// shows it.
		/// </summary>
		void BuyDeal(PlayerState player, int gearId)
		{
			Shop(player);
			int i = player.deals.IndexOf(gearId);
			if (i >= 0 && player.cardsLeft[i] > 0)
			{
				JToken prices = Values("raritiesPrices").First(r => (int)r["rarity"] == (int)Row("gear", gearId)["rarity"]);
				int limit = (int)prices["cardsLimit"];
				int price = (int)Math.Ceiling((int)prices["startPrice"] + (double)(limit - player.cardsLeft[i]) * (int)prices["endPrice"] / limit);
				if (Spend(player, 0, price))
				{
					player.cardsLeft[i]--;
					Grant(player, new[] { new Item { Type = "gear", ModelId = gearId, Quantity = 1 } });
				}
			}
			Push(player, Shop(player));
		}

		/// <summary>
		/// A payment opens for a store item of the model; billing then never pays it.
		/// </summary>
		InitPaymentResponse InitPayment(PlayerState player, string itemId)
		{
			bool known = Values("hcPacks").Any(p => (string)p["itemId"] == itemId)
				|| Values("offers").Any(o => (string)o["storeItemId"] == itemId && itemId != "");
			if (!known)
				return new InitPaymentResponse { Result = false, ItemId = itemId, Reason = "unknown item" };
			string txId = Guid.NewGuid().ToString("N");
			player.payments.Add(txId);
			return new InitPaymentResponse { Result = true, ItemId = itemId, TxId = txId };
		}

		void BuyChest(PlayerState player, int id)
		{
			ShopResponse shop = Shop(player);
			Chest chest = shop.ShopChests.Concat(shop.PowerplayChests).FirstOrDefault(c => c.Id == id);
			if (chest != null && Spend(player, 0, (int)Row("chests", id)["shopPrice"]))
				Grant(player, chest.Items);
		}

		/// <summary>
		/// Timers that ran out open the duel chest being unlocked and bring new free, round and ad
		/// chests. The client marks a duel chest open a second early, so the server does too.
		/// </summary>
		void RefreshChests(PlayerState player)
		{
			DateTime now = DateTime.UtcNow;
			int fishery = CurrentFishery(player);
			if (player.duelChestOpenAt != null && now >= player.duelChestOpenAt.Value.AddSeconds(-1))
			{
				foreach (Chest chest in player.duelChests.Where(c => c.IsOpening))
				{
					chest.IsOpening = false;
					chest.IsOpened = true;
				}
				player.duelChestOpenAt = null;
			}
			if (player.nextFreeChest != null && now >= player.nextFreeChest)
			{
				player.freeChests.Add(FillChest(ChestOfType(fishery, 4)));
				player.nextFreeChest = null;
			}
			if (player.nextRoundChest != null && now >= player.nextRoundChest)
			{
				player.roundChests.Add(FillChest(ChestOfType(fishery, 5)));
				player.nextRoundChest = null;
			}
			if (player.nextAdChest != null && now >= player.nextAdChest)
			{
				player.adChests.Add(FillChest(ChestOfType(fishery, 4)));
				player.nextAdChest = null;
			}
		}

		ChestsResponse ChestsMessage(PlayerState player)
		{
			RefreshChests(player);
			ChestsResponse chests = new ChestsResponse
			{
				SecondsToDuelChestOpen = SecondsTo(player.duelChestOpenAt), SecondsToNextFreeChest = SecondsTo(player.nextFreeChest),
				SecondsToNextRoundChest = SecondsTo(player.nextRoundChest), SecondsToNextAdChest = SecondsTo(player.nextAdChest),
				WonRoundsNumber = player.wonRounds
			};
			chests.DuelChests.AddRange(player.duelChests);
			chests.FreeChests.AddRange(player.freeChests);
			chests.RoundChests.AddRange(player.roundChests);
			chests.AdChests.AddRange(player.adChests);
			return chests;
		}

		/// <summary>
		/// Puts the next chest of the model's duel chest queue into the first empty slot; 0 when
		/// every slot is taken.
		/// </summary>
		int AddDuelChest(PlayerState player, int fishery)
		{
			int slot = Array.FindIndex(player.duelChests, c => c.Items.Count == 0);
			if (slot < 0)
				return 0;
			JArray queue = (JArray)data["duelChestTypeQueue"];
			player.duelChests[slot] = FillChest(ChestOfType(fishery, (int)queue[player.duelChestsWon++ % queue.Count]));
			return player.duelChests[slot].Id;
		}

		/// <summary>
		/// An opened chest is claimed; a closed one starts unlocking if no other chest is.
		/// </summary>
		void OpenDuelChest(PlayerState player, int index)
		{
			RefreshChests(player);
			Chest chest = index >= 0 && index < player.duelChests.Length ? player.duelChests[index] : null;
			if (chest != null && chest.IsOpened)
			{
				player.duelChests[index] = new Chest();
				Grant(player, chest.Items);
			}
			else if (chest != null && chest.Items.Count > 0 && !chest.IsOpening && player.duelChestOpenAt == null)
			{
				chest.IsOpening = true;
				player.duelChestOpenAt = DateTime.UtcNow.AddSeconds((int)Row("chests", chest.Id)["openTimeSeconds"]);
			}
			Push(player, ChestsMessage(player));
		}

		/// <summary>
		/// Index -1 is the chest unlocking, for the share of its price its time left is; another
		/// closed chest costs its full price.
		/// </summary>
		void InstantOpen(PlayerState player, int index)
		{
			RefreshChests(player);
			Chest chest = index < 0 ? player.duelChests.FirstOrDefault(c => c.IsOpening)
				: index < player.duelChests.Length ? player.duelChests[index] : null;
			if (chest != null && chest.Items.Count > 0 && !chest.IsOpened)
			{
				JToken model = Row("chests", chest.Id);
				int price = (int)model["instantOpenPrice"];
				if (chest.IsOpening)
					price = (int)Math.Ceiling((player.duelChestOpenAt.Value - DateTime.UtcNow).TotalSeconds / (int)model["openTimeSeconds"] * price);
				if (Spend(player, 0, price))
				{
					if (chest.IsOpening)
						player.duelChestOpenAt = null;
					chest.IsOpening = false;
					chest.IsOpened = true;
				}
			}
			Push(player, ChestsMessage(player));
		}

		/// <summary>
		/// Claims the newest chest of the list; the next one comes after the cooldown.
		/// </summary>
		void OpenChest(PlayerState player, List<Chest> chests, ref DateTime? next, int cooldownSeconds)
		{
			RefreshChests(player);
			if (chests.Count > 0)
			{
				Chest chest = chests[chests.Count - 1];
				chests.RemoveAt(chests.Count - 1);
				Grant(player, chest.Items);
				if (next == null)
					next = DateTime.UtcNow.AddSeconds(cooldownSeconds);
			}
			Push(player, ChestsMessage(player));
		}

		int FirstRoomFee()
		{
			return (int)Rooms().First()["entryFee"];
		}

		/// <summary>
		/// The server allows each ad whose reward the player can use; the ad network itself is
		/// the client's business.
		/// </summary>
		IMessage Ad(PlayerState player, AdPlacement placement)
		{
			AdResponse ad = new AdResponse();
			switch (placement)
			{
				case AdPlacement.FreeChest:
					ad.CanShow = player.adChests.Count > 0;
					break;
				case AdPlacement.FreeGift:
					ad.CanShow = true;
					ad.Reward = FirstRoomFee();
					break;
				case AdPlacement.FreeEntry:
					ad.CanShow = player.coins < FirstRoomFee() && !player.freeEntry;
					break;
				case AdPlacement.SaveLostMoney:
					ad.CanShow = player.lastLostFee > 0;
					ad.PercentSaved = KEEP_COINS_PERCENT;
					ad.Reward = player.lastLostFee * KEEP_COINS_PERCENT / 100;
					break;
			}
			return ad;
		}

		IMessage AdWatched(PlayerState player, AdPlacement placement)
		{
			switch (placement)
			{
				case AdPlacement.FreeChest:
					player.adsWatched.Add(placement);
					break;
				case AdPlacement.FreeGift:
					Grant(player, new[] { new Item { Type = "sc", Quantity = FirstRoomFee() } });
					break;
				case AdPlacement.FreeEntry:
					player.freeEntry = true;
					break;
				case AdPlacement.SaveLostMoney:
					Grant(player, new[] { new Item { Type = "sc", Quantity = player.lastLostFee * KEEP_COINS_PERCENT / 100 } });
					player.lastLostFee = 0;
					break;
			}
			return new AdWatchedResponse();
		}

		/// <summary>
		/// Every offer group runs for its length from the player's start; bought chests wait to be
		/// opened.
		/// </summary>
		OfferPacksUpdate OfferPacks(PlayerState player)
		{
			OfferPacksUpdate offers = new OfferPacksUpdate();
			foreach (JToken group in Values("offerGroups"))
			{
				int seconds = (int)(player.created.AddHours((int)group["length"]) - DateTime.UtcNow).TotalSeconds;
				if (seconds <= 0)
					continue;
				OfferPacksUpdate.Types.ActiveOfferGroup active = new OfferPacksUpdate.Types.ActiveOfferGroup
				{
					OfferGroupId = (int)group["id"], SecondsToOfferEnd = seconds
				};
				foreach (JToken offer in data["offerGroupToOffers"][(string)group["id"]] ?? new JArray())
				{
					int count;
					if (player.offerPurchases.TryGetValue((int)offer["id"], out count))
						active.PurchasedOffers.Add(new OfferPacksUpdate.Types.ActiveOfferGroup.Types.PurchasedOffer { OfferId = (int)offer["id"], PurchaseCount = count });
				}
				offers.OfferGroups.Add(active);
			}
			offers.Chests.AddRange(player.offerChests);
			return offers;
		}

		/// <summary>
		/// A gem offer of an active group, bought fewer times than its limit; its chests wait to be
		/// opened one by one.
		/// </summary>
		void BuyOffer(PlayerState player, int offerId)
		{
			JToken offer = Row("offers", offerId);
			int count;
			player.offerPurchases.TryGetValue(offerId, out count);
			if (offer == null || (string)offer["priceType"] != "hc" || count >= (int)offer["maxPurchases"]
				|| !OfferPacks(player).OfferGroups.Any(g => g.OfferGroupId == (int)offer["offerGroupId"]) || !Spend(player, 0, (int)offer["price"]))
			{
				Push(player, OfferPacks(player));
				return;
			}
			player.offerPurchases[offerId] = count + 1;
			List<Item> items = new List<Item>();
			foreach (JToken line in data["offerPackToItems"][offerId.ToString()] ?? new JArray())
			{
				if ((string)line["itemType"] == "chest")
				{
					for (int i = 0; i < (int)line["quantity"]; i++)
						player.offerChests.Add(FillChest((int)line["itemId"]));
				}
				else
					items.Add(new Item { Type = (string)line["itemType"], ModelId = (int)line["itemId"], Quantity = (int)line["quantity"] });
			}
			Grant(player, items);
			Push(player, new OfferPackPurchasedNotification { OfferPacksUpdate = OfferPacks(player), OfferPackId = offerId });
		}
	}
}
