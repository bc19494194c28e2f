using System.Reflection;
using UnityEngine;
using Xunit;

// The engine stand-in and the network layer are program-wide state: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    [Collection("Engine")]
    public class StartTests
    {
        /// <summary>
        /// The player builds the start scene and runs three frames: GameStart.Awake sets the global font
        /// from its serialized field, MainGame survives as a DontDestroyOnLoad object, and the run ends by
        /// itself.
        /// </summary>
        [Fact]
        public void PlayerRunsTheStartSceneAndEnds()
        {
            EngineLoop.Reset();
            GlobalValue.s_UIFont = null;
            MethodInfo main = Assembly.Load("Player").GetType("Program").GetMethod("Main", BindingFlags.Static | BindingFlags.NonPublic);
            object exit = main.Invoke(null, new object[] { new string[] { "3" } });
            Assert.Equal(0, exit);
            Assert.NotNull(GlobalValue.s_UIFont);
            Assert.NotNull(Object.FindObjectOfType<MainGame>());
            EngineLoop.Reset();
        }
    }
}
