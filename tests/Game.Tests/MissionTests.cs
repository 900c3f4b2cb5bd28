/*
 * Runs the daily-mission, report and recommend flows through the start and compares the printed
 * windows with the save file. Save writes a returning-player save with a chosen date and chosen
 * report blocks, with an optional further edit. Report builds the five nodes of one report block.
 * Window and Slot cut a print down to one window or one mission slot, so an assertion cannot match
 * text from another panel.
 */
using System;
using System.Globalization;
using System.IO;
using System.Text.RegularExpressions;
using Xunit;

/// <summary>Issue 11: daily missions (a new day, claim, progress and chests), the report and the recommend window, through the start.</summary>
public class MissionTests
{
    /// <summary>The day as the game writes it in the save (the start runs in the invariant culture).</summary>
    static string Today => DateTime.Now.ToString("d", CultureInfo.InvariantCulture);

    /// <summary>A returning player's save whose date and report blocks are set; missions as in the template.</summary>
    static string Save(string date, string today, string total, Func<string, string> edit = null)
    {
        string save = HostRun.ReturningPlayer();
        string file = Path.Combine(save, "save.xml");
        // The date decides whether the start treats the save as a new day.
        string xml = File.ReadAllText(file).Replace("<date></date>", $"<date>{date}</date>");
        // Singleline lets .*? cross lines, and being lazy it stops at the first closing tag,
        // replacing only that block's contents.
        xml = Regex.Replace(xml, "<today_roport>.*?</today_roport>", $"<today_roport>{today}</today_roport>", RegexOptions.Singleline);
        xml = Regex.Replace(xml, "<total_roport>.*?</total_roport>", $"<total_roport>{total}</total_roport>", RegexOptions.Singleline);
        // The edit runs last, on the XML that already has the new date and reports.
        File.WriteAllText(file, edit == null ? xml : edit(xml));
        return save;
    }

    /// <summary>
    /// Invariant culture, so 123.5 prints with a point. The node order here must match the save,
    /// since a test compares this string against the file with the whitespace between tags removed.
    /// </summary>
    static string Report(float distance, int death, int obstacles, int specials, float best) => string.Format(CultureInfo.InvariantCulture,
        "<distance>{0}</distance><death>{1}</death><destroy_obstacle>{2}</destroy_obstacle><special_thing>{3}</special_thing><best_distance>{4}</best_distance>",
        distance, death, obstacles, specials, best);

    /// <summary>One window of a screen print, up to the next window or the world.</summary>
    static string Window(string screen, string name)
    {
        int at = screen.IndexOf($"[window {name}]", StringComparison.Ordinal);
        // Null when the window is not printed, which tests use to check that it closed.
        if (at < 0) return null;
        // The search starts one past the window's own "[", so it finds the next line that begins
        // with "[". Example: at 100, a match at index 49 of the rest means absolute 150, and the
        // length 50 covers 100 to 149.
        var next = Regex.Match(screen.Substring(at + 1), @"^\[", RegexOptions.Multiline);
        return next.Success ? screen.Substring(at, next.Index + 1) : screen.Substring(at);
    }

    /// <summary>The printed lines of one mission slot.</summary>
    static string Slot(string window, int i) => Regex.Match(window, $@"\[panel Mission{i}\]\n(    .*\n)*").Value;

    [Fact]
    public void ANewDayAssignsSixMissionsResetsTodayAndFinishesTheLogin()
    {
        // An old date makes a new day. Today's report, play time, play count, swapped and claimed
        // missions and a claimed chest are all set so each reset can be seen; the total report
        // should survive.
        string save = Save("1/1/2020", Report(300, 4, 2, 3, 120), Report(900, 9, 8, 7, 120), xml => xml
            .Replace("<play_time>0</play_time>", "<play_time>30</play_time>").Replace("<play_number>0</play_number>", "<play_number>4</play_number>")
            .Replace("<mission_0 id=\"0\" alreadyReceive=\"false\" />", "<mission_0 id=\"4\" alreadyReceive=\"true\" />")
            .Replace("<mission_4 id=\"4\" alreadyReceive=\"false\" />", "<mission_4 id=\"0\" alreadyReceive=\"true\" />")
            .Replace("<progress_reward_1 alreadyReceive=\"false\" />", "<progress_reward_1 alreadyReceive=\"true\" />"));

        // Prints the main menu, then the mission window.
        var screens = HostRun.Screens(HostRun.Run(save, null, "screen", "click MissionButton", "screen"));

        // Only the login is finished and unclaimed after the reset.
        Assert.Contains("text MissionCount: 1", Window(screens[0], "MainMenuUI"));
        string missions = Window(screens[1], "EverydayMissionUI");
        Assert.Contains("text Info: 登录游戏", Slot(missions, 0));
        Assert.Contains("button ReceiveButton: 领取", Slot(missions, 0));
        string[] names = { "登录游戏", "单局距离达到20米", "今日累计飞行500米", "今日游玩3局", "今日游戏5分钟", "今日收集5个辣椒" };
        for (int i = 1; i < 6; i++)
        {
            Assert.Contains("text Info: " + names[i], Slot(missions, i));
            Assert.Contains("button ReceiveButton (disabled): 未完成", Slot(missions, i));
        }
        // A progress of 1 does not open the first chest.
        Assert.Contains("slider ProgressSlider (disabled): 1", missions);
        Assert.Contains("button Chest0 (disabled)", missions);

        string xml = HostRun.SaveXml(save);
        Assert.Contains($"<date>{Today}</date>", xml);
        // Whitespace between tags is removed so the Report string can match; today's block is all
        // zeros.
        Assert.Contains("<today_roport>" + Report(0, 0, 0, 0, 0), Regex.Replace(xml, @">\s+<", "><"));
        Assert.Contains("<total_roport>" + Report(900, 9, 8, 7, 120), Regex.Replace(xml, @">\s+<", "><"));
        Assert.Contains("<play_time>0</play_time>", xml);
        Assert.Contains("<play_number>0</play_number>", xml);
        // The swapped ids go back to 0–5, all unclaimed.
        for (int i = 0; i < 6; i++) Assert.Contains($"<mission_{i} id=\"{i}\" alreadyReceive=\"false\" />", xml);
        for (int i = 0; i < 3; i++) Assert.Contains($"<progress_reward_{i} alreadyReceive=\"false\" />", xml);
    }

    [Fact]
    public void AFinishedMissionPaysOnceAndLowersTheBadgeAnUnfinishedOneCannotBeClaimed()
    {
        // the same day: the login was claimed; three runs played and five peppers picked today finish missions 3 and 5
        string save = Save(Today, Report(10, 3, 0, 5, 8), Report(10, 3, 0, 5, 8), xml => xml
            .Replace("<play_number>0</play_number>", "<play_number>3</play_number>")
            .Replace("<mission_0 id=\"0\" alreadyReceive=\"false\" />", "<mission_0 id=\"0\" alreadyReceive=\"true\" />"));

        // Four prints: the menu, after claiming 5, after clicking 1 and 3, and the reopened
        // window.
        var screens = HostRun.Screens(HostRun.Run(save, null, "screen", "click MissionButton", "click Mission5/ReceiveButton", "screen",
            "click Mission1/ReceiveButton", "click Mission3/ReceiveButton", "screen", "click OkButton", "click MissionButton", "screen"));

        // Missions 3 and 5 are finished and unclaimed.
        Assert.Contains("text MissionCount: 2", Window(screens[0], "MainMenuUI"));

        string first = Window(screens[1], "EverydayMissionUI");
        Assert.Contains("button ReceiveButton (disabled): 已领取", Slot(first, 0));
        Assert.Contains("button ReceiveButton (disabled): 已领取", Slot(first, 5));
        Assert.Contains("button ReceiveButton: 领取", Slot(first, 3));
        Assert.Contains("button ReceiveButton (disabled): 未完成", Slot(first, 1));
        // Claiming 5 lowers the badge to 1.
        Assert.Contains("text MissionCount: 1", Window(screens[1], "MainMenuUI"));

        // Clicking the unfinished mission 1 changed nothing.
        Assert.Contains("button ReceiveButton (disabled): 未完成", Slot(Window(screens[2], "EverydayMissionUI"), 1));
        // With nothing left to claim, the badge text is gone.
        Assert.DoesNotContain("MissionCount", Window(screens[2], "MainMenuUI"));
        Assert.DoesNotContain("MissionCount", Window(screens[3], "MainMenuUI"));
        string reopened = Window(screens[3], "EverydayMissionUI");
        foreach (int i in new[] { 0, 3, 5 }) Assert.Contains("button ReceiveButton (disabled): 已领取", Slot(reopened, i));

        string xml = HostRun.SaveXml(save);
        // Missions 3 and 5 together pay 100 coins and 5 diamonds.
        Assert.Contains("<coin>100</coin>", xml);
        Assert.Contains("<diamond>5</diamond>", xml);
        foreach (int i in new[] { 0, 3, 5 }) Assert.Contains($"<mission_{i} id=\"{i}\" alreadyReceive=\"true\" />", xml);
        Assert.Contains("<mission_1 id=\"1\" alreadyReceive=\"false\" />", xml);
    }

    [Fact]
    public void ARunPastTheDistanceTargetFinishesItAndTwoFinishedMissionsOpenAChestTakenOnce()
    {
        // a new day (login finished); letting go of the first vine flies past 20 m and the player dies;
        // then plays again, pauses and goes to the menu
        string save = HostRun.ReturningPlayer();
        // Letting go 0.5 s after Start; after the fall, a restart and a pause lead back to the
        // menu for two prints, the menu and then the missions.
        var run = HostRun.Screens(HostRun.Run(save, null, "click StartButton", "wait 0.5", "tap 960 540", "wait 4",
            "click PlayAgainButton", "wait 1", "click PauseButton", "click MainMenuButton", "wait 1", "screen", "click MissionButton", "screen"));

        // The login and the distance mission are both ready to claim.
        Assert.Contains("text MissionCount: 2", Window(run[0], "MainMenuUI"));
        string missions = Window(run[1], "EverydayMissionUI");
        Assert.Contains("text Info: 单局距离达到20米", Slot(missions, 1));
        Assert.Contains("button ReceiveButton: 领取", Slot(missions, 1));
        Assert.Contains("button ReceiveButton (disabled): 未完成", Slot(missions, 2));
        // Two finished missions open the first chest, which shows its 100.
        Assert.Contains("slider ProgressSlider (disabled): 2", missions);
        Assert.Contains("button Chest0: 100", missions);
        Assert.Contains("button Chest1 (disabled)", missions);

        // the run counted once in today's distance, as in the total
        var today = Regex.Match(HostRun.SaveXml(save), @"<today_roport>\s*<distance>([0-9.]+)</distance>");
        float distance = float.Parse(today.Groups[1].Value, CultureInfo.InvariantCulture);
        // The one run lies between 20 and 30 m.
        Assert.InRange(distance, 20, 30);
        // The template total starts at 0, so the total equals today's value exactly; Escape keeps
        // its dot literal.
        Assert.Matches($@"<total_roport>\s*<distance>{Regex.Escape(today.Groups[1].Value)}</distance>", HostRun.SaveXml(save));

        // Coins before the chest, so the chest's share can be told apart.
        int coins = int.Parse(Regex.Match(HostRun.SaveXml(save), "<coin>(\\d+)</coin>").Groups[1].Value);
        // Chest0 is clicked twice; the second click must pay nothing.
        var chest = HostRun.Screens(HostRun.Run(save, null, "click MissionButton", "click Chest0", "click Chest0", "click OkButton",
            "click MissionButton", "screen"));

        Assert.Contains("button Chest0 (disabled): 100", Window(chest[0], "EverydayMissionUI"));
        string xml = HostRun.SaveXml(save);
        // Exactly one payout of 100.
        Assert.Contains($"<coin>{coins + 100}</coin>", xml);
        Assert.Contains("<progress_reward_0 alreadyReceive=\"true\" />", xml);
        Assert.Contains("<progress_reward_1 alreadyReceive=\"false\" />", xml);
    }

    [Fact]
    public void TheReportShowsTodaysAndTotalStatsFromTheSaveAndOkClosesIt()
    {
        // Fractional distances check that the report prints two decimals, e.g. 123.5 as 123.50.
        string save = Save(Today, Report(123.5f, 2, 3, 4, 60), Report(4567.25f, 17, 30, 41, 300));

        var screens = HostRun.Screens(HostRun.Run(save, null, "click ReportButton", "screen", "click OkButton", "screen"));

        string report = Window(screens[0], "ReportUI");
        Assert.Matches(@"\[panel TodayReport\]\n.*今日战绩\n\s+text Distance: 123.50\n\s+text Death: 2\n\s+text DestroyObstacle: 3\n\s+text SpecialThing: 4\n", report);
        Assert.Matches(@"\[panel TotalReport\]\n.*总战绩\n\s+text Distance: 4567.25\n\s+text Death: 17\n\s+text DestroyObstacle: 30\n\s+text SpecialThing: 41\n", report);
        // OK closes the report and leaves the main menu open.
        Assert.Null(Window(screens[1], "ReportUI"));
        Assert.NotNull(Window(screens[1], "MainMenuUI"));
    }

    [Fact]
    public void RecommendClosesAndItsRechargeOpensTheShopsDiamondPage()
    {
        // Three prints: the recommend window, after Close, and after Recharge.
        var screens = HostRun.Screens(HostRun.Run(HostRun.ReturningPlayer(), null,
            "click RecommendButton", "screen", "click CloseButton", "screen", "click RecommendButton", "click RechargeButton", "screen"));

        Assert.Contains("button RechargeButton", Window(screens[0], "RecommendUI"));
        Assert.Null(Window(screens[1], "RecommendUI"));
        Assert.NotNull(Window(screens[1], "MainMenuUI"));

        Assert.Null(Window(screens[2], "RecommendUI"));
        // Recharge closes the main menu too and opens the shop.
        Assert.Null(Window(screens[2], "MainMenuUI"));
        string shop = Window(screens[2], "ShopUI");
        // The shop opens on the diamond tab instead of the roles and ropes tab.
        Assert.Contains("toggle DiamondToggle on", shop);
        Assert.Contains("button DiamondBuyButton", shop);
        Assert.DoesNotContain("toggle RoleAndRopeToggle on", shop);
    }
}
