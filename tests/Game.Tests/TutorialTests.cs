/*
 * Drives the first-run walkthrough across the menu, the first tutorial mission, the store and the
 * start of mission two, checking its panel text and the step it saves under tutorial_step. Each
 * test starts with the tutorial unfinished; several seed the state a won first mission leaves
 * through SaveTutorialQuestsWon, rather than playing it. Play sends host command lines and fails
 * when any output contains "nothing to tap". SavedStep reads the saved step back, so the checks
 * follow both what is on screen and what a new launch would resume from.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Game.Tests
{
    public class TutorialTests : GameTest
    {
        private const string PANEL = "TutorialPanel";

        private static int SavedStep
        {
            // -1 when no step is saved, which keeps that case apart from step 0.
            get { return SaveManager.GetInt("tutorial_step", -1); }
        }

        /// <summary>
        /// The player's input; every tap must land.
        /// </summary>
        private void Play(params string[] lines)
        {
            // Run joins every command's output, so one failed tap anywhere fails the whole call.
            Assert.DoesNotContain("nothing to tap", Run(lines));
        }

        /// <summary>
        /// A new profile as the first tutorial mission leaves it: the first tutorial quests
        /// COMPLETED, the others of the map in progress, the mission's reward paid on top of the
        /// starting coins (no loot), the walkthrough at its store step.
        /// </summary>
        private static void SaveTutorialQuestsWon(int won)
        {
            // Only the first six quests are changed. With won = 1, quest 0 is COMPLETED and quests
            // 1 to 5 are IN_PROGRESS.
            List<QuestInfo> quests = QuestManager.GetAllQuests();
            for (int i = 0; i < 6; i++)
            {
                quests[i].SetState(i < won ? QuestState.COMPLETED : QuestState.IN_PROGRESS);
            }
            QuestManager.SaveQuests(quests);
            var profile = new UserInfo();
            // Quest 0's cash and gold are added to the new profile's starting coins, as a won
            // first mission pays them.
            profile.AddCoinToInstance(CoinType.CASH, quests[0].GetReward().GetCash());
            profile.AddCoinToInstance(CoinType.GOLD, quests[0].GetReward().GetGold());
            profile.SaveInstanceToDisk(false);
            // Step 10 is where the mission part hands over, as the first test's loop shows.
            SaveManager.SetInt("tutorial_step", 10);
        }

        [Fact]
        public void MissionPartRunsFromTheMenuIntroToTheStoreStep()
        {
            StartGame(tutorialFinished: false);
            // The walkthrough has not started yet, so the buttons are still off.
            Wait(1);
            // The buttons are off while the menu starts; the walkthrough begins 2 s after Init.
            Assert.False(Host.Click("btnMissionMain"));
            Wait(1.5f);
            Assert.Contains("Failed military experiment", Show(PANEL));
            // Reading time until the panel points at the mission button.
            Wait(8.2f);
            Assert.Contains("Click here to select the mission.", Show(PANEL));
            Play("click btnMissionMain", "wait 0.5", "click btnFight", "wait 10");
            Assert.Contains("Swipe the area on left side of the screen to aim.", Show(PANEL));
            Wait(4.2f);
            Assert.Contains("Shoot the zombie in the head.", Show(PANEL));

            // Neither another HUD button (reported to the tutorial) nor the reading time completes it.
            Play("click btnReload", "wait 4.2");
            Assert.Contains("Shoot the zombie in the head.", Show(PANEL));

            Play("click btnShoot", "click btnReload", "click btnBuyAmmo");
            Assert.Contains("Kill all remaining zombies. Aim for the head.", Show(PANEL));
            // Up to 120 rounds of aiming at a head and shooting, stopping as soon as step 10 is
            // saved.
            for (int i = 0; i < 120 && SavedStep < 10; i++)
            {
                Play("aim Head", "click btnShoot", "wait 0.5");
            }

            // The rest belongs to the menu: the mission stops at the store step, then saves the win.
            Assert.Equal(10, SavedStep);
            Assert.Equal(PANEL + ": not on screen", Show(PANEL));
            // Gives the menu time to save the won quest before it is read.
            Wait(2);
            QuestInfo first = QuestManager.GetAllQuests().Find(q => q.GetQuestID() == PredefinedQuests.QUESTS_TUT);
            Assert.Equal(QuestState.COMPLETED, first.GetState());
            var profile = new UserInfo();
            // The 5 starting gold plus 1 from the mission.
            Assert.Equal(5 + 1, (int)profile.Geld);
            Assert.Equal(250, (int)profile.XP);
            // Loot varies, so only a floor is checked: 5,000 starting cash plus the 1,000 reward.
            Assert.True(profile.Cash >= 5000 + 1000, "reward and loot paid: " + (int)profile.Cash);
        }

        [Fact]
        public void StorePartBuysAndEquipsWithTheRewardThenLeadsIntoMissionTwo()
        {
            SaveTutorialQuestsWon(1);
            StartGame(tutorialFinished: false);
            Wait(2.5f);
            Assert.Contains("Open the store.", Show(PANEL));

            // After the reading time the store centres the tutorial's weapon.
            Play("click btnStore", "wait 4.6");
            Assert.Contains("lblWeapon: AS VAL", Show("Details"));
            Play("click btnBuyCash", "wait 0.5");
            Assert.Contains("Buy AS VAL for", Show("PopupConfirm"));
            Play("click btnPositive", "wait 0.5");
            Assert.Contains("Tap the EQUIP button.", Show(PANEL));

            // The store reports its ammo button, but that is a later step.
            Play("click btnBuyAmmo", "wait 0.5");
            // A tap on the ammo button does not move the step forward.
            Assert.Contains("Tap the EQUIP button.", Show(PANEL));

            // Equips into slot 1 and confirms; the ammo tap is the next step; then the items tab,
            // where the store centres the grenade.
            Play("click btnEquip", "wait 0.5", "click cntEquipItem 1", "wait 0.5", "click btnPositive", "wait 0.5",
                "click btnBuyAmmo", "wait 0.5", "click btnTabItems", "wait 4.6");
            Assert.Contains("lblWeapon: Frag Grenade", Show("Details"));
            // The grenade is bought with gold and equipped into slot 2.
            Play("click btnBuyGold", "wait 0.5", "click btnEquip", "wait 0.5", "click cntEquipItem 2", "wait 0.5",
                "click btnPositive", "wait 0.5", "click btnCloseStore", "wait 0.5");
            Assert.Contains("Click here to select the mission.", Show(PANEL));

            // Starting coins and the first reward pay for it all: 6,000 - 5,000 - 2 x 200 ammo; 6 - 5 gold.
            string header = Show(MenuScene.HEADER);
            // 6,000 - 5,000 - 2 x 200 = 600 cash.
            Assert.Contains("lblCash: 600", header);
            // 6 - 5 = 1 gold.
            Assert.Contains("lblGeld: 1", header);

            Play("click btnMissionMain", "wait 0.5");
            Assert.Contains("lblMissionTitle: MISSION 2", Show("preBattlePanel"));
            Play("click btnFight", "wait 8");
            string hud = Show("HUD");
            Assert.Contains("lblWeapon: AS VAL", hud);
            // The reserve of 190 includes the ammo bought in the store.
            Assert.Contains("lblAmmo: 20 / 190", hud);
            Assert.Contains("btnItem2 [grenade2]", hud);
            for (int step = 10; step <= 27; step++)
            {
                // The trailing space makes the number whole, so "Tutorial step 10 " cannot match a
                // longer number such as 100.
                Assert.Contains("Tutorial step " + step + " ", Log);
            }
            Assert.Equal(27, SavedStep);
            // Step 27 is saved, but the tutorial is still not marked finished.
            Assert.False(SaveManager.GetBool("tutorial_finished", false));
        }

        [Fact]
        public void QuittingOrLeavingAMissionMidTutorialStartsItOver()
        {
            SaveTutorialQuestsWon(1);
            StartGame(tutorialFinished: false);
            Wait(2.5f);
            Assert.Contains("Open the store.", Show(PANEL));
            EngineHost.ApplicationQuit();
            // Quitting partway through saves step 0.
            Assert.Equal(0, SavedStep);

            // From the beginning: the first tutorial mission is the one to play again.
            StartGame(tutorialFinished: false);
            Wait(2.5f);
            Assert.Contains("Failed military experiment", Show(PANEL));
            Wait(8.2f);
            Play("click btnMissionMain", "wait 0.5");
            // After the quit, the mission offered is the tutorial mission again, not mission two.
            Assert.Contains("lblMissionTitle: TUTORIAL MISSION", Show("preBattlePanel"));
            Play("click btnFight", "wait 10");
            Assert.Equal("Hospital_1", SceneManager.GetActiveScene().name);
            Assert.Contains("Looks like there's some zombies", Log);
            // Leaving through the pause menu also drops the saved step back to 0.
            Play("click btnPause", "click btnExitToMenuFromPause", "wait 0.5", "click btnNegative");
            Assert.Equal(0, SavedStep);
            Wait(5);
            // Five seconds bring the player back to the menu, where the walkthrough shows its
            // first text again.
            Assert.Equal(MenuScene.NAME, SceneManager.GetActiveScene().name);
            Assert.Contains("Failed military experiment", Show(PANEL));

            // Each reset numbers the tutorial quests anew, from the start.
            Assert.Contains("lblTitle: MISSION 2 (", Show("Missions"));
        }

        [Fact]
        public void StoreStepsBuyingWhatThePlayerOwnsGoOnByThemselves()
        {
            SaveTutorialQuestsWon(1);
            List<BaseItem> inventory = new UserInfo().Inventory;
            inventory.Find(i => i.Name == "AS VAL").IsLocked = false;
            ((PickupInfo)inventory.Find(i => i.Name == "Frag Grenade")).OwnedAmount = 1;
            // Saved before launch, so the store finds the weapon already unlocked and a grenade
            // already owned.
            ItemManager.SaveInventory(SaveTo.DATA, inventory);
            StartGame(tutorialFinished: false);
            Wait(2.5f);
            Play("click btnStore", "wait 4.6");
            // The buy step for the owned weapon is skipped, and the panel already asks for EQUIP.
            Assert.Contains("Tap the EQUIP button.", Show(PANEL));
            Play("click btnEquip", "wait 0.5", "click cntEquipItem 1", "wait 0.5", "click btnPositive", "wait 0.5",
                "click btnBuyAmmo", "wait 0.5", "click btnTabItems", "wait 4.6");
            Assert.Contains("Tap the EQUIP button.", Show(PANEL));
            // The grenade's buy step is skipped too, which leaves the walkthrough at step 21.
            Assert.Equal(21, SavedStep);
        }

        [Fact]
        public void AMenuPastTheStorePartGoesOnWithTheSecondMissionsSteps()
        {
            // As the second mission's FIGHT leaves it, for a menu after that mission is lost.
            SaveTutorialQuestsWon(1);
            // Overrides the step 10 written by SaveTutorialQuestsWon.
            SaveManager.SetInt("tutorial_step", 27);
            StartGame(tutorialFinished: false);
            Wait(2.5f);
            Assert.Contains("Click here to select the mission.", Show(PANEL));
            Play("click btnMissionMain", "wait 0.5");
            Assert.Contains("lblMissionTitle: MISSION 2", Show("preBattlePanel"));
            Assert.Contains("Let's kill some zombies!", Show(PANEL));
            // The walkthrough picks up at the saved step and never goes back to step 0.
            Assert.DoesNotContain("Tutorial step 0 ", Log);
        }

        [Fact]
        public void WinningTheMissionBeforeItsLastStepGoesOnToTheStore()
        {
            StartGame(tutorialFinished: false);
            // Eleven seconds bring the walkthrough to the mission button, which WinFirstMission
            // taps.
            Wait(11);
            WinFirstMission();
            // A mission won before its last tutorial step still saves the store step.
            Assert.Equal(10, SavedStep);
        }

        [Fact]
        public void TheMapsStoreKeepsAWalkthroughUnderWayWhereItIs()
        {
            StartGame(tutorialFinished: false);
            Wait(6.7f);
            Assert.Contains("The only thing left is to fight", Show(PANEL));
            // The map's store opened partway through does not restart the walkthrough.
            Play("click btnMapStore", "wait 3");
            Assert.Equal(1, SavedStep);
            // One occurrence splits the log into two parts, so step 0 was logged exactly once.
            Assert.Equal(2, Log.Split("Tutorial step 0 ").Length);
        }

        [Fact]
        public void FinishingBothTutorialQuestsFinishesItForGood()
        {
            SaveTutorialQuestsWon(2);
            StartGame(tutorialFinished: false);
            Wait(3);
            // With both tutorial quests won, the tutorial is marked finished by the third second
            // and the panel is gone.
            Assert.True(SaveManager.GetBool("tutorial_finished", false));
            Assert.Equal(PANEL + ": not on screen", Show(PANEL));

            // Quitting saves the profile and keeps the finished state; the next start reads it at once.
            EngineHost.ApplicationQuit();
            StartGame(tutorialFinished: false);
            Wait(1);
            // After a quit and a new launch, the finished state is there after only one second.
            Assert.True(UITutorialManager.Instance.CheckFinished());
            Wait(5);
            // No step is ever logged during the whole launch.
            Assert.DoesNotContain("Tutorial step", Log);
        }
    }
}
