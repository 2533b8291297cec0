// The program's start: does the engine's part on the stand-in engine (paths, the scene's
// "Main Camera" and "Main" objects, the frame loop) and takes typed commands between frames:
// show, click NAME, quit.
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.IO;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;

static class Program
{
    /// <summary>
    /// Filled by the reader thread and drained by the frame loop on the main thread, so it has to
    /// be a concurrent queue.
    /// </summary>
    static readonly ConcurrentQueue<string> s_Commands = new ConcurrentQueue<string>();

    static void Main()
    {
        // The paths are set up before any object exists, so code that runs while the objects are
        // created already sees them.
        Application.dataPath = Path.GetFullPath("Assets");
        Application.streamingAssetsPath = Application.dataPath + "/StreamingAssets";
        Application.persistentDataPath = Path.GetFullPath("Asset/Persistent");
        Directory.CreateDirectory(Application.persistentDataPath);

        // The camera is placed in the scene before Main is added.
        new GameObject("Main Camera").AddComponent<Camera>();
        new GameObject("Main").AddComponent<global::Main>();

        // End of input leaves the game running; only quit ends it.
        var reader = new Thread(() =>
        {
            string line;
            while ((line = Console.ReadLine()) != null) s_Commands.Enqueue(line.Trim());
        });
        reader.IsBackground = true;
        reader.Start();

        var clock = Stopwatch.StartNew();
        double last = 0;
        while (true)
        {
            // Every queued command runs before the next frame. A quit stops the loop there, so no
            // later frame runs.
            while (s_Commands.TryDequeue(out string command))
            {
                if (command == "quit")
                {
                    EngineLoop.ApplicationQuit();
                    return;
                }
                Handle(command);
            }
            double now = clock.Elapsed.TotalSeconds;
            // The frame gets the seconds since the previous frame began, including any sleep and
            // command handling.
            EngineLoop.RunFrame((float)(now - last));
            last = now;
            // This aims at 60 frames a second. If a frame took 5 ms, the wait is (16.67 − 5) ms,
            // cut to 11. A frame longer than 16.67 ms gives a negative wait and no sleep.
            int wait = (int)((last + 1.0 / 60 - clock.Elapsed.TotalSeconds) * 1000);
            if (wait > 0) Thread.Sleep(wait);
        }
    }

    static void Handle(string command)
    {
        if (command == "show")
        {
            foreach (var text in UnityEngine.Object.FindObjectsOfType<Text>()) Console.WriteLine("Text   " + PathOf(text.transform) + ": " + text.text);
            foreach (var slider in UnityEngine.Object.FindObjectsOfType<Slider>()) Console.WriteLine("Slider " + PathOf(slider.transform) + ": " + slider.value);
            foreach (var button in UnityEngine.Object.FindObjectsOfType<Button>()) Console.WriteLine("Button " + button.name);
        }
        else if (command.StartsWith("click "))
        {
            string name = command.Substring(6).Trim();
            foreach (var button in UnityEngine.Object.FindObjectsOfType<Button>())
            {
                string path = PathOf(button.transform);
                // A button matches on its own name or on the end of its path, so "Panel/OK"
                // matches "Canvas/Panel/OK". Only the first match is clicked.
                if (button.name != name && !path.EndsWith("/" + name)) continue;
                Console.WriteLine("Clicked " + path);
                try
                {
                    button.onClick.Invoke();
                }
                catch (Exception e)
                {
                    // A handler that throws is logged, and the loop keeps running.
                    UnityEngine.Debug.LogException(e);
                }
                return;
            }
            Console.WriteLine("No active button matches " + name);
        }
        else if (command.Length > 0)
        {
            Console.WriteLine("Commands: show, click NAME, quit");
        }
    }

    static string PathOf(Transform t)
    {
        // This builds the path by walking up to the root, for example "Canvas/Panel/OK".
        return t.parent == null ? t.name : PathOf(t.parent) + "/" + t.name;
    }
}
