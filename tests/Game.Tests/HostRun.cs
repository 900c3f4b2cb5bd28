using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Collections.Generic;
using System.Globalization;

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

    /// <summary>The world objects of a screen print, as the start lists them.</summary>
    public static List<Thing> World(string screen) => Regex.Matches(screen,
            @"^  (\S+) layer=(\S+) world=\(([-0-9.]+),([-0-9.]+)\) screen=\(([-0-9]+),([-0-9]+)\)", RegexOptions.Multiline)
        .Select(m => new Thing(m.Groups[1].Value, m.Groups[2].Value, F(m.Groups[3].Value), F(m.Groups[4].Value),
            int.Parse(m.Groups[5].Value), int.Parse(m.Groups[6].Value))).ToList();

    static float F(string s) => float.Parse(s, CultureInfo.InvariantCulture);

    /// <summary>Commands that watch the run: the given wait, then a screen print, so many times.</summary>
    public static IEnumerable<string> Watch(int steps, string wait) => Enumerable.Range(0, steps).SelectMany(_ => new[] { wait, "screen" });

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

/// <summary>A world object in a screen print: its name, layer, world position and screen position.</summary>
public record Thing(string Name, string Layer, float X, float Y, int Sx, int Sy);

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
