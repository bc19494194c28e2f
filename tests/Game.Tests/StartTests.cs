using System;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;
using Xunit;

// The engine stand-in and the network layer are program-wide state: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    static class TestSetup
    {
        /// <summary>
        /// The program runs from the repository root, where its data folder StreamingAssets is.
        /// </summary>
        [ModuleInitializer]
        internal static void RunFromRepositoryRoot()
        {
            DirectoryInfo dir = new DirectoryInfo(AppContext.BaseDirectory);
            while (dir != null && !File.Exists(Path.Combine(dir.FullName, "Game.sln")))
            {
                dir = dir.Parent;
            }
            if (dir != null)
            {
                Directory.SetCurrentDirectory(dir.FullName);
            }
        }
    }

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
            Assert.NotNull(UnityEngine.Object.FindObjectOfType<MainGame>());
            EngineLoop.Reset();
        }
    }
}
