/*
 * Plays the game from a fresh install to check how progress is kept and shown: goal and
 * daily-challenge counters, the achievements badge and window, the profile's career numbers,
 * game-service connection, the like reward, the rate popup and saved settings. Most tests first
 * seed saved data through UserInfo, the goals it loads, or SaveManager keys. They then start the
 * menu, tap and wait on the virtual clock, and read back labels, the log or saved keys. Restart
 * followed by StartMenu stands for a new launch over the same data folder, so what is asserted
 * after it is what was written to disk.
 */
using System.Linq;
using System.Text.RegularExpressions;
using Achievements;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class ProgressTests : GameTest
    {
        /// <summary>
        /// The number on a footer button's badge, 0 while the badge is hidden.
        /// </summary>
        private int Badge(string button)
        {
            // Show gives one line per label, so the badge count is on the line holding
            // lblNotification; a hidden badge has no such line and gives 0.
            string line = Show(button).Split('\n').FirstOrDefault(l => l.Contains("lblNotification:"));
            // For "  lblNotification: 3" the text after the colon is " 3", and int.Parse accepts
            // the leading space, giving 3.
            return line == null ? 0 : int.Parse(line.Split(':')[1]);
        }

        private static Achievement Goal(UserInfo profile, string id)
        {
            // Gives null when the profile has no goal with that id, so a wrong id fails later as a
            // NullReferenceException rather than as a failed assertion.
            return profile.AchievementMan.CurrentList.Find(a => a.GetID() == id);
        }

        [Fact]
        public void MissionKillsAdvanceTheGoalsAndTheBadgeCountsTheRewardsToCollect()
        {
            // The profile's own copy of the goals (not the shared predefined list), the kills goal at
            // its first target: the next kill completes the tier.
            new UserInfo().SaveInstanceToDisk(false);
            // Reads back the copy just saved, so the changes below go to the profile's own goals.
            var before = new UserInfo();
            Achievement kills = Goal(before, "total_kills");
            // Raises progress by exactly the gap to the target. For example, 30 of 50 gets 20 more
            // and ends at 50.
            kills.IncrementProgress(kills.GetRequiredValue() - kills.GetCurrentProgress());
            before.SaveInstanceToDisk(false);
            // Kept from before the mission so the gain can be compared with the mission's own
            // headshot count.
            int headshotsBefore = Goal(before, "total_headshots").GetCurrentProgress();

            StartMenu();
            WinFirstMission();
            Wait(3);

            // A new UserInfo reads what the mission saved; on a fresh install the profile totals
            // are this one mission's numbers.
            var after = new UserInfo();
            kills = Goal(after, "total_kills");
            Assert.Equal(2, kills.GetCurrentTier());
            // The new tier's count must be the old count plus the mission's kills minus one. For
            // example, 50 + 6 kills - 1 = 55.
            Assert.Equal(Goal(before, "total_kills").GetCurrentProgress() + (int)after.TotalKills - 1, kills.GetCurrentProgress());
            Assert.True(kills.HasUncollectedRewards());
            // Headshots only add up: the goal gains exactly the mission's headshots.
            Assert.Equal(headshotsBefore + (int)after.TotalHeadshots, Goal(after, "total_headshots").GetCurrentProgress());
            // Compared as a difference, so the check holds whatever count the goal started with.
            Assert.Equal(1, Goal(after, "total_mission").GetCurrentProgress() - Goal(before, "total_mission").GetCurrentProgress());
            foreach (Achievement daily in after.AchievementMan.CurrentDailyChallenges)
            {
                // Each daily challenge is checked against the total of its own kind; any challenge
                // that is neither kills nor headshots is checked against cash earned.
                int expected = daily.GetRequiredProperty() == AchievementRequiredProperty.DAILY_KILL ? (int)after.TotalKills
                    : daily.GetRequiredProperty() == AchievementRequiredProperty.DAILY_HEADSHOT ? (int)after.TotalHeadshots : (int)after.TotalCashEarned;
                Assert.Equal(expected, daily.GetCurrentProgress());
            }

            // Back in the menu the badge counts the rewards waiting.
            Restart();
            StartMenu();
            // The badge shown after a fresh launch must match the saved profile's count of rewards
            // still to collect.
            Assert.Equal(after.AchievementMan.GetUncollectedCount(), Badge("btnAchievements"));
        }

        [Fact]
        public void AchievementsWindowListsTheGoalsAndCollectingPaysTheQueuedGoldOnce()
        {
            // The profile's own copy of the goals (a new profile's first copy is the shared predefined
            // list, which other tests advance), the Baretta 92 headshot goal one headshot past its
            // current target: one reward waiting.
            new UserInfo().SaveInstanceToDisk(false);
            // Reads back the copy saved on the line above, as in the first test.
            var profile = new UserInfo();
            Achievement goal = Goal(profile, "achiv_headshot_baretta92");
            // Collects until a negative result, which empties whatever was already queued, so
            // exactly one reward is waiting after the next lines.
            while (goal.CollectCurrentReward() >= 0) { }
            // Reaches the current target exactly; the extra headshot on the next line then goes
            // past it.
            goal.IncrementProgress(goal.GetRequiredValue() - goal.GetCurrentProgress());
            goal.IncrementProgress();
            int reward = goal.GetRewardGold();
            // Counts every goal with rewards waiting, not only this one, because the badge shows
            // that total.
            int waiting = profile.AchievementMan.GetUncollectedCount();
            profile.SaveInstanceToDisk(false);

            StartMenu();
            Assert.Equal(waiting, Badge("btnAchievements"));
            Click("btnAchievements");
            // The row must show the title, the description with the target, progress as
            // current/required, the tier out of 4, the collect button and the reward gold, in that
            // order.
            Assert.Equal("achiv_headshot_baretta92:\n  lblTitle: BARETTA 92 BULLSEYE\n  lblDesc: Perform " + goal.GetRequiredValue() + " headshots using Baretta 92"
                + "\n  lblProgress: " + goal.GetCurrentProgress() + "/" + goal.GetRequiredValue() + "\n  lblTier: TIER " + goal.GetCurrentTier() + "/4"
                + "\n  btnCollect [button]\n  lblReward: " + reward, Show("achiv_headshot_baretta92"));
            Assert.Contains("lblDesc: Perform a total of 1,000 headshots\n  lblProgress: ", Show("total_headshots"));
            // Exactly one match: the window lists each goal once.
            Assert.Single(Regex.Matches(Show("AchievementWindow"), "lblTitle: M4A1 ENGINEER"));

            // Paid once: the button goes, and a tap still on its way to the old button pays nothing.
            UIButton collect = GameObject.Find("achiv_headshot_baretta92/btnCollect").GetComponent<UIButton>();
            Click("achiv_headshot_baretta92/btnCollect");
            // A fresh profile holds 5 gold, as the like test's 5 + 25 = 30 shows, so the header
            // must read 5 plus this reward.
            string gold = "lblGeld: " + (5 + reward);
            Assert.Contains(gold, Show(MenuScene.HEADER));
            // The collect button is gone after paying, so the host finds nothing to tap.
            Assert.False(Host.Click("achiv_headshot_baretta92/btnCollect"));
            // Runs the old button's click handlers directly, as a late tap would; the header check
            // after it shows nothing more was paid.
            EventDelegate.Execute(collect.onClick);
            Assert.Contains(gold, Show(MenuScene.HEADER));
            Click("btnCloseAchievements");
            // One reward fewer waiting once the window is closed.
            Assert.Equal(waiting - 1, Badge("btnAchievements"));

            // The day's challenges, one row each.
            Click("btnDaily");
            string daily = Show("DailyChallengeWindow");
            // Every challenge of the saved profile must have a row with its title in the window.
            Assert.All(new UserInfo().AchievementMan.CurrentDailyChallenges, d => Assert.Contains("lblTitle: " + d.Title, daily));
            Click("btnCloseDaily");

            Restart();
            StartMenu();
            // After a new launch, the gold and the lower badge count are read from disk, so both
            // were saved.
            Assert.Contains(gold, Show(MenuScene.HEADER));
            Assert.Equal(waiting - 1, Badge("btnAchievements"));
            Assert.False(Goal(new UserInfo(), "achiv_headshot_baretta92").HasUncollectedRewards());
        }

        [Fact]
        public void ProfileShowsTheCareerWithThousandsSeparators()
        {
            // Set before StartMenu, so the menu reads these values at launch.
            SaveManager.SetInt("user_kills", 12345);
            SaveManager.SetInt("user_cash_earned", 1234567);
            SaveManager.SetInt("user_missions", 42);
            SaveManager.SetInt("user_headshots", 2500);
            SaveManager.SetInt("user_xp", 1250);
            SaveManager.SetInt("user_next_lvl", 2000);
            StartMenu();
            Click("btnProfile");
            // While the profile window is open, the settings button does not take a tap.
            Assert.False(Host.Click("btnSettings"));
            Wait(0.5f);
            // Numbers of four digits or more get comma separators while 42 stays plain, and XP
            // reads as [current/next].
            Assert.Equal("ProfileWindow:\n  lblKills: 12,345\n  lblCashEarned: 1,234,567\n  lblMissions: 42\n  lblHeadshots: 2,500\n  lblXP: [1,250/2,000]\n  btnCloseProfile [button]",
                Show("ProfileWindow"));
            Click("btnCloseProfile");
            // Closing the profile makes the settings button answer again.
            Assert.True(Host.Click("btnSettings"));
        }

        [Fact]
        public void GameServicesConnectOnTheMenuRulesAndGetScoresAndUnlocksOnlyWhenSignedIn()
        {
            // Five missions, never connected: no connection.
            SaveManager.SetInt("user_missions", 5);
            SaveManager.SetBool("user_stats_modified", true);
            // Five missions and no earlier connection: the menu does not connect.
            StartMenu();
            Assert.DoesNotContain("GameServices: connect", Log);

            // Exactly four: it connects, but submits nothing until the player is signed in; then a completed goal is unlocked.
            SaveManager.SetInt("user_missions", 4);
            var profile = new UserInfo();
            Achievement upgrade = Goal(profile, "achiv_upg_baretta92");
            // Progress reaches the target and then one more, so the goal is complete before
            // launch.
            upgrade.IncrementProgress(upgrade.GetRequiredValue());
            upgrade.IncrementProgress();
            profile.SaveInstanceToDisk(false);
            Restart();
            StartMenu();
            Assert.Contains("GameServices: connect (not signed in)", Log);
            // Connected but not signed in: no score goes out yet.
            Assert.DoesNotContain("submit score", Log);
            // In the stub this sets the signed-in state and raises OnPlayerConnected; the scores
            // and the unlock follow from that event.
            UM_GameServiceManager.TestSignIn();
            Assert.Contains("GameServices: submit score 4 to total_missions", Log);
            Assert.Contains("GameServices: submit score 0 to total_kills", Log);
            // The connection is remembered, which is what the last part relies on.
            Assert.True(SaveManager.GetBool("gs_was_connected", false));
            Assert.Contains("GameServices: unlock achievement achiv_upg_baretta92", Log);

            // Once connected, later starts connect whatever the count.
            SaveManager.SetInt("user_missions", 7);
            Restart();
            // Only the log written after this mark is searched, because the earlier launch already
            // logged a connect.
            int mark = Log.Length;
            StartMenu();
            Assert.Contains("GameServices: connect (not signed in)", Log.Substring(mark));
        }

        [Fact]
        public void FacebookLikePaysItsRewardOnce()
        {
            StartMenu();
            // The like is paid only after the game pauses and resumes, as when the player leaves
            // for the page and comes back.
            Click("btnFBLike");
            EngineHost.ApplicationPause(true);
            EngineHost.ApplicationPause(false);
            Wait(2.5f);
            Assert.Contains(":gold:  [ffcc00]25[-] has been added to your balance.", Show("PopupNotice"));
            // 5 starting gold plus the 25 from the popup.
            Assert.Contains("lblGeld: 30", Show(MenuScene.HEADER));
            // The button is gone once paid.
            Assert.False(Host.Click("btnFBLike"));
            // A second pause and resume pays nothing more.
            EngineHost.ApplicationPause(true);
            EngineHost.ApplicationPause(false);
            Assert.Contains("lblGeld: 30", Show(MenuScene.HEADER));

            // Saved when the player leaves the game; the button does not come back.
            Restart();
            StartMenu();
            Assert.Contains("lblGeld: 30", Show(MenuScene.HEADER));
            Assert.False(Host.Click("btnFBLike"));
        }

        [Fact]
        public void RatePopupComesAfterTheFifthMissionAndKeepsTheAnswers()
        {
            // The fifth mission won sets the flag the next start shows the popup on.
            SaveManager.SetInt("user_missions", 4);
            // From four missions, this win makes the fifth.
            StartMenu();
            WinFirstMission();
            WaitForResults();
            Assert.Contains("5 missions completed, will show rate popup", Log);
            // A missing key would read false here, so the check needs the key saved as true.
            Assert.True(SaveManager.GetBool("show_popup_now", false));

            // 1-3 stars: the support mail; the popup asks again on the next start.
            Restart();
            StartMenu();
            Assert.Contains("lblTitle: How many stars would you give", Show("PopupRate"));
            Click("btnRate13");
            Wait(1.5f);
            // One to three stars opens a support mail link, and the popup closes after the wait.
            Assert.Contains("OpenURL: mailto:support@studio.example?subject=Zombie%20Shooter%20SUPPORT", Log);
            Assert.Equal("PopupRate: not on screen", Show("PopupRate"));

            // Later: counted, and not asked again until a mission count sets the flag.
            Restart();
            StartMenu();
            Click("btnLater");
            // One Later answer counts 1.
            Assert.Equal(1, SaveManager.GetInt("ask_later"));
            // The default is true, so this passes only if the flag was saved as false.
            Assert.False(SaveManager.GetBool("show_popup_now", true));

            // Flagged again: not in the editor; outside it, 4-5 stars opens the store page, and never asked again.
            SaveManager.SetBool("show_popup_now", true);
            Restart();
            // Set only for the editor launch and reset before the check, so the following launches
            // run outside the editor.
            EngineHost.IsEditor = true;
            StartMenu();
            EngineHost.IsEditor = false;
            Assert.Equal("PopupRate: not on screen", Show("PopupRate"));
            Restart();
            StartMenu();
            Click("btnRate45");
            Assert.Contains("AndroidNative: open rating page https://play.google.com/store/apps/details?id=", Log);
            // Rating with 4 or 5 stars saves was_rated, which keeps the popup away on the next
            // launch.
            Assert.True(SaveManager.GetBool("was_rated", false));
            Restart();
            StartMenu();
            Assert.Equal("PopupRate: not on screen", Show("PopupRate"));
        }

        private string Toggles()
        {
            // Takes the last word of each toggle's Show line, ON or OFF, in a fixed order:
            // auto-buy, sound effects, music, shadows.
            return string.Join(" ", new[] { "tglAutoBuyAmmo", "tglSFX", "tglMusic", "tglShadows" }.Select(t => Show(t).Split(' ').Last()));
        }

        [Fact]
        public void SettingsAreSavedAcrossARestartCancelledEditsReloadedAndAutoBuyReachesTheMission()
        {
            StartMenu();
            Click("btnSettings");
            // Defaults: auto-buy off, the others on.
            Assert.Equal("OFF ON ON ON", Toggles());
            UISlider aim = GameObject.Find("sldAim").GetComponent<UISlider>();
            Assert.Equal(0.5f, aim.value);
            Click("tglAutoBuyAmmo");
            Click("tglShadows");
            // Set directly on the slider, with no tap, so Save must read the slider's value.
            aim.value = 0.8f;
            Click("btnSave");
            // Save closes the window.
            Assert.Equal("SettingsWindow: not on screen", Show("SettingsWindow"));

            // A weapon with no reserve ammo left: the mission buys some at once (20 bullets for 20 cash).
            var profile = new UserInfo();
            ((WeaponInfo)profile.Inventory.Find(i => i.ID == "Baretta92")).Ammo = 0;
            // Written after the settings were saved, so both changes are on disk for the next
            // launch.
            profile.SaveInstanceToDisk(false);
            Restart();
            StartMenu();
            Click("btnSettings");
            Assert.Equal("ON ON ON OFF", Toggles());
            // Compared to three decimal places, since the value comes back as a float.
            Assert.Equal(0.8f, GameObject.Find("sldAim").GetComponent<UISlider>().value, 3);

            // Music off applies live; Cancel reloads the saved settings.
            AudioSource music = GameObject.Find("Music").GetComponent<AudioSource>();
            Click("tglMusic");
            // Muting the music takes effect at once, before Save.
            Assert.True(music.mute);
            Click("btnCancel");
            // Cancel undoes the unsaved music change.
            Assert.False(music.mute);
            Click("btnSettings");
            // Reopening shows the saved values, not the cancelled edit.
            Assert.Equal("ON ON ON OFF", Toggles());
            Click("btnCancel");

            Click("btnMissionMain");
            Click("btnFight");
            Wait(10);
            Click("btnShoot");
            // The reserve reads 20, the bullets bought for the empty weapon, so the saved auto-buy
            // setting reached the mission.
            Assert.Contains("lblAmmo: 14 / 20", Show("HUD"));
        }
    }
}
