/*
 * Drives the main menu through the GameTest host and checks what it shows and what it writes to
 * disk. The areas covered are the start-up header, the quest map and its colours, the pre-battle
 * panel, the level-up popup, and saving on pause and quit. Where a fact needs particular state, it
 * seeds it before starting the game, either as raw saved strings, as an edited quest list or as a
 * UserInfo saved to disk. It then clicks objects by name and searches the text dumps that Show
 * returns. Restart followed by StartMenu checks that saved state comes back unchanged.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Every fact here starts from the default profile, which the assertions take to hold 5,000
    /// cash, 5 gold and level 1.
    /// </summary>
    public class MenuTests : GameTest
    {
        [Fact]
        public void StartUpLoadsTheMenuAndShowsTheProfile()
        {
            StartGame();
            Wait(1);
            Assert.Equal("MainMenu", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
            // Host.Click returns false here, which the fact reads as the store button not yet
            // being usable one second after start-up.
            Assert.False(Host.Click("btnStore"));
            Wait(5);
            // The header is read only after five more seconds, and by then the same store click
            // succeeds.
            string header = Show(MenuScene.HEADER);
            // Cash is printed with a thousands separator, so 5000 shows as "5,000". Gold is
            // printed plainly, and the level label carries two spaces after its colon.
            Assert.Contains("lblCash: 5,000", header);
            Assert.Contains("lblGeld: 5", header);
            Assert.Contains("lblLVL:  LVL 1", header);
            Assert.True(Host.Click("btnStore"));
        }

        [Fact]
        public void MapCarriesTheQuestsTintedByDifficultyAndARestartShowsTheSame()
        {
            StartMenu();
            string map = Show("Missions");
            Assert.Contains("lblTitle: TUTORIAL MISSION", map);
            // After the tutorial, the map buttons are titled MISSION 2 to MISSION 6, so this loop
            // checks five titles.
            for (int i = 2; i <= 6; i++)
            {
                Assert.Contains("lblTitle: MISSION " + i, map);
            }
            Assert.Equal(new Color32(255, 144, 0, 255), Tint("btnMission6", "lblTitle")); // MEDIUM
            Assert.Equal(new Color32(115, 191, 67, 255), Tint("btnMission3", "lblTitle")); // EASY
            Assert.Equal(new Color32(58, 58, 58, 255), Tint("btnMissionMain", "Background")); // pre-selected

            // The map has its own store button, and it must open the same store window.
            Click("btnMapStore");
            Assert.True(OnScreen("StoreWindow"));

            Restart();
            StartMenu();
            // The whole dump must match string for string after the restart, so any random or
            // time-based text on the map buttons would break this check.
            Assert.Equal(map, Show("Missions"));
        }

        [Fact]
        public void PreBattlePanelShowsTheTappedQuestAndClosesOrViewsTheWeapon()
        {
            StartMenu();
            Click("btnMission6");
            string panel = Show("preBattlePanel");
            Assert.Contains("lblMissionTitle: MISSION 6", panel);
            Assert.Contains("lblMissionDesc: Our hideout has been attacked by zombies!", panel);
            Assert.Contains("lblDifficulty: MEDIUM", panel);
            Assert.Contains("lblRewardCash: 2,000", panel);
            Assert.Contains("lblRewardGold: 2", panel);
            Assert.Contains("lblRewardXP: 500 XP", panel);
            // The selection moves to the tapped button: it takes the darker selection colour, and
            // btnMissionMain goes back to white.
            Assert.Equal(new Color32(58, 58, 58, 255), Tint("btnMission6", "Background"));
            Assert.Equal(new Color32(255, 255, 255, 255), Tint("btnMissionMain", "Background"));

            // The recommended weapon is a locked one, kept for the next hours.
            string id = SaveManager.GetString("recommended_weapon").Split(';')[0];
            // A fresh UserInfo is how these facts read the profile as saved. The weapon therefore
            // comes from disk, and so does its locked flag.
            BaseItem weapon = new UserInfo().Inventory.Find(i => i.ID == id);
            Assert.True(weapon is WeaponInfo && weapon.IsLocked);
            Assert.Contains("lblWeaponName: " + weapon.Name, panel);

            Click("btnClose");
            Assert.False(OnScreen("preBattlePanel"));
            Click("btnMission3");
            // The recommendation is not tied to the quest: reopening the panel on MISSION 3 shows
            // the same weapon name.
            Assert.Contains("lblWeaponName: " + weapon.Name, Show("preBattlePanel"));

            // View: the store opens and is asked to centre the weapon (its own tab then centres its default).
            Click("btnView");
            Assert.False(OnScreen("preBattlePanel"));
            Assert.True(OnScreen("StoreWindow"));
            // The store's log line must carry the weapon's display name, which the test looks up
            // from the saved inventory.
            Assert.Contains("CenterOnObject string gameobject name: " + weapon.Name, Log);
        }

        [Fact]
        public void AQuestWithoutAMapLoadsOneOfTheLevels()
        {
            // The quest list is edited and saved before the menu starts, so the map builds main_3
            // with an empty map name.
            var quests = QuestManager.GetAllQuests();
            quests.Find(q => q.GetQuestID() == "main_3").MapName = "";
            QuestManager.SaveQuests(quests);
            StartMenu();

            // The panel cannot picture an empty map (KeyNotFound, as the code reads it) and keeps
            // the previous quest's picture; Play still loads a level at random.
            Click("btnMission4");
            // MISSION 4 is opened first so that the panel already holds a picture when MISSION 3
            // cannot supply one.
            Click("btnMission3");
            Assert.Contains("lblMissionTitle: MISSION 3", Show("preBattlePanel"));
            Click("btnFight");
            Wait(3);
            Assert.Equal("main_3", SaveManager.GetString(SaveManager.CURRENT_QUEST));
            // With no map name to follow, the only requirement is that the loaded scene is one of
            // LevelManager.SCENES.
            Assert.Contains(SceneManager.GetActiveScene().name, LevelManager.SCENES);
        }

        [Fact]
        public void UnreadableSavedQuestsGiveANewSetOnTheMap()
        {
            // This saved value cannot be read as a quest list, yet the map must still show all six
            // missions, and they must still open.
            SaveManager.SetString("quests", "{corrupt");
            StartMenu();
            Assert.Contains("lblTitle: MISSION 6", Show("Missions"));
            Click("btnMission6");
            Assert.Contains("lblMissionTitle: MISSION 6", Show("preBattlePanel"));
        }

        [Fact]
        public void LevelUpPopupListsTheRewardsAndTheClaimIsSavedWhenAMissionStarts()
        {
            // One thousand XP is enough to reach level 2. Checking for a level-up before saving
            // leaves the saved profile waiting for that popup.
            var profile = new UserInfo();
            profile.AddStatToInstance(UserStat.XP, 1000);
            profile.CheckNextLevelUp();
            profile.SaveInstanceToDisk(false);
            StartGame();
            Wait(2);
            // Two seconds in, the popup is absent; four seconds later it is on screen, so it waits
            // for the menu to finish loading.
            Assert.False(OnScreen("PopupLevlReached"));
            Wait(4);

            string popup = Show("PopupLevlReached");
            Assert.Contains("lblTitle: LEVEL 2 REACHED!", popup);
            // Currency rows leave lblAmount empty and put the coloured value in lblUnlocked, while
            // item rows put an x-count in lblAmount.
            Assert.Contains("lblItemName: CASH (colour 73bf43)\n  lblAmount: \n  lblUnlocked: 1000 (colour 73bf43)", popup);
            Assert.Contains("lblItemName: GOLD (colour ffcc00)\n  lblAmount: \n  lblUnlocked: 5 (colour ffcc00)", popup);
            Assert.Contains("lblItemName: Medkit\n  lblAmount: x1", popup);
            Assert.Contains("lblItemName: Frag Grenade\n  lblAmount: x1", popup);
            Assert.Contains("lblItemName: AS VAL", popup); // newly buyable at LVL 2
            Assert.Contains("lblText: CLAIM REWARDS", popup);
            Assert.Contains("lblLVL:  LVL 2", Show(MenuScene.HEADER));
            Assert.Contains("lblNotification: 1", Show("btnStore"));

            Click("btnPositive");
            Assert.False(OnScreen("PopupLevlReached"));
            // Claiming updates the header straight away: 5,000 + 1,000 = 6,000 cash and 5 + 5 = 10
            // gold.
            Assert.Contains("lblCash: 6,000\n  lblGeld: 10", Show(MenuScene.HEADER));

            Click("btnMission3");
            Click("btnFight");
            // The claim reaches disk only once a mission is started from the map, so only at that
            // point does a fresh UserInfo show the rewards and a cleared Is_LVL_UP.
            var saved = new UserInfo();
            Assert.Equal(6000, (int)saved.Cash);
            Assert.Equal(10, (int)saved.Geld);
            Assert.False(saved.Is_LVL_UP);
            // Two medkits are owned by default, and the popup's x1 makes three.
            Assert.Equal(3, ((PickupInfo)saved.Inventory.Find(i => i.ID == "health_kit")).OwnedAmount);
            Assert.Equal(1, ((PickupInfo)saved.Inventory.Find(i => i.ID == "frag_grenade")).OwnedAmount);
            Assert.True(saved.Inventory.Find(i => i.ID == "AS_VAL").IsRecentlyUnlocked);
        }

        [Fact]
        public void TheMenuSavesOnPauseOnceLoadedAndOnQuit()
        {
            StartGame();
            Wait(2.5f);
            Click("btnStore");
            Wait(2);
            // The store is opened after 2.5 s plus 2 s of waiting, and the purchase happens while
            // the menu is still loading.
            Click("btnBuyAmmo"); // 20 cash, in memory
            EngineHost.ApplicationPause(true);
            // 5,000 is what is on disk even though 20 cash was spent in memory.
            Assert.Equal(5000, (int)new UserInfo().Cash); // still loading: not saved

            Wait(1);
            EngineHost.ApplicationPause(true);
            // One second later the same pause does write, and the saved JSON holds 5,000 - 20 =
            // 4,980.
            Assert.Contains("\"user_cash\":4980", File.ReadAllText(Path.Combine(Application.persistentDataPath, "PlayerPrefs.json")));

            Click("btnBuyAmmo");
            // Quitting alone saves the second purchase, so after the restart the header reads
            // 4,980 - 20 = 4,960.
            EngineHost.ApplicationQuit();
            Restart();
            StartMenu();
            Assert.Contains("lblCash: 4,960", Show(MenuScene.HEADER));
        }

        private static Color32 Tint(string button, string child)
        {
            // Looks up the button anywhere in the scene, then the named child directly under it,
            // and returns that UIWidget's colour. A wrong name ends in a NullReferenceException
            // rather than an assertion failure.
            return GameObject.Find(button).transform.Find(child).GetComponent<UIWidget>().color;
        }
    }
}
