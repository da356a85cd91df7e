using System;
using System.Collections.Generic;
using System.Linq;
using Achievements;
using Xunit;

namespace Game.Tests
{
    public class DataTests : FreshGame
    {
        [Fact]
        public void FirstRunQuestsAreNumberedSavedAndAQuestReplaced()
        {
            List<QuestInfo> firstRun = QuestManager.GetAllQuests();
            Assert.Equal(12, firstRun.Count);
            Assert.Equal("MISSION 3", firstRun[2].Title);
            Assert.Equal("main_12", firstRun[11].GetQuestID());

            // Read back with none in progress: the random batch is appended, numbered on from 13.
            List<QuestInfo> loaded = QuestManager.GetAllQuests();
            Assert.Equal(25, loaded.Count);
            Assert.Equal("main_3", loaded[2].GetQuestID());
            Assert.Equal("MISSION 13", loaded[12].Title);

            QuestInfo done = loaded[2];
            done.SetState(QuestState.COMPLETED);
            QuestManager.ReplaceQuest(done.GetQuestID(), done);
            Assert.Equal(1, QuestManager.GetNumberOfCompletedMissions());
            Assert.Throws<ArgumentOutOfRangeException>(() => QuestManager.ReplaceQuest("unknown", done));
        }

        [Fact]
        public void NewProfileIsSavedAndReadBackAfterARestart()
        {
            var profile = new UserInfo();
            Assert.Equal(PredefinedWeapons.INVENTORY.Count, profile.Inventory.Count);
            profile.AddCoinToInstance(CoinType.CASH, 250);
            profile.SubtractCoinFromInstance(CoinType.GOLD, 2);
            profile.UpdateItem("frag_grenade", new ItemOperation(ItemOperationType.INCREMENT_PICKUP_OWNED, 3));
            profile.SaveInstanceToDisk(false);

            Restart();
            var again = new UserInfo();
            Assert.Equal((int)profile.Cash, (int)again.Cash);
            Assert.Equal((int)profile.Geld, (int)again.Geld);
            Assert.Equal(3, ((PickupInfo)again.Inventory.Find(i => i.ID == "frag_grenade")).OwnedAmount);
            Assert.Equal(0, ((PickupInfo)PredefinedWeapons.INVENTORY.Find(i => i.ID == "frag_grenade")).OwnedAmount);
        }

        [Fact]
        public void CheckTransactionRefusesWithoutTakingCoins()
        {
            var profile = new UserInfo();
            int cash = profile.Cash;
            Assert.False(profile.CheckTransaction(CoinType.CASH, cash + 1));
            Assert.True(profile.CheckTransaction(CoinType.CASH, cash));
            Assert.False(profile.CheckTransaction(CoinType.GOLD, profile.Geld + 1));
            Assert.Equal(cash, (int)profile.Cash);
        }

        [Fact]
        public void XpPastTheThresholdLevelsUpWithRewards()
        {
            var profile = new UserInfo();
            profile.AddStatToInstance(UserStat.XP, profile.NextLVLUp + 200);
            profile.CheckNextLevelUp();
            Assert.Equal(2, (int)profile.LVL);
            Assert.Equal(200, (int)profile.XP);
            Assert.True(profile.Is_LVL_UP);
            Assert.True(profile.GetCashReward() > 0 && profile.GetGoldReward() > 0);
            Assert.All(profile.GetItemRewards(), id => Assert.IsType<PickupInfo>(profile.Inventory.Find(i => i.ID == id)));
        }

        [Fact]
        public void AchievementReachesItsTierOnTheEventAfterTheTarget()
        {
            var kills = new Achievement("total_kills", AchievementRequiredProperty.TOTAL_KILLS, 3, 3, 10, "ERASER", "Kill");
            kills.IncrementProgress(10);
            Assert.Equal(1, kills.GetCurrentTier());
            kills.IncrementProgress(1);
            Assert.Equal(2, kills.GetCurrentTier());
            Assert.Equal(20, kills.GetRequiredValue());
            Assert.Equal(3, kills.CollectCurrentReward());
            Assert.Equal(-1, kills.CollectCurrentReward());
        }

        [Fact]
        public void DailyChallengesAreGeneratedAndReplacedOnANewDay()
        {
            var daily = new UserInfo().AchievementMan.CurrentDailyChallenges;
            Assert.InRange(daily.Count, 2, 3);
            Assert.All(daily, a => Assert.True(a.GetIsDailyChallenge()));
            Assert.Equal(daily.Count, daily.Select(a => a.GetRequiredProperty()).Distinct().Count());

            SaveManager.SetString("last_date_daily", DateTime.Now.AddDays(-2).ToString());
            new UserInfo();
            Assert.Equal(DateTime.Now.Date, DateTime.Parse(SaveManager.GetString("last_date_daily")).Date);
        }

        [Fact]
        public void SaveDataEncryptionRoundTrips()
        {
            var des = new DESEncryption();
            string cipher = des.Encrypt("cash=5000", "secret");
            Assert.True(des.TryDecrypt(cipher, "secret", out string plain));
            Assert.Equal("cash=5000", plain);
            Assert.False(des.TryDecrypt(cipher, "wrong", out string guess) && guess == "cash=5000");
            Assert.False(des.TryDecrypt("not base64", "secret", out _));
            Assert.Equal("cash=5000", JanSzyfratorDrugi.DecEnc(JanSzyfratorDrugi.DecEnc("cash=5000")));
        }
    }
}
