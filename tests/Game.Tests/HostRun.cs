using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;

/// <summary>Runs the start (Host) as a user would: a fresh process fed commands on standard input.</summary>
public static class HostRun
{
    static string Here => AppContext.BaseDirectory;

    public static string NewSave() => Path.Combine(Path.GetTempPath(), "game-save-" + Path.GetRandomFileName());

    public static string Run(string save, string proxy, params string[] commands)
    {
        var psi = new ProcessStartInfo("dotnet", $"\"{Path.Combine(Here, "Host.dll")}\" --save \"{save}\" --seed 1")
        {
            RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true,
            StandardOutputEncoding = Encoding.UTF8, WorkingDirectory = Here, UseShellExecute = false,
        };
        psi.Environment.Remove("http_proxy");
        if (proxy != null) psi.Environment["http_proxy"] = proxy;
        using var p = Process.Start(psi);
        var output = p.StandardOutput.ReadToEndAsync();
        var errors = p.StandardError.ReadToEndAsync();
        foreach (var c in commands) p.StandardInput.WriteLine(c);
        p.StandardInput.WriteLine("quit");
        p.StandardInput.Close();
        if (!p.WaitForExit(240_000)) { p.Kill(true); throw new TimeoutException("the start did not end"); }
        return output.Result + errors.Result;
    }

    /// <summary>Each `screen` print of a run's output, up to the next command.</summary>
    public static string[] Screens(string output) => output.Replace("\r", "").Split("> screen\n").Skip(1)
        .Select(b => b.IndexOf("\n> ", StringComparison.Ordinal) is int end && end >= 0 ? b.Substring(0, end) : b).ToArray();

    /// <summary>A player back for another game: the guide is done and the start prompt was seen (the save template otherwise).</summary>
    public static string ReturningPlayer()
    {
        string save = NewSave();
        Directory.CreateDirectory(save);
        string template = File.ReadAllText(Path.Combine(Here, "StreamingAssets", "save.xml"));
        File.WriteAllText(Path.Combine(save, "save.xml"), template
            .Replace("<finish_guide>false</finish_guide>", "<finish_guide>true</finish_guide>")
            .Replace("<first_enter>true</first_enter>", "<first_enter>false</first_enter>"));
        return save;
    }

    /// <summary>The save file as the game last wrote it.</summary>
    public static string SaveXml(string save) => File.ReadAllText(Path.Combine(save, "save.xml"));
}

/// <summary>The game's server stand-in on a free local port, for the tests that need it.</summary>
public sealed class ServerRun : IDisposable
{
    readonly Process process;
    public readonly string Proxy;
    public readonly StringBuilder Log = new();

    public ServerRun()
    {
        var l = new TcpListener(IPAddress.Loopback, 0);
        l.Start();
        int port = ((IPEndPoint)l.LocalEndpoint).Port;
        l.Stop();
        Proxy = "http://127.0.0.1:" + port;
        var psi = new ProcessStartInfo("dotnet", $"\"{Path.Combine(AppContext.BaseDirectory, "GameServer.dll")}\" --port {port}")
        { RedirectStandardOutput = true, UseShellExecute = false };
        process = Process.Start(psi);
        process.OutputDataReceived += (_, e) => { lock (Log) Log.AppendLine(e.Data); };
        process.BeginOutputReadLine();
        for (int i = 0; i < 100; i++)
        {
            try { using var c = new TcpClient("127.0.0.1", port); return; }
            catch (SocketException) { System.Threading.Thread.Sleep(100); }
        }
        throw new Exception("the server stand-in did not start");
    }

    public string Requests { get { lock (Log) return Log.ToString(); } }
    public void Dispose() { process.Kill(true); process.Dispose(); }
}
