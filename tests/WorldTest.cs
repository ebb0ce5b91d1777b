using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Example;
using UnityEngine;
using VALLATRO.Player;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    /// <summary>
    /// Each test starts from an empty world and its own save folder, starts the host in a scene and
    /// plays commands through it as a player types them.
    /// </summary>
    public abstract class WorldTest : IDisposable
    {
        protected readonly string DataDir = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));

        protected WorldTest()
        {
            Directory.CreateDirectory(DataDir);
            Environment.SetEnvironmentVariable("GAME_DATA_DIR", DataDir);
            Engine.Reset();
            ResetGameStatics();
        }

        /// <summary>
        /// The player's input and animation state are statics that outlive a test as they outlive a
        /// scene; a player's run starts with them fresh.
        /// </summary>
        private static void ResetGameStatics()
        {
            const BindingFlags statics = BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;
            InputBuffer.MovementInput = Vector2.zero;
            InputBuffer.LookVector = Vector3.zero;
            foreach (string list in new[] { "_actions", "_durations" })
                ((System.Collections.IList)typeof(InputBuffer).GetField(list, statics).GetValue(null)).Clear();
            AnimationStateHandler.SetAnimationState(default);
        }

        protected static void Start(string scene) => Host.Start(scene);

        /// <summary>Plays each command line in order; returns what they printed.</summary>
        protected static string Play(params string[] lines) => string.Join("\n", lines.Select(Host.Run).Where(o => o != ""));

        protected static T Find<T>(string name) => Host.Find(name).GetComponent<T>();

        public void Dispose()
        {
            Engine.Reset();
            Directory.Delete(DataDir, true);
        }
    }
}
