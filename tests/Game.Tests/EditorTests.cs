/*
 * Drives the game through HostRun with scripted clicks and typing, then reads the printed screens,
 * prefs.json and save.xml to check the parameter editor, the save editor and the English/Chinese
 * switch. Each test starts from a HostRun.ReturningPlayer save folder, which PreparedSave can
 * rewrite first so the save editor has coins, claimed missions, an owned role and nonzero stats to
 * clear. Runs on one folder follow each other, so a later run sees what an earlier one saved. A
 * run that ends in Application.Quit prints no screen for the commands after the quitting click.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

/// <summary>Issue 13: the parameter editor, the save editor and the language, through the start.</summary>
public class EditorTests
{
    /// <summary>The inputs printed under an editor item's label: one for a stepper item, min and max for a min-max item.</summary>
    static string Item(string screen, string label)
    {
        // The label line must be followed by one or more indented button or input lines; only the
        // inputs' values are kept, so a min-max item gives two values such as "4.00 7.00". A
        // missing label fails the test, and the whole screen is shown in the failure message.
        var m = Regex.Match(screen, $@"text Label: {label}\n((?:  (?:button|input) .*\n)+)");
        Assert.True(m.Success, screen);
        return string.Join(" ", Regex.Matches(m.Groups[1].Value, @"input \w+: (\S+)").Select(i => i.Groups[1].Value));
    }

    /// <summary>
    /// Counts trunks only from the world part of the screen onward, so the UI printed above it
    /// cannot add to the count.
    /// </summary>
    static int Trees(string screen) => Regex.Matches(screen.Substring(screen.IndexOf("[world]")), @"^  Trunk ", RegexOptions.Multiline).Count;

    static string Prefs(string save) => File.ReadAllText(Path.Combine(save, "prefs.json"));

    [Fact]
    public void ParameterEditorEditsSavesRedrawsLoadsAndResets()
    {
        string save = HostRun.ReturningPlayer();
        // A "type" with no value empties the input. The screens are 0 the menu, 1 the editor as
        // opened, 2 after the edits, and 3 the menu after OK.
        string run = HostRun.Run(save, null, "screen", "click ParameterEditButton", "screen",
            "type BulletSpeed/Input", "type BuildingDistance/MinInput", "type BulletSpeed/Input 50", "click PepperCycleChange/Sub", "click AICount/Add",
            "type BuildingDistance/MinInput 1", "type BuildingDistance/MaxInput 1", "type TreeWidth/MinInput 5", "screen", "click OkButton", "screen");
        var first = HostRun.Screens(run);
        Assert.DoesNotContain("FormatException", run);            // an emptied input is no value yet

        string opened = first[1], edited = first[2];
        Assert.Equal("8", Item(opened, "子弹速度"));
        Assert.Equal("-1", Item(opened, "辣椒周期变化"));
        Assert.Equal("4.00 7.00", Item(opened, "建筑间距"));
        Assert.Equal("3", Item(opened, "AI数量"));
        Assert.Equal("30", Item(edited, "子弹速度"));       // typed 50, kept to the stepper's 1..30
        Assert.Equal("-2", Item(edited, "辣椒周期变化"));
        Assert.Equal("3", Item(edited, "AI数量"));          // already at its maximum
        Assert.Equal("1.00 1.00", Item(edited, "建筑间距"));
        Assert.Equal("1.20 1.20", Item(edited, "树木宽度"));   // the lower bound cannot pass the upper one
        Assert.DoesNotContain("ParameterEditUI", first[3]);
        Assert.True(Trees(first[3]) >= 2 * Trees(first[0]) + 2, first[0] + first[3]);  // redrawn with a tree every metre
        string prefs = Prefs(save);
        Assert.Contains("\"bulletSpeed\":30,", prefs);
        Assert.Contains("\"pepperCycleChange\":-2,", prefs);
        Assert.Contains("\"buildingMinDistance\":1,", prefs);
        Assert.Contains("\"buildingMaxDistance\":1,", prefs);
        Assert.Contains("\"treeMinWidth\":1.2", prefs);

        // Reset quits the application before the last screen command runs, so only the screen
        // taken before it is printed. After the reset, prefs.json no longer holds the edited
        // values.
        string second = HostRun.Run(save, null, "click ParameterEditButton", "screen", "click ResetButton", "screen");
        string loaded = HostRun.Screens(second)[0];
        Assert.Equal("30", Item(loaded, "子弹速度"));
        Assert.Equal("-2", Item(loaded, "辣椒周期变化"));
        Assert.Equal("1.00 1.00", Item(loaded, "建筑间距"));
        Assert.Contains("Application.Quit", second);
        Assert.Single(HostRun.Screens(second));
        Assert.DoesNotContain("bulletSpeed", Prefs(save));
    }

    /// <summary>A returning player's save of today, every mission and chest already claimed, with coins, diamonds, roles, ropes and stats.</summary>
    static string PreparedSave()
    {
        string save = HostRun.ReturningPlayer();
        string file = Path.Combine(save, "save.xml");
        // The date is set to today's short invariant date. The regex then turns every zero
        // distance, death, destroy_obstacle, special_thing and best_distance into 7, so the clear
        // buttons can be checked by the absence of ">7<".
        File.WriteAllText(file, Regex.Replace(File.ReadAllText(file)
            .Replace("<date></date>", $"<date>{DateTime.Now.ToString("d", CultureInfo.InvariantCulture)}</date>")
            .Replace("alreadyReceive=\"false\"", "alreadyReceive=\"true\"")
            .Replace("<coin>0</coin>", "<coin>1000</coin>").Replace("<diamond>0</diamond>", "<diamond>50</diamond>")
            .Replace("<play_number>0</play_number>", "<play_number>2</play_number>")
            .Replace("<current_role>隔壁的泰山</current_role>", "<current_role>哪吒三太子</current_role>")
            .Replace("<哪吒三太子>false</哪吒三太子>", "<哪吒三太子>true</哪吒三太子>"),
            @"<(distance|death|destroy_obstacle|special_thing|best_distance)>0<", "<$1>7<"));
        return save;
    }

    [Fact]
    public void SaveEditorSetsCoinsDiamondsMissionsRolesRopesStatsAndDeletesTheSave()
    {
        string save = PreparedSave();
        // The screens are 0 the menu, 1 the save editor as opened, 2 after the edits, and 3 the
        // menu rebuilt by Chinese. Coins go 2500 + 100 - 1000 = 1600, and diamonds 30 + 100 - 10 =
        // 120.
        var screens = HostRun.Screens(HostRun.Run(save, null, "screen", "click SaveEditButton", "screen",
            "type CoinInput 2500", "click Add100Coin", "click Sub1000Coin", "type DiamondInput 30", "click Add100Diamond", "click Sub10Diamond",
            "click Mission3", "click DeleteAllRole", "click GetAllRope", "click ClearTodayReport", "click ClearTotalReport", "screen",
            "click Chinese", "screen"));
        Assert.DoesNotContain("MissionCount", screens[0]);
        Assert.Contains("input CoinInput: 1000", screens[1]);
        Assert.Contains("input DiamondInput: 50", screens[1]);
        Assert.Contains("input CoinInput: 1600", screens[2]);
        Assert.Contains("input DiamondInput: 120", screens[2]);
        Assert.Contains("text MissionCount: 1", screens[3]);   // mission 3 finished, not yet claimed
        string xml = HostRun.SaveXml(save);
        Assert.Contains("<coin>1600</coin>", xml);
        Assert.Contains("<diamond>120</diamond>", xml);
        // Clicking Mission3 leaves the entry with id 2 unclaimed in the file.
        Assert.Contains("<mission_2 id=\"2\" alreadyReceive=\"false\" />", xml);
        Assert.Contains("<current_role>隔壁的泰山</current_role>", xml);
        Assert.Contains("<哪吒三太子>false</哪吒三太子>", xml);
        Assert.Contains("<章鱼触手>true</章鱼触手>", xml);
        Assert.Contains("<金箍棒>true</金箍棒>", xml);
        Assert.DoesNotContain(">7<", xml);

        // The menu is read before the save editor opens and again after ResetMission, once Chinese
        // has rebuilt it.
        var reset = HostRun.Screens(HostRun.Run(save, null, "screen", "click SaveEditButton", "click ResetMission", "click Chinese", "screen"));
        Assert.DoesNotContain("MissionCount", reset[0]);
        Assert.Contains("text MissionCount: 1", reset[1]);   // only today's login is finished again
        xml = HostRun.SaveXml(save);
        Assert.Contains("<play_number>0</play_number>", xml);
        Assert.DoesNotContain("alreadyReceive=\"true\"", xml);

        // ResetSave also quits: no screen is printed, and save.xml is removed from the folder.
        string deleted = HostRun.Run(save, null, "click SaveEditButton", "click ResetSave", "screen");
        Assert.Contains("Application.Quit", deleted);
        Assert.Empty(HostRun.Screens(deleted));
        Assert.False(File.Exists(Path.Combine(save, "save.xml")));

        // The next run on the same folder starts as a new player, with the start prompt and a
        // fresh save.
        string fresh = HostRun.Screens(HostRun.Run(save, null, "screen"))[0];
        Assert.Contains("[window StartPromptUI]", fresh);
        xml = HostRun.SaveXml(save);
        Assert.Contains("<coin>0</coin>", xml);
        Assert.Contains("<finish_guide>false</finish_guide>", xml);
    }

    [Fact]
    public void EnglishFromTheSaveEditorRebuildsTheMenuShopAndRankingInEnglishAndChineseRestoresThem()
    {
        // The screens are 0 the menu after English (the editor closed), 1 the save editor, 2 the
        // shop and 3 the ranking, then after Chinese 4 the menu, 5 the shop and 6 the ranking.
        var screens = HostRun.Screens(HostRun.Run(HostRun.ReturningPlayer(), null, "click SaveEditButton", "click English", "screen",
            "click SaveEditButton", "screen", "click OkButton", "click ShopButton", "screen",
            "click BackgroundButton", "click RankingListButton", "screen", "click SaveEditButton", "click Chinese", "screen",
            "click ShopButton", "screen", "click BackgroundButton", "click RankingListButton", "screen"));
        Assert.Contains("button StartButton: Start", screens[0]);
        Assert.Contains("button ShopButton: Shop", screens[0]);
        Assert.Contains("button SaveEditButton: Save Editor", screens[0]);
        Assert.DoesNotContain("SaveEditUI", screens[0]);
        Assert.Contains("button GetAllRole: Own all roles", screens[1]);
        Assert.Contains("button RoleButton: Tarzan Next Door", screens[2]);
        Assert.Contains("button RopeButton: Vine of Love", screens[2]);
        Assert.Contains("button RestoreButton: Restore Purchases", screens[2]);
        Assert.Contains("text CurrentRankLabel: Current Rank", screens[3]);
        Assert.Contains("text QueryFailedPrompt: Query Failed", screens[3]);   // no server here
        Assert.Contains("button StartButton: 开始游戏", screens[4]);
        Assert.Contains("button RoleButton: 隔壁的泰山", screens[5]);
        Assert.Contains("button RestoreButton: 恢复购买", screens[5]);
        Assert.Contains("text CurrentRankLabel: 当前排名", screens[6]);
        Assert.Contains("text QueryFailedPrompt: 查询失败", screens[6]);
    }
}
