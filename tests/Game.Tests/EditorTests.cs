using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

/// <summary>Issue 13: the parameter editor, the save editor and the language, through the start.</summary>
public class EditorTests
{
    /// <summary>One window of a screen print, up to the next window or the world.</summary>
    static string Window(string screen, string name)
    {
        int at = screen.IndexOf($"[window {name}]", StringComparison.Ordinal);
        Assert.True(at >= 0, screen);
        var next = Regex.Match(screen.Substring(at + 1), @"^\[(window|world|playing)", RegexOptions.Multiline);
        return next.Success ? screen.Substring(at, next.Index + 1) : screen.Substring(at);
    }

    /// <summary>The inputs printed under an editor item's label: one for a stepper item, min and max for a min-max item.</summary>
    static string Item(string window, string label)
    {
        var m = Regex.Match(window, $@"text Label: {label}\n((?:  (?:button|input) .*\n)+)");
        Assert.True(m.Success, window);
        return string.Join(" ", Regex.Matches(m.Groups[1].Value, @"input \w+: (\S+)").Select(i => i.Groups[1].Value));
    }

    static int Trees(string screen) => Regex.Matches(screen.Substring(screen.IndexOf("[world]")), @"^  Trunk ", RegexOptions.Multiline).Count;

    static string Prefs(string save) => File.ReadAllText(Path.Combine(save, "prefs.json"));

    [Fact]
    public void ParameterEditorEditsSavesRedrawsLoadsAndResets()
    {
        string save = HostRun.ReturningPlayer();
        var first = HostRun.Screens(HostRun.Run(save, null, "screen", "click ParameterEditButton", "screen",
            "type BulletSpeed/Input 50", "click PepperCycleChange/Sub", "click AICount/Add",
            "type BuildingDistance/MinInput 1", "type BuildingDistance/MaxInput 1", "screen", "click OkButton", "screen"));

        string opened = Window(first[1], "ParameterEditUI");
        Assert.Equal("8", Item(opened, "子弹速度"));
        Assert.Equal("-1", Item(opened, "辣椒周期变化"));
        Assert.Equal("4.00 7.00", Item(opened, "建筑间距"));
        Assert.Equal("3", Item(opened, "AI数量"));
        string edited = Window(first[2], "ParameterEditUI");
        Assert.Equal("30", Item(edited, "子弹速度"));       // typed 50, kept to the stepper's 1..30
        Assert.Equal("-2", Item(edited, "辣椒周期变化"));
        Assert.Equal("3", Item(edited, "AI数量"));          // already at its maximum
        Assert.Equal("1.00 1.00", Item(edited, "建筑间距"));
        Assert.DoesNotContain("ParameterEditUI", first[3]);
        Assert.True(Trees(first[3]) >= 2 * Trees(first[0]) + 2, first[0] + first[3]);  // redrawn with a tree every metre
        string prefs = Prefs(save);
        Assert.Contains("\"bulletSpeed\":30,", prefs);
        Assert.Contains("\"pepperCycleChange\":-2,", prefs);
        Assert.Contains("\"buildingMinDistance\":1,", prefs);
        Assert.Contains("\"buildingMaxDistance\":1,", prefs);

        string second = HostRun.Run(save, null, "click ParameterEditButton", "screen", "click ResetButton", "screen");
        string loaded = Window(HostRun.Screens(second)[0], "ParameterEditUI");
        Assert.Equal("30", Item(loaded, "子弹速度"));
        Assert.Equal("-2", Item(loaded, "辣椒周期变化"));
        Assert.Equal("1.00 1.00", Item(loaded, "建筑间距"));
        Assert.Contains("Application.Quit", second);
        Assert.Single(HostRun.Screens(second));
        Assert.DoesNotContain("bulletSpeed", Prefs(save));
    }
}
