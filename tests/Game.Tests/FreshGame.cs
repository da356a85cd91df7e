using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    /// <summary>
    /// Each test starts the engine stand-in afresh over an empty data folder (a new install).
    /// </summary>
    public abstract class FreshGame : IDisposable
    {
        protected readonly string DataFolder = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));

        protected FreshGame()
        {
            EngineHost.Reset(DataFolder);
        }

        /// <summary>
        /// A restart of the game: the engine starts again over the same data folder.
        /// </summary>
        protected void Restart()
        {
            EngineHost.Reset(DataFolder);
        }

        public virtual void Dispose()
        {
            // The engine writes the last changes before the folder goes.
            Restart();
            if (Directory.Exists(DataFolder))
            {
                Directory.Delete(DataFolder, true);
            }
        }
    }
}
