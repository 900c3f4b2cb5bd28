using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

/// <summary>Issue 5, the map: running far switches forest to cavern to desert with the music, and the map keeps coming.</summary>
public class MapTests
{
    /// <summary>The nth `screen` print, up to the next command.</summary>
    static string Screen(string output, int nth)
    {
        var blocks = HostRun.Screens(output);
        Assert.True(blocks.Length >= nth, output);
        return blocks[nth - 1];
    }

    static float Distance(string screen)
    {
        var m = Regex.Match(screen, @"text DistanceText: ([0-9.]+)M");
        Assert.True(m.Success, screen);
        return float.Parse(m.Groups[1].Value, CultureInfo.InvariantCulture);
    }

    static string[] Sprints(int n) => Enumerable.Repeat(new[] { "click TestSprintButton", "wait 3" }, n).SelectMany(c => c).ToArray();

    [Fact]
    public void SprintingFarSwitchesForestToCavernToDesertWithTheMusic()
    {
        var commands = new[] { "click BackgroundButton", "click StartButton", "wait 1",
                "click StepOneButton", "wait 3", "click StepTwoButton", "wait 3", "click StepThreeButton", "wait 3",
                "click StepFourButton", "wait 1", "screen" }
            .Concat(Sprints(4)).Append("screen")
            .Concat(Sprints(4)).Append("screen")
            .Concat(Sprints(2)).Append("screen").ToArray();
        string output = HostRun.Run(HostRun.NewSave(), null, commands);

        string forest = Screen(output, 1), cavern = Screen(output, 2), desert = Screen(output, 3), further = Screen(output, 4);
        Assert.Contains("[playing bgm_forest]", forest);
        Assert.True(Distance(forest) < 200, forest);

        Assert.Contains("[playing bgm_cavern]", cavern);
        Assert.DoesNotContain("bgm_forest", cavern);
        Assert.InRange(Distance(cavern), 200, 400);

        Assert.Contains("[playing bgm_desert]", desert);
        Assert.DoesNotContain("bgm_cavern", desert);
        Assert.True(Distance(desert) >= 400, desert);

        // a cycle (60 m) is generated ahead whenever the player comes within one cycle of its end, and each brings one
        // land-animal mark that MapCreater logs when passed; an empty queue would throw on Peek
        float far = Distance(further);
        Assert.True(far > Distance(desert) + 60, further);
        Assert.Contains("[playing bgm_desert]", further);
        Assert.True(Regex.Matches(output, "出现动物").Count >= (int)(far / 60) - 1, output);
        Assert.DoesNotContain("InvalidOperationException", output);
    }
}
