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
        string dir = Path.Combine(Path.GetTempPath(), "gamesave-" + Path.GetRandomFileName());
        Engine.Init(System.AppContext.BaseDirectory, dir, 1);
        new GameObject("GameSave").AddComponent<GameSave>();
        string file = Path.Combine(dir, "save.xml");
        Assert.True(File.Exists(file));
        Assert.Equal(0, GameSave.instance.coin);
        Assert.Equal("隔壁的泰山", GameSave.instance.currentRole);

        GameSave.instance.coin = 25;
        Engine.Frame();
        Assert.Contains("<coin>25</coin>", File.ReadAllText(file));
    }
}
