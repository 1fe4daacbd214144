/*
 * Keeps a player's server-side profile (currency, tickets, rating, cosmetic equipment and the
 * trick, powerup and buff slots) and persists it to a PlayerIO DatabaseObject. Equipment lives in
 * a per-slot dictionary that the constructor seeds for every SkinSlot, while trick and buff slots
 * are newest-first lists capped by numTrickSlots and numBuffSlots. SetEquipment,
 * LoadDefaultEquipment and Load all end by calling RefreshEquipment, which hands the item ids that
 * suit the current skier or boarder mode, plus the buffs, to stats.RefreshBoosts; SetBuffSlot does
 * not call it. Level and league queries pass the inherited xp or this profile's elo to
 * BaseCalculator.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using PlayerIOClient;

namespace SharedGameData
{
    [System.Serializable]
    public class SecureProfileData : BaseSecureProfileData
    {
        #region variables

        #region Persistent Variables
        public bool isDummy = false;
        public bool isCheater = false;
        public string displayName = "";
        public string facebookId = "";

        public int rankValue = 0;
        public int cash = 0;
        public int deferredDiamonds = 0;
        public int purchasedTickets = 0;
        /// <summary>
        /// Counts the remaining free tickets only for the day held in ticketDate; GetTickets
        /// ignores it on any other day.
        /// </summary>
        public int dailyTickets = 99;
        public DateTime ticketDate = DateTime.MinValue;
        public bool spentTicket = false;
        public Country countryId = Country.UnitedStates;
        public double elo = 0;
        public DateTime lastDateRewarded = DateTime.MinValue;
        public BuildType buildType = BuildType.Female;
        public DefaultItemType defaultItemType = DefaultItemType.Variant1;
        public bool isSkier = false;

        public CollectibleData collectibles = new CollectibleData();

        public int prosBeatenToday = 0;
        public DateTime prosBeatenDate = DateTime.MinValue;
        /// <summary>
        /// Starts at TimeSpan.MaxValue so any real time compares as smaller; it is persisted as a
        /// tick count.
        /// </summary>
        public TimeSpan bestPracticeTime = TimeSpan.MaxValue;

        public StatData stats = new StatData();
        #endregion

        /// <summary>
        /// Maps each SkinSlot below SkinSlot.count to an item id, and LoadDefaultEquipment treats 0
        /// as unfilled. It is private, so writes go through SetEquipment, LoadDefaultEquipment or
        /// Load.
        /// </summary>
        private Dictionary<SkinSlot, int> equipment = new Dictionary<SkinSlot, int>();

        /// <summary>
        /// LoadDefaultEquipment appends one 0 here per settings.initialBuffSlotCount.
        /// </summary>
        public List<int> powerupSlot = new List<int>();
        /// <summary>
        /// Trick ids for boarder and skier modes, newest first; GetEquippedTricks returns one of
        /// the two lists depending on isSkier.
        /// </summary>
        public List<int> trickSlotBoarder = new List<int>();
        public List<int> trickSlotSkier = new List<int>();
        public List<int> buffSlot = new List<int>();
        /// <summary>
        /// Buff id to timestamp. Load restores stamps only for ids that are already in buffSlot.
        /// </summary>
        public Dictionary<int, DateTime> buffTimeStamps = new Dictionary<int, DateTime>();
        
        /// <summary>
        /// Caps that SetEquipment and SetBuffSlot use when trimming the slot lists; numPowerupSlots
        /// is only saved and loaded in this class.
        /// </summary>
        public int numPowerupSlots = 1;
        public int numTrickSlots = 2;
        public int numBuffSlots = 1;

        public int statPoints = 0;

        #endregion

        #region base methods
        /// <summary>
        /// Seeds a 0 entry for every slot from 0 up to SkinSlot.count. GetEquipment, Save and
        /// LoadDefaultEquipment index the dictionary directly and would throw KeyNotFoundException
        /// for any slot left out.
        /// </summary>
        public SecureProfileData()
        {
            for (int i = 0; i < (int)SkinSlot.count; i++)
            {
                this.equipment[(SkinSlot)i] = 0;
            }
        }
        #endregion

        #region util
        /// <summary>
        /// Both GetLevel overloads pass the inherited xp to BaseCalculator, one with an explicit
        /// threshold table and one with the game settings.
        /// </summary>
        public int GetLevel(int[] experienceToLevel)
        {
            return BaseCalculator.GetLevel(this.xp, experienceToLevel);
        }

        public int GetLevel(GameSettingsServerData gameSettings)
        {
            return BaseCalculator.GetLevel(this.xp, gameSettings);
        }

        /// <summary>
        /// Both GetLeague overloads rate this profile's elo against league boundaries through
        /// BaseCalculator.
        /// </summary>
        public int GetLeague(float[] eloBracketBoundaries)
        {
            return BaseCalculator.GetLeague(this.elo, eloBracketBoundaries);
        }

        public int GetLeague(GameSettingsServerData gameSettings)
        {
            return BaseCalculator.GetLeague(this.elo, gameSettings);
        }
        #endregion

        /// <summary>
        /// Both experience helpers pass the inherited xp to BaseCalculator with the same kind of
        /// threshold table that GetLevel takes.
        /// </summary>
        public int GetExperienceForPreviousLevel(int[] experienceToLevel)
        {
            return BaseCalculator.GetExperienceForPreviousLevel(this.xp, experienceToLevel);
        }

        public int GetExperienceForNextLevel(int[] experienceToLevel)
        {
            return BaseCalculator.GetExperienceForNextLevel(this.xp, experienceToLevel);
        }

        /// <summary>
        /// Returns the first boundary strictly above elo, scanning in array order, so the scan
        /// assumes ascending boundaries. With {1000, 1500, 2000}, elo 1200 gives 1500 and elo 1000
        /// also gives 1500, because equality does not count as below. Elo 2500 falls through to the
        /// last boundary, 2000. Null or empty boundaries give minimumElo.
        /// </summary>
        public double GetEloForNextLeague(double minimumElo, float[] leagueBoundaries)
        {
            if (leagueBoundaries == null || leagueBoundaries.Length == 0)
            {
                return minimumElo;
            }
            for(int i = 0; i < leagueBoundaries.Length; i++)
            {
                if(this.elo < leagueBoundaries[i])
                {
                    return leagueBoundaries[i];
                }
            }
            return leagueBoundaries[leagueBoundaries.Length - 1];
        }

        /// <summary>
        /// Scans from the top for the highest boundary strictly below elo. With {1000, 1500, 2000},
        /// elo 1700 gives 1500 and elo 1500 gives 1000. Elo 900, or exactly 1000, finds none and
        /// returns minimumElo, as does an empty array, since the loop never runs.
        /// </summary>
        public double GetEloForPreviousLeague(double minimumElo, float[] leagueBoundaries)
        {
            if (leagueBoundaries == null)
            {
                return minimumElo;
            }
            for (int i = leagueBoundaries.Length - 1; i >= 0; i--)
            {
                if (this.elo > leagueBoundaries[i])
                {
                    return leagueBoundaries[i];
                }
            }
            return minimumElo;
        }
        #region equipment

        /// <summary>
        /// Returns the total number of tickets available. This will reset
        /// at 8am every day. 
        /// </summary>
        /// <param name="freeDailyTickets">How many tickets are given to daily, everyday</param>
        /// <returns></returns>
        public int GetTickets(int freeDailyTickets)
        {
            //Default to PST
            DateTime timeCheck = DateTime.UtcNow.AddHours(-8);
            // Compares only the date parts against the UTC-8 clock. If ticketDate is that day, the
            // stored dailyTickets count applies; otherwise the player gets the full
            // freeDailyTickets again. Example: ticketDate on day D with dailyTickets 2 and
            // purchasedTickets 3 gives 5 on D and freeDailyTickets + 3 on any later day.
            if (this.ticketDate.Date == timeCheck.Date)
            {
                return this.dailyTickets + this.purchasedTickets;
            }
            return freeDailyTickets + this.purchasedTickets;
        }
        
        public void SetEquipment( SkinSlot slot, int item )
        {   
            // A slot whose value casts to 0 is ignored entirely, with no refresh.
            if ((int)slot == 0 )
            {
                return;
            }

            // Trick slots act as a newest-first queue: the new id goes to the front, and once the
            // list exceeds numTrickSlots the last one is dropped. With numTrickSlots 2 and [5, 7],
            // equipping 9 gives [9, 5]; equipping 5 after that gives [5, 9].
            if (slot == SkinSlot.TricksBoards)
            {
                this.trickSlotBoarder.Insert(0, item);
                if (this.trickSlotBoarder.Count > this.numTrickSlots)
                {
                    this.trickSlotBoarder.RemoveAt(this.trickSlotBoarder.Count - 1);
                }
            }
            else if (slot == SkinSlot.TricksSkis)
            {
                this.trickSlotSkier.Insert(0, item);
                if (this.trickSlotSkier.Count > this.numTrickSlots)
                {
                    this.trickSlotSkier.RemoveAt(this.trickSlotSkier.Count - 1);
                }
            }
            else if (slot == SkinSlot.Buffs)
            {
                //Dont record buffs. Use SetBuff
            }
            else
            {
                // Every other slot overwrites its dictionary entry, while Buffs reaches the
                // refresh without storing anything.
                this.equipment[slot] = item;
            }

            // Runs on every call that passes the first check, so boosts follow the new set at
            // once.
            this.RefreshEquipment();
        }

        /// <summary>
        /// Equips a buff as the newest entry in buffSlot, first evicting an equipped buff that
        /// shares its first stat. Each equipped id is looked up in itemDataDict by its decimal
        /// string to build a stat list per id. The new item is added only when itemDataDict has it;
        /// an unknown id leaves both slots and timestamps unchanged.
        /// </summary>
        public void SetBuffSlot(int item, Dictionary<string,ItemServerData> itemDataDict)
        {
            //Dont add duplicate buffs
            if (this.buffSlot.Contains(item))
            {
                // An id already in buffSlot makes the call a no-op, so this method never adds a
                // buff twice.
                return;
            }

            //Construct a list of stats that our currently equipped items use
            Dictionary<int, Stat[]> statDict = new Dictionary<int, Stat[]>();
            foreach (int currentlyEquipped in this.buffSlot)
            {
                ItemServerData currentBuffData;
                // Equipped items missing from the dictionary or lacking stats get no statDict
                // entry, so the overlap check below can never evict them.
                if (itemDataDict != null && itemDataDict.ContainsKey(currentlyEquipped.ToString()))
                {
                    currentBuffData = itemDataDict[currentlyEquipped.ToString()];
                    if (currentBuffData != null && currentBuffData.stats.Count() > 0)
                    {
                        var statList = new List<Stat>();
                        foreach (var buff in currentBuffData.stats)
                            statList.Add(buff.stat);
                        statDict.Add(currentlyEquipped, statList.ToArray());
                    }
                }
            }

            //Now that we have a list of stats for each type of thing
            //Check to see if we are combining things: Boosts stack.
            ItemServerData equippingBuffData;
            if (itemDataDict != null && itemDataDict.ContainsKey(item.ToString()))
            {
                equippingBuffData = itemDataDict[item.ToString()];
                if (equippingBuffData != null && equippingBuffData.stats.Count() > 0)
                {
                    //Remove all the equipped items that have overlaps
                    foreach (var equippedItemId in statDict.Keys)
                    {
                        // Only stats[0] of the incoming buff is compared, and the break stops
                        // after the first match, so at most one buff is evicted per call. Example:
                        // equipped A carries a speed stat and incoming B's first stat is speed, so
                        // A and its timestamp are removed before B is inserted.
                        if (statDict[equippedItemId].Contains(equippingBuffData.stats[0].stat))
                        {
                            this.buffSlot.Remove(equippedItemId);
                            this.buffTimeStamps.Remove(equippedItemId);
                            break;
                        }
                    }
                }
                //Add the new buff to the slot
                this.buffSlot.Insert(0, item);
                // With numBuffSlots 1 and buffSlot [A], adding an unrelated C gives [C, A], which
                // is trimmed to [C].
                if (this.buffSlot.Count > this.numBuffSlots)
                {
                    this.buffSlot.RemoveAt(this.buffSlot.Count - 1);
                }
            }
        }

        /// <summary>
        /// Returns 0 for a slot that was never set. The trick lists and buffs are kept outside this
        /// dictionary, so they are not reflected here.
        /// </summary>
        public int GetEquipment( SkinSlot slot )
        {
            return this.equipment[ slot ];
        }

        /// <summary>
        /// Returns the profile's own list rather than a copy, so a caller's changes alter the
        /// profile.
        /// </summary>
        public List<int> GetEquippedTricks()
        {
            if (this.isSkier)
            {
                return this.trickSlotSkier;
            }
            else
            {
                return this.trickSlotBoarder;
            }
        }

        /// <summary>
        /// Fills empty slots from the game's default item ids that the player owns in the PayVault,
        /// then seeds the trick and powerup lists. Each non-trick, non-NONE slot still at 0 takes
        /// as candidates the owned defaults whose vault item names that skinSlot, the player's
        /// buildType or Either, and the player's defaultItemType or None. Slots that already hold
        /// an id are left alone. A null defaultItems array returns before anything changes,
        /// including the refresh.
        /// </summary>
        public void LoadDefaultEquipment(GameSettingsServerData settings, PayVault vault)
        {
            if (settings.defaultItems == null)
            {
                return;
            }

            var matchingDefaultItems = new List<int>();
            var random = new System.Random();
            for (int i = 0; i < (int)SkinSlot.count; i++)
            {
                SkinSlot passOne = (SkinSlot)i;
                if (this.equipment[passOne] == 0 && passOne != SkinSlot.NONE && passOne != SkinSlot.TricksSkis && passOne != SkinSlot.TricksBoards)
                {
                    //We need to equip the item from the vault
                    matchingDefaultItems.Clear();
                    for (int j = 0; j < settings.defaultItems.Length; j++)
                    {
                        if (vault.Has(settings.defaultItems[j].ToString()))
                        {
                            VaultItem currentDefaultItem = vault.First(settings.defaultItems[j].ToString());
                            // Missing vault properties fall back to NONE, Either and None, so an
                            // item with no skinSlot never matches a slot, while one lacking build
                            // or variant data fits any player.
                            SkinSlot itemSlot = (SkinSlot)currentDefaultItem.GetInt("skinSlot", (int)SkinSlot.NONE);
                            BuildType itemBuild = (BuildType)currentDefaultItem.GetInt("modelType", (int)BuildType.Either);
                            DefaultItemType defaultItemType = (DefaultItemType)currentDefaultItem.GetInt("defaultItemType", (int)DefaultItemType.None);

                            if (itemSlot == passOne)
                            {
                                if (itemBuild == this.buildType || itemBuild == BuildType.Either)
                                {
                                    if (defaultItemType == this.defaultItemType || defaultItemType == DefaultItemType.None)
                                    {
                                        matchingDefaultItems.Add(settings.defaultItems[j]);
                                        Print.Log("Adding default item: " + currentDefaultItem.GetString("itemName", "no default name") + " for slot " + itemSlot.ToString());
                                    }
                                }
                            }
                        }
                    }
                    if (matchingDefaultItems.Count != 0)
                    {
                        // Picks uniformly among the candidates: two owned defaults that both fit
                        // the slot each have an even chance.
                        this.equipment[passOne] = matchingDefaultItems[random.Next(matchingDefaultItems.Count)];
                    }
                }
            }

            foreach( SkinSlot i in this.equipment.Keys )
            {
                Print.Log( "Setting " + i.ToString() + " to " + this.equipment[i] );
            }

            int trickCountBoarder = 0;
            int trickCountSkier = 0;

            // Trick defaults are appended in defaultItems order until each mode has received
            // numTrickSlots of them; the counters count only what this call adds.
            for (int i = 0; i < settings.defaultItems.Length; i++)
            {                
                if (vault.Has(settings.defaultItems[i].ToString()))
                {
                    VaultItem currentDefaultItem = vault.First(settings.defaultItems[i].ToString());
                    SkinSlot itemSlot = (SkinSlot)currentDefaultItem.GetInt("skinSlot", (int)SkinSlot.NONE);
                    
                    Print.Log("checking slot for default item: " + currentDefaultItem.GetString("itemName"));
                    if (itemSlot == SkinSlot.TricksBoards && trickCountBoarder < this.numTrickSlots)
                    {
                        Print.Log("Adding default trick: " + currentDefaultItem.GetString("itemName"));
                        this.trickSlotBoarder.Add(settings.defaultItems[i]);
                        trickCountBoarder++;
                    }
                    else if (itemSlot == SkinSlot.TricksSkis && trickCountSkier < this.numTrickSlots)
                    {
                        Print.Log("Adding default trick: " + currentDefaultItem.GetString("itemName"));
                        this.trickSlotSkier.Add(settings.defaultItems[i]);
                        trickCountSkier++;
                    }
                }
            }

            // Appends one 0 entry per settings.initialBuffSlotCount.
            for (int i = 0; i < settings.initialBuffSlotCount; i++)
            {
                this.powerupSlot.Add(0);
            }

            this.RefreshEquipment();
        }

        /// <summary>
        /// Updates the scriptable data that all players use based on user settings. Some of these
        /// things, like boosts, change over time
        /// </summary>
        public void RefreshEquipment()
        {
            // Collects the ids that apply to the current mode: board, bindings and board boots
            // only for a non-skier, skis, poles and ski boots only for a skier, and every other
            // dictionary slot always, including those still at 0. All buffs are added after them.
            // The trick lists and powerupSlot are not passed to stats.RefreshBoosts.
            List<int> unsortedEquipment = new List<int>(this.equipment.Count + this.buffSlot.Count);

            bool chosen;
            foreach( KeyValuePair<SkinSlot,int> pair in this.equipment )
            {
                chosen = true;
                // Example: a skier with Board 12 and Skis 40 stored passes 40 and skips 12. Both
                // ids stay stored, so switching isSkier needs only another refresh.
                if (pair.Key == SkinSlot.Board || pair.Key == SkinSlot.Bindings || pair.Key == SkinSlot.BoardBoots)
                    chosen &= !this.isSkier;
                else if (pair.Key == SkinSlot.Skis || pair.Key == SkinSlot.Poles || pair.Key == SkinSlot.SkiBoots)
                    chosen &= this.isSkier;

                if (chosen)
                {
                    unsortedEquipment.Add(pair.Value);
                }                
            }

            unsortedEquipment.AddRange(this.buffSlot);
            this.stats.RefreshBoosts( unsortedEquipment );            
        }
        #endregion

        #region database methods
        /// <summary>
        /// Each field is overwritten only when its key exists, so a partial record keeps the field
        /// initializer values. Order matters: equipment before the trick arrays, buffSlot before
        /// buffTimeStamps, and RefreshEquipment last, once every list is in place.
        /// </summary>
        public override void Load(DatabaseObject dbObj) 
        {
            if( dbObj.Contains("isDummy") )
            {
                this.isDummy = dbObj.GetBool("isDummy");
            }
            if (dbObj.Contains("isCheater"))
            {
                this.isCheater = dbObj.GetBool("isCheater");
            }
            if (dbObj.Contains("displayName"))
            {
                this.displayName = dbObj.GetString("displayName");
            }
            if (dbObj.Contains("facebookId"))
            {
                this.facebookId = dbObj.GetString("facebookId");
            }
            if (dbObj.Contains("rankValue"))
            {
                this.rankValue = dbObj.GetInt("rankValue");
            }
            if (dbObj.Contains("cash"))
            {
                this.cash = dbObj.GetInt("cash");
            }
            if (dbObj.Contains("deferredDiamonds"))
            {
                this.deferredDiamonds = dbObj.GetInt("deferredDiamonds");
            }
            if (dbObj.Contains("purchasedTickets"))
            {
                this.purchasedTickets = dbObj.GetInt("purchasedTickets");
            }
            if (dbObj.Contains("dailyTickets"))
            {
                this.dailyTickets = dbObj.GetInt("dailyTickets");
            }
            if (dbObj.Contains("ticketDate"))
            {
                this.ticketDate = dbObj.GetDateTime("ticketDate");
            }
            if (dbObj.Contains("spentTicket"))
            {
                this.spentTicket = dbObj.GetBool("spentTicket");
            }
            if (dbObj.Contains("countryId"))
            {
                this.countryId = (Country)dbObj.GetInt("countryId");
            }
            if (dbObj.Contains("purchasedTickets"))
            {
                this.purchasedTickets = dbObj.GetInt("purchasedTickets");
            }
            if (dbObj.Contains("elo"))
            {
                this.elo = dbObj.GetDouble("elo");
            }
            if (dbObj.Contains("lastDateRewarded"))
            {
                this.lastDateRewarded = dbObj.GetDateTime("lastDateRewarded");
            }
            if (dbObj.Contains("buildType"))
            {
                this.buildType = (BuildType)dbObj.GetInt("buildType");
            }
            if (dbObj.Contains("defaultItemType"))
            {
                this.defaultItemType = (DefaultItemType)dbObj.GetInt("defaultItemType");
            }
            if (dbObj.Contains("isSkier"))
            {
                this.isSkier = dbObj.GetBool("isSkier");
            }
            if (dbObj.Contains("collectibles")) 
            {
                this.collectibles.LoadFromDatabaseObject( dbObj.GetObject("collectibles") );
            }
            if (dbObj.Contains("prosBeatenToday"))
            {
                this.prosBeatenToday = dbObj.GetInt("prosBeatenToday");
            }
            if (dbObj.Contains("prosBeatenDate"))
            {
                this.prosBeatenDate = dbObj.GetDateTime("prosBeatenDate");
            }
            if(dbObj.Contains("bestPracticeTime"))
            {
                // Read as a long tick count, matching how Save writes it.
                this.bestPracticeTime = TimeSpan.FromTicks(dbObj.GetLong( "bestPracticeTime" ));
            }
            if (dbObj.Contains("stats"))
            {
                this.stats.LoadFromDatabaseObject( dbObj.GetObject( "stats" ) );
            }
            if (dbObj.Contains("statPoints"))
            {
                this.statPoints = dbObj.GetInt("statPoints");
            }

            // Keys are the lowercased SkinSlot names, and renaming an enum member changes its key,
            // so older records would no longer load into that slot. Each value is replayed through
            // SetEquipment, so that method's per-slot rules apply and each call also refreshes
            // boosts.
            if (dbObj.Contains("equipment"))
            {
                DatabaseObject currentDBObj = dbObj.GetObject("equipment");
                for (int i = 0; i < (int)SkinSlot.count; i++)
                {
                    SkinSlot slot = (SkinSlot)i;
                    string targetItem = slot.ToString().ToLowerInvariant();
                    if (currentDBObj.Contains(targetItem))
                    {
                        this.SetEquipment(slot, currentDBObj.GetInt(targetItem));
                    }
                }
            }
            // Clearing first discards the ids that the equipment loop above pushed into the trick
            // lists through SetEquipment, so the stored arrays win. This block must stay after
            // that loop.
            if (dbObj.Contains("trickSlot"))
            {
                this.trickSlotBoarder.Clear();

                DatabaseArray currentDBObj = dbObj.GetArray("trickSlot");
                for (int i = 0; i < currentDBObj.Count; i++)
                {
                    // Contains(i) skips holes in the stored array instead of reading them as
                    // values.
                    if (currentDBObj.Contains(i))
                    {
                        this.trickSlotBoarder.Add(currentDBObj.GetInt(i));
                    }
                }
            }
            if (dbObj.Contains("trickSlotSkier"))
            {
                this.trickSlotSkier.Clear();

                DatabaseArray currentDBObj = dbObj.GetArray("trickSlotSkier");
                for (int i = 0; i < currentDBObj.Count; i++)
                {
                    if (currentDBObj.Contains(i))
                    {
                        this.trickSlotSkier.Add(currentDBObj.GetInt(i));
                    }
                }
            }
            if (dbObj.Contains("powerupSlot"))
            {
                this.powerupSlot.Clear();

                DatabaseArray currentDBObj = dbObj.GetArray("powerupSlot");
                for (int i = 0; i < currentDBObj.Count; i++)
                {
                    if (currentDBObj.Contains(i))
                    {
                        this.powerupSlot.Add(currentDBObj.GetInt(i));
                    }
                }
            }
            if (dbObj.Contains("buffSlot"))
            {
                this.buffSlot.Clear();

                DatabaseArray currentDBObj = dbObj.GetArray("buffSlot");
                for (int i = 0; i < currentDBObj.Count; i++)
                {
                    if (currentDBObj.Contains(i))
                    {
                        this.buffSlot.Add(currentDBObj.GetInt(i));
                    }
                }
            }
            // Stamps are keyed by the lowercased decimal id and read only for ids now in buffSlot,
            // which is why buffSlot is loaded first; stamps for any other id are dropped.
            if (dbObj.Contains("buffTimeStamps"))
            {
                this.buffTimeStamps.Clear();

                DatabaseObject currentDBObj = dbObj.GetObject("buffTimeStamps");
                for (int i = 0; i < this.buffSlot.Count; i++)
                {
                    int buff = this.buffSlot[i];
                    string buffAsString = buff.ToString().ToLowerInvariant();
                    if (currentDBObj.Contains(buffAsString))
                    {
                        this.buffTimeStamps.Add(buff, currentDBObj.GetDateTime(buffAsString));
                    }
                }
            }

            if (dbObj.Contains("numPowerupSlots"))
            {
                this.numPowerupSlots = dbObj.GetInt("numPowerupSlots");
            }
            if (dbObj.Contains("numTrickSlots"))
            {
                this.numTrickSlots = dbObj.GetInt("numTrickSlots");
            }
            if (dbObj.Contains("numBuffSlots"))
            {
                this.numBuffSlots = dbObj.GetInt("numBuffSlots");
            }

            // Runs after the slot lists and counts are final, so boosts match the loaded state.
            this.RefreshEquipment();            
        }

        /// <summary>
        /// Writes every field unconditionally, so a saved record holds every key that Load checks
        /// for. Collectibles and stats are each written into a fresh DatabaseObject by their own
        /// save methods.
        /// </summary>
        public override void Save( DatabaseObject dbObj ) 
        {
            dbObj.Set("isDummy", this.isDummy);
            dbObj.Set("isCheater", this.isCheater);
            dbObj.Set("displayName", this.displayName);
            dbObj.Set("facebookId", this.facebookId);

            dbObj.Set("rankValue", this.rankValue );
            dbObj.Set("cash",this.cash);
            dbObj.Set("deferredDiamonds", this.deferredDiamonds);
            dbObj.Set("purchasedTickets", this.purchasedTickets);
            dbObj.Set("dailyTickets", this.dailyTickets);
            dbObj.Set("ticketDate", this.ticketDate);
            dbObj.Set("spentTicket",this.spentTicket);
            dbObj.Set("countryId", (int)this.countryId);
            dbObj.Set("elo", this.elo);
            dbObj.Set("lastDateRewarded",this.lastDateRewarded);
            dbObj.Set("buildType", (int)this.buildType);
            dbObj.Set("defaultItemType", (int)this.defaultItemType);
            dbObj.Set("isSkier", this.isSkier);

            DatabaseObject collectableObject = new DatabaseObject();
            this.collectibles.SaveToDatabaseObject(collectableObject);
            dbObj.Set("collectibles", collectableObject);

            dbObj.Set("prosBeatenToday", this.prosBeatenToday);
            dbObj.Set("prosBeatenDate",this.prosBeatenDate);
            // TimeSpan.MaxValue is saved as its tick count, long.MaxValue, which Load turns back
            // into MaxValue.
            dbObj.Set("bestPracticeTime", this.bestPracticeTime.Ticks);

            DatabaseObject statObject = new DatabaseObject();
            this.stats.SaveToDatabaseObject(statObject);
            dbObj.Set("stats", statObject);
            dbObj.Set("statPoints", this.statPoints);

            DatabaseObject equipmentDBO = new DatabaseObject();
            int i;
            SkinSlot slot;
            string targetItem;
            // Writes every slot, including zeros and the dictionary's trick and buff entries,
            // under the same lowercased enum names that Load reads.
            for (i = 0; i < (int)SkinSlot.count; i++)
            {
                slot = (SkinSlot)i;
                targetItem = slot.ToString().ToLowerInvariant();
                equipmentDBO.Set(targetItem, this.equipment[slot]);
            }
            dbObj.Set("equipment", equipmentDBO);
                        
            DatabaseObject buffDBO = new DatabaseObject();
            string buffAsString;
            // Writes only the ids present in buffTimeStamps; Load keeps just those that also
            // appear in the saved buffSlot.
            foreach (int buff in this.buffTimeStamps.Keys)
            {
                buffAsString = buff.ToString().ToLowerInvariant();
                buffDBO.Set(buffAsString, this.buffTimeStamps[buff]);                
            }
            dbObj.Set("buffTimeStamps", buffDBO);

            DatabaseArray powerupDBA = new DatabaseArray();
            for (i = 0; i < this.powerupSlot.Count; i++)
            {
                powerupDBA.Set( i, this.powerupSlot[i] );
            }
            dbObj.Set("powerupSlot", powerupDBA);

            // The boarder list goes under "trickSlot" and the skier list under "trickSlotSkier",
            // the keys Load reads.
            DatabaseArray trickDBA = new DatabaseArray();
            for (i = 0; i < this.trickSlotBoarder.Count; i++)
            {
                trickDBA.Set(i, this.trickSlotBoarder[i]);
            }
            dbObj.Set("trickSlot", trickDBA);

            DatabaseArray trickSkierDBA = new DatabaseArray();
            for (i = 0; i < this.trickSlotSkier.Count; i++)
            {
                trickSkierDBA.Set(i, this.trickSlotSkier[i]);
            }
            dbObj.Set("trickSlotSkier", trickSkierDBA);

            DatabaseArray buffDBA = new DatabaseArray();
            for (i = 0; i < this.buffSlot.Count; i++)
            {
                buffDBA.Set(i, this.buffSlot[i]);
            }
            dbObj.Set("buffSlot", buffDBA);
            dbObj.Set("numPowerupSlots", this.numPowerupSlots);
            dbObj.Set("numTrickSlots", this.numTrickSlots);
            dbObj.Set("numBuffSlots", this.numBuffSlots);
        }
        #endregion
    }
}
