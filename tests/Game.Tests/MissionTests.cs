/*
 * Plays MISSION 3's level directly and checks shooting, zombies, items, boosts, cash and the win
 * and fail outcomes against the numbers in the class summary. The order of calls matters. Profile
 * writes a changed profile to disk and must run before Mission. Mission starts the game and loads
 * the level with main_3 as the current quest. Zombies rewrites the spawn queue afterwards. Aim
 * then points the host crosshair at a bone of the first listed zombie, and Shoot clicks the fire
 * button and lets time pass. Results are read from HUD dumps, the log, the live singletons and a
 * freshly loaded UserInfo.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Playing a mission (jobs 5-19). MISSION 3 ("main_3", the third map button) is a MAIN EASY quest on
    /// City_1_Day: 20 zombies of 70-140 HP with a headshot boost of 2, loot 20-40, reward 1,000 cash, 1 gold,
    /// 250 XP. The Baretta 92 does 60 a shot, 15 a clip, 100 in reserve; ammo costs 20 for 20.
    /// </summary>
    public class MissionTests : GameTest
    {
        /// <summary>
        /// This is the quest id that Mission stores as current and that SavedState looks up in the
        /// saved list.
        /// </summary>
        const string EASY = "main_3";

        /// <summary>
        /// These shortcuts are read again on every use, so after a new Mission they point at the
        /// new level's singletons.
        /// </summary>
        static GameManager Game => GameManager.Instance;
        static PlayerManager Player => PlayerManager.Instance;
        static int Kills => (int)Player.CurrentKilledZombies;
        /// <summary>
        /// This is the red that the ammo and health labels are compared against when they run low.
        /// </summary>
        static Color Red => SaveManager.Colors.COLOR_RED;

        // The profile as the store would have saved it, before the game starts.
        static void Profile(Action<UserInfo> change)
        {
            // A fresh UserInfo starts from the profile already saved. The change is applied to it
            // and then written back, so StartGame in Mission sees the change.
            var profile = new UserInfo();
            change(profile);
            profile.SaveInstanceToDisk(false);
        }

        static void Equip(UserInfo profile, string id, HUDSlot slot, int buy = 0)
        {
            // A positive buy first adds that many owned pickups; with the default of 0 the item is
            // equipped from what is already owned.
            if (buy > 0)
            {
                profile.UpdateItem(id, new ItemOperation(ItemOperationType.INCREMENT_PICKUP_OWNED, buy));
            }
            // List.Find returns null for an id that is not in the inventory, and that null is
            // passed to EquipItem unchanged.
            profile.EquipItem(profile.Inventory.Find(i => i.ID == id), slot);
        }

        // Straight into MISSION 3's level, as UILoadingPanel does after Fight (FightFromTheMap: the menu's way).
        void Mission()
        {
            StartGame();
            // The quest id is written after StartGame and before the level loads, so the level
            // runs main_3 and its 20-kill task.
            SaveManager.SetString("curr_q_id", EASY);
            SceneManager.LoadScene("City_1_Day");
            Wait(1);
        }

        // Sets the zombies still to come (the mission's own spawn queue).
        static void Zombies(float health, float damage = 1f)
        {
            // Only actions still in the queue change. Zombies that have already spawned keep their
            // own health and damage.
            foreach (SpawnAction action in Game.SpawnQueue)
            {
                action.Health = health;
                action.Damage = damage;
            }
        }

        void WaitUntil(Func<bool> done)
        {
            // Checks done before every wait, so a condition that already holds returns at once. It
            // polls in 0.1 s steps and fails after 600 polls, which is 60 s.
            for (int i = 0; !done(); i++)
            {
                Assert.True(i < 600, "still waiting after 60 s");
                Wait(0.1f);
            }
        }

        // Waits for a living zombie and puts its bone under the crosshair, as the host's "aim" does (by name it
        // would find the first Head, maybe a dead body's).
        AIZombie Aim(string bone = "Head")
        {
            // Always takes the first entry of EnemiesList, and the bone is searched only under
            // that zombie.
            WaitUntil(() => Game.EnemiesList.Count > 0);
            AIZombie zombie = Game.EnemiesList[0];
            EngineHost.Crosshair = zombie.transform.Find(bone).GetComponent<Collider>();
            return zombie;
        }

        void Shoot()
        {
            Click("btnShoot");
            // The 0.15 s after each click lets the shot resolve before the next shot or assertion.
            Wait(0.15f);
        }

        // A tap of the kit's switch button; the kit reads a press once, so taps are a frame apart at least.
        void SwitchWeapon()
        {
            Click("btnSwitchWeapon");
            Wait(0.1f);
        }

        /// <summary>
        /// Reads the state from the saved quest list rather than the running quest, so it shows
        /// what the mission wrote.
        /// </summary>
        static QuestState SavedState() => QuestManager.GetAllQuests().Find(q => q.GetQuestID() == EASY).GetState();

        /// <summary>
        /// Returns the newest floating text under holder, or null while none has been shown.
        /// </summary>
        static string Floating(GameObject holder) => holder.GetComponentInChildren<HUDText>().entries.LastOrDefault()?.text;

        [Fact]
        public void FightFromTheMapStartsTheMission()
        {
            StartMenu();
            Click("btnMission3");
            Click("btnFight");
            // Eight seconds covers the loading panel and the start of the level.
            Wait(8);
            Assert.Equal("City_1_Day", LevelManager.LastLoadedScene);
            Vector3 player = GameObject.Find("!!!FPS Player Main").transform.position;
            // Only x and z are compared, so the spawn point is checked on the ground plane
            // whatever the height.
            Assert.Equal((0f, -2f), (player.x, player.z));
            Assert.Contains("lblObjective: KILL 20 ZOMBIES", Show("HUD"));
            Assert.Equal(1f, GameObject.Find("HUD").GetComponent<UIPanel>().alpha);
            Assert.Contains("MasterAudio: play Ambience", Log);
            Assert.Contains("ZombiePrefab name:", Log);
            // Starting a main quest must not take the tutorial's path.
            Assert.DoesNotContain("continue TUTORIAL", Log);
        }

        [Fact]
        public void LoadoutFromTheProfileFillsTheHudAndTheMeleeButtonSwitches()
        {
            Profile(p =>
            {
                Equip(p, "AS_VAL", HUDSlot.WEAPON_SECOND);
                Equip(p, "Kabar", HUDSlot.MELEE_FIRST);
                Equip(p, "frag_grenade", HUDSlot.ITEM_SECONDARY, 3);
                p.SetLastWeapon(2);
            });
            // The HUD must show the saved loadout as soon as the level starts: the AS VAL held
            // with 20 in the clip and 90 in reserve, the Kabar on the melee button and three
            // grenades owned.
            Mission();
            string hud = Show("HUD");
            foreach (string shown in new[] { "lblHealth: 100", "lblWeapon: AS VAL", "lblAmmo: 20 / 90", "btnItem1 [medkit]", "btnItem2 [grenade2]", "lblOwned: x3", "btnMelee [kabar]" })
            {
                Assert.Contains(shown, hud);
            }

            Shoot();
            // One shot takes a round from the clip only: 20 / 90 becomes 19 / 90.
            Assert.Contains("lblAmmo: 19 / 90", Show("HUD"));
            Click("btnMelee");
            // The melee button changes the held weapon after one short wait, and both the name and
            // the sprite follow it.
            Wait(0.1f);
            Assert.Contains("lblWeapon: Kabar Knife", Show("HUD"));
            Assert.Contains("sprWeapon [kabar]", Show("HUD"));
        }

        [Fact]
        public void SwitchWeaponGoesBackFromTheKnifeAndTheNextMissionStartsOnTheLastHeld()
        {
            Profile(p => Equip(p, "Kabar", HUDSlot.MELEE_FIRST));
            Mission();
            // At 50 HP, one 60-damage body shot kills, so every kill here needs a single shot.
            Zombies(50);
            SwitchWeapon();
            Assert.Contains("lblWeapon: Kabar Knife", Show("HUD"));
            // Two taps take the pistol to the knife and back.
            SwitchWeapon();
            Assert.Contains("lblWeapon: Baretta 92", Show("HUD"));
            AIZombie zombie = Aim("Spine");
            Shoot();
            Assert.True(zombie.IsDead);
            // One shot from the full clip of 15 leaves 14, and the reserve stays at 100.
            Assert.Contains("lblAmmo: 14 / 100", Show("HUD"));

            // The last zombie falls to the knife (2.5 m reach) when it comes near; the mission saves the knife as the
            // last weapon.
            SwitchWeapon();
            Assert.Contains("lblWeapon: Kabar Knife", Show("HUD"));
            ((KillAmountTask)Game.CurrentQuest.GetTask()).SetKilledAmount(19);
            // The next kill completes the task, so the fact waits for a zombie within reach and
            // then uses the knife.
            WaitUntil(() => Game.EnemiesList.Any(z => (z.transform.position - Player.transform.position).magnitude < 2.5f));
            Aim("Spine");
            Shoot();
            Wait(3);
            Assert.Contains("MISSION COMPLETE", Log);
            Assert.Equal(2, new UserInfo().LastWeapon);

            // The second mission reads the saved last weapon and so starts with the knife. One
            // switch returns to the Baretta, its sprite included.
            Mission();
            Assert.Contains("lblWeapon: Kabar Knife", Show("HUD"));
            SwitchWeapon();
            Assert.Contains("lblWeapon: Baretta 92", Show("HUD"));
            Assert.Contains("sprWeapon [baretta92]", Show("HUD"));
        }

        [Fact]
        public void ZombiesComeUntilEnoughAreOnTheSceneAndHitThePlayer()
        {
            Mission();
            Zombies(100);
            var task = (KillAmountTask)Game.CurrentQuest.GetTask();
            task.SetKilledAmount(18);
            Wait(20);
            // With 18 of 20 counted, the scene holds just the 2 zombies still needed.
            Assert.Equal(2, Game.EnemiesList.Count);
            task.SetKilledAmount(0);
            Wait(20);
            // Put back to 0 killed, the spawner fills up to five, and after 20 s all of them are
            // within 3 m of the player and attacking.
            Assert.Equal(5, Game.EnemiesList.Count);
            Assert.All(Game.EnemiesList, z => Assert.True((z.transform.position - Player.transform.position).magnitude < 3f));
            Assert.Contains("MasterAudio: play Zombie Attack", Log);
            Assert.DoesNotContain("lblHealth: 100", Show("HUD"));

            // At 60 frames a second no frame lands on the hit's exact time; the next attacks still hit.
            EngineHost.FrameStep = 1 / 60f;
            Wait(1);
            // Health is sampled one second into the 60-frames-a-second run, and five more seconds
            // of attacks must bring it lower.
            float health = Player.FPSPlayerObj.hitPoints;
            Wait(5);
            Assert.True(Player.FPSPlayerObj.hitPoints < health);
        }

        [Fact]
        public void BodyShotsAndAHeadshotKillAsTheHeadshotBoostSays()
        {
            Mission();
            Zombies(100);
            AIZombie first = Aim("Spine");
            Shoot();
            // At 100 HP the first 60-damage body shot leaves 40, and the second kills.
            Assert.False(first.IsDead);
            Shoot();
            Assert.True(first.IsDead);
            GameObject headshots = GameObject.Find("HeadshotText");
            // Body-shot kills put no text on the headshot display.
            Assert.Null(Floating(headshots));

            AIZombie second = Aim();
            Shoot();
            Assert.True(second.IsDead);
            // A head shot with a boost of 2 deals 120, so one shot kills a 100 HP zombie and
            // raises a headshot text with its cash bonus.
            Assert.Equal(":headshot: HEADSHOT  $10", Floating(headshots));
            Assert.Equal(1, (int)Player.CurrentPlayer.TotalHeadshots);
            Wait(1.5f);
            // Unity's overloaded == reports a destroyed object as null. The body still exists 1.5
            // s after death and is gone about 5.5 s after.
            Assert.False(second == null);
            // After the ragdoll the body goes through GameManager's despawn queue, which is drained.
            Wait(1);
            Assert.Empty(Game.DespawnZombies);
            Wait(3);
            Assert.True(second == null);
        }

        [Fact]
        public void KillsLowerTheObjectiveAndBuildAStreak()
        {
            Mission();
            Zombies(50);
            Wait(6);
            Aim("Spine");
            Shoot();
            Aim("Spine");
            Shoot();
            string hud = Show("HUD");
            // Two kills take the objective from 20 to 18 and make a streak of 2.
            Assert.Contains("lblObjective: KILL 18 ZOMBIES", hud);
            Assert.Contains("lblKillStreak: 2", hud);
            Assert.Equal(2, (int)Player.CurrentPlayer.TotalKills);
            Wait(6.5f);
            // After 6.5 s without a kill the streak label disappears, and the next kill starts the
            // streak again at 1.
            Assert.DoesNotContain("lblKillStreak", Show("HUD"));
            Aim("Spine");
            Shoot();
            Assert.Contains("lblKillStreak: 1", Show("HUD"));
        }

        [Fact]
        public void KillsPastTheTargetStillEndTheMission()
        {
            Mission();
            Zombies(50);
            Aim("Spine");
            ((KillAmountTask)Game.CurrentQuest.GetTask()).SetKilledAmount(20);
            // The count is already at the target of 20, so this kill takes it past the target. The
            // label stays at 20, but the mission must still complete and save COMPLETED.
            Shoot();
            Assert.Contains("lblObjective: KILL 20 ZOMBIES", Show("HUD"));
            Wait(3);
            Assert.Contains("MISSION COMPLETE", Log);
            Assert.Equal(QuestState.COMPLETED, SavedState());
        }

        [Fact]
        public void AKillDropsCashLootThatIsPickedUp()
        {
            Mission();
            Zombies(50);
            Aim("Spine");
            Shoot();
            // Right after the kill nothing has been collected; the dropped cash is picked up
            // within 5.5 s.
            Assert.Contains("lblCash: 0", Show("sprCash"));
            Wait(5.5f);
            // The value after the last ": " of the dump must fall inside the loot range of 20 to
            // 40.
            Assert.InRange(int.Parse(Show("sprCash").Split(": ").Last()), 20, 40);
            Assert.Contains("MasterAudio: play cash-register-open-01", Log);

            // The pool hands its pickups out again (four, in turn); each keeps its one floating text.
            for (int i = 0; i < 4; i++)
            {
                Aim("Spine");
                Shoot();
                Wait(5.5f);
            }
            UIFollowTarget[] texts = UnityEngine.Object.FindObjectsOfType<UIFollowTarget>();
            // The number of distinct follow targets must equal the number of texts. If a reused
            // pickup picked up a second text, two texts would share one target and the counts
            // would differ.
            Assert.Equal(texts.Length, texts.Select(t => t.target).Distinct().Count());
        }

        [Fact]
        public void MedkitHealsOnlyWhenItFitsUnderTheMaximum()
        {
            Mission();
            // Two kits are owned at the start, and each heals 25. The tap at 100 health is
            // refused. Then 80 + 25 would pass 100, so the kit is refused again and stays at x2.
            // At 70, the kit fits: health reaches 95 and x1 is left.
            Click("btnItem1");
            Player.FPSPlayerObj.ApplyDamage(20);
            Click("btnItem1");
            Assert.Contains("lblOwned: x2", Show("btnItem1"));
            Assert.Contains("lblHealth: 80", Show("HUD"));
            Player.FPSPlayerObj.ApplyDamage(10);
            Click("btnItem1");
            Wait(0.1f);
            Assert.Contains("lblOwned: x1", Show("btnItem1"));
            Assert.Contains("lblHealth: 95", Show("HUD"));
        }

        [Fact]
        public void MinesAndGrenadesBlowUpZombies()
        {
            Profile(p =>
            {
                // The medkit is unequipped so that the primary item slot is free for the mine.
                p.UnequipItem(p.Inventory.Find(i => i.ID == "health_kit"));
                Equip(p, "mine", HUDSlot.ITEM_PRIMARY, 1);
                Equip(p, "frag_grenade", HUDSlot.ITEM_SECONDARY, 5);
            });
            Mission();
            Zombies(250);
            Click("btnItem1");
            // Placing the only mine leaves x0.
            Assert.Contains("lblOwned: x0", Show("btnItem1"));

            // The first zombies reach the mine beside the player; then three grenades of four are thrown.
            WaitUntil(() => Kills > 0);
            // Waits for the first kill, which the mine's explosion sound accompanies.
            Assert.Contains("MasterAudio: play mineExplosion", Log);
            Wait(5);
            for (int i = 0; i < 4; i++)
            {
                Click("btnItem2");
            }
            // Four taps leave two of the five grenades, so one tap threw nothing.
            Assert.Contains("lblOwned: x2", Show("btnItem2"));
            int near = Game.EnemiesList.Count(z => (z.transform.position - Player.transform.position).magnitude < 5f);
            int kills = Kills;
            Wait(2.5f);
            Assert.True(near > 0);
            // Every zombie within 5 m when the grenades were thrown must be killed within 2.5 s,
            // so kills must rise by at least that count.
            Assert.True(Kills >= kills + near);

            // A grenade shot before its time blows up then, and only then.
            Wait(2);
            Click("btnItem2");
            // Splitting the log on the sound gives one more piece than there are occurrences. Only
            // the difference between before and after is compared.
            int blasts = Log.Split("play mineExplosion").Length;
            // The crosshair is put on the first grenade still lying in the scene.
            EngineHost.Crosshair = UnityEngine.Object.FindObjectsOfType<ExplodingObject>().First(e => e.ObjectType == ExplosionObjectType.GRENADE).GetComponent<Collider>();
            Shoot();
            Wait(3);
            // Exactly one explosion follows the shot, and none follows from the grenade's own
            // timer afterwards.
            Assert.Equal(blasts + 1, Log.Split("play mineExplosion").Length);
        }

        [Fact]
        public void BuyAmmoPaysCashAndIsRefusedWithoutIt()
        {
            Profile(p =>
            {
                // Subtracting Cash - 50 leaves 50 cash, and the pistol's 100 reserve rounds are
                // removed.
                p.SubtractCoinFromInstance(CoinType.CASH, p.Cash - 50);
                p.UpdateItem("Baretta92", new ItemOperation(ItemOperationType.INCREMENT_AMMO, -100));
            });
            Mission();
            Assert.Contains("lblAmmo: 15 / 0", Show("HUD"));
            // An empty reserve turns the ammo label red.
            Assert.Equal(Red, GameObject.Find("lblAmmo").GetComponent<UILabel>().color);
            GameObject buy = GameObject.Find("btnBuyAmmo");
            Click("btnBuyAmmo");
            Assert.Contains("lblAmmo: 15 / 20", Show("HUD"));
            // One purchase gives 20 rounds for 20 cash, so cash goes from 50 to 30.
            Assert.Equal("- :cash: 20", Floating(buy));
            Click("btnBuyAmmo");
            Click("btnBuyAmmo");
            Assert.Contains("lblAmmo: 15 / 40", Show("HUD"));
            Assert.Equal("NOT ENOUGH CASH", Floating(buy));
            // The second purchase takes cash from 30 to 10. The third finds 10 < 20 and is
            // refused, so the reserve stays at 40.
            Assert.Equal(10, (int)Player.CurrentPlayer.Cash);
        }

        [Fact]
        public void BoostsFromTheStoreApplyForTheMission()
        {
            Profile(p =>
            {
                Equip(p, "double_money", HUDSlot.BOOST_FIRST, 1);
                Equip(p, "more_damage_20", HUDSlot.BOOST_SECOND, 1);
                Equip(p, "infinite_ammo", HUDSlot.BOOST_THIRD, 1);
            });
            Mission();
            // Infinite ammo shows the reserve as inf.
            Assert.Contains("lblAmmo: 15 / inf", Show("HUD"));
            Zombies(70);
            AIZombie first = Aim("Spine");
            Shoot();
            // A 60-damage body shot alone would leave a 70 HP zombie at 10, so this one-shot kill
            // shows the damage boost at work.
            Assert.True(first.IsDead);
            // Infinite Ammo: the reload fills the magazine from no reserve.
            Assert.Contains("lblAmmo: 14 / inf", Show("HUD"));
            // The reload fills the clip even though no reserve is counted.
            Click("btnReload");
            Wait(5.5f);
            Assert.Contains("lblAmmo: 15 / inf", Show("HUD"));
            ((KillAmountTask)Game.CurrentQuest.GetTask()).SetKilledAmount(19);
            Aim("Spine");
            Shoot();
            Wait(1);
            int loot = (int)Player.CurrentCash;
            Wait(2);
            // The loot is read one second after the last kill. Two seconds later the cash shown is
            // double that loot, from double money.
            Assert.Contains("lblCash: " + 2 * loot, Show("sprCash"));
            var profile = new UserInfo();
            // Saved cash is the 5,000 start, plus the doubled loot, plus the 1,000 reward.
            Assert.Equal(5000 + 2 * loot + 1000, (int)profile.Cash);
            Assert.Equal(0, ((PickupInfo)profile.Inventory.Find(i => i.ID == "double_money")).OwnedAmount);
            Assert.Equal(1, ((PickupInfo)profile.Inventory.Find(i => i.ID == "infinite_ammo")).OwnedAmount);
            // Double money's one use is spent, while infinite ammo stays at 1. The pistol's
            // reserve of 100 is untouched because shots drew none of it.
            Assert.Equal(100, ((WeaponInfo)profile.Inventory.Find(i => i.ID == "Baretta92")).Ammo);
        }

        [Fact]
        public void NoReloadShootsPastTheMagazineWithoutReloading()
        {
            Profile(p => Equip(p, "no_reload", HUDSlot.BOOST_FIRST, 1));
            Mission();
            for (int i = 0; i < 20; i++)
            {
                // Twenty shots run past the 15-round clip without a reload.
                Shoot();
            }
            Click("btnReload");
            Wait(2.5f);
            Assert.Contains("lblAmmo: inf / 100", Show("HUD"));
            // The label shows inf for the clip, but the weapon itself still holds 15 in the clip
            // and 100 in reserve.
            Assert.Equal((15, 100), (Player.CurrentWeaponBeh.bulletsLeft, Player.CurrentWeaponBeh.ammo));
        }

        [Fact]
        public void ZombieHitsTurnTheHealthRedAndDeathOpensTheFailedPopup()
        {
            Mission();
            Zombies(100, 45f);
            UILabel health = GameObject.Find("lblHealth").GetComponent<UILabel>();
            // At 45 damage a hit, health goes 100 → 55 → 10, so the label reads 10 after two hits
            // and is red by then.
            WaitUntil(() => health.text == "10");
            Assert.Equal(Red, health.color);
            Assert.Contains("MasterAudio: play heartbeat-02a", Log);
            WaitUntil(() => Player.IsDead);
            Assert.Equal("0", health.text);
            Assert.Contains("lblRevive: 10 REVIVE", Show("GameFailed"));
            // Failure stops time, with timeScale at 0 while the popup is up.
            Assert.Equal(0f, Time.timeScale);
        }

        [Fact]
        public void PauseFreezesTheMissionUntilResumed()
        {
            Mission();
            AIZombie zombie = Aim();
            // Taking 50 damage makes a medkit usable (50 + 25 fits under 100), so a refused tap
            // during the pause proves the pause blocked it.
            Player.FPSPlayerObj.ApplyDamage(50);
            Click("btnPause");
            Vector3 at = zombie.transform.position;
            Wait(3);
            Click("btnItem1");
            Click("btnShoot");
            Assert.Equal(at, zombie.transform.position);
            Assert.Contains("lblOwned: x2", Show("btnItem1"));
            // While paused, neither click changes anything: kits stay at x2, and the clip stays at
            // 15.
            Assert.Contains("lblAmmo: 15 / 100", Show("lblAmmo"));
            Click("btnResume");
            Assert.Equal("GamePaused: not on screen", Show("GamePaused"));
            Wait(1);
            Assert.NotEqual(at, zombie.transform.position);
            Click("btnKeyboardHelp");
            // Keyboard help stops time, and tapping the panel closes it and brings timeScale back
            // to 1.
            Assert.Equal(0f, Time.timeScale);
            Click("KeyboardHelp");
            Assert.Equal("KeyboardHelp: not on screen", Show("KeyboardHelp"));
            Assert.Equal(1f, Time.timeScale);
            EngineHost.ApplicationPause(true);
            Assert.Equal(0f, Time.timeScale);
            // An application pause stops time and shows the pause panel.
            Assert.Equal("GamePaused:", Show("GamePaused"));
        }

        [Fact]
        public void ExitFromPauseReturnsToTheMenuWithoutSaving()
        {
            Mission();
            // The purchase spends 20 cash in memory only.
            Click("btnBuyAmmo");
            Click("btnPause");
            Click("btnExitToMenuFromPause");
            Assert.Contains("lblTitle: CONFIRM EXIT", Show("PopupExit"));
            Click("btnPositive");
            Assert.Equal("PopupExit: not on screen", Show("PopupExit"));
            // Positive in the confirm popup only closes it and leaves the mission paused.
            Assert.Equal("GamePaused:", Show("GamePaused"));
            Click("btnExitToMenuFromPause");
            Click("btnNegative");
            Wait(8);
            Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
            // Negative leaves for the menu, and the saved cash is still 5,000, so the mission's
            // purchase was dropped.
            Assert.Equal(5000, (int)new UserInfo().Cash);
        }

        [Fact]
        public void ReviveCostsGoldOrOpensTheGoldStore()
        {
            // 5 + 10 = 15 gold.
            Profile(p => p.AddCoinToInstance(CoinType.GOLD, 10));
            Mission();
            // At 150 damage a hit, one hit kills.
            Zombies(100, 150f);
            WaitUntil(() => Player.IsDead);
            Click("btnRevive");
            Wait(0.1f);
            Assert.Contains("lblHealth: 100", Show("HUD"));
            Assert.Equal("GameFailed: not on screen", Show("GameFailed"));
            Assert.Empty(Game.EnemiesList);
            Assert.Equal(1f, Time.timeScale);
            // The revive clears the enemies, restores health and costs 10 gold: 15 - 10 = 5.
            Assert.Equal(5, (int)Player.CurrentPlayer.Geld);

            WaitUntil(() => Player.IsDead);
            Click("btnRevive");
            // A second revive with 5 gold is refused: the gold store opens, and the player stays
            // dead.
            Assert.Contains("lblNotEnough: YOU NEED MORE GOLD", Show("CurrencyStore"));
            Assert.True(Player.IsDead);
        }

        [Fact]
        public void WinningPaysTheRewardsCompletesTheQuestAndShowsTheResults()
        {
            // 800 XP plus the 250 reward makes 1,050. Level 2 takes 1,000, which leaves 50.
            Profile(p => p.AddStatToInstance(UserStat.XP, 800));
            Mission();
            // Aim defaults to the head, so each kill here is a headshot, giving 20 kills with 20
            // headshots.
            for (int shots = 0; Kills < 20; shots++)
            {
                Assert.True(shots < 200, "too many shots");
                Aim();
                Shoot();
            }
            Wait(3);
            int loot = (int)Player.CurrentCash;
            var profile = new UserInfo();
            Assert.Equal(5000 + loot + 1000, (int)profile.Cash);
            // 5 + 1 = 6 gold.
            Assert.Equal(6, (int)profile.Geld);
            Assert.Equal((2, 50), ((int)profile.LVL, (int)profile.XP));
            Assert.Equal((1, 20, 20), ((int)profile.MissionsCompleted, (int)profile.TotalKills, (int)profile.TotalHeadshots));
            Assert.Equal(QuestState.COMPLETED, SavedState());
            // The first reload moves 15 rounds from reserve to clip, so at most 100 - 15 = 85 is
            // left.
            Assert.InRange(((WeaponInfo)profile.Inventory.Find(i => i.ID == "Baretta92")).Ammo, 0, 85);

            // The results come 4 s after the end, while the world runs slowed down; a tap skips their count-up.
            Wait(4);
            // Tapping the popup skips the count-up, and the results are read after a further 25 s.
            Click("PopupFinished");
            Wait(25);
            string results = Show("PopupFinished");
            foreach (string row in new[] { "lblMission: MISSION 3", "lblMoneyFound: " + loot, "lblGoldReward: 1", "lblMissionReward: 1000", "lblXpReward: 250", "lblZombies: 20" })
            {
                Assert.Contains(row, results);
            }
            Click("btnComplete");
            Wait(8);
            // The menu header adds 5,000 + 1,000 + loot and formats the total with N0 separators.
            Assert.Contains("lblCash: " + (6000 + loot).ToString("N0"), Show(MenuScene.HEADER));
        }

        [Fact]
        public void FallingIntoAKillZoneFailsTheMissionAndKeepsAThirdOfTheLoot()
        {
            Mission();
            Zombies(50);
            Aim("Spine");
            Shoot();
            Wait(5.5f);
            int loot = (int)Player.CurrentCash;
            // The player's collider entering the kill zone's trigger kills the player at once.
            EngineHost.TriggerEnter(GameObject.Find("KillZone").GetComponent<Collider>(), GameObject.Find("FPS Player").GetComponent<Collider>());
            Wait(0.1f);
            Assert.Contains("lblHealth: 0", Show("HUD"));
            Click("btnExitToMenuFailed");
            Click("btnNegative");
            Wait(6);
            var profile = new UserInfo();
            // Failing keeps a third of the loot, using integer division, so 35 loot keeps 11.
            Assert.Equal(5000 + loot / 3, (int)profile.Cash);
            // Gold, XP and missions completed stay unchanged, but the one kill is still counted.
            Assert.Equal((5, 0, 0, 1), ((int)profile.Geld, (int)profile.XP, (int)profile.MissionsCompleted, (int)profile.TotalKills));
            Assert.NotEqual(QuestState.COMPLETED, SavedState());
        }
    }
}
