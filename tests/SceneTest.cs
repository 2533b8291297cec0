/*
 * Base class of the test classes here. Its constructor gives each test an empty scene, emptied
 * static messenger tables, a fixed language and platform, and a new temporary root holding
 * dataPath, streamingAssetsPath and persistentDataPath; Dispose removes it. It collects log
 * messages for Logged and offers helpers that advance frames by a fixed step, wait on a condition,
 * find the repository, and write a Config.txt pointing at a local port. The assembly attribute
 * runs tests one at a time, since the scene, the Application paths and the static tables are
 * shared.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;
using VELNOTIX;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test gets an empty scene, its own folders (with the project's Resources) and clean
/// messengers; frames run with a fixed step.
/// </summary>
public abstract class SceneTest : IDisposable
{
    /// <summary>
    /// Game seconds per frame, used by Frames and RunUntil.
    /// </summary>
    public const float Step = 0.02f;
    /// <summary>A real 3x2 RGB PNG.</summary>
    protected static readonly byte[] Png = Convert.FromBase64String(
        "iVBORw0KGgoAAAANSUhEUgAAAAMAAAACCAIAAAASFvFNAAAAEElEQVR4nGP4z8AAQQxwFgBB0gX7h/C5SAAAAABJRU5ErkJggg==");
    protected readonly string Root;
    protected readonly List<string> Logs = new List<string>();

    protected SceneTest()
    {
        EngineLoop.ClearScene();
        // Clears, through reflection, each private static field of these messenger and getter
        // types, which must each hold an IDictionary for the cast to work.
        foreach (var type in new[] { typeof(SEMessenger), typeof(SEMessenger<int>), typeof(SEMessenger<bool>),
            typeof(SEMessenger<float, ResInfo>), typeof(SEMessenger<int, Action<Transform, Transform>, Action, RawImage>),
            typeof(SEFuncGetter<bool>) })
            foreach (var field in type.GetFields(System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic))
                ((System.Collections.IDictionary)field.GetValue(null)).Clear();
        LanguageProperty.languageType = LanguageType.韩国语;
        ResourceManager.SetPlatformPath("Android");
        // A new temporary folder for each test; Dispose deletes it with everything under it.
        Root = Directory.CreateTempSubdirectory("vnx").FullName;
        Application.dataPath = Path.Combine(Root, "Assets");
        Application.streamingAssetsPath = Path.Combine(Application.dataPath, "StreamingAssets");
        Application.persistentDataPath = Path.Combine(Root, "Persistent");
        Directory.CreateDirectory(Application.streamingAssetsPath);
        // Resources is linked to the project's folder rather than copied.
        Directory.CreateSymbolicLink(Path.Combine(Application.dataPath, "Resources"), RepoPath("Assets/Resources"));
        // Called after the paths are set, so NetFilesManager takes its folder from this test's
        // paths.
        NetFilesManager.UpdateNetFilesPath();
        Application.logMessageReceived += OnLog;
    }

    public virtual void Dispose()
    {
        Application.logMessageReceived -= OnLog;
        EngineLoop.ClearScene();
        Directory.Delete(Root, true);
    }

    /// <summary>
    /// Locked because log messages may come from threads other than the test's.
    /// </summary>
    void OnLog(string condition, string stackTrace, LogType type) { lock (Logs) Logs.Add(condition); }

    protected bool Logged(string part) { lock (Logs) return Logs.Exists(l => l.Contains(part)); }

    public static string RepoPath(string relative)
    {
        var dir = new DirectoryInfo(AppContext.BaseDirectory);
        while (!File.Exists(Path.Combine(dir.FullName, "Game.sln"))) dir = dir.Parent;
        return Path.Combine(dir.FullName, relative);
    }

    /// <summary>The project's Config.txt, pointed at the given port on this machine.</summary>
    protected static void WriteConfig(int port, string scriptVersion = "1")
    {
        // Swaps the port 18642 in the URL and the scriptVersion value "1"; text that does not
        // match exactly is left as it is.
        string text = File.ReadAllText(RepoPath("Assets/StreamingAssets/Config.txt"))
            .Replace(":18642/", ":" + port + "/").Replace("\"scriptVersion\":\"1\"", "\"scriptVersion\":\"" + scriptVersion + "\"");
        File.WriteAllText(Path.Combine(Application.streamingAssetsPath, "Config.txt"), text);
    }

    protected static int FreePort()
    {
        // Port 0 lets the system pick a free port, which is read back and released for the caller
        // to bind.
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        int port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        return port;
    }

    /// <summary>The scene's start, as the Player makes it.</summary>
    protected static void StartMain()
    {
        new GameObject("Main Camera").AddComponent<Camera>();
        new GameObject("Main").AddComponent<Main>();
    }

    protected static void Frames(int count, float step = Step)
    {
        for (int i = 0; i < count; i++) EngineLoop.RunFrame(step);
    }

    /// <summary>Runs frames (giving network replies real time to arrive) until the condition holds.</summary>
    protected static bool RunUntil(Func<bool> condition, float gameSeconds = 30f)
    {
        // Two limits: game time, counted in steps of Step up to gameSeconds, and 60 real seconds;
        // with the defaults that is 1500 frames, each followed by a 5 ms sleep.
        var deadline = DateTime.UtcNow.AddSeconds(60);
        // The condition is checked before each frame, so one already true returns true with no
        // frame run.
        for (float t = 0; !condition(); t += Step)
        {
            if (t > gameSeconds || DateTime.UtcNow > deadline) return false;
            EngineLoop.RunFrame(Step);
            Thread.Sleep(5);
        }
        return true;
    }
}
