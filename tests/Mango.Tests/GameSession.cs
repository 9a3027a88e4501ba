using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using Xunit;

// The game's static state (the message map, singletons, the engine stand-in) is shared by every
// test, so they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Runs the game as a user does: the game server stand-in on a free loopback port, then the start
/// (Host.exe under mono) reading the given commands, and gives back what the start printed.
/// </summary>
public static class GameSession
{
    public static string Run(string commands, bool dev = false, bool withServer = true, string data = null, string scene = null, string model = null, string then = null, string beside = null, string expectedException = null)
    {
        string dir = AppDomain.CurrentDomain.BaseDirectory;
        GameServer.Server server = null;
        int port;
        if (withServer)
        {
            // A development build's server picker connects to port 8701: tests that use it share the
            // collection "port8701", so they run one at a time.
            server = new GameServer.Server(dev ? 8701 : 0, model ?? Path.Combine(dir, "model.json"));
            // Another run may hold port 8701 for a while: wait for it.
            for (int tries = 0; ; tries++)
            {
                try
                {
                    server.Start();
                    break;
                }
                catch (SocketException) when (dev && tries < 300)
                {
                    System.Threading.Thread.Sleep(1000);
                }
            }
            port = server.Port;
        }
        else
        {
            // A port that nobody listens on.
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
        }
        data = data ?? NewData();
        try
        {
            // "then": a second start by the same player on the same server, after the first quits.
            // "beside": another player's start on the same server a second later (it logs in
            // second); its output follows the first's after a line "--- beside ---".
            string printed = "";
            foreach (string run in then == null ? new[] { commands } : new[] { commands, then })
            {
                var first = Start(run, dev, port, data, scene);
                System.Threading.Thread.Sleep(beside == null ? 0 : 1000);
                var second = beside == null ? null : Start(beside, dev, port, NewData(), scene);
                printed += Finish(first) + (second == null ? "" : "--- beside ---\n" + Finish(second));
                beside = null;
            }
            // A run that prints an exception fails, unless the test names the one it expects (by its
            // type or the method that threw it).
            string[] lines = printed.Split('\n');
            for (int i = 0; i < lines.Length; i++)
            {
                if (lines[i].StartsWith("Exception: "))
                {
                    string exception = string.Join("\n", lines.Skip(i).Take(4));
                    Assert.True(expectedException != null && exception.Contains(expectedException), "the start printed " + exception);
                }
            }
            return printed;
        }
        finally
        {
            if (server != null)
            {
                server.Stop();
            }
        }
    }

    /// <summary>
    /// What each show printed, from its window stack on.
    /// </summary>
    public static string[] Shows(string output)
    {
        return System.Text.RegularExpressions.Regex.Split(output, "(?=^windows: )", System.Text.RegularExpressions.RegexOptions.Multiline).Skip(1).ToArray();
    }

    /// <summary>
    /// The window stack a show printed.
    /// </summary>
    public static string Windows(string show)
    {
        return show.Split('\n')[0].Trim();
    }

    static string NewData()
    {
        return Path.Combine(Path.GetTempPath(), "mango-test-" + Guid.NewGuid().ToString("N"));
    }

    static Tuple<Process, System.Text.StringBuilder> Start(string commands, bool dev, int port, string data, string scene)
    {
        var start = new ProcessStartInfo("mono", "Host.exe --port " + port + " --data " + data + (dev ? " --dev" : "") + (scene == null ? "" : " --scene " + scene))
        {
            WorkingDirectory = AppDomain.CurrentDomain.BaseDirectory,
            UseShellExecute = false,
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
        };
        var output = new System.Text.StringBuilder();
        Process host = Process.Start(start);
        host.OutputDataReceived += (sender, e) => { lock (output) output.AppendLine(e.Data); };
        host.BeginOutputReadLine();
        // "{port}" in the commands is the server's port, for fields that ask for it.
        host.StandardInput.Write(commands.Replace("; ", "\n").Replace("{port}", port.ToString()) + "\nquit\n");
        host.StandardInput.Flush();
        return Tuple.Create(host, output);
    }

    static string Finish(Tuple<Process, System.Text.StringBuilder> run)
    {
        using (Process host = run.Item1)
        {
            bool exited = host.WaitForExit(120000);
            bool ended = host.HasExited;
            if (!exited)
            {
                host.Kill();
            }
            string[] printedLines;
            lock (run.Item2) printedLines = run.Item2.ToString().Split('\n');
            Assert.True(exited, "the start did not quit (" + (ended ? "it ended, its output did not" : "it runs") + "); it printed last:\n"
                + string.Join("\n", printedLines.Skip(Math.Max(0, printedLines.Length - 15))));
            host.WaitForExit();
            lock (run.Item2) return run.Item2.ToString();
        }
    }
}
