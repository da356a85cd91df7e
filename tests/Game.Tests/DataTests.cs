/*
 * Checks the game's saved data on a fresh install, without starting the host or any scene: the
 * quest list as first made and as read back, the daily challenges and their renewal on a new day,
 * and the save-data ciphers. The tests call the static managers and SaveManager directly, so
 * within a test one call reads what an earlier call wrote, and the FreshGame base gives every test
 * its own empty data folder.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xunit;

namespace Game.Tests
{
    public class DataTests : FreshGame
    {
        [Fact]
        public void FirstRunQuestsAreNumberedSavedAndAQuestReplaced()
        {
            // On an empty folder the first call gives twelve quests whose titles and ids count
            // from 1, so index 2 is MISSION 3 and index 11 is main_12.
            List<QuestInfo> firstRun = QuestManager.GetAllQuests();
            Assert.Equal(12, firstRun.Count);
            Assert.Equal("MISSION 3", firstRun[2].Title);
            Assert.Equal("main_12", firstRun[11].GetQuestID());

            // Read back with none in progress: the random batch is appended, numbered on from 13.
            List<QuestInfo> loaded = QuestManager.GetAllQuests();
            // The 25 are the 12 saved quests plus a batch of 13, whose first entry at index 12 is
            // titled MISSION 13, while the saved ones keep their ids.
            Assert.Equal(25, loaded.Count);
            Assert.Equal("main_3", loaded[2].GetQuestID());
            Assert.Equal("MISSION 13", loaded[12].Title);

            QuestInfo done = loaded[2];
            done.SetState(QuestState.COMPLETED);
            // ReplaceQuest stores the changed copy under its id, and the completed count of 1 is
            // read from that stored copy.
            QuestManager.ReplaceQuest(done.GetQuestID(), done);
            Assert.Equal(1, QuestManager.GetNumberOfCompletedMissions());
            // An id that is not in the list throws rather than being added.
            Assert.Throws<ArgumentOutOfRangeException>(() => QuestManager.ReplaceQuest("unknown", done));
        }

        [Fact]
        public void DailyChallengesAreGeneratedAndReplacedOnANewDay()
        {
            var goals = new UserInfo().AchievementMan;
            var daily = goals.CurrentDailyChallenges;
            Assert.Equal(3, daily.Count);
            Assert.All(daily, a => Assert.True(a.GetIsDailyChallenge()));
            // Counting distinct required properties against the list size asserts that no two of
            // the three challenges track the same property.
            Assert.Equal(daily.Count, daily.Select(a => a.GetRequiredProperty()).Distinct().Count());

            // The same manager's next set starts from nothing.
            daily.ForEach(a => a.IncrementProgress(50));
            Assert.All(goals.GenerateNewDailyChallenges(), a => Assert.Equal(0, a.GetCurrentProgress()));

            // A stored date two days back makes the next UserInfo see a new day, and it then
            // writes today's date back.
            SaveManager.SetString("last_date_daily", DateTime.Now.AddDays(-2).ToString());
            new UserInfo();
            Assert.Equal(DateTime.Now.Date, DateTime.Parse(SaveManager.GetString("last_date_daily")).Date);
        }

        [Fact]
        public void SaveDataEncryptionRoundTrips()
        {
            var des = new DESEncryption();
            string cipher = des.Encrypt("cash=5000", "secret");
            // The same key turns the cipher text back into the input.
            Assert.True(des.TryDecrypt(cipher, "secret", out string plain));
            Assert.Equal("cash=5000", plain);
            // A wrong key may fail or yield other text, and the && accepts either, but it must
            // never yield the plain text.
            Assert.False(des.TryDecrypt(cipher, "wrong", out string guess) && guess == "cash=5000");
            // Text that is not base64 makes TryDecrypt return false; an exception would fail the
            // test.
            Assert.False(des.TryDecrypt("not base64", "secret", out _));
            // Applying DecEnc twice gives the input back, so the same call both encodes and
            // decodes.
            Assert.Equal("cash=5000", JanSzyfratorDrugi.DecEnc(JanSzyfratorDrugi.DecEnc("cash=5000")));
        }
    }
}
