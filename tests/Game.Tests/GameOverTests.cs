using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

/// <summary>
/// Issue 9 through the start: death and game over, restart, back to the menu, revive, pause and settings.
/// Letting go of the first vine at once (0.1 s after Start) drops the player to the ground about 3 m on.
/// </summary>
public class GameOverTests
{
    /// <summary>Start the run and let go of the first vine at once: the player falls to the ground near the start.</summary>
    static readonly string[] Fall = { "click StartButton", "wait 0.1", "tap 960 540" };

    /// <summary>The fall, then the game over window it opens.</summary>
    static readonly string[] Die = Fall.Concat(new[] { "wait 3.5" }).ToArray();

    static float F(string s) => float.Parse(s, CultureInfo.InvariantCulture);

    /// <summary>A world object's x and y in a screen print.</summary>
    static (float x, float y) At(string screen, string name)
    {
        var m = Regex.Match(screen, "^  " + name + @" layer=\S+ world=\(([-0-9.]+),([-0-9.]+)\)", RegexOptions.Multiline);
        Assert.True(m.Success, screen);
        return (F(m.Groups[1].Value), F(m.Groups[2].Value));
    }

    /// <summary>A text's value in a screen print.</summary>
    static string Text(string screen, string name)
    {
        var m = Regex.Match(screen, "text " + name + ": (.*)");
        Assert.True(m.Success, screen);
        return m.Groups[1].Value;
    }

    /// <summary>A save from the template, with the given text replaced (first occurrence each), for a player back today.</summary>
    static string Save(params string[] replace)
    {
        string save = HostRun.ReturningPlayer(), file = Path.Combine(save, "save.xml");
        string xml = File.ReadAllText(file).Replace("<date></date>", "<date>" + DateTime.Now.ToString("MM/dd/yyyy", CultureInfo.InvariantCulture) + "</date>");
        for (int i = 0; i + 1 < replace.Length; i += 2)
        {
            int at = xml.IndexOf(replace[i], StringComparison.Ordinal);
            Assert.True(at >= 0, replace[i]);
            xml = xml.Substring(0, at) + replace[i + 1] + xml.Substring(at + replace[i].Length);
        }
        File.WriteAllText(file, xml);
        return save;
    }

    static int Coins(string save) => int.Parse(Regex.Match(HostRun.SaveXml(save), "<coin>(\\d+)</coin>").Groups[1].Value);

    [Fact]
    public void FallingToTheGroundKillsAndOpensGameOverOneAndAHalfSecondsLaterWithTheRunsStats()
    {
        string save = Save("<death>0</death>", "<death>2</death>", "<death>0</death>", "<death>7</death>",
            "<best_distance>0</best_distance>", "<best_distance>1</best_distance>", "<best_distance>0</best_distance>", "<best_distance>50</best_distance>");
        var shots = HostRun.Screens(HostRun.Run(save, null, Fall.Concat(Enumerable.Range(0, 16).SelectMany(_ => new[] { "wait 0.25", "screen" })).ToArray()));

        int ground = Array.FindIndex(shots, s => At(s, "Role").y < 0.3f);
        int over = Array.FindIndex(shots, s => s.Contains("[window GameOverUI]"));
        Assert.True(ground > 0 && over > ground, string.Join("\n", shots));
        Assert.InRange((over - ground) * 0.25f, 1.25f, 1.75f);

        string screen = shots.Last();
        float distance = F(Text(screen, "DistanceText").TrimEnd('M'));
        Assert.True(distance > 1, screen);
        Assert.Equal(distance.ToString("f2", CultureInfo.InvariantCulture), Text(screen, "Distance"));
        Assert.Equal("50.00", Text(screen, "BestDistance"));
        Assert.Equal("3", Text(screen, "Death"));
        Assert.Equal("0", Text(screen, "SpecialThing"));
        Assert.Equal("游戏结束", Text(screen, "Title"));          // not a new total best
        Assert.DoesNotContain("[panel RankingListUI]", screen);
        Assert.Contains("button PlayAgainButton", screen);
        Assert.Contains("button ReviveButton: 复活", screen);
        Assert.DoesNotContain("ReviveButton (disabled)", screen);

        string xml = HostRun.SaveXml(save);
        Assert.Matches(@"<today_roport>\s*<distance>0</distance>\s*<death>3</death>", xml);
        Assert.Matches(@"<total_roport>\s*<distance>0</distance>\s*<death>8</death>", xml);
        Assert.InRange(F(Regex.Match(xml, @"<today_roport>[\s\S]*?<best_distance>([0-9.]+)").Groups[1].Value), distance - 0.01f, distance + 0.01f);
        Assert.Contains("<best_distance>50</best_distance>", xml);
    }

    [Fact]
    public void RestartPaysHalfTheDistanceBeginsANewRunAndLeavesATombstoneWhereThePlayerDied()
    {
        string save = Save("<coin>0</coin>", "<coin>10</coin>");
        var shots = HostRun.Screens(HostRun.Run(save, null, Die.Concat(new[] { "screen", "click PlayAgainButton", "wait 2", "screen",
            "tap 960 540", "wait 1", "tap 960 540", "wait 3", "screen" }).ToArray()));
        string over = shots[0], again = shots[1], second = shots[2];

        float distance = F(Text(over, "Distance"));
        var died = At(over, "Role");
        Assert.Equal(10 + (int)MathF.Ceiling(distance / 2), Coins(save));

        Assert.DoesNotContain("GameOverUI", again);
        Assert.Contains("[window GameUI]", again);
        Assert.Equal("0.00M", Text(again, "DistanceText"));
        Assert.Contains("<play_number>2</play_number>", HostRun.SaveXml(save));

        // the new run went on and ended near the first: the tombstone stands where the player died
        Assert.Contains("[window GameOverUI]", second);
        var stone = At(second, "Tombstone");
        Assert.InRange(stone.x, died.x - 0.1f, died.x + 0.1f);
        Assert.InRange(stone.y, -0.1f, 0.1f);
    }

    [Fact]
    public void MainMenuFromGameOverPaysHalfTheDistanceAndOpensTheMenu()
    {
        string save = Save();
        var shots = HostRun.Screens(HostRun.Run(save, null, Die.Concat(new[] { "screen", "click MainMenuButton", "wait 2", "screen" }).ToArray()));
        float distance = F(Text(shots[0], "Distance"));
        Assert.Equal((int)MathF.Ceiling(distance / 2), Coins(save));
        Assert.Contains("[window MainMenuUI]", shots[1]);
        Assert.DoesNotContain("GameOverUI", shots[1]);
        Assert.DoesNotContain("[window GameUI]", shots[1]);
        Assert.Contains("[playing bgm_main_menu]", shots[1]);
    }
}
