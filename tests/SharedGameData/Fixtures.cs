using System;
using PlayerIOClient;
using SharedGameData;

namespace SharedGameDataTests
{
    // Builds what the game would have received from the server
    static class Fixtures
    {
        public static VaultItem Item(string key, params (Stat stat, float value)[] boosts)
        {
            VaultItem item = new VaultItem(key);
            DatabaseArray stats = new DatabaseArray();
            for (int i = 0; i < boosts.Length; i++)
            {
                DatabaseObject boost = new DatabaseObject();
                boost.Set("stat", (int)boosts[i].stat);
                boost.Set("value", boosts[i].value);
                stats.Set(i, boost);
            }
            item.Set("stats", stats);
            return item;
        }

        public static PayVault Vault(params VaultItem[] items)
        {
            PayVault vault = new PayVault();
            vault.Items = items;
            return vault;
        }

        public static GameSettingsServerData Settings()
        {
            GameSettingsServerData settings = new GameSettingsServerData();
            settings.experienceToLevel = new[] { 0, 100, 300, 600 };
            settings.baseExperience = new[] { 10, 20, 30 };
            settings.baseCash = new[] { 50, 60, 70 };
            settings.defaultLeagueBoundaries = new[] { 1000f, 1500f, 2000f };
            settings.maxTricksPerRun = 2;
            settings.trickMultiplier = 0.01f;
            settings.collectibleMultiplier = 0.0625f;
            settings.proDiamonds = new[] { 5, 3, 2 };
            settings.collectibleRules = new CollectibleScoringAndGenerationRules();
            settings.collectibleRules.totalMaximumGroupCount = 10;
            settings.collectibleRules.perTypeRules = new[]
            {
                new PerTypeCollectibleRules { type = CollectibleType.Green, singleCollectibleScore = 10, diamondValue = 1, wholeSetScoreArray = new[] { 0, 0, 30 }, minimumGroupCount = 2, maximumGroupCount = 2 },
                new PerTypeCollectibleRules { type = CollectibleType.Blue, singleCollectibleScore = 20, diamondValue = 2, minimumGroupCount = 1, maximumGroupCount = 1 },
            };
            return settings;
        }
    }
}
