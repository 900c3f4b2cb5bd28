using System.IO;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameSaveTests
{
    [Fact]
    public void EmptySaveFolderGetsTheTemplateAndCoinChangesReachTheFile()
    {
        // A fresh path whose folder does not exist yet.
        string dir = HostRun.NewSave();
        Engine.Init(System.AppContext.BaseDirectory, dir, 1);
        new GameObject("GameSave").AddComponent<GameSave>();
        string file = Path.Combine(dir, "save.xml");
        Assert.True(File.Exists(file));
        Assert.Equal(0, GameSave.instance.coin);
        Assert.Equal("隔壁的泰山", GameSave.instance.currentRole);

        GameSave.instance.coin = 25;
        // One frame is enough for the coin change to reach the file.
        Engine.Frame();
        Assert.Contains("<coin>25</coin>", File.ReadAllText(file));

        // A claimed chest reaches the file with no other change after it.
        GameSave.instance.SetProgressReward(0, true);
        Engine.Frame();
        Assert.Contains("<progress_reward_0 alreadyReceive=\"true\"", File.ReadAllText(file));
    }

    [Theory]
    [InlineData("<diamond>0</diamond>")]          // a node missing
    [InlineData("</root>")]                       // the file cut short
    public void AnUnreadableSaveStartsFromTheTemplateAndIsKeptBesideIt(string cut)
    {
        string dir = HostRun.NewSave();
        Directory.CreateDirectory(dir);
        string file = Path.Combine(dir, "save.xml");
        string old = File.ReadAllText(Path.Combine(System.AppContext.BaseDirectory, "StreamingAssets", "save.xml"))
            .Replace("<coin>0</coin>", "<coin>25</coin>").Replace(cut, "");
        File.WriteAllText(file, old);
        Engine.Init(System.AppContext.BaseDirectory, dir, 1);
        new GameObject("GameSave").AddComponent<GameSave>();

        // Zero, not 25: the broken file was not loaded.
        Assert.Equal(0, GameSave.instance.coin);
        // The unreadable file is kept unchanged beside the new one.
        Assert.Equal(old, File.ReadAllText(file + ".bak"));
        Assert.Contains("<diamond>0</diamond>", File.ReadAllText(file));
    }
}
