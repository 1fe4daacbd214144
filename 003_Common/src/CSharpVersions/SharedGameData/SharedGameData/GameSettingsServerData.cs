using System;

using PlayerIOClient;

namespace SharedGameData
{
	[Serializable]
	public class GameSettingsServerData : BaseData
	{
        public const Int32 GeneratedHashCode = -1394756011;

        public Int32    initialNativeStatValue = 1;
        public Int32    initialTrickSlotCount = 1;
        public Int32    maxTrickSlotCount = 6;
        public Int32    initialBuffSlotCount = 1;
        public Int32    maxBuffSlotCount = 3;
        public Int32    statPointsPerLevel = 3;
        public Int32[]  experienceToLevel;
        public Int32[]  baseExperience;
        public Int32[]  baseCash;
        public Int32    maxTricksPerRun = 5;
        public Single   trickMultiplier = 0.002f;
        public Int32[]  trickSlotUnlockLevels;
        public Int32[]  buffSlotUnlockLevels;
        public Single   collectibleMultiplier = 0.002f;
        public CollectibleScoringAndGenerationRules   collectibleRules;
        public Int32[]  proDiamonds;
        public Double   startingElo = 1000; // average elo by definition, so initially everyone will be in middle of the bracket
        public Double   minimumElo = 100; // used to clamp the elo calcs
        public Double   maximumElo = 10000; // used to clamp the elo calcs
        public Double   eloSortVariance = 5; // used when sorting competitors after calc starting points
        public Int32    competitorsPerBracket = 50;
        public Int32    friendLimit = 250;
        public Int32    maxFriendsPerBracket = 10;
        public Double   maxCompetitorEloDifference = 100;
        public Double   maxFriendEloDifference = 50;
        public Single[] defaultLeagueBoundaries;
        public Int32[]  bracketRankingBaseCash;
        public Single[] leagueCashMultiplier;
        public Int32[]  bracketDiamondReward;
        public Single[] bracketCashMultiplier;
        public Single[] highScoreCashMultiplier;
        public Int32    maxDaysToComputeRewards = 7;
        public PushNotification genericRewardNotification;
        public PushNotification topScoreRewardNotification;
        public Int32    freeDailyTickets = 2;
        public String   currentVersionId;
        public String   androidVersionId = "1.0";    // used also for all others (IOS, Facebook, Kongregate)
        public Int32[]  defaultItems;
        public Int32    startingCoins = 2000;
        public Int32    maxGamesUserCanCreate = -1;
        public Int32    dailyRewardsTimeoutSeconds = 24 * 60 * 60;
        public Int32    matchMakingKeepAliveTime = 5 * 60 * 1000;
        public Int32    friendsGameKeepAliveTime = 5 * 60 * 1000;
        public Int32    gameOverListSize = 10;
        public Int32    gameOverLifeTimeInDays = -1;
        public Int32    maxConcurrentGames = -1;
        public Int32    maxGamesPerOpponent = -1;
        public float    totalTimeForThinkingInDays = 30;

        public override void Load(DatabaseObject dbObj)
		{
            if(dbObj.Contains("collectibleRules"))
            {
                DatabaseObject collectibleRules_outer = dbObj.GetObject("collectibleRules");
                this.collectibleRules = new CollectibleScoringAndGenerationRules();
                this.collectibleRules.totalMinimumGroupCount = (Int32)collectibleRules_outer.GetInt("totalMinimumGroupCount", 0);
                this.collectibleRules.totalMaximumGroupCount = (Int32)collectibleRules_outer.GetInt("totalMaximumGroupCount", 0);
                this.collectibleRules.maximumGroupCollectibleCount = (Int32)collectibleRules_outer.GetInt("maximumGroupCollectibleCount", 0);
                if(collectibleRules_outer.Contains("perTypeRules"))
                {
                    DatabaseArray perTypeRules_array = collectibleRules_outer.GetArray("perTypeRules");
                    this.collectibleRules.perTypeRules = new PerTypeCollectibleRules[perTypeRules_array.Count];
                    for(int i_perTypeRules = 0 ; i_perTypeRules < perTypeRules_array.Count ; i_perTypeRules++)
                    {
                        if(perTypeRules_array.Contains(i_perTypeRules))
                        {
                            DatabaseObject perTypeRules_array_obj = perTypeRules_array.GetObject(i_perTypeRules);
                            this.collectibleRules.perTypeRules[i_perTypeRules] = new PerTypeCollectibleRules();
                            this.collectibleRules.perTypeRules[i_perTypeRules].type = (CollectibleType)perTypeRules_array_obj.GetInt("type", 0);
                            this.collectibleRules.perTypeRules[i_perTypeRules].minimumGroupCount = (Int32)perTypeRules_array_obj.GetInt("minimumGroupCount", 0);
                            this.collectibleRules.perTypeRules[i_perTypeRules].maximumGroupCount = (Int32)perTypeRules_array_obj.GetInt("maximumGroupCount", 0);
                            this.collectibleRules.perTypeRules[i_perTypeRules].diamondValue = (Int32)perTypeRules_array_obj.GetInt("diamondValue", 0);
                            this.collectibleRules.perTypeRules[i_perTypeRules].singleCollectibleScore = (Int32)perTypeRules_array_obj.GetInt("singleCollectibleScore", 0);
                            if(perTypeRules_array_obj.Contains("wholeSetScoreArray"))
                            {
                                DatabaseArray wholeSetScoreArray_array = perTypeRules_array_obj.GetArray("wholeSetScoreArray");
                                this.collectibleRules.perTypeRules[i_perTypeRules].wholeSetScoreArray = new Int32[wholeSetScoreArray_array.Count];
                                for(int i_wholeSetScoreArray = 0 ; i_wholeSetScoreArray < wholeSetScoreArray_array.Count ; i_wholeSetScoreArray++)
                                {
                                    this.collectibleRules.perTypeRules[i_perTypeRules].wholeSetScoreArray[i_wholeSetScoreArray] = (Int32)wholeSetScoreArray_array.GetInt(i_wholeSetScoreArray, 0);
                                }
                            }
                            else
                            {
                                this.collectibleRules.perTypeRules[i_perTypeRules].wholeSetScoreArray = null;
                            }
                            if(perTypeRules_array_obj.Contains("allInOneBonusArray"))
                            {
                                DatabaseArray allInOneBonusArray_array = perTypeRules_array_obj.GetArray("allInOneBonusArray");
                                this.collectibleRules.perTypeRules[i_perTypeRules].allInOneBonusArray = new Int32[allInOneBonusArray_array.Count];
                                for(int i_allInOneBonusArray = 0 ; i_allInOneBonusArray < allInOneBonusArray_array.Count ; i_allInOneBonusArray++)
                                {
                                    this.collectibleRules.perTypeRules[i_perTypeRules].allInOneBonusArray[i_allInOneBonusArray] = (Int32)allInOneBonusArray_array.GetInt(i_allInOneBonusArray, 0);
                                }
                            }
                            else
                            {
                                this.collectibleRules.perTypeRules[i_perTypeRules].allInOneBonusArray = null;
                            }
                        }
                        else
                        {
                            this.collectibleRules.perTypeRules[i_perTypeRules] = null;
                        }
                    }
                }
                else
                {
                    this.collectibleRules.perTypeRules = null;
                }
            }
            else
            {
                this.collectibleRules = null;
            }
            if(dbObj.Contains("genericRewardNotification"))
            {
                DatabaseObject genericRewardNotification_outer = dbObj.GetObject("genericRewardNotification");
                this.genericRewardNotification = new PushNotification();
                this.genericRewardNotification.basicMessage = (String)genericRewardNotification_outer.GetString("basicMessage", "");
                this.genericRewardNotification.richTitle = (String)genericRewardNotification_outer.GetString("richTitle", "");
                this.genericRewardNotification.richMessage = (String)genericRewardNotification_outer.GetString("richMessage", "");
                this.genericRewardNotification.richContentType = (String)genericRewardNotification_outer.GetString("richContentType", "");
                this.genericRewardNotification.richIcon = (String)genericRewardNotification_outer.GetString("richIcon", "");
            }
            else
            {
                this.genericRewardNotification = null;
            }
            if(dbObj.Contains("topScoreRewardNotification"))
            {
                DatabaseObject topScoreRewardNotification_outer = dbObj.GetObject("topScoreRewardNotification");
                this.topScoreRewardNotification = new PushNotification();
                this.topScoreRewardNotification.basicMessage = (String)topScoreRewardNotification_outer.GetString("basicMessage", "");
                this.topScoreRewardNotification.richTitle = (String)topScoreRewardNotification_outer.GetString("richTitle", "");
                this.topScoreRewardNotification.richMessage = (String)topScoreRewardNotification_outer.GetString("richMessage", "");
                this.topScoreRewardNotification.richContentType = (String)topScoreRewardNotification_outer.GetString("richContentType", "");
                this.topScoreRewardNotification.richIcon = (String)topScoreRewardNotification_outer.GetString("richIcon", "");
            }
            else
            {
                this.topScoreRewardNotification = null;
            }
            this.initialNativeStatValue = (Int32)dbObj.GetInt("initialNativeStatValue", 0);
            this.initialTrickSlotCount = (Int32)dbObj.GetInt("initialTrickSlotCount", 0);
            this.maxTrickSlotCount = (Int32)dbObj.GetInt("maxTrickSlotCount", 0);
            this.initialBuffSlotCount = (Int32)dbObj.GetInt("initialBuffSlotCount", 0);
            this.maxBuffSlotCount = (Int32)dbObj.GetInt("maxBuffSlotCount", 0);
            this.statPointsPerLevel = (Int32)dbObj.GetInt("statPointsPerLevel", 0);
            if(dbObj.Contains("experienceToLevel"))
            {
                DatabaseArray experienceToLevel_array = dbObj.GetArray("experienceToLevel");
                this.experienceToLevel = new Int32[experienceToLevel_array.Count];
                for(int i_experienceToLevel = 0 ; i_experienceToLevel < experienceToLevel_array.Count ; i_experienceToLevel++)
                {
                    this.experienceToLevel[i_experienceToLevel] = (Int32)experienceToLevel_array.GetInt(i_experienceToLevel, 0);
                }
            }
            else
            {
                this.experienceToLevel = null;
            }
            if(dbObj.Contains("baseExperience"))
            {
                DatabaseArray baseExperience_array = dbObj.GetArray("baseExperience");
                this.baseExperience = new Int32[baseExperience_array.Count];
                for(int i_baseExperience = 0 ; i_baseExperience < baseExperience_array.Count ; i_baseExperience++)
                {
                    this.baseExperience[i_baseExperience] = (Int32)baseExperience_array.GetInt(i_baseExperience, 0);
                }
            }
            else
            {
                this.baseExperience = null;
            }
            if(dbObj.Contains("baseCash"))
            {
                DatabaseArray baseCash_array = dbObj.GetArray("baseCash");
                this.baseCash = new Int32[baseCash_array.Count];
                for(int i_baseCash = 0 ; i_baseCash < baseCash_array.Count ; i_baseCash++)
                {
                    this.baseCash[i_baseCash] = (Int32)baseCash_array.GetInt(i_baseCash, 0);
                }
            }
            else
            {
                this.baseCash = null;
            }
            this.maxTricksPerRun = (Int32)dbObj.GetInt("maxTricksPerRun", 0);
            this.trickMultiplier = (Single)dbObj.GetFloat("trickMultiplier", 0);
            if(dbObj.Contains("trickSlotUnlockLevels"))
            {
                DatabaseArray trickSlotUnlockLevels_array = dbObj.GetArray("trickSlotUnlockLevels");
                this.trickSlotUnlockLevels = new Int32[trickSlotUnlockLevels_array.Count];
                for(int i_trickSlotUnlockLevels = 0 ; i_trickSlotUnlockLevels < trickSlotUnlockLevels_array.Count ; i_trickSlotUnlockLevels++)
                {
                    this.trickSlotUnlockLevels[i_trickSlotUnlockLevels] = (Int32)trickSlotUnlockLevels_array.GetInt(i_trickSlotUnlockLevels, 0);
                }
            }
            else
            {
                this.trickSlotUnlockLevels = null;
            }
            if(dbObj.Contains("buffSlotUnlockLevels"))
            {
                DatabaseArray buffSlotUnlockLevels_array = dbObj.GetArray("buffSlotUnlockLevels");
                this.buffSlotUnlockLevels = new Int32[buffSlotUnlockLevels_array.Count];
                for(int i_buffSlotUnlockLevels = 0 ; i_buffSlotUnlockLevels < buffSlotUnlockLevels_array.Count ; i_buffSlotUnlockLevels++)
                {
                    this.buffSlotUnlockLevels[i_buffSlotUnlockLevels] = (Int32)buffSlotUnlockLevels_array.GetInt(i_buffSlotUnlockLevels, 0);
                }
            }
            else
            {
                this.buffSlotUnlockLevels = null;
            }
            this.collectibleMultiplier = (Single)dbObj.GetFloat("collectibleMultiplier", 0);
            if(dbObj.Contains("proDiamonds"))
            {
                DatabaseArray proDiamonds_array = dbObj.GetArray("proDiamonds");
                this.proDiamonds = new Int32[proDiamonds_array.Count];
                for(int i_proDiamonds = 0 ; i_proDiamonds < proDiamonds_array.Count ; i_proDiamonds++)
                {
                    this.proDiamonds[i_proDiamonds] = (Int32)proDiamonds_array.GetInt(i_proDiamonds, 0);
                }
            }
            else
            {
                this.proDiamonds = null;
            }
            this.startingElo = (Double)dbObj.GetDouble("startingElo", 0);
            this.minimumElo = (Double)dbObj.GetDouble("minimumElo", 0);
            this.maximumElo = (Double)dbObj.GetDouble("maximumElo", 0);
            this.eloSortVariance = (Double)dbObj.GetDouble("eloSortVariance", 0);
            this.competitorsPerBracket = (Int32)dbObj.GetInt("competitorsPerBracket", 0);
            this.friendLimit = (Int32)dbObj.GetInt("friendLimit", 0);
            this.maxFriendsPerBracket = (Int32)dbObj.GetInt("maxFriendsPerBracket", 0);
            this.maxCompetitorEloDifference = (Double)dbObj.GetDouble("maxCompetitorEloDifference", 0);
            this.maxFriendEloDifference = (Double)dbObj.GetDouble("maxFriendEloDifference", 0);
            if(dbObj.Contains("defaultLeagueBoundaries"))
            {
                DatabaseArray defaultLeagueBoundaries_array = dbObj.GetArray("defaultLeagueBoundaries");
                this.defaultLeagueBoundaries = new Single[defaultLeagueBoundaries_array.Count];
                for(int i_defaultLeagueBoundaries = 0 ; i_defaultLeagueBoundaries < defaultLeagueBoundaries_array.Count ; i_defaultLeagueBoundaries++)
                {
                    this.defaultLeagueBoundaries[i_defaultLeagueBoundaries] = (Single)defaultLeagueBoundaries_array.GetFloat(i_defaultLeagueBoundaries, 0);
                }
            }
            else
            {
                this.defaultLeagueBoundaries = null;
            }
            if(dbObj.Contains("bracketRankingBaseCash"))
            {
                DatabaseArray bracketRankingBaseCash_array = dbObj.GetArray("bracketRankingBaseCash");
                this.bracketRankingBaseCash = new Int32[bracketRankingBaseCash_array.Count];
                for(int i_bracketRankingBaseCash = 0 ; i_bracketRankingBaseCash < bracketRankingBaseCash_array.Count ; i_bracketRankingBaseCash++)
                {
                    this.bracketRankingBaseCash[i_bracketRankingBaseCash] = (Int32)bracketRankingBaseCash_array.GetInt(i_bracketRankingBaseCash, 0);
                }
            }
            else
            {
                this.bracketRankingBaseCash = null;
            }
            if(dbObj.Contains("leagueCashMultiplier"))
            {
                DatabaseArray leagueCashMultiplier_array = dbObj.GetArray("leagueCashMultiplier");
                this.leagueCashMultiplier = new Single[leagueCashMultiplier_array.Count];
                for(int i_leagueCashMultiplier = 0 ; i_leagueCashMultiplier < leagueCashMultiplier_array.Count ; i_leagueCashMultiplier++)
                {
                    this.leagueCashMultiplier[i_leagueCashMultiplier] = (Single)leagueCashMultiplier_array.GetFloat(i_leagueCashMultiplier, 0);
                }
            }
            else
            {
                this.leagueCashMultiplier = null;
            }
            if(dbObj.Contains("bracketDiamondReward"))
            {
                DatabaseArray bracketDiamondReward_array = dbObj.GetArray("bracketDiamondReward");
                this.bracketDiamondReward = new Int32[bracketDiamondReward_array.Count];
                for(int i_bracketDiamondReward = 0 ; i_bracketDiamondReward < bracketDiamondReward_array.Count ; i_bracketDiamondReward++)
                {
                    this.bracketDiamondReward[i_bracketDiamondReward] = (Int32)bracketDiamondReward_array.GetInt(i_bracketDiamondReward, 0);
                }
            }
            else
            {
                this.bracketDiamondReward = null;
            }
            if(dbObj.Contains("bracketCashMultiplier"))
            {
                DatabaseArray bracketCashMultiplier_array = dbObj.GetArray("bracketCashMultiplier");
                this.bracketCashMultiplier = new Single[bracketCashMultiplier_array.Count];
                for(int i_bracketCashMultiplier = 0 ; i_bracketCashMultiplier < bracketCashMultiplier_array.Count ; i_bracketCashMultiplier++)
                {
                    this.bracketCashMultiplier[i_bracketCashMultiplier] = (Single)bracketCashMultiplier_array.GetFloat(i_bracketCashMultiplier, 0);
                }
            }
            else
            {
                this.bracketCashMultiplier = null;
            }
            if(dbObj.Contains("highScoreCashMultiplier"))
            {
                DatabaseArray highScoreCashMultiplier_array = dbObj.GetArray("highScoreCashMultiplier");
                this.highScoreCashMultiplier = new Single[highScoreCashMultiplier_array.Count];
                for(int i_highScoreCashMultiplier = 0 ; i_highScoreCashMultiplier < highScoreCashMultiplier_array.Count ; i_highScoreCashMultiplier++)
                {
                    this.highScoreCashMultiplier[i_highScoreCashMultiplier] = (Single)highScoreCashMultiplier_array.GetFloat(i_highScoreCashMultiplier, 0);
                }
            }
            else
            {
                this.highScoreCashMultiplier = null;
            }
            this.maxDaysToComputeRewards = (Int32)dbObj.GetInt("maxDaysToComputeRewards", 0);
            this.freeDailyTickets = (Int32)dbObj.GetInt("freeDailyTickets", 0);
            this.currentVersionId = (String)dbObj.GetString("currentVersionId", "");
            this.androidVersionId = (String)dbObj.GetString("androidVersionId", "");
            this.startingCoins = (Int32)dbObj.GetInt("startingCoins", 0);
            this.maxGamesUserCanCreate = (Int32)dbObj.GetInt("maxGamesUserCanCreate", 0);
            this.dailyRewardsTimeoutSeconds = (Int32)dbObj.GetInt("dailyRewardsTimeoutSeconds", 0);
            this.matchMakingKeepAliveTime = (Int32)dbObj.GetInt("matchMakingKeepAliveTime", 0);
            this.friendsGameKeepAliveTime = (Int32)dbObj.GetInt("friendsGameKeepAliveTime", 0);
            this.gameOverListSize = (Int32)dbObj.GetInt("gameOverListSize", 0);
            this.gameOverLifeTimeInDays = (Int32)dbObj.GetInt("gameOverLifeTimeInDays", 0);
            this.maxConcurrentGames = (Int32)dbObj.GetInt("maxConcurrentGames", 0);
            this.maxGamesPerOpponent = (Int32)dbObj.GetInt("maxGamesPerOpponent", 0);
            this.totalTimeForThinkingInDays = (Single)dbObj.GetFloat("totalTimeForThinkingInDays", 0);
            if(dbObj.Contains("defaultItems"))
            {
                DatabaseArray defaultItems_array = dbObj.GetArray("defaultItems");
                this.defaultItems = new Int32[defaultItems_array.Count];
                for(int i_defaultItems = 0 ; i_defaultItems < defaultItems_array.Count ; i_defaultItems++)
                {
                    this.defaultItems[i_defaultItems] = (Int32)defaultItems_array.GetInt(i_defaultItems, 0);
                }
            }
            else
            {
                this.defaultItems = null;
            }
        }

        public override void Save(DatabaseObject dbObj)
		{
            if(this.collectibleRules != null)
            {
                DatabaseObject collectibleRules_outer = new DatabaseObject();
                collectibleRules_outer.Set("totalMinimumGroupCount", this.collectibleRules.totalMinimumGroupCount);
                collectibleRules_outer.Set("totalMaximumGroupCount", this.collectibleRules.totalMaximumGroupCount);
                collectibleRules_outer.Set("maximumGroupCollectibleCount", this.collectibleRules.maximumGroupCollectibleCount);
                if(this.collectibleRules.perTypeRules != null)
                {
                    DatabaseArray perTypeRules_array = new DatabaseArray();
                    for(int i_perTypeRules = 0 ; i_perTypeRules < this.collectibleRules.perTypeRules.Length ; i_perTypeRules++)
                    {
                        if(this.collectibleRules.perTypeRules[i_perTypeRules] != null)
                        {
                            DatabaseObject perTypeRules_array_obj = new DatabaseObject();
                            perTypeRules_array_obj.Set("type", (Int32)this.collectibleRules.perTypeRules[i_perTypeRules].type);
                            perTypeRules_array_obj.Set("minimumGroupCount", this.collectibleRules.perTypeRules[i_perTypeRules].minimumGroupCount);
                            perTypeRules_array_obj.Set("maximumGroupCount", this.collectibleRules.perTypeRules[i_perTypeRules].maximumGroupCount);
                            perTypeRules_array_obj.Set("diamondValue", this.collectibleRules.perTypeRules[i_perTypeRules].diamondValue);
                            perTypeRules_array_obj.Set("singleCollectibleScore", this.collectibleRules.perTypeRules[i_perTypeRules].singleCollectibleScore);
                            if(this.collectibleRules.perTypeRules[i_perTypeRules].wholeSetScoreArray != null)
                            {
                                DatabaseArray wholeSetScoreArray_array = new DatabaseArray();
                                for(int i_wholeSetScoreArray = 0 ; i_wholeSetScoreArray < this.collectibleRules.perTypeRules[i_perTypeRules].wholeSetScoreArray.Length ; i_wholeSetScoreArray++)
                                {
                                    wholeSetScoreArray_array.Set(i_wholeSetScoreArray, this.collectibleRules.perTypeRules[i_perTypeRules].wholeSetScoreArray[i_wholeSetScoreArray]);
                                }
                                perTypeRules_array_obj.Set("wholeSetScoreArray", wholeSetScoreArray_array);
                            }
                            if(this.collectibleRules.perTypeRules[i_perTypeRules].allInOneBonusArray != null)
                            {
                                DatabaseArray allInOneBonusArray_array = new DatabaseArray();
                                for(int i_allInOneBonusArray = 0 ; i_allInOneBonusArray < this.collectibleRules.perTypeRules[i_perTypeRules].allInOneBonusArray.Length ; i_allInOneBonusArray++)
                                {
                                    allInOneBonusArray_array.Set(i_allInOneBonusArray, this.collectibleRules.perTypeRules[i_perTypeRules].allInOneBonusArray[i_allInOneBonusArray]);
                                }
                                perTypeRules_array_obj.Set("allInOneBonusArray", allInOneBonusArray_array);
                            }
                            perTypeRules_array.Set(i_perTypeRules, perTypeRules_array_obj);
                        }
                    }
                    collectibleRules_outer.Set("perTypeRules", perTypeRules_array);
                }
                dbObj.Set("collectibleRules", collectibleRules_outer);
            }
            if(this.genericRewardNotification != null)
            {
                DatabaseObject genericRewardNotification_outer = new DatabaseObject();
                if(this.genericRewardNotification.basicMessage != null)
                {
                    genericRewardNotification_outer.Set("basicMessage", this.genericRewardNotification.basicMessage);
                }
                if(this.genericRewardNotification.richTitle != null)
                {
                    genericRewardNotification_outer.Set("richTitle", this.genericRewardNotification.richTitle);
                }
                if(this.genericRewardNotification.richMessage != null)
                {
                    genericRewardNotification_outer.Set("richMessage", this.genericRewardNotification.richMessage);
                }
                if(this.genericRewardNotification.richContentType != null)
                {
                    genericRewardNotification_outer.Set("richContentType", this.genericRewardNotification.richContentType);
                }
                if(this.genericRewardNotification.richIcon != null)
                {
                    genericRewardNotification_outer.Set("richIcon", this.genericRewardNotification.richIcon);
                }
                dbObj.Set("genericRewardNotification", genericRewardNotification_outer);
            }
            if(this.topScoreRewardNotification != null)
            {
                DatabaseObject topScoreRewardNotification_outer = new DatabaseObject();
                if(this.topScoreRewardNotification.basicMessage != null)
                {
                    topScoreRewardNotification_outer.Set("basicMessage", this.topScoreRewardNotification.basicMessage);
                }
                if(this.topScoreRewardNotification.richTitle != null)
                {
                    topScoreRewardNotification_outer.Set("richTitle", this.topScoreRewardNotification.richTitle);
                }
                if(this.topScoreRewardNotification.richMessage != null)
                {
                    topScoreRewardNotification_outer.Set("richMessage", this.topScoreRewardNotification.richMessage);
                }
                if(this.topScoreRewardNotification.richContentType != null)
                {
                    topScoreRewardNotification_outer.Set("richContentType", this.topScoreRewardNotification.richContentType);
                }
                if(this.topScoreRewardNotification.richIcon != null)
                {
                    topScoreRewardNotification_outer.Set("richIcon", this.topScoreRewardNotification.richIcon);
                }
                dbObj.Set("topScoreRewardNotification", topScoreRewardNotification_outer);
            }
            dbObj.Set("initialNativeStatValue", this.initialNativeStatValue);
            dbObj.Set("initialTrickSlotCount", this.initialTrickSlotCount);
            dbObj.Set("maxTrickSlotCount", this.maxTrickSlotCount);
            dbObj.Set("initialBuffSlotCount", this.initialBuffSlotCount);
            dbObj.Set("maxBuffSlotCount", this.maxBuffSlotCount);
            dbObj.Set("statPointsPerLevel", this.statPointsPerLevel);
            if(this.experienceToLevel != null)
            {
                DatabaseArray experienceToLevel_array = new DatabaseArray();
                for(int i_experienceToLevel = 0 ; i_experienceToLevel < this.experienceToLevel.Length ; i_experienceToLevel++)
                {
                    experienceToLevel_array.Set(i_experienceToLevel, this.experienceToLevel[i_experienceToLevel]);
                }
                dbObj.Set("experienceToLevel", experienceToLevel_array);
            }
            if(this.baseExperience != null)
            {
                DatabaseArray baseExperience_array = new DatabaseArray();
                for(int i_baseExperience = 0 ; i_baseExperience < this.baseExperience.Length ; i_baseExperience++)
                {
                    baseExperience_array.Set(i_baseExperience, this.baseExperience[i_baseExperience]);
                }
                dbObj.Set("baseExperience", baseExperience_array);
            }
            if(this.baseCash != null)
            {
                DatabaseArray baseCash_array = new DatabaseArray();
                for(int i_baseCash = 0 ; i_baseCash < this.baseCash.Length ; i_baseCash++)
                {
                    baseCash_array.Set(i_baseCash, this.baseCash[i_baseCash]);
                }
                dbObj.Set("baseCash", baseCash_array);
            }
            dbObj.Set("maxTricksPerRun", this.maxTricksPerRun);
            dbObj.Set("trickMultiplier", this.trickMultiplier);
            if(this.trickSlotUnlockLevels != null)
            {
                DatabaseArray trickSlotUnlockLevels_array = new DatabaseArray();
                for(int i_trickSlotUnlockLevels = 0 ; i_trickSlotUnlockLevels < this.trickSlotUnlockLevels.Length ; i_trickSlotUnlockLevels++)
                {
                    trickSlotUnlockLevels_array.Set(i_trickSlotUnlockLevels, this.trickSlotUnlockLevels[i_trickSlotUnlockLevels]);
                }
                dbObj.Set("trickSlotUnlockLevels", trickSlotUnlockLevels_array);
            }
            if(this.buffSlotUnlockLevels != null)
            {
                DatabaseArray buffSlotUnlockLevels_array = new DatabaseArray();
                for(int i_buffSlotUnlockLevels = 0 ; i_buffSlotUnlockLevels < this.buffSlotUnlockLevels.Length ; i_buffSlotUnlockLevels++)
                {
                    buffSlotUnlockLevels_array.Set(i_buffSlotUnlockLevels, this.buffSlotUnlockLevels[i_buffSlotUnlockLevels]);
                }
                dbObj.Set("buffSlotUnlockLevels", buffSlotUnlockLevels_array);
            }
            dbObj.Set("collectibleMultiplier", this.collectibleMultiplier);
            if(this.proDiamonds != null)
            {
                DatabaseArray proDiamonds_array = new DatabaseArray();
                for(int i_proDiamonds = 0 ; i_proDiamonds < this.proDiamonds.Length ; i_proDiamonds++)
                {
                    proDiamonds_array.Set(i_proDiamonds, this.proDiamonds[i_proDiamonds]);
                }
                dbObj.Set("proDiamonds", proDiamonds_array);
            }
            dbObj.Set("startingElo", this.startingElo);
            dbObj.Set("minimumElo", this.minimumElo);
            dbObj.Set("maximumElo", this.maximumElo);
            dbObj.Set("eloSortVariance", this.eloSortVariance);
            dbObj.Set("competitorsPerBracket", this.competitorsPerBracket);
            dbObj.Set("friendLimit", this.friendLimit);
            dbObj.Set("maxFriendsPerBracket", this.maxFriendsPerBracket);
            dbObj.Set("maxCompetitorEloDifference", this.maxCompetitorEloDifference);
            dbObj.Set("maxFriendEloDifference", this.maxFriendEloDifference);
            if(this.defaultLeagueBoundaries != null)
            {
                DatabaseArray defaultLeagueBoundaries_array = new DatabaseArray();
                for(int i_defaultLeagueBoundaries = 0 ; i_defaultLeagueBoundaries < this.defaultLeagueBoundaries.Length ; i_defaultLeagueBoundaries++)
                {
                    defaultLeagueBoundaries_array.Set(i_defaultLeagueBoundaries, this.defaultLeagueBoundaries[i_defaultLeagueBoundaries]);
                }
                dbObj.Set("defaultLeagueBoundaries", defaultLeagueBoundaries_array);
            }
            if(this.bracketRankingBaseCash != null)
            {
                DatabaseArray bracketRankingBaseCash_array = new DatabaseArray();
                for(int i_bracketRankingBaseCash = 0 ; i_bracketRankingBaseCash < this.bracketRankingBaseCash.Length ; i_bracketRankingBaseCash++)
                {
                    bracketRankingBaseCash_array.Set(i_bracketRankingBaseCash, this.bracketRankingBaseCash[i_bracketRankingBaseCash]);
                }
                dbObj.Set("bracketRankingBaseCash", bracketRankingBaseCash_array);
            }
            if(this.leagueCashMultiplier != null)
            {
                DatabaseArray leagueCashMultiplier_array = new DatabaseArray();
                for(int i_leagueCashMultiplier = 0 ; i_leagueCashMultiplier < this.leagueCashMultiplier.Length ; i_leagueCashMultiplier++)
                {
                    leagueCashMultiplier_array.Set(i_leagueCashMultiplier, this.leagueCashMultiplier[i_leagueCashMultiplier]);
                }
                dbObj.Set("leagueCashMultiplier", leagueCashMultiplier_array);
            }
            if(this.bracketDiamondReward != null)
            {
                DatabaseArray bracketDiamondReward_array = new DatabaseArray();
                for(int i_bracketDiamondReward = 0 ; i_bracketDiamondReward < this.bracketDiamondReward.Length ; i_bracketDiamondReward++)
                {
                    bracketDiamondReward_array.Set(i_bracketDiamondReward, this.bracketDiamondReward[i_bracketDiamondReward]);
                }
                dbObj.Set("bracketDiamondReward", bracketDiamondReward_array);
            }
            if(this.bracketCashMultiplier != null)
            {
                DatabaseArray bracketCashMultiplier_array = new DatabaseArray();
                for(int i_bracketCashMultiplier = 0 ; i_bracketCashMultiplier < this.bracketCashMultiplier.Length ; i_bracketCashMultiplier++)
                {
                    bracketCashMultiplier_array.Set(i_bracketCashMultiplier, this.bracketCashMultiplier[i_bracketCashMultiplier]);
                }
                dbObj.Set("bracketCashMultiplier", bracketCashMultiplier_array);
            }
            if(this.highScoreCashMultiplier != null)
            {
                DatabaseArray highScoreCashMultiplier_array = new DatabaseArray();
                for(int i_highScoreCashMultiplier = 0 ; i_highScoreCashMultiplier < this.highScoreCashMultiplier.Length ; i_highScoreCashMultiplier++)
                {
                    highScoreCashMultiplier_array.Set(i_highScoreCashMultiplier, this.highScoreCashMultiplier[i_highScoreCashMultiplier]);
                }
                dbObj.Set("highScoreCashMultiplier", highScoreCashMultiplier_array);
            }
            dbObj.Set("maxDaysToComputeRewards", this.maxDaysToComputeRewards);
            dbObj.Set("freeDailyTickets", this.freeDailyTickets);
            if(this.currentVersionId != null)
            {
                dbObj.Set("currentVersionId", this.currentVersionId);
            }
            if(this.androidVersionId != null)
            {
                dbObj.Set("androidVersionId", this.androidVersionId);
            }
            dbObj.Set("startingCoins", this.startingCoins);
            dbObj.Set("maxGamesUserCanCreate", this.maxGamesUserCanCreate);
            dbObj.Set("dailyRewardsTimeoutSeconds", this.dailyRewardsTimeoutSeconds);
            dbObj.Set("matchMakingKeepAliveTime", this.matchMakingKeepAliveTime);
            dbObj.Set("friendsGameKeepAliveTime", this.friendsGameKeepAliveTime);
            dbObj.Set("gameOverListSize", this.gameOverListSize);
            dbObj.Set("gameOverLifeTimeInDays", this.gameOverLifeTimeInDays);
            dbObj.Set("maxConcurrentGames", this.maxConcurrentGames);
            dbObj.Set("maxGamesPerOpponent", this.maxGamesPerOpponent);
            dbObj.Set("totalTimeForThinkingInDays", this.totalTimeForThinkingInDays);
            if(this.defaultItems != null)
            {
                DatabaseArray defaultItems_array = new DatabaseArray();
                for(int i_defaultItems = 0 ; i_defaultItems < this.defaultItems.Length ; i_defaultItems++)
                {
                    defaultItems_array.Set(i_defaultItems, this.defaultItems[i_defaultItems]);
                }
                dbObj.Set("defaultItems", defaultItems_array);
            }
        }

        protected override void WriteToBytes(System.IO.BinaryWriter bw)
		{
            bw.Write(this.collectibleRules != null);
            if(this.collectibleRules != null)
            {
                Int32 totalMinimumGroupCount = this.collectibleRules.totalMinimumGroupCount;
                bw.Write(totalMinimumGroupCount);
                Int32 totalMaximumGroupCount = this.collectibleRules.totalMaximumGroupCount;
                bw.Write(totalMaximumGroupCount);
                Int32 maximumGroupCollectibleCount = this.collectibleRules.maximumGroupCollectibleCount;
                bw.Write(maximumGroupCollectibleCount);
                if(this.collectibleRules.perTypeRules != null && this.collectibleRules.perTypeRules.Length <= 32767)
                {
                    bw.Write((Int16)this.collectibleRules.perTypeRules.Length);
                    for(int i_perTypeRules = 0 ; i_perTypeRules < this.collectibleRules.perTypeRules.Length ; i_perTypeRules++)
                    {
                        bw.Write(this.collectibleRules.perTypeRules[i_perTypeRules] != null);
                        if(this.collectibleRules.perTypeRules[i_perTypeRules] != null)
                        {
                            Int32 type_perTypeRules = (Int32)this.collectibleRules.perTypeRules[i_perTypeRules].type;
                            bw.Write(type_perTypeRules);
                            Int32 minimumGroupCount_perTypeRules = this.collectibleRules.perTypeRules[i_perTypeRules].minimumGroupCount;
                            bw.Write(minimumGroupCount_perTypeRules);
                            Int32 maximumGroupCount_perTypeRules = this.collectibleRules.perTypeRules[i_perTypeRules].maximumGroupCount;
                            bw.Write(maximumGroupCount_perTypeRules);
                            Int32 diamondValue_perTypeRules = this.collectibleRules.perTypeRules[i_perTypeRules].diamondValue;
                            bw.Write(diamondValue_perTypeRules);
                            Int32 singleCollectibleScore_perTypeRules = this.collectibleRules.perTypeRules[i_perTypeRules].singleCollectibleScore;
                            bw.Write(singleCollectibleScore_perTypeRules);
                            if(this.collectibleRules.perTypeRules[i_perTypeRules].wholeSetScoreArray != null && this.collectibleRules.perTypeRules[i_perTypeRules].wholeSetScoreArray.Length <= 32767)
                            {
                                bw.Write((Int16)this.collectibleRules.perTypeRules[i_perTypeRules].wholeSetScoreArray.Length);
                                for(int i_wholeSetScoreArray = 0 ; i_wholeSetScoreArray < this.collectibleRules.perTypeRules[i_perTypeRules].wholeSetScoreArray.Length ; i_wholeSetScoreArray++)
                                {
                                    Int32 wholeSetScoreArray = this.collectibleRules.perTypeRules[i_perTypeRules].wholeSetScoreArray[i_wholeSetScoreArray];
                                    bw.Write(wholeSetScoreArray);
                                }
                            }
                            else
                            {
                                bw.Write((Int16)(-1));
                            }
                            if(this.collectibleRules.perTypeRules[i_perTypeRules].allInOneBonusArray != null && this.collectibleRules.perTypeRules[i_perTypeRules].allInOneBonusArray.Length <= 32767)
                            {
                                bw.Write((Int16)this.collectibleRules.perTypeRules[i_perTypeRules].allInOneBonusArray.Length);
                                for(int i_allInOneBonusArray = 0 ; i_allInOneBonusArray < this.collectibleRules.perTypeRules[i_perTypeRules].allInOneBonusArray.Length ; i_allInOneBonusArray++)
                                {
                                    Int32 allInOneBonusArray = this.collectibleRules.perTypeRules[i_perTypeRules].allInOneBonusArray[i_allInOneBonusArray];
                                    bw.Write(allInOneBonusArray);
                                }
                            }
                            else
                            {
                                bw.Write((Int16)(-1));
                            }
                        }
                    }
                }
                else
                {
                    bw.Write((Int16)(-1));
                }
            }
            bw.Write(this.genericRewardNotification != null);
            if(this.genericRewardNotification != null)
            {
                bw.Write(this.genericRewardNotification.basicMessage != null);
                if(this.genericRewardNotification.basicMessage != null)
                {
                    bw.Write(this.genericRewardNotification.basicMessage);
                }
                bw.Write(this.genericRewardNotification.richTitle != null);
                if(this.genericRewardNotification.richTitle != null)
                {
                    bw.Write(this.genericRewardNotification.richTitle);
                }
                bw.Write(this.genericRewardNotification.richMessage != null);
                if(this.genericRewardNotification.richMessage != null)
                {
                    bw.Write(this.genericRewardNotification.richMessage);
                }
                bw.Write(this.genericRewardNotification.richContentType != null);
                if(this.genericRewardNotification.richContentType != null)
                {
                    bw.Write(this.genericRewardNotification.richContentType);
                }
                bw.Write(this.genericRewardNotification.richIcon != null);
                if(this.genericRewardNotification.richIcon != null)
                {
                    bw.Write(this.genericRewardNotification.richIcon);
                }
            }
            bw.Write(this.topScoreRewardNotification != null);
            if(this.topScoreRewardNotification != null)
            {
                bw.Write(this.topScoreRewardNotification.basicMessage != null);
                if(this.topScoreRewardNotification.basicMessage != null)
                {
                    bw.Write(this.topScoreRewardNotification.basicMessage);
                }
                bw.Write(this.topScoreRewardNotification.richTitle != null);
                if(this.topScoreRewardNotification.richTitle != null)
                {
                    bw.Write(this.topScoreRewardNotification.richTitle);
                }
                bw.Write(this.topScoreRewardNotification.richMessage != null);
                if(this.topScoreRewardNotification.richMessage != null)
                {
                    bw.Write(this.topScoreRewardNotification.richMessage);
                }
                bw.Write(this.topScoreRewardNotification.richContentType != null);
                if(this.topScoreRewardNotification.richContentType != null)
                {
                    bw.Write(this.topScoreRewardNotification.richContentType);
                }
                bw.Write(this.topScoreRewardNotification.richIcon != null);
                if(this.topScoreRewardNotification.richIcon != null)
                {
                    bw.Write(this.topScoreRewardNotification.richIcon);
                }
            }
            Int32 initialNativeStatValue = this.initialNativeStatValue;
            bw.Write(initialNativeStatValue);
            Int32 initialTrickSlotCount = this.initialTrickSlotCount;
            bw.Write(initialTrickSlotCount);
            Int32 maxTrickSlotCount = this.maxTrickSlotCount;
            bw.Write(maxTrickSlotCount);
            Int32 initialBuffSlotCount = this.initialBuffSlotCount;
            bw.Write(initialBuffSlotCount);
            Int32 maxBuffSlotCount = this.maxBuffSlotCount;
            bw.Write(maxBuffSlotCount);
            Int32 statPointsPerLevel = this.statPointsPerLevel;
            bw.Write(statPointsPerLevel);
            if(this.experienceToLevel != null && this.experienceToLevel.Length <= 32767)
            {
                bw.Write((Int16)this.experienceToLevel.Length);
                for(int i_experienceToLevel = 0 ; i_experienceToLevel < this.experienceToLevel.Length ; i_experienceToLevel++)
                {
                    Int32 experienceToLevel = this.experienceToLevel[i_experienceToLevel];
                    bw.Write(experienceToLevel);
                }
            }
            else
            {
                bw.Write((Int16)(-1));
            }
            if(this.baseExperience != null && this.baseExperience.Length <= 32767)
            {
                bw.Write((Int16)this.baseExperience.Length);
                for(int i_baseExperience = 0 ; i_baseExperience < this.baseExperience.Length ; i_baseExperience++)
                {
                    Int32 baseExperience = this.baseExperience[i_baseExperience];
                    bw.Write(baseExperience);
                }
            }
            else
            {
                bw.Write((Int16)(-1));
            }
            if(this.baseCash != null && this.baseCash.Length <= 32767)
            {
                bw.Write((Int16)this.baseCash.Length);
                for(int i_baseCash = 0 ; i_baseCash < this.baseCash.Length ; i_baseCash++)
                {
                    Int32 baseCash = this.baseCash[i_baseCash];
                    bw.Write(baseCash);
                }
            }
            else
            {
                bw.Write((Int16)(-1));
            }
            Int32 maxTricksPerRun = this.maxTricksPerRun;
            bw.Write(maxTricksPerRun);
            Single trickMultiplier = this.trickMultiplier;
            bw.Write(trickMultiplier);
            if(this.trickSlotUnlockLevels != null && this.trickSlotUnlockLevels.Length <= 32767)
            {
                bw.Write((Int16)this.trickSlotUnlockLevels.Length);
                for(int i_trickSlotUnlockLevels = 0 ; i_trickSlotUnlockLevels < this.trickSlotUnlockLevels.Length ; i_trickSlotUnlockLevels++)
                {
                    Int32 trickSlotUnlockLevels = this.trickSlotUnlockLevels[i_trickSlotUnlockLevels];
                    bw.Write(trickSlotUnlockLevels);
                }
            }
            else
            {
                bw.Write((Int16)(-1));
            }
            if(this.buffSlotUnlockLevels != null && this.buffSlotUnlockLevels.Length <= 32767)
            {
                bw.Write((Int16)this.buffSlotUnlockLevels.Length);
                for(int i_buffSlotUnlockLevels = 0 ; i_buffSlotUnlockLevels < this.buffSlotUnlockLevels.Length ; i_buffSlotUnlockLevels++)
                {
                    Int32 buffSlotUnlockLevels = this.buffSlotUnlockLevels[i_buffSlotUnlockLevels];
                    bw.Write(buffSlotUnlockLevels);
                }
            }
            else
            {
                bw.Write((Int16)(-1));
            }
            Single collectibleMultiplier = this.collectibleMultiplier;
            bw.Write(collectibleMultiplier);
            if(this.proDiamonds != null && this.proDiamonds.Length <= 32767)
            {
                bw.Write((Int16)this.proDiamonds.Length);
                for(int i_proDiamonds = 0 ; i_proDiamonds < this.proDiamonds.Length ; i_proDiamonds++)
                {
                    Int32 proDiamonds = this.proDiamonds[i_proDiamonds];
                    bw.Write(proDiamonds);
                }
            }
            else
            {
                bw.Write((Int16)(-1));
            }
            Double startingElo = this.startingElo;
            bw.Write(startingElo);
            Double minimumElo = this.minimumElo;
            bw.Write(minimumElo);
            Double maximumElo = this.maximumElo;
            bw.Write(maximumElo);
            Double eloSortVariance = this.eloSortVariance;
            bw.Write(eloSortVariance);
            Int32 competitorsPerBracket = this.competitorsPerBracket;
            bw.Write(competitorsPerBracket);
            Int32 friendLimit = this.friendLimit;
            bw.Write(friendLimit);
            Int32 maxFriendsPerBracket = this.maxFriendsPerBracket;
            bw.Write(maxFriendsPerBracket);
            Double maxCompetitorEloDifference = this.maxCompetitorEloDifference;
            bw.Write(maxCompetitorEloDifference);
            Double maxFriendEloDifference = this.maxFriendEloDifference;
            bw.Write(maxFriendEloDifference);
            if(this.defaultLeagueBoundaries != null && this.defaultLeagueBoundaries.Length <= 32767)
            {
                bw.Write((Int16)this.defaultLeagueBoundaries.Length);
                for(int i_defaultLeagueBoundaries = 0 ; i_defaultLeagueBoundaries < this.defaultLeagueBoundaries.Length ; i_defaultLeagueBoundaries++)
                {
                    Single defaultLeagueBoundaries = this.defaultLeagueBoundaries[i_defaultLeagueBoundaries];
                    bw.Write(defaultLeagueBoundaries);
                }
            }
            else
            {
                bw.Write((Int16)(-1));
            }
            if(this.bracketRankingBaseCash != null && this.bracketRankingBaseCash.Length <= 32767)
            {
                bw.Write((Int16)this.bracketRankingBaseCash.Length);
                for(int i_bracketRankingBaseCash = 0 ; i_bracketRankingBaseCash < this.bracketRankingBaseCash.Length ; i_bracketRankingBaseCash++)
                {
                    Int32 bracketRankingBaseCash = this.bracketRankingBaseCash[i_bracketRankingBaseCash];
                    bw.Write(bracketRankingBaseCash);
                }
            }
            else
            {
                bw.Write((Int16)(-1));
            }
            if(this.leagueCashMultiplier != null && this.leagueCashMultiplier.Length <= 32767)
            {
                bw.Write((Int16)this.leagueCashMultiplier.Length);
                for(int i_leagueCashMultiplier = 0 ; i_leagueCashMultiplier < this.leagueCashMultiplier.Length ; i_leagueCashMultiplier++)
                {
                    Single leagueCashMultiplier = this.leagueCashMultiplier[i_leagueCashMultiplier];
                    bw.Write(leagueCashMultiplier);
                }
            }
            else
            {
                bw.Write((Int16)(-1));
            }
            if(this.bracketDiamondReward != null && this.bracketDiamondReward.Length <= 32767)
            {
                bw.Write((Int16)this.bracketDiamondReward.Length);
                for(int i_bracketDiamondReward = 0 ; i_bracketDiamondReward < this.bracketDiamondReward.Length ; i_bracketDiamondReward++)
                {
                    Int32 bracketDiamondReward = this.bracketDiamondReward[i_bracketDiamondReward];
                    bw.Write(bracketDiamondReward);
                }
            }
            else
            {
                bw.Write((Int16)(-1));
            }
            if(this.bracketCashMultiplier != null && this.bracketCashMultiplier.Length <= 32767)
            {
                bw.Write((Int16)this.bracketCashMultiplier.Length);
                for(int i_bracketCashMultiplier = 0 ; i_bracketCashMultiplier < this.bracketCashMultiplier.Length ; i_bracketCashMultiplier++)
                {
                    Single bracketCashMultiplier = this.bracketCashMultiplier[i_bracketCashMultiplier];
                    bw.Write(bracketCashMultiplier);
                }
            }
            else
            {
                bw.Write((Int16)(-1));
            }
            if(this.highScoreCashMultiplier != null && this.highScoreCashMultiplier.Length <= 32767)
            {
                bw.Write((Int16)this.highScoreCashMultiplier.Length);
                for(int i_highScoreCashMultiplier = 0 ; i_highScoreCashMultiplier < this.highScoreCashMultiplier.Length ; i_highScoreCashMultiplier++)
                {
                    Single highScoreCashMultiplier = this.highScoreCashMultiplier[i_highScoreCashMultiplier];
                    bw.Write(highScoreCashMultiplier);
                }
            }
            else
            {
                bw.Write((Int16)(-1));
            }
            Int32 maxDaysToComputeRewards = this.maxDaysToComputeRewards;
            bw.Write(maxDaysToComputeRewards);
            Int32 freeDailyTickets = this.freeDailyTickets;
            bw.Write(freeDailyTickets);
            bw.Write(this.currentVersionId != null);
            if(this.currentVersionId != null)
            {
                bw.Write(this.currentVersionId);
            }
            bw.Write(this.androidVersionId != null);
            if(this.androidVersionId != null)
            {
                bw.Write(this.androidVersionId);
            }
            Int32 startingCoins = this.startingCoins;
            bw.Write(startingCoins);
            Int32 maxGamesUserCanCreate = this.maxGamesUserCanCreate;
            bw.Write(maxGamesUserCanCreate);
            Int32 dailyRewardsTimeoutSeconds = this.dailyRewardsTimeoutSeconds;
            bw.Write(dailyRewardsTimeoutSeconds);
            Int32 matchMakingKeepAliveTime = this.matchMakingKeepAliveTime;
            bw.Write(matchMakingKeepAliveTime);
            Int32 friendsGameKeepAliveTime = this.friendsGameKeepAliveTime;
            bw.Write(friendsGameKeepAliveTime);
            Int32 gameOverListSize = this.gameOverListSize;
            bw.Write(gameOverListSize);
            Int32 gameOverLifeTimeInDays = this.gameOverLifeTimeInDays;
            bw.Write(gameOverLifeTimeInDays);
            Int32 maxConcurrentGames = this.maxConcurrentGames;
            bw.Write(maxConcurrentGames);
            Int32 maxGamesPerOpponent = this.maxGamesPerOpponent;
            bw.Write(maxGamesPerOpponent);
            Single totalTimeForThinkingInDays = this.totalTimeForThinkingInDays;
            bw.Write(totalTimeForThinkingInDays);
            if(this.defaultItems != null && this.defaultItems.Length <= 32767)
            {
                bw.Write((Int16)this.defaultItems.Length);
                for(int i_defaultItems = 0 ; i_defaultItems < this.defaultItems.Length ; i_defaultItems++)
                {
                    Int32 defaultItems = this.defaultItems[i_defaultItems];
                    bw.Write(defaultItems);
                }
            }
            else
            {
                bw.Write((Int16)(-1));
            }
        }

        protected override void ReadFromBytes(System.IO.BinaryReader br)
		{
            if(br.ReadBoolean())
            {
                this.collectibleRules = new CollectibleScoringAndGenerationRules();
                this.collectibleRules.totalMinimumGroupCount = (Int32)br.ReadInt32( );
                this.collectibleRules.totalMaximumGroupCount = (Int32)br.ReadInt32( );
                this.collectibleRules.maximumGroupCollectibleCount = (Int32)br.ReadInt32( );
                Int16 plength_perTypeRules = br.ReadInt16();
                if(plength_perTypeRules >= 0)
                {
                    this.collectibleRules.perTypeRules = new PerTypeCollectibleRules[plength_perTypeRules];
                    for(int i_perTypeRules = 0 ; i_perTypeRules < plength_perTypeRules ; i_perTypeRules++)
                    {
                        if(br.ReadBoolean())
                        {
                            this.collectibleRules.perTypeRules[i_perTypeRules] = new PerTypeCollectibleRules();
                            this.collectibleRules.perTypeRules[i_perTypeRules].type = (CollectibleType)br.ReadInt32( );
                            this.collectibleRules.perTypeRules[i_perTypeRules].minimumGroupCount = (Int32)br.ReadInt32( );
                            this.collectibleRules.perTypeRules[i_perTypeRules].maximumGroupCount = (Int32)br.ReadInt32( );
                            this.collectibleRules.perTypeRules[i_perTypeRules].diamondValue = (Int32)br.ReadInt32( );
                            this.collectibleRules.perTypeRules[i_perTypeRules].singleCollectibleScore = (Int32)br.ReadInt32( );
                            Int16 plength_wholeSetScoreArray = br.ReadInt16();
                            if(plength_wholeSetScoreArray >= 0)
                            {
                                this.collectibleRules.perTypeRules[i_perTypeRules].wholeSetScoreArray = new Int32[plength_wholeSetScoreArray];
                                for(int i_wholeSetScoreArray = 0 ; i_wholeSetScoreArray < plength_wholeSetScoreArray ; i_wholeSetScoreArray++)
                                {
                                    this.collectibleRules.perTypeRules[i_perTypeRules].wholeSetScoreArray[i_wholeSetScoreArray] = (Int32)br.ReadInt32( );
                                }
                            }
                            else
                            {
                                this.collectibleRules.perTypeRules[i_perTypeRules].wholeSetScoreArray = null;
                            }
                            Int16 plength_allInOneBonusArray = br.ReadInt16();
                            if(plength_allInOneBonusArray >= 0)
                            {
                                this.collectibleRules.perTypeRules[i_perTypeRules].allInOneBonusArray = new Int32[plength_allInOneBonusArray];
                                for(int i_allInOneBonusArray = 0 ; i_allInOneBonusArray < plength_allInOneBonusArray ; i_allInOneBonusArray++)
                                {
                                    this.collectibleRules.perTypeRules[i_perTypeRules].allInOneBonusArray[i_allInOneBonusArray] = (Int32)br.ReadInt32( );
                                }
                            }
                            else
                            {
                                this.collectibleRules.perTypeRules[i_perTypeRules].allInOneBonusArray = null;
                            }
                        }
                        else
                        {
                            this.collectibleRules.perTypeRules[i_perTypeRules] = null;
                        }
                    }
                }
                else
                {
                    this.collectibleRules.perTypeRules = null;
                }
            }
            else
            {
                this.collectibleRules = null;
            }
            if(br.ReadBoolean())
            {
                this.genericRewardNotification = new PushNotification();
                if(br.ReadBoolean())
                {
                    this.genericRewardNotification.basicMessage = (String)br.ReadString( );
                }
                else
                {
                    this.genericRewardNotification.basicMessage = null;
                }
                if(br.ReadBoolean())
                {
                    this.genericRewardNotification.richTitle = (String)br.ReadString( );
                }
                else
                {
                    this.genericRewardNotification.richTitle = null;
                }
                if(br.ReadBoolean())
                {
                    this.genericRewardNotification.richMessage = (String)br.ReadString( );
                }
                else
                {
                    this.genericRewardNotification.richMessage = null;
                }
                if(br.ReadBoolean())
                {
                    this.genericRewardNotification.richContentType = (String)br.ReadString( );
                }
                else
                {
                    this.genericRewardNotification.richContentType = null;
                }
                if(br.ReadBoolean())
                {
                    this.genericRewardNotification.richIcon = (String)br.ReadString( );
                }
                else
                {
                    this.genericRewardNotification.richIcon = null;
                }
            }
            else
            {
                this.genericRewardNotification = null;
            }
            if(br.ReadBoolean())
            {
                this.topScoreRewardNotification = new PushNotification();
                if(br.ReadBoolean())
                {
                    this.topScoreRewardNotification.basicMessage = (String)br.ReadString( );
                }
                else
                {
                    this.topScoreRewardNotification.basicMessage = null;
                }
                if(br.ReadBoolean())
                {
                    this.topScoreRewardNotification.richTitle = (String)br.ReadString( );
                }
                else
                {
                    this.topScoreRewardNotification.richTitle = null;
                }
                if(br.ReadBoolean())
                {
                    this.topScoreRewardNotification.richMessage = (String)br.ReadString( );
                }
                else
                {
                    this.topScoreRewardNotification.richMessage = null;
                }
                if(br.ReadBoolean())
                {
                    this.topScoreRewardNotification.richContentType = (String)br.ReadString( );
                }
                else
                {
                    this.topScoreRewardNotification.richContentType = null;
                }
                if(br.ReadBoolean())
                {
                    this.topScoreRewardNotification.richIcon = (String)br.ReadString( );
                }
                else
                {
                    this.topScoreRewardNotification.richIcon = null;
                }
            }
            else
            {
                this.topScoreRewardNotification = null;
            }
            this.initialNativeStatValue = (Int32)br.ReadInt32( );
            this.initialTrickSlotCount = (Int32)br.ReadInt32( );
            this.maxTrickSlotCount = (Int32)br.ReadInt32( );
            this.initialBuffSlotCount = (Int32)br.ReadInt32( );
            this.maxBuffSlotCount = (Int32)br.ReadInt32( );
            this.statPointsPerLevel = (Int32)br.ReadInt32( );
            Int16 pLength_experienceToLevel = br.ReadInt16();
            if(pLength_experienceToLevel >= 0)
            {
                this.experienceToLevel = new Int32[pLength_experienceToLevel];
                for(int i_experienceToLevel = 0 ; i_experienceToLevel < pLength_experienceToLevel; i_experienceToLevel++)
                {
                    this.experienceToLevel[i_experienceToLevel] = (Int32)br.ReadInt32( );
                }
            }
            else
            {
                this.experienceToLevel = null;
            }
            Int16 pLength_baseExperience = br.ReadInt16();
            if(pLength_baseExperience >= 0)
            {
                this.baseExperience = new Int32[pLength_baseExperience];
                for(int i_baseExperience = 0 ; i_baseExperience < pLength_baseExperience; i_baseExperience++)
                {
                    this.baseExperience[i_baseExperience] = (Int32)br.ReadInt32( );
                }
            }
            else
            {
                this.baseExperience = null;
            }
            Int16 pLength_baseCash = br.ReadInt16();
            if(pLength_baseCash >= 0)
            {
                this.baseCash = new Int32[pLength_baseCash];
                for(int i_baseCash = 0 ; i_baseCash < pLength_baseCash; i_baseCash++)
                {
                    this.baseCash[i_baseCash] = (Int32)br.ReadInt32( );
                }
            }
            else
            {
                this.baseCash = null;
            }
            this.maxTricksPerRun = (Int32)br.ReadInt32( );
            this.trickMultiplier = (Single)br.ReadSingle( );
            Int16 pLength_trickSlotUnlockLevels = br.ReadInt16();
            if(pLength_trickSlotUnlockLevels >= 0)
            {
                this.trickSlotUnlockLevels = new Int32[pLength_trickSlotUnlockLevels];
                for(int i_trickSlotUnlockLevels = 0 ; i_trickSlotUnlockLevels < pLength_trickSlotUnlockLevels; i_trickSlotUnlockLevels++)
                {
                    this.trickSlotUnlockLevels[i_trickSlotUnlockLevels] = (Int32)br.ReadInt32( );
                }
            }
            else
            {
                this.trickSlotUnlockLevels = null;
            }
            Int16 pLength_buffSlotUnlockLevels = br.ReadInt16();
            if(pLength_buffSlotUnlockLevels >= 0)
            {
                this.buffSlotUnlockLevels = new Int32[pLength_buffSlotUnlockLevels];
                for(int i_buffSlotUnlockLevels = 0 ; i_buffSlotUnlockLevels < pLength_buffSlotUnlockLevels; i_buffSlotUnlockLevels++)
                {
                    this.buffSlotUnlockLevels[i_buffSlotUnlockLevels] = (Int32)br.ReadInt32( );
                }
            }
            else
            {
                this.buffSlotUnlockLevels = null;
            }
            this.collectibleMultiplier = (Single)br.ReadSingle( );
            Int16 pLength_proDiamonds = br.ReadInt16();
            if(pLength_proDiamonds >= 0)
            {
                this.proDiamonds = new Int32[pLength_proDiamonds];
                for(int i_proDiamonds = 0 ; i_proDiamonds < pLength_proDiamonds; i_proDiamonds++)
                {
                    this.proDiamonds[i_proDiamonds] = (Int32)br.ReadInt32( );
                }
            }
            else
            {
                this.proDiamonds = null;
            }
            this.startingElo = (Double)br.ReadDouble( );
            this.minimumElo = (Double)br.ReadDouble( );
            this.maximumElo = (Double)br.ReadDouble( );
            this.eloSortVariance = (Double)br.ReadDouble( );
            this.competitorsPerBracket = (Int32)br.ReadInt32( );
            this.friendLimit = (Int32)br.ReadInt32( );
            this.maxFriendsPerBracket = (Int32)br.ReadInt32( );
            this.maxCompetitorEloDifference = (Double)br.ReadDouble( );
            this.maxFriendEloDifference = (Double)br.ReadDouble( );
            Int16 pLength_defaultLeagueBoundaries = br.ReadInt16();
            if(pLength_defaultLeagueBoundaries >= 0)
            {
                this.defaultLeagueBoundaries = new Single[pLength_defaultLeagueBoundaries];
                for(int i_defaultLeagueBoundaries = 0 ; i_defaultLeagueBoundaries < pLength_defaultLeagueBoundaries; i_defaultLeagueBoundaries++)
                {
                    this.defaultLeagueBoundaries[i_defaultLeagueBoundaries] = (Single)br.ReadSingle( );
                }
            }
            else
            {
                this.defaultLeagueBoundaries = null;
            }
            Int16 pLength_bracketRankingBaseCash = br.ReadInt16();
            if(pLength_bracketRankingBaseCash >= 0)
            {
                this.bracketRankingBaseCash = new Int32[pLength_bracketRankingBaseCash];
                for(int i_bracketRankingBaseCash = 0 ; i_bracketRankingBaseCash < pLength_bracketRankingBaseCash; i_bracketRankingBaseCash++)
                {
                    this.bracketRankingBaseCash[i_bracketRankingBaseCash] = (Int32)br.ReadInt32( );
                }
            }
            else
            {
                this.bracketRankingBaseCash = null;
            }
            Int16 pLength_leagueCashMultiplier = br.ReadInt16();
            if(pLength_leagueCashMultiplier >= 0)
            {
                this.leagueCashMultiplier = new Single[pLength_leagueCashMultiplier];
                for(int i_leagueCashMultiplier = 0 ; i_leagueCashMultiplier < pLength_leagueCashMultiplier; i_leagueCashMultiplier++)
                {
                    this.leagueCashMultiplier[i_leagueCashMultiplier] = (Single)br.ReadSingle( );
                }
            }
            else
            {
                this.leagueCashMultiplier = null;
            }
            Int16 pLength_bracketDiamondReward = br.ReadInt16();
            if(pLength_bracketDiamondReward >= 0)
            {
                this.bracketDiamondReward = new Int32[pLength_bracketDiamondReward];
                for(int i_bracketDiamondReward = 0 ; i_bracketDiamondReward < pLength_bracketDiamondReward; i_bracketDiamondReward++)
                {
                    this.bracketDiamondReward[i_bracketDiamondReward] = (Int32)br.ReadInt32( );
                }
            }
            else
            {
                this.bracketDiamondReward = null;
            }
            Int16 pLength_bracketCashMultiplier = br.ReadInt16();
            if(pLength_bracketCashMultiplier >= 0)
            {
                this.bracketCashMultiplier = new Single[pLength_bracketCashMultiplier];
                for(int i_bracketCashMultiplier = 0 ; i_bracketCashMultiplier < pLength_bracketCashMultiplier; i_bracketCashMultiplier++)
                {
                    this.bracketCashMultiplier[i_bracketCashMultiplier] = (Single)br.ReadSingle( );
                }
            }
            else
            {
                this.bracketCashMultiplier = null;
            }
            Int16 pLength_highScoreCashMultiplier = br.ReadInt16();
            if(pLength_highScoreCashMultiplier >= 0)
            {
                this.highScoreCashMultiplier = new Single[pLength_highScoreCashMultiplier];
                for(int i_highScoreCashMultiplier = 0 ; i_highScoreCashMultiplier < pLength_highScoreCashMultiplier; i_highScoreCashMultiplier++)
                {
                    this.highScoreCashMultiplier[i_highScoreCashMultiplier] = (Single)br.ReadSingle( );
                }
            }
            else
            {
                this.highScoreCashMultiplier = null;
            }
            this.maxDaysToComputeRewards = (Int32)br.ReadInt32( );
            this.freeDailyTickets = (Int32)br.ReadInt32( );
            if(br.ReadBoolean())
            {
                this.currentVersionId = (String)br.ReadString( );
            }
            else
            {
                this.currentVersionId = null;
            }
            if(br.ReadBoolean())
            {
                this.androidVersionId = (String)br.ReadString( );
            }
            else
            {
                this.androidVersionId = null;
            }
            this.startingCoins = (Int32)br.ReadInt32( );
            this.maxGamesUserCanCreate = (Int32)br.ReadInt32( );
            this.dailyRewardsTimeoutSeconds = (Int32)br.ReadInt32( );
            this.matchMakingKeepAliveTime = (Int32)br.ReadInt32( );
            this.friendsGameKeepAliveTime = (Int32)br.ReadInt32( );
            this.gameOverListSize = (Int32)br.ReadInt32( );
            this.gameOverLifeTimeInDays = (Int32)br.ReadInt32( );
            this.maxConcurrentGames = (Int32)br.ReadInt32( );
            this.maxGamesPerOpponent = (Int32)br.ReadInt32( );
            this.totalTimeForThinkingInDays = (Single)br.ReadSingle( );
            Int16 pLength_defaultItems = br.ReadInt16();
            if(pLength_defaultItems >= 0)
            {
                this.defaultItems = new Int32[pLength_defaultItems];
                for(int i_defaultItems = 0 ; i_defaultItems < pLength_defaultItems; i_defaultItems++)
                {
                    this.defaultItems[i_defaultItems] = (Int32)br.ReadInt32( );
                }
            }
            else
            {
                this.defaultItems = null;
            }
        }
	}
}
