using System;
using System.Diagnostics;
using System.IO;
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
    public static string Run(string commands, bool dev = false, bool withServer = true, string data = null, string scene = null, string model = null, string then = null)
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
        data = data ?? Path.Combine(Path.GetTempPath(), "mango-test-" + Guid.NewGuid().ToString("N"));
        try
        {
            var start = new ProcessStartInfo("mono", "Host.exe --port " + port + " --data " + data + (dev ? " --dev" : "") + (scene == null ? "" : " --scene " + scene))
            {
                WorkingDirectory = dir,
                UseShellExecute = false,
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
            };
            // "then": a second start by the same player on the same server, after the first quits.
            var output = new System.Text.StringBuilder();
            foreach (string run in then == null ? new[] { commands } : new[] { commands, then })
            using (Process host = Process.Start(start))
            {
                host.OutputDataReceived += (sender, e) => { lock (output) output.AppendLine(e.Data); };
                host.BeginOutputReadLine();
                // "{port}" in the commands is the server's port, for fields that ask for it.
                host.StandardInput.Write(run.Replace("; ", "\n").Replace("{port}", port.ToString()) + "\nquit\n");
                host.StandardInput.Flush();
                bool exited = host.WaitForExit(120000);
                if (!exited)
                {
                    host.Kill();
                }
                Assert.True(exited, "the start did not quit");
                host.WaitForExit();
            }
            lock (output) return output.ToString();
        }
        finally
        {
            if (server != null)
            {
                server.Stop();
            }
        }
    }
}
