using System.Collections.Generic;
using Com.Dorvoro.Mango.Pvp.Messages;
using UnityEngine;

/// <summary>
/// Measures load times and frame rates by name and reports each result to the server as a PerfTest.
/// </summary>
public class StatsManager : Singleton<StatsManager>
{
    public float gameLoadingTime;

    private Dictionary<string, float> startTimes = new Dictionary<string, float>();
    private Dictionary<string, int> frameCounts = new Dictionary<string, int>();
    private bool isInitialized = false;

    /// <summary>
    /// Results are sent only from here on, once the player is logged in.
    /// </summary>
    public void Init()
    {
        isInitialized = true;
    }

    public void Update()
    {
        foreach (string key in new List<string>(frameCounts.Keys))
        {
            frameCounts[key]++;
        }
    }

    public void Begin(string subject)
    {
        startTimes[subject] = Time.realtimeSinceStartup;
    }

    /// <summary>
    /// Reports the seconds since Begin; without a Begin nothing is reported.
    /// </summary>
    public void End(string subject)
    {
        float start;
        if (startTimes.TryGetValue(subject, out start))
        {
            startTimes.Remove(subject);
            Report(subject, Time.realtimeSinceStartup - start);
        }
    }

    public void BeginFPS(string subject)
    {
        Begin(subject);
        frameCounts[subject] = 0;
    }

    /// <summary>
    /// Reports the frames counted since BeginFPS divided by the seconds passed.
    /// </summary>
    public void EndFPS(string subject)
    {
        float start;
        int frames;
        if (startTimes.TryGetValue(subject, out start) && frameCounts.TryGetValue(subject, out frames))
        {
            startTimes.Remove(subject);
            frameCounts.Remove(subject);
            float seconds = Time.realtimeSinceStartup - start;
            if (seconds > 0f)
            {
                Report(subject, frames / seconds);
            }
        }
    }

    private void Report(string subject, double score)
    {
        Debug.Log("[Stats] " + subject + ": " + score);
        if (isInitialized)
        {
            Singleton<ConnectionHandler>.Get.SendNotification(new PerfTest { Subject = subject, Score = score }, true);
        }
    }
}
