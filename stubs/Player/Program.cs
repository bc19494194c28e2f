// Stand-in for the engine's player: builds the start scene "GameStart" (the scene file is not in the repository) and
// runs the engine stand-in's frame loop (UnityEngine.EngineLoop) until Application.Quit or the frame count in args[0].
// The start scene holds one blank GameObject per start script, named after it, found by name in the Game assembly.
// Frames are paced at EngineLoop.FrameDeltaTime of real time so that network replies and timers keep step.
using System;
using System.Diagnostics;
using System.Reflection;
using System.Threading;
using UnityEngine;

static class Program
{
    const string StartScene = "GameStart";
    static readonly string[] s_StartScripts = { "MainCoroutine", "GameStart", "MainGame", "MainLogic", "LoginUI_Control",
        "MsgWaitControl", "TipsBoxControl", "GameExitControl", "LoadingControl", "GuideBlockControl", "CommonUI", "PhotoCaptureControl",
        "ChatUI_ScrollAnCtrl", "ProcGuideControl" };

    static int Main(string[] args)
    {
        int frames = -1;
        if (args.Length > 0 && !int.TryParse(args[0], out frames))
        {
            Console.Error.WriteLine("usage: Player [frame count]");
            return 2;
        }
        Assembly game = Assembly.Load("Game");
        EngineLoop.Log = line => Console.WriteLine("[player] " + line);
        EngineLoop.SceneBuilder = name => BuildScene(game, name);
        Application.LoadLevel(StartScene);
        int n = 0;
        Stopwatch clock = Stopwatch.StartNew();
        while (!EngineLoop.QuitRequested && (frames < 0 || n < frames))
        {
            EngineLoop.RunFrame();
            n++;
            int wait = (int)(n * EngineLoop.FrameDeltaTime * 1000f - clock.ElapsedMilliseconds);
            if (wait > 0 && !EngineLoop.QuitRequested && (frames < 0 || n < frames))
            {
                Thread.Sleep(wait);
            }
        }
        Console.WriteLine("[player] ended after " + n + " frames" + (EngineLoop.QuitRequested ? " (Application.Quit)" : ""));
        return 0;
    }

    static void BuildScene(Assembly game, string name)
    {
        if (name != StartScene)
        {
            Console.WriteLine("[player] scene " + name + " is empty (not in the repository)");
            return;
        }
        foreach (string script in s_StartScripts)
        {
            Type t = game.GetType(script);
            if (t == null || !typeof(MonoBehaviour).IsAssignableFrom(t))
            {
                Console.WriteLine("[player] " + script + " is not in the build, skipped");
                continue;
            }
            Console.WriteLine("[player] scene " + name + ": " + script);
            EngineLoop.CreatePlaceholder(script).AddComponent(t);
        }
    }
}
