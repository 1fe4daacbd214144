using System;
using System.Collections.Generic;
using SharedGameData;
using Xunit;

namespace SharedGameDataTests
{
    public class RaceRewardsTests
    {
        [Fact]
        public void CompetitionRunEarnsExperienceAndTrickCashWithEquipmentBonuses()
        {
            SecureProfileData profile = new SecureProfileData();
            profile.xp = 90;
            profile.cash = 500;
            profile.SetEquipment(SkinSlot.Hat, 7);
            CompetitionData run = new CompetitionData();
            run.raceTime = TimeSpan.FromSeconds(95);
            run.jumpPoints = new List<int> { 100, 200, 300 };

            RaceCalculator calculator = new RaceCalculator(run, profile,
                Fixtures.Vault(Fixtures.Item("7", (Stat.ExperienceGainRate, 50f), (Stat.MoneyGainRate, 20f))), Fixtures.Settings());

            Assert.Equal(5, calculator.EquipmentBonusExperience);
            Assert.Equal(15, calculator.TotalExperience);
            Assert.Equal(1, calculator.OldLevel);
            Assert.Equal(2, calculator.NewLevel);
            Assert.Equal(200, calculator.TrickCash); // the best two of three jumps' worth
            Assert.Equal(40, calculator.EquipmentBonusCash);
            Assert.Equal(240, calculator.TotalCash);
            Assert.Equal(0, calculator.TotalDiamonds);
            Assert.Equal(TimeSpan.FromSeconds(95), calculator.RaceTime);
            Assert.Equal(500, calculator.OldCash);
        }

        [Fact]
        public void PracticeRunEarnsCollectibleCashPerKindAndDiamondsForCollectiblesAndPros()
        {
            GameSettingsServerData settings = Fixtures.Settings();
            DateTime day = new DateTime(2015, 3, 1);
            SingleRunCollectibleData run = new SingleRunCollectibleData();
            run.AddEmptyGroup(1, CollectibleType.Green, 3);
            bool completedSet = false, allInOne;
            for (int id = 0; id < 3; id++)
            {
                run.Collect(1, CollectibleType.Green, 3, id, false, out completedSet, out allInOne);
            }
            run.Collect(2, CollectibleType.Blue, 2, 0, false, out _, out _);
            Assert.True(completedSet);

            SecureProfileData profile = new SecureProfileData();
            profile.prosBeatenToday = 1;
            profile.prosBeatenDate = day;
            profile.collectibles.ClearToday(day);
            profile.collectibles.AddRun(settings.collectibleRules, run);
            PracticeData practice = new PracticeData { startTime = day.AddHours(9), prosBeaten = 2, collectibles = run };

            RaceCalculator calculator = new RaceCalculator(practice, profile, null, settings);

            Assert.Equal(80, profile.collectibles.newPoints); // green: 3 x 10 + 30 for the whole set; blue: 20
            Assert.Equal(250, calculator.CollectibleCash);
            Assert.Equal(187, calculator.GetCollectibleTypeCash(CollectibleType.Green));
            Assert.Equal(62, calculator.GetCollectibleTypeCash(CollectibleType.Blue));
            Assert.Equal(250, calculator.TotalCash);
            Assert.Equal(3, calculator.ProDiamonds); // the second pro only: the first was beaten earlier that day
            Assert.Equal(8, calculator.TotalDiamonds); // and 3 x 1 + 1 x 2 for the collectibles
            Assert.Equal(2, calculator.NewProsBeaten);

            // The same collectibles again that day earn nothing; the next day they count again
            profile.collectibles.AddRun(settings.collectibleRules, run);
            Assert.Equal(0, profile.collectibles.newPoints);
            profile.collectibles.ClearToday(day.AddDays(1));
            profile.collectibles.AddRun(settings.collectibleRules, run);
            Assert.Equal(80, profile.collectibles.newPoints);
            Assert.Equal(160, profile.collectibles.uncountedPoints);
        }

        [Fact]
        public void EachDayPutsOutTheSameGroupsForEveryone()
        {
            List<UniqueCollectibleGroupIdentifier> groups = new List<UniqueCollectibleGroupIdentifier>();
            for (int i = 0; i < 4; i++)
            {
                groups.Add(new UniqueCollectibleGroupIdentifier(i, CollectibleType.Green));
                groups.Add(new UniqueCollectibleGroupIdentifier(i, CollectibleType.Blue));
            }
            CollectibleScoringAndGenerationRules rules = Fixtures.Settings().collectibleRules;

            List<UniqueCollectibleGroupIdentifier> day = rules.Generate(groups, new DateTime(2015, 3, 1));

            Assert.Equal(2, day.FindAll(id => id.type == CollectibleType.Green).Count);
            Assert.Single(day.FindAll(id => id.type == CollectibleType.Blue));
            Assert.Equal(day, rules.Generate(groups, new DateTime(2015, 3, 1)));
            Assert.Equal(day, groups.FindAll(day.Contains));
            rules.totalMaximumGroupCount = 1;
            Assert.Single(rules.Generate(groups, new DateTime(2015, 3, 1)));
        }
    }
}
