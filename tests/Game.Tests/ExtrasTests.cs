/*
 * Plays the game through the GameTest host to check smaller systems in play: push registration at
 * start, the debug panel, a pickup whose pool is gone, the lift and the kill pit, the barrel blast
 * with body dissolve, and the gizmo and distance helpers. Each test starts on a fresh install,
 * taps objects by name, moves the virtual clock on with Wait, and reads the outcome from the text
 * Show returns, from the Debug.Log output in Log, or from the scene objects. The Wait calls give
 * deferred work, such as Destroy and the game's timers, time to run before each check.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Achievements;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

namespace Game.Tests
{
    public class ExtrasTests : GameTest
    {
        /// <summary>
        /// A returning player's mission from the map: btnMission3 is City_1_Day, btnMission4 Bunker_1.
        /// Six seconds in, the first zombie is passing the barrel.
        /// </summary>
        private void StartMission(string mapButton)
        {
            // StartMenu sets the finished-tutorial flag and waits out six seconds of menu loading,
            // so the map buttons exist before they are tapped.
            StartMenu();
            Click(mapButton);
            Click("btnFight");
            Wait(6);
        }

        /// <summary>
        /// Gives a bare object with a BoxCollider at a world position, so it can enter triggers and
        /// be measured. Callers add a Rigidbody or other parts where a test needs them.
        /// </summary>
        private static GameObject Thing(string name, Vector3 position)
        {
            var go = new GameObject(name);
            go.transform.position = position;
            go.AddComponent<BoxCollider>();
            return go;
        }

        [Fact]
        public void CloudManagerRegistersTheDeviceForPushAtStart()
        {
            StartGame();
            // A tenth of a second after start, the registration has already logged the profile
            // name, the platform and the device id.
            Wait(0.1f);
            Assert.Contains("App42: UserName is " + SaveManager.GetActiveProfile(), Log);
            Assert.Contains("App42: Type is " + Application.platform, Log);
            Assert.Contains("App42: DeviceToken is " + SystemInfo.deviceUniqueIdentifier, Log);

            var callBack = new UnityCallBack();
            // OnSuccess casts its argument to a push-registration result, so any other object
            // throws InvalidCastException. OnException logs the exception's full text.
            Assert.Throws<InvalidCastException>(() => callBack.OnSuccess("not a push registration"));
            callBack.OnException(new Exception("offline"));
            Assert.Contains("App42: Exception : System.Exception: offline", Log);
        }

        [Fact]
        public void DebugPanelButtonsActByTheirNames()
        {
            StartMenu();
            Click("btnAddGold");
            Click("btnAddCash");
            // With IsDebugBuild false, the header still shows 5,000 after both taps. The same two
            // taps in a debug build add 250,000 cash together and bring geld to 105.
            Assert.Contains("lblCash: 5,000", Show(MenuScene.HEADER));
            EngineHost.IsDebugBuild = true;
            try
            {
                Click("btnAddGold");
                Click("btnAddCash");
            }
            finally
            {
                // The flag is reset in finally so that a failed tap cannot leave later tests in a
                // debug build. Tests run one at a time, as set by FreshGame's assembly attribute.
                EngineHost.IsDebugBuild = false;
            }
            string header = Show(MenuScene.HEADER);
            Assert.Contains("lblCash: 255,000", header);
            Assert.Contains("lblGeld: 105", header);

            Click("btnXPAdd");
            // A UserInfo built after btnXPAdd reads the same cash and geld, level 2 and the
            // level-up flag. So these taps were written to the save, not only shown.
            var saved = new UserInfo();
            Assert.Equal(255000, (int)saved.Cash);
            Assert.Equal(105, (int)saved.Geld);
            Assert.Equal(2, (int)saved.LVL);
            Assert.True(saved.Is_LVL_UP);

            List<Achievement> achievements = MenuManager.Instance.CurrentPlayer.AchievementMan.CurrentList;
            Achievement cash = achievements.Find(a => a.GetID() == "total_cash");
            Achievement pkm = achievements.Find(a => a.GetID() == "achiv_upg_pkm");
            // The progress is measured as a difference, so any earlier progress does not matter.
            // The two taps together add 5 to achiv_upg_pkm and 100,000 to total_cash.
            int cashBefore = cash.GetCurrentProgress(), pkmBefore = pkm.GetCurrentProgress();
            Click("btnAddAchievementUpgrade");
            Click("btnAddAchievementUpgrade2");
            Assert.Equal(pkmBefore + 5, pkm.GetCurrentProgress());
            Assert.Equal(cashBefore + 100000, cash.GetCurrentProgress());

            // The explosion pushes rigidbodies around the panel's target, not the player's.
            Thing("Crate", Vector3.one).AddComponent<Rigidbody>();
            // Crate and Dummy stand at the same point, so only the Player tag separates them in
            // the explosion log.
            GameObject player = Thing("Dummy", Vector3.one);
            player.AddComponent<Rigidbody>();
            player.tag = "Player";
            Click("btnRigid");
            Assert.Contains("EXPLODE Crate", Log);
            Assert.DoesNotContain("EXPLODE Dummy", Log);

            Click("btnScrn");
            // After btnScrn is tapped, the button's shown content no longer includes lblScrn.
            Assert.DoesNotContain("lblScrn", Show("btnScrn"));
        }

        [Fact]
        public void APickupWhosePoolIsGonePaysAndIsDestroyed()
        {
            StartMission("btnMission3");
            // Its pool goes before it is collected: it pays and is destroyed instead of going back.
            Transform loose = SpawnPoolWrapper.Spawn(SpawnPoolWrapper.PICKUPS, SpawnPoolWrapper.PREFAB_CASH, new Vector3(20f, 0f, 20f), Quaternion.identity, null);
            loose.GetComponent<MoneyPickup>().SetCash(77);
            Object.Destroy(GameObject.Find(SpawnPoolWrapper.PICKUPS));
            // The tenth of a second lets the deferred Destroy remove the pool before the pickup is
            // moved.
            Wait(0.1f);
            // Moving the pickup onto the player collects it. Half a second later, the reference
            // equals null, as a destroyed object does, and the cash sprite shows 77.
            loose.position = GameObject.Find("FPS Player").transform.position;
            Wait(0.5f);
            Assert.True(loose == null);
            Assert.Contains("lblCash: 77", Show("sprCash"));
        }

        [Fact]
        public void TheLiftCrushesOnceAndThePitTakesWhatFallsIn()
        {
            var profile = new UserInfo();
            // The revive price in gold is added and saved before the mission starts, so the first
            // death can be bought back.
            profile.AddCoinToInstance(CoinType.GOLD, SaveManager.DefaultValues.REVIVE_PRICE);
            profile.SaveInstanceToDisk(false);
            StartMission("btnMission4");
            Collider player = GameObject.Find("FPS Player").GetComponent<Collider>();
            Collider lift = GameObject.Find("ElevatorCrush").GetComponent<Collider>();
            Collider pit = GameObject.Find("KillZone").GetComponent<Collider>();

            EngineHost.TriggerEnter(lift, player);
            Wait(0.5f);
            // The first crush fails the mission and offers a revive. After paying, health is back
            // at 100.
            Assert.Contains("lblRevive", Show("GameFailed"));
            Click("btnRevive");
            Wait(0.5f);
            Assert.Contains("lblHealth: 100", Show("lblHealth"));
            EngineHost.TriggerEnter(lift, player);
            Wait(0.5f);
            // The lift crushes only once: entering it again does not bring GameFailed back on
            // screen.
            Assert.Equal("GameFailed: not on screen", Show("GameFailed"));

            GameObject crate = Thing("Crate", pit.transform.position);
            // A crate reported as entering the kill zone is destroyed within a tenth of a second.
            EngineHost.TriggerEnter(pit, crate.GetComponent<Collider>());
            Wait(0.1f);
            Assert.True(crate == null);
        }

        [Fact]
        public void ShotBarrelExplodesAndZombieBodiesDissolve()
        {
            StartMission("btnMission3");
            // The editor's stand-in level deletes itself when a level scene loaded the mission.
            Assert.Null(GameObject.Find("TestGround"));

            DissolveBody body = Object.FindObjectOfType<AIZombie>().GetComponentInChildren<DissolveBody>();
            // The zombie's dissolve part takes GameManager's shared shader and pattern, the very
            // same instances.
            Assert.Same(GameManager.Instance.DissolveShader, body.dissolveShader);
            Assert.Same(GameManager.Instance.DissolvePattern, body.dissolvePattern);
            // At speed 10 the dissolve completes within a tenth of a second. Dissolve switches
            // itself off, and _DissolvePower on the material has fallen below 0.2.
            body.dissolveSpeed = 10f;
            body.Dissolve = true;
            Wait(0.1f);
            Assert.False(body.Dissolve);
            Assert.True(body.GetComponent<Renderer>().material.GetFloat("_DissolvePower") < 0.2f);

            // The count starts at 20. The blast, checked half a second later, kills one zombie,
            // the one that StartMission places near the barrel.
            Assert.Contains("KILL 20 ZOMBIES", Show("Objective"));
            GameObject barrel = GameObject.Find(SpawnPoolWrapper.PREFAB_EXPLODING_BARRELL);
            // The host aims at the barrel by name and fires. At once the barrel's renderer is off,
            // the explosion sound is logged and the explosion effect sits at the barrel's
            // position.
            Run("aim " + barrel.name, "click btnShoot");
            Assert.False(barrel.GetComponent<Renderer>().enabled);
            Assert.Contains("MasterAudio: play mineExplosion", Log);
            Assert.Equal(barrel.transform.position, GameObject.Find(SpawnPoolWrapper.PREFAB_EXPLOSION).transform.position);
            Wait(0.5f);
            Assert.Contains("KILL 19 ZOMBIES", Show("Objective"));
            // After two more seconds the barrel object itself has been destroyed.
            Wait(2);
            Assert.True(barrel == null);
        }

        [Fact]
        public void GizmosAndDistanceToolsDoTheirPart()
        {
            StartGame();
            // An area separator's trigger follows its drawn size, 30 wide when unset.
            GameObject area = Thing("AreaSeparator", Vector3.zero);
            GizmosRender gizmo = area.AddComponent<GizmosRender>();
            gizmo.GizmoTyp = GizmosRender.GizmoType.AREA_SEPARATOR;
            // The size is set when OnDrawGizmos runs, sent here as a message. Height 5 and depth 2
            // stay fixed, and the width is 30 until AreaSize sets it.
            area.SendMessage("OnDrawGizmos");
            Assert.Equal(new Vector3(30f, 5f, 2f), area.GetComponent<BoxCollider>().size);
            gizmo.AreaSize = 12f;
            area.SendMessage("OnDrawGizmos");
            Assert.Equal(new Vector3(12f, 5f, 2f), area.GetComponent<BoxCollider>().size);

            Transform from = Thing("From", Vector3.zero).transform, near = Thing("Near", new Vector3(3f, 0f, 0f)).transform;
            // The points are exactly 3 apart, which is not within 3, so the check is strict: 3
            // fails and 3.01 passes.
            Assert.False(DistanceTools.IsWithinDistance(from, near, 3f));
            Assert.True(DistanceTools.IsWithinDistance(from, near, 3.01f));
            // Area, at distance 0, beats near, at 3, and sqr receives the squared distance. An
            // empty array gives null.
            Transform closest = DistanceTools.GetClosestTransform(from, new[] { area.transform, near }, out float sqr);
            Assert.Same(area.transform, closest);
            Assert.Null(DistanceTools.GetClosestTransform(from, new Transform[0], out sqr));
            // From has no rotation, so it faces (0,0,1). The point (1,0,1) lies 45 degrees off
            // that, inside a 45.1 limit but outside 44.9.
            Assert.True(DistanceTools.IsTransformLookingAtPos(new Vector3(1f, 0f, 1f), from, 45.1f));
            Assert.False(DistanceTools.IsTransformLookingAtPos(new Vector3(1f, 0f, 1f), from, 44.9f));
        }
    }
}
