// Stand-in for the Player.IO room server: the "Lobby14" room, which answers each request of the game's LobbyManager
// and EquipmentManager with one reply, computed with the shared game rules from the player's stored profile
// (table "SecureProfileData"), PayVault and the PayVault item data (table "PayVaultItems"). A refused request is
// answered "Error" with the reason. The day's competition brackets, global and friends' leaderboards are read from the
// competitors' best times (table "CompetitorBestTimes", one per player and day, each placed in a bracket; a day is the
// mountain's, which starts at 8am UTC, as the game dates its runs). When a player
// logs in (ClosePastDays, from the Initialization14 room), each bracket of the past days (up to the game settings'
// maxDaysToComputeRewards) is closed once: kept in table "CompetitionBrackets", and each competitor gets its rankings
// (from 0), elo change and rewards ("competitionResults" of the player object). Facebook cannot be reached here, so an
// access token is read as the Facebook user id that it stands for.
using System;
using System.Collections.Generic;
using PlayerIOClient;
using SharedGameData;

namespace PlayerIOServer.Rooms
{
	public class LobbyRoom : Room
	{
		private static readonly Random random = new Random();

		public void ClosePastDays()
		{
			GameSettingsServerData settings = Store.GameSettings();
			DateTime today = DateTime.UtcNow.AddHours(-8).Date;
			for (DateTime date = today.AddDays(-settings.maxDaysToComputeRewards); date < today; date = date.AddDays(1))
			{
				List<CompetitorBestTime> day = BestTimesOf(date, null, null);
				Dictionary<string, List<CompetitorBestTime>> brackets = new Dictionary<string, List<CompetitorBestTime>>();
				foreach (KeyValuePair<string, DatabaseObject> stored in DayBestTimes(date))
				{
					string id = stored.Value.GetString("bracketId", "");
					if (Store.Load("CompetitionBrackets", id) == null)
					{
						brackets[id] = BestTimesOf(date, id, null);
					}
				}
				foreach (KeyValuePair<string, List<CompetitorBestTime>> bracket in brackets)
				{
					CloseBracket(bracket.Key, bracket.Value, day, settings);
				}
			}
		}

		// Ranks a bracket by race time; each competitor's elo moves by its results against each other competitor
		private void CloseBracket(string bracketId, List<CompetitorBestTime> bracket, List<CompetitorBestTime> day, GameSettingsServerData settings)
		{
			DatabaseObject bracketObj = new DatabaseObject();
			DatabaseArray bestTimes = new DatabaseArray();
			for (int i = 0; i < bracket.Count; i++)
			{
				DatabaseObject bestObj = new DatabaseObject();
				bracket[i].SaveToDatabaseObject(bestObj);
				bestTimes.Set(i, bestObj);
			}
			bracketObj.Set("bestTimes", bestTimes);
			Store.Save("CompetitionBrackets", bracketId, bracketObj);
			for (int rank = 0; rank < bracket.Count; rank++)
			{
				CompetitorBestTime best = bracket[rank];
				double eloChange = 0;
				foreach (CompetitorBestTime other in bracket)
				{
					if (other != best)
					{
						double score = best.raceTime < other.raceTime ? 1 : best.raceTime == other.raceTime ? 0.5 : 0;
						eloChange += 32 * (score - 1 / (1 + Math.Pow(10, (other.elo - best.elo) / 400))) / (bracket.Count - 1);
					}
				}
				SecureProfileData profile = Store.LoadProfile(best.playerId);
				eloChange = Math.Min(Math.Max(profile.elo + eloChange, settings.minimumElo), settings.maximumElo) - profile.elo;
				profile.elo += eloChange;
				int cash = settings.bracketRankingBaseCash != null && rank < settings.bracketRankingBaseCash.Length ? settings.bracketRankingBaseCash[rank] : 0;
				int diamonds = settings.bracketDiamondReward != null && rank < settings.bracketDiamondReward.Length ? settings.bracketDiamondReward[rank] : 0;
				profile.cash += cash;
				Store.SaveProfile(best.playerId, profile);
				GiveDiamonds(best.playerId, diamonds);

				DatabaseObject result = new DatabaseObject();
				result.Set("bracketId", bracketId);
				result.Set("playerId", best.playerId);
				result.Set("date", best.date);
				result.Set("raceTime", best.raceTime.Ticks);
				result.Set("bracketRanking", rank);
				result.Set("overallRanking", day.FindIndex(bestTime => bestTime.playerId == best.playerId));
				result.Set("eloChange", eloChange);
				result.Set("rewardedCash", cash);
				result.Set("rewardedDiamonds", diamonds);
				DatabaseObject playerObject = Store.Load("PlayerObjects", best.playerId) ?? new DatabaseObject();
				DatabaseArray results = playerObject.GetArray("competitionResults") ?? new DatabaseArray();
				results.Set(results.Count, result);
				playerObject.Set("competitionResults", results);
				Store.Save("PlayerObjects", best.playerId, playerObject);
			}
		}

		public override void GotMessage(RoomPlayer player, Message message)
		{
			string userId = player.ConnectUserId;
			SecureProfileData profile = Store.LoadProfile(userId);
			GameSettingsServerData settings = Store.GameSettings();
			Message reply;
			switch (message.Type)
			{
				case "AttemptToSpendTicket":
					reply = SpendTicket(profile, settings);
					break;
				case "AttemptToActivateBuffs":
					int activated = 0;
					foreach (int buff in profile.buffSlot)
					{
						if (buff != 0 && !profile.buffTimeStamps.ContainsKey(buff))
						{
							profile.buffTimeStamps[buff] = DateTime.UtcNow;
							activated++;
						}
					}
					reply = Message.Create("BuffsActivated", activated);
					break;
				case "IncrementStat":
					reply = IncrementStat(profile, (Stat)message.GetInt(0), (float)message[1]);
					break;
				case "LookupFriends":
					reply = LookupFriends(message.GetString(0), settings.friendLimit);
					break;
				case "CheckOwedDiamonds":
					int owed = profile.deferredDiamonds;
					profile.deferredDiamonds = 0;
					GiveDiamonds(userId, owed);
					reply = owed > 0 ? Message.Create("DiamondsUpdated", owed) : Message.Create("NothingToUpdate");
					break;
				case "AttemptTicketPurchase":
					reply = Buy(userId, profile, message.GetString(0), null, "TicketsPurchased", item => profile.purchasedTickets += item.GetInt("numTicketsAwarded", 0));
					break;
				case "AttemptSlotIncrease":
					reply = IncreaseSlots(userId, profile, settings, message.GetString(0));
					break;
				case "FindMatch":
					reply = Message.Create("NoMatchFound");
					foreach (KeyValuePair<string, DatabaseObject> listing in Store.All("MatchMaking"))
					{
						if (listing.Value.GetBool("open", false) && listing.Value.GetInt("GameMode", 0) == message.GetInt(0))
						{
							reply = Message.Create("MatchFound", listing.Key);
						}
					}
					break;
				case "CreateShareCode":
					reply = CreateShareCode(userId);
					break;
				case "SetFacebookId":
					reply = SetFacebookId(userId, profile, message.GetString(0));
					break;
				case "SubmitCompetitionRun":
				case "SubmitPracticeRun":
					reply = SubmitRun(userId, profile, settings, message.Type == "SubmitPracticeRun", message.GetByteArray(0));
					break;
				case "GetCompetition":
					reply = BestTimes("Competition", DateTime.UtcNow.AddHours(-8).Date, BracketOf(userId, DateTime.UtcNow.AddHours(-8).Date), null);
					break;
				case "GetGlobalBestTimes":
					reply = BestTimes("BestTimes", DateTime.FromBinary(message.GetLong(0)).Date, null, null);
					break;
				case "GetFriendsBestTimes":
					HashSet<string> friends = new HashSet<string>(message.GetString(1).Split(';'));
					friends.Add(userId);
					reply = BestTimes("BestTimes", DateTime.FromBinary(message.GetLong(0)).Date, null, friends);
					break;
				case "Cheat":
					int level = message.GetInt(0);
					if (settings.experienceToLevel != null && level >= 1 && level <= settings.experienceToLevel.Length)
					{
						profile.xp = settings.experienceToLevel[level - 1];
						profile.level = profile.GetLevel(settings);
					}
					profile.statPoints += message.GetInt(1);
					profile.cash += message.GetInt(2);
					Store.SetCoins(userId, Store.Coins(userId) + message.GetInt(3));
					reply = Message.Create("Cheated");
					break;
				case "AttemptEquip":
					reply = Equip(userId, profile, message.GetString(0));
					break;
				case "AttemptIcePurchase":
				case "AttemptSecondaryCurrencyPurchase":
					string itemKey = message.GetString(0);
					reply = Buy(userId, profile, itemKey, message.Type == "AttemptSecondaryCurrencyPurchase", "ItemPurchased", item =>
					{
						Store.GiveItem(userId, itemKey);
						profile.SetEquipment((SkinSlot)item.GetInt("skinSlot", 0), int.Parse(itemKey));
					});
					break;
				case "AttemptBuffPurchase":
					string buffKey = message.GetString(0);
					reply = Buy(userId, profile, buffKey, message.GetBoolean(1), "BuffPurchased", item =>
					{
						// The buffs' stat boosts, by item key, for the ones that have any
						Dictionary<string, ItemServerData> itemData = new Dictionary<string, ItemServerData>();
						List<string> keys = profile.buffSlot.ConvertAll(buff => buff.ToString());
						keys.Add(buffKey);
						foreach (string key in keys)
						{
							ItemServerData data = ItemData(key);
							if (data.stats != null)
							{
								itemData[key] = data;
							}
						}
						profile.SetBuffSlot(int.Parse(buffKey), itemData);
					});
					break;
				case "AttemptToggleIsSkier":
					profile.isSkier = !profile.isSkier;
					profile.RefreshEquipment();
					reply = Message.Create("IsSkierToggled", profile.isSkier);
					break;
				default:
					reply = Message.Create("Error", "Unknown request: " + message.Type);
					break;
			}
			if (reply.Type != "Error")
			{
				Store.SaveProfile(userId, profile);
			}
			player.Send(reply);
		}

		// Today's free tickets go first (they start again each day, at 8am UTC), then the bought ones
		private static Message SpendTicket(SecureProfileData profile, GameSettingsServerData settings)
		{
			DateTime today = DateTime.UtcNow.AddHours(-8).Date;
			if (profile.ticketDate.Date != today)
			{
				profile.ticketDate = today;
				profile.dailyTickets = settings.freeDailyTickets;
			}
			if (profile.dailyTickets > 0)
			{
				profile.dailyTickets--;
			}
			else if (profile.purchasedTickets > 0)
			{
				profile.purchasedTickets--;
			}
			else
			{
				return Message.Create("Error", "No tickets left");
			}
			profile.spentTicket = true;
			return Message.Create("TicketSpent", profile.GetTickets(settings.freeDailyTickets));
		}

		private static Message IncrementStat(SecureProfileData profile, Stat stat, float amount)
		{
			if (profile.statPoints < amount || amount <= 0f)
			{
				return Message.Create("Error", "No stat points to spend");
			}
			if (!profile.stats.IsNativeStat(stat) || profile.stats.GetCappedNative(stat) + amount > StatData.NormalCap)
			{
				return Message.Create("Error", "Stat " + stat + " cannot be raised");
			}
			profile.statPoints -= (int)Math.Ceiling(amount);
			profile.stats.SetNative(stat, profile.stats.GetNative(stat) + amount);
			return Message.Create("StatUpdated", (int)stat, profile.stats.GetNative(stat), profile.statPoints);
		}

		// The user ids of the players whose profiles carry one of the ';'-separated Facebook ids
		private Message LookupFriends(string csvFacebookIds, int limit)
		{
			HashSet<string> facebookIds = new HashSet<string>(csvFacebookIds.Split(';'));
			facebookIds.Remove("");
			List<string> userIds = new List<string>();
			foreach (KeyValuePair<string, DatabaseObject> stored in Store.All("SecureProfileData"))
			{
				if (userIds.Count < limit && facebookIds.Contains(stored.Value.GetString("facebookId", "")))
				{
					userIds.Add(stored.Key);
				}
			}
			return Message.Create("FoundFriends", string.Join(";", userIds.ToArray()));
		}

		// Diamonds (ice) are the PayVault's coins, which the game shows and spends
		private void GiveDiamonds(string userId, int count)
		{
			Store.SetCoins(userId, Store.Coins(userId) + count);
		}

		private ItemServerData ItemData(string itemKey)
		{
			ItemServerData data = new ItemServerData();
			DatabaseObject stored = Store.Load("PayVaultItems", itemKey);
			if (stored != null)
			{
				data.LoadFromDatabaseObject(stored);
			}
			return data;
		}

		// Pays for an item, in PayVault coins (the ice price "PriceCoins") or in the profile's cash ("PriceGameCash"),
		// then hands it over; where the game lets either pay (paidInCash null), coins pay when they cover the price
		private Message Buy(string userId, SecureProfileData profile, string itemKey, bool? paidInCash, string replyType, Action<DatabaseObject> handOver)
		{
			DatabaseObject item = Store.Load("PayVaultItems", itemKey);
			if (item == null)
			{
				return Message.Create("Error", "Unknown item " + itemKey);
			}
			bool withCash = paidInCash ?? (item.GetInt("PriceCoins", 0) <= 0 || item.GetInt("PriceCoins", 0) > Store.Coins(userId));
			int price = item.GetInt(withCash ? "PriceGameCash" : "PriceCoins", 0);
			int funds = withCash ? profile.cash : Store.Coins(userId);
			if (price > funds)
			{
				return Message.Create("Error", "Insufficient funds for item " + itemKey);
			}
			if (withCash)
			{
				profile.cash -= price;
			}
			else
			{
				Store.SetCoins(userId, funds - price);
			}
			handOver(item);
			return Message.Create(replyType, itemKey);
		}

		// One more trick slot, or buff slot for a buff slot item (of no slot, where the trick slot items are UNDEFINED),
		// up to the game settings' most
		private Message IncreaseSlots(string userId, SecureProfileData profile, GameSettingsServerData settings, string itemKey)
		{
			DatabaseObject item = Store.Load("PayVaultItems", itemKey);
			bool buffs = item != null && (SkinSlot)item.GetInt("skinSlot", 0) == SkinSlot.NONE;
			if (buffs ? profile.numBuffSlots >= settings.maxBuffSlotCount : profile.numTrickSlots >= settings.maxTrickSlotCount)
			{
				return Message.Create("Error", "No more slots can be added");
			}
			return Buy(userId, profile, itemKey, null, "SlotIncreased", bought =>
			{
				if (buffs)
				{
					profile.numBuffSlots++;
				}
				else
				{
					profile.numTrickSlots++;
				}
			});
		}

		private Message Equip(string userId, SecureProfileData profile, string itemKey)
		{
			foreach (RoomStore.StoredItem owned in Store.Items(userId))
			{
				if (owned.ItemKey == itemKey)
				{
					profile.SetEquipment((SkinSlot)owned.Properties.GetInt("skinSlot", 0), int.Parse(itemKey));
					return Message.Create("ItemEquipped", itemKey);
				}
			}
			return Message.Create("Error", "Item " + itemKey + " is not owned");
		}

		// A code that the registration room's RedeemShareCode turns back into this user's account
		private Message CreateShareCode(string userId)
		{
			if (Store.AccountOf(userId) == null)
			{
				return Message.Create("Error", "Only a simple account can be moved with a share code");
			}
			string code;
			do
			{
				code = random.Next(100000000).ToString("D8");
			}
			while (Store.Load("ShareCodes", code) != null);
			DatabaseObject shareCode = new DatabaseObject();
			shareCode.Set("userId", userId);
			shareCode.Set("created", DateTime.UtcNow);
			Store.Save("ShareCodes", code, shareCode);
			return Message.Create("CodeCreated", code);
		}

		private Message SetFacebookId(string userId, SecureProfileData profile, string accessToken)
		{
			if (string.IsNullOrEmpty(accessToken))
			{
				return Message.Create("Error", "No Facebook access token");
			}
			if (!string.IsNullOrEmpty(profile.facebookId) && profile.facebookId != accessToken)
			{
				return Message.Create("FacebookIdAlreadySet");
			}
			foreach (KeyValuePair<string, DatabaseObject> stored in Store.All("SecureProfileData"))
			{
				if (stored.Key != userId && stored.Value.GetString("facebookId", "") == accessToken)
				{
					return Message.Create("FacebookIdAlreadySet");
				}
			}
			profile.facebookId = accessToken;
			return Message.Create("FacebookIdUpdated", accessToken);
		}

		// Rewards a run by the shared race rules; a competition run needs a spent ticket and may set the day's best time
		private Message SubmitRun(string userId, SecureProfileData profile, GameSettingsServerData settings, bool practice, byte[] bytes)
		{
			RaceData race;
			try
			{
				race = practice ? (RaceData)BaseData.CreateFromBytes<PracticeData>(bytes) : BaseData.CreateFromBytes<CompetitionData>(bytes);
			}
			catch (Exception)
			{
				return Message.Create("InvalidData");
			}
			DateTime now = DateTime.UtcNow;
			if (race.raceTime <= TimeSpan.Zero || race.startTime > now || race.startTime + race.raceTime > now.AddMinutes(1) || (!practice && !profile.spentTicket))
			{
				return Message.Create("InvalidData");
			}

			PracticeData practiceData = race as PracticeData;
			if (practiceData != null && settings.collectibleRules != null)
			{
				profile.collectibles.ClearToday(race.startTime.Date);
				profile.collectibles.AddRun(settings.collectibleRules, practiceData.collectibles);
			}
			Dictionary<int, ItemServerData> equipped = new Dictionary<int, ItemServerData>();
			foreach (RoomStore.StoredItem owned in Store.Items(userId))
			{
				int id;
				if (int.TryParse(owned.ItemKey, out id) && !equipped.ContainsKey(id))
				{
					equipped[id] = ItemData(owned.ItemKey);
				}
			}
			profile.stats.LoadDBItems(equipped);
			profile.RefreshEquipment();

			RaceCalculator calculator = new RaceCalculator(race, profile, null, settings);
			profile.xp += calculator.TotalExperience;
			profile.level = calculator.NewLevel;
			profile.cash += calculator.TotalCash;
			profile.statPoints += calculator.TotalStatPoints;
			GiveDiamonds(userId, calculator.TotalDiamonds);
			if (practiceData != null)
			{
				profile.prosBeatenDate = race.startTime.Date;
				profile.prosBeatenToday = Math.Max(calculator.OldProsBeaten, calculator.NewProsBeaten);
				if (race.raceTime < profile.bestPracticeTime)
				{
					profile.bestPracticeTime = race.raceTime;
				}
				return Message.Create("UpdatedProfile");
			}

			profile.spentTicket = false;
			string key = userId + "_" + race.startTime.ToString("yyyy-MM-dd");
			DatabaseObject stored = Store.Load("CompetitorBestTimes", key);
			if (stored != null && TimeSpan.FromTicks(stored.GetLong("raceTime", long.MaxValue)) <= race.raceTime)
			{
				return Message.Create("UpdatedProfile");
			}
			CompetitorBestTime best = new CompetitorBestTime();
			best.playerId = userId;
			best.displayName = profile.displayName;
			best.facebookId = profile.facebookId;
			best.countryId = profile.countryId;
			best.elo = profile.elo;
			best.level = profile.level;
			best.board = profile.GetEquipment(profile.isSkier ? SkinSlot.SKIER_BOARD : SkinSlot.BOARD);
			best.faceItem = profile.GetEquipment(SkinSlot.FACE);
			best.activeBuffs = new List<int>(profile.buffSlot);
			best.date = race.startTime.Date;
			best.raceTime = race.raceTime;
			DatabaseObject bestObj = new DatabaseObject();
			best.SaveToDatabaseObject(bestObj);
			bestObj.Set("bracketId", stored != null ? stored.GetString("bracketId") : PlaceInBracket(best, settings));
			Store.Save("CompetitorBestTimes", key, bestObj);
			return Message.Create("UpdatedBestTime", userId, race.raceTime.Ticks, best.WriteToBytes());
		}

		// The day's best times, fastest first: of one bracket, of some players, or all of them
		private Message BestTimes(string replyType, DateTime date, string bracketId, HashSet<string> playerIds)
		{
			return Message.Create(replyType, BestTimesOf(date, bracketId, playerIds).ConvertAll(bestTime => (object)bestTime.WriteToBytes()).ToArray());
		}

		private List<CompetitorBestTime> BestTimesOf(DateTime date, string bracketId, HashSet<string> playerIds)
		{
			List<CompetitorBestTime> bestTimes = new List<CompetitorBestTime>();
			foreach (KeyValuePair<string, DatabaseObject> stored in DayBestTimes(date))
			{
				if ((playerIds == null || playerIds.Contains(stored.Value.GetString("playerId", ""))) && (bracketId == null || bracketId == stored.Value.GetString("bracketId", "")))
				{
					CompetitorBestTime bestTime = new CompetitorBestTime();
					bestTime.LoadFromDatabaseObject(stored.Value);
					bestTimes.Add(bestTime);
				}
			}
			bestTimes.Sort((a, b) => a.raceTime.CompareTo(b.raceTime));
			return bestTimes;
		}

		private List<KeyValuePair<string, DatabaseObject>> DayBestTimes(DateTime date)
		{
			return Store.All("CompetitorBestTimes").FindAll(stored => stored.Value.GetDateTime("date", DateTime.MinValue).Date == date);
		}

		// The bracket of the player's best time of the day; a player with none has no bracket (matching none)
		private string BracketOf(string userId, DateTime date)
		{
			DatabaseObject stored = Store.Load("CompetitorBestTimes", userId + "_" + date.ToString("yyyy-MM-dd"));
			return stored == null ? "" : stored.GetString("bracketId", "");
		}

		// The first bracket of the day that has room and whose first competitor's elo is near enough, else a new one
		private string PlaceInBracket(CompetitorBestTime best, GameSettingsServerData settings)
		{
			Dictionary<string, List<DatabaseObject>> brackets = new Dictionary<string, List<DatabaseObject>>();
			foreach (KeyValuePair<string, DatabaseObject> stored in DayBestTimes(best.date))
			{
				string id = stored.Value.GetString("bracketId", "");
				if (!brackets.ContainsKey(id))
				{
					brackets[id] = new List<DatabaseObject>();
				}
				brackets[id].Add(stored.Value);
			}
			foreach (KeyValuePair<string, List<DatabaseObject>> bracket in brackets)
			{
				if (bracket.Value.Count < settings.competitorsPerBracket && Math.Abs(bracket.Value[0].GetDouble("elo", 0) - best.elo) <= settings.maxCompetitorEloDifference)
				{
					return bracket.Key;
				}
			}
			return best.date.ToString("yyyy-MM-dd") + "_" + brackets.Count;
		}
	}
}
