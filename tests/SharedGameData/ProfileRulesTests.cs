using System;
using System.Collections.Generic;
using PlayerIOClient;
using SharedGameData;
using Xunit;

namespace SharedGameDataTests
{
    public class ProfileRulesTests
    {
        [Fact]
        public void LevelAndItsBoundsFollowTheExperienceTable()
        {
            int[] table = Fixtures.Settings().experienceToLevel;
            SecureProfileData profile = new SecureProfileData();

            profile.xp = 99;
            Assert.Equal(1, profile.GetLevel(table));
            profile.xp = 150;
            Assert.Equal(2, profile.GetLevel(Fixtures.Settings()));
            Assert.Equal(100, profile.GetExperienceForPreviousLevel(table));
            Assert.Equal(300, profile.GetExperienceForNextLevel(table));
            profile.xp = 5000;
            Assert.Equal(4, profile.GetLevel(table));
            Assert.Equal(600, profile.GetExperienceForPreviousLevel(table));
            Assert.Equal(600, profile.GetExperienceForNextLevel(table));
            Assert.Equal(1, profile.GetLevel((int[])null));
        }

        [Fact]
        public void LeagueAndTheEloOfTheNeighbouringLeaguesFollowElo()
        {
            float[] bounds = Fixtures.Settings().defaultLeagueBoundaries;
            SecureProfileData profile = new SecureProfileData();

            profile.elo = 1200;
            Assert.Equal(1, profile.GetLeague(Fixtures.Settings()));
            Assert.Equal(1500, profile.GetEloForNextLeague(100, bounds));
            Assert.Equal(1000, profile.GetEloForPreviousLeague(100, bounds));
            profile.elo = 900;
            Assert.Equal(0, profile.GetLeague(bounds));
            Assert.Equal(100, profile.GetEloForPreviousLeague(100, bounds));
            profile.elo = 2500;
            Assert.Equal(3, BaseCalculator.GetLeague(profile.elo, bounds));
            Assert.Equal(2000, profile.GetEloForNextLeague(100, bounds));
        }

        [Fact]
        public void DailyTicketsComeBackWhenThePacificDayChanges()
        {
            SecureProfileData profile = new SecureProfileData();
            profile.dailyTickets = 1;
            profile.purchasedTickets = 2;

            profile.ticketDate = DateTime.UtcNow.AddHours(-8).Date;
            Assert.Equal(3, profile.GetTickets(5));
            profile.ticketDate = DateTime.UtcNow.AddHours(-8).Date.AddDays(-1);
            Assert.Equal(7, profile.GetTickets(5));
        }

        [Fact]
        public void EquipmentAndTrickSlots()
        {
            SecureProfileData profile = new SecureProfileData();
            profile.SetEquipment(SkinSlot.Board, 11);
            profile.SetEquipment(SkinSlot.NONE, 12);
            for (int trick = 21; trick <= 23; trick++)
            {
                profile.SetEquipment(SkinSlot.TricksBoards, trick);
            }
            profile.SetEquipment(SkinSlot.TricksSkis, 31);

            Assert.Equal(11, profile.GetEquipment(SkinSlot.Board));
            Assert.Equal(0, profile.GetEquipment(SkinSlot.NONE));
            Assert.Equal(new List<int> { 23, 22 }, profile.GetEquippedTricks());
            profile.isSkier = true;
            Assert.Equal(new List<int> { 31 }, profile.GetEquippedTricks());
        }

        [Fact]
        public void StatsAddTheBoostsOfEquippedVaultItemsAndAreCapped()
        {
            PayVault vault = Fixtures.Vault(
                Fixtures.Item("11", (Stat.Speed, 30f)),
                Fixtures.Item("12", (Stat.Speed, 50f), (Stat.Spin, 10f)),
                Fixtures.Item("not a number", (Stat.Speed, 1000f)));
            SecureProfileData profile = new SecureProfileData();
            profile.stats.SetNative(Stat.Speed, 40f);
            profile.stats.SetNative(Stat.Spin, -20f);
            profile.stats.RefreshPayVault(vault);
            profile.SetEquipment(SkinSlot.Board, 11);
            profile.SetEquipment(SkinSlot.Skis, 12);

            Assert.Equal(70f, profile.stats.GetCappedSum(Stat.Speed));
            Assert.Equal(0f, profile.stats.GetCappedSum(Stat.Spin));
            profile.isSkier = true;
            profile.RefreshEquipment();
            Assert.Equal(90f, profile.stats.GetSum(Stat.Speed));
            Assert.Equal(-10f, profile.stats.GetSum(Stat.Spin));
            profile.stats.SetNative(Stat.Speed, 80f);
            Assert.Equal(100f, profile.stats.GetCappedSum(Stat.Speed));

            // Items loaded from the item table; a list whose counts differ is refused
            profile.stats.LoadDBItems(new[] { 12 }, new DatabaseObject[0]);
            Assert.Equal(130f, profile.stats.GetSum(Stat.Speed));
            profile.stats.LoadDBItems(new[] { 12 }, new DatabaseObject[] { Fixtures.Item("12", (Stat.Speed, 5f)) });
            Assert.Equal(85f, profile.stats.GetSum(Stat.Speed));
        }
    }
}
