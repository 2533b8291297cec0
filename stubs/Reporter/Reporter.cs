// Stand-in for the in-game log viewer (Reporter): it keeps the log lines it receives while it is
// enabled and draws them when asked. Here drawing writes the lines not yet drawn to the console.
using System;
using System.Collections.Generic;
using UnityEngine;

public class Reporter : MonoBehaviour
{
    List<string> logLines = new List<string>();

    /// <summary>
    /// Number of lines already drawn.
    /// </summary>
    int drawnCount = 0;

    void OnEnable()
    {
        Application.logMessageReceived += OnLogMessageReceived;
    }

    void OnDisable()
    {
        Application.logMessageReceived -= OnLogMessageReceived;
    }

    void OnLogMessageReceived(string condition, string stackTrace, LogType type)
    {
        logLines.Add(type + ": " + condition);
    }

    /// <summary>
    /// Draws the lines received since the last call.
    /// </summary>
    public void OnGUIDraw()
    {
        // Written to the console directly: a Debug call would come back as a new log line.
        for (; drawnCount < logLines.Count; drawnCount++)
        {
            Console.WriteLine("[Reporter] " + logLines[drawnCount]);
        }
    }
}
