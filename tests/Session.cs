using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>A run of the program as the start runs it: the example's scenes, the player's files in a folder of the test's own.</summary>
public sealed class Session : IDisposable
{
    public readonly string data;
    readonly StringWriter output = new StringWriter();
    public Player player;
    readonly string server;

    public Session(string server = "http://127.0.0.1:9/", string data = null)
    {
        this.server = server;
        this.data = data ?? Path.Combine(Path.GetTempPath(), "run-" + Guid.NewGuid().ToString("N"));
        player = Player.start(this.data, server, output);
    }

    /// <summary>Plays the commands; returns what they printed.</summary>
    public string run(params string[] commands)
    {
        int from = output.GetStringBuilder().Length;
        foreach (string c in commands) player.run(c);
        return output.ToString().Substring(from);
    }

    public string screen() { return player.screen(); }

    /// <summary>The program started again on the same player's files.</summary>
    public void restart() { UnityEngine.Host.quit(); player = Player.start(data, server, output); }

    public void Dispose() { UnityEngine.Host.quit(); }
}

/// <summary>The leaderboard server stand-in, on 127.0.0.1 and a free port, for the tests that talk to it; with a file, it keeps
/// its players and results there.</summary>
public sealed class Server : IDisposable
{
    public readonly string url;
    readonly Process process;

    public Server(string file = null)
    {
        TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        string dll = Path.Combine(AppContext.BaseDirectory, "..", "..", "..", "..", "stubs", "Server", "bin", "Debug", "net10.0", "Server.dll");
        ProcessStartInfo start = new ProcessStartInfo("dotnet", "\"" + dll + "\" " + port) { RedirectStandardOutput = true };
        start.Environment["LEADERBOARD_FILE"] = file;
        process = Process.Start(start);
        process.StandardOutput.ReadLine();
        url = "http://127.0.0.1:" + port + "/";
    }

    public void Dispose() { process.Kill(); process.WaitForExit(); }
}
