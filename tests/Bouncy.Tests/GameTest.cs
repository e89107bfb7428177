using System;
using System.IO;
using System.Linq;
using H.Common;
using H.Games.Bouncy;
using H.Games.Bouncy.Example;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Bouncy.Tests
{
    /// <summary>A new start of the game in a save folder of its own, played through the example's own scene and commands.</summary>
    public abstract class GameTest : IDisposable
    {
        private readonly TextWriter console = Console.Out;
        private readonly StringWriter output = new StringWriter();
        /// <summary>
        /// A new folder for every test, so saves from one test never reach another; Dispose deletes
        /// it.
        /// </summary>
        protected readonly string SaveFolder = Path.Combine(Path.GetTempPath(), "bouncy-test-" + Guid.NewGuid());
        protected readonly Player Player;

        protected GameTest()
        {
            // Set before the player starts, so everything the game saves lands in this test's
            // folder.
            Environment.SetEnvironmentVariable("HCOMMON_SAVE_DIR", SaveFolder);
            // The console and the engine are process-wide, which is why the assembly runs tests
            // one at a time.
            Console.SetOut(output);
            Engine.Reset();
            Player = new Player(new BouncyScene());
            Player.Start();
        }

        protected BouncyScene Scene => Player.Scene;

        protected BasketSaveData Save => HCommon.Save.GetGameSave<BasketSaveData>();

        protected int Combo => ComboPointsController.Instance.ComboStatus();

        /// <summary>
        /// Baskets whose trigger is inactive are present but not shown, so they are left out.
        /// </summary>
        protected static BasketBehaviours[] ShownBaskets => UnityEngine.Object.FindObjectsOfType<BasketBehaviours>().Where(b => b.trigger.activeSelf).ToArray();

        /// <summary>What the stand-ins printed since the last call.</summary>
        protected string Output()
        {
            var text = output.ToString();
            // Cleared so the next call returns only newer text.
            output.GetStringBuilder().Clear();
            return text;
        }

        /// <summary>Plays commands that must each make sense now.</summary>
        protected void Do(params string[] commands)
        {
            // Player.Do gives null for a command it accepted; anything else fails the test.
            foreach (var command in commands) Assert.Null(Player.Do(command));
        }

        public void Dispose()
        {
            // Reset again so static engine state does not leak into the next test.
            Engine.Reset();
            Console.SetOut(console);
            if (Directory.Exists(SaveFolder)) Directory.Delete(SaveFolder, true);
        }
    }
}
