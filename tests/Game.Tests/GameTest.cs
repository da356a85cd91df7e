using System;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Plays the game through the example's host, as a player would: fresh install, the host's
    /// commands, and the log (what Debug.Log printed) to read back.
    /// </summary>
    public abstract class GameTest : FreshGame
    {
        private readonly TextWriter console = Console.Out;
        private readonly StringWriter log = new StringWriter();

        protected GameTest()
        {
            Console.SetOut(log);
            AdColony.TestVideoAvailable = false;
            GoogleMobileAd.TestInterstitialReady = false;
        }

        /// <summary>
        /// Starts the game; a finished tutorial (a returning player) unless asked otherwise.
        /// </summary>
        protected void StartGame(bool tutorialFinished = true)
        {
            if (tutorialFinished)
            {
                SaveManager.SetBool("tutorial_finished", true);
            }
            Host.Start(DataFolder);
        }

        /// <summary>
        /// Starts the game and waits in the menu until it has finished loading.
        /// </summary>
        protected void StartMenu(bool tutorialFinished = true)
        {
            StartGame(tutorialFinished);
            Wait(6);
        }

        protected string Run(params string[] lines)
        {
            var output = new StringBuilder();
            foreach (string line in lines)
            {
                output.AppendLine(Host.Execute(line));
            }
            return output.ToString();
        }

        protected void Wait(float seconds)
        {
            EngineHost.Run(seconds);
        }

        protected void Click(string name)
        {
            Assert.True(Host.Click(name), "nothing to tap: " + name);
        }

        protected string Show(string name)
        {
            return Host.Show(name);
        }

        protected string Log
        {
            get { return log.ToString(); }
        }

        protected static bool OnScreen(string name)
        {
            return GameObject.Find(name) != null;
        }

        /// <summary>
        /// Plays the first mission on the map, shooting the living zombies' heads until it is won.
        /// </summary>
        protected void WinFirstMission()
        {
            Click("btnMissionMain");
            Click("btnFight");
            Wait(10);
            for (int i = 0; i < 500 && !Log.Contains("MISSION COMPLETE"); i++)
            {
                AIZombie zombie = UnityEngine.Object.FindObjectsOfType<AIZombie>().FirstOrDefault(z => !z.IsDead);
                EngineHost.Crosshair = zombie == null ? null : zombie.GetComponentsInChildren<Collider>().First(c => c.name == "Head");
                if (zombie != null)
                {
                    Host.Click("btnShoot");
                }
                Wait(0.2f);
            }
            Assert.Contains("MISSION COMPLETE", Log);
        }

        /// <summary>
        /// After a win: the mission ends 2 s later and shows the results 4 s after that.
        /// </summary>
        protected void WaitForResults()
        {
            Wait(7);
        }

        public override void Dispose()
        {
            Console.SetOut(console);
            base.Dispose();
        }
    }
}
