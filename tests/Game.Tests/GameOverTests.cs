/*
 * Drives the game's start process through scripted commands to check death and game over, restart,
 * the way back to the menu, the ranking upload, interstitials, revive, pause and settings. Each
 * test writes a returning-player save with Save and runs a command list through HostRun.Run. It
 * then splits the output into screen prints with HostRun.Screens and reads positions, texts and
 * open windows with At, Text and Windows. Last, it reads the save file the run wrote. The shared
 * command arrays Fall, Die and Again chain together, so one script can reach game over several
 * times, and each test's screen indices follow the order of its "screen" commands.
 */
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

    /// <summary>
    /// Invariant culture, so printed values with a decimal point parse the same on any machine.
    /// </summary>
    static float F(string s) => float.Parse(s, CultureInfo.InvariantCulture);

    /// <summary>A world object's x and y in a screen print.</summary>
    static (float x, float y) At(string screen, string name)
    {
        // Matches the exact name; when several objects share it, the first listed wins.
        var thing = HostRun.World(screen).FirstOrDefault(t => t.Name == name);
        // The whole print is the failure message, so a missing object shows the screen it was
        // missing from.
        Assert.True(thing != null, screen);
        return (thing.X, thing.Y);
    }

    /// <summary>A text's value in a screen print.</summary>
    static string Text(string screen, string name)
    {
        // The capture runs to the end of the line, since . stops at a newline.
        var m = Regex.Match(screen, "text " + name + ": (.*)");
        Assert.True(m.Success, screen);
        return m.Groups[1].Value;
    }

    /// <summary>The windows open in a screen print, oldest first.</summary>
    static void Windows(string screen, params string[] names) =>
        Assert.True(names.SequenceEqual(Regex.Matches(screen, @"^\[window (\w+)\]", RegexOptions.Multiline).Select(m => m.Groups[1].Value)), screen);

    /// <summary>A save from the template, with the given text replaced (first occurrence each), for a player back today.</summary>
    static string Save(params string[] replace)
    {
        // The template date is empty; filling it with today's date in the same invariant
        // MM/dd/yyyy form lets the start see the same day, so it keeps the report blocks.
        string save = HostRun.ReturningPlayer(), file = Path.Combine(save, "save.xml");
        string xml = File.ReadAllText(file).Replace("<date></date>", "<date>" + DateTime.Now.ToString("MM/dd/yyyy", CultureInfo.InvariantCulture) + "</date>");
        // Arguments come as (old, new) pairs; an odd last argument is ignored, and no arguments
        // leave the template as it is.
        for (int i = 0; i + 1 < replace.Length; i += 2)
        {
            int at = xml.IndexOf(replace[i], StringComparison.Ordinal);
            // Fails at once when the template no longer holds the text, instead of running with an
            // unchanged save.
            Assert.True(at >= 0, replace[i]);
            xml = xml.Substring(0, at) + replace[i + 1] + xml.Substring(at + replace[i].Length);
        }
        File.WriteAllText(file, xml);
        return save;
    }

    /// <summary>
    /// Reads the first coin node of the file as the game last wrote it.
    /// </summary>
    static int Coins(string save) => int.Parse(Regex.Match(HostRun.SaveXml(save), "<coin>(\\d+)</coin>").Groups[1].Value);

    [Fact]
    public void FallingToTheGroundKillsAndOpensGameOverOneAndAHalfSecondsLaterWithTheRunsStats()
    {
        // Each pair replaces the first match still left, so the first "<death>0" is today's report
        // (becomes 2) and the next is the total's (becomes 7). Best distances are set the same
        // way, 1 for today and 50 for the total, so one more death should give 3 and 8.
        string save = Save("<death>0</death>", "<death>2</death>", "<death>0</death>", "<death>7</death>",
            "<best_distance>0</best_distance>", "<best_distance>1</best_distance>", "<best_distance>0</best_distance>", "<best_distance>50</best_distance>");
        // Sixteen waits of 0.25 s, each followed by a print, watch 4 s after letting go.
        var shots = HostRun.Screens(HostRun.Run(save, null, Fall.Concat(Enumerable.Range(0, 16).SelectMany(_ => new[] { "wait 0.25", "screen" })).ToArray()));

        // The first print with the role below 0.3 is taken as the landing; `ground > 0` below
        // rules out landing before the first print.
        int ground = Array.FindIndex(shots, s => At(s, "Role").y < 0.3f);
        int over = Array.FindIndex(shots, s => s.Contains("[window GameOverUI]"));
        Assert.True(ground > 0 && over > ground, string.Join("\n", shots));
        // Prints are 0.25 s apart, so landing at print 3 and the window at print 9 gives 1.5 s;
        // the range allows one print either way.
        Assert.InRange((over - ground) * 0.25f, 1.25f, 1.75f);

        string screen = shots.Last();
        // The in-game text ends in "M", while the game over panel shows the same value with two
        // decimals.
        float distance = F(Text(screen, "DistanceText").TrimEnd('M'));
        Assert.True(distance > 1, screen);
        Assert.Equal(distance.ToString("f2", CultureInfo.InvariantCulture), Text(screen, "Distance"));
        // A run of a few metres does not beat the stored 50, so the total best stays.
        Assert.Equal("50.00", Text(screen, "BestDistance"));
        Assert.Equal("3", Text(screen, "Death"));
        Assert.Equal("0", Text(screen, "SpecialThing"));
        // The plain game over title, because the total best was not beaten; that is also why no
        // ranking panel opens.
        Assert.Equal("游戏结束", Text(screen, "Title"));          // not a new total best
        Assert.DoesNotContain("[panel RankingListUI]", screen);
        Assert.Contains("button PlayAgainButton", screen);
        Assert.Contains("button ReviveButton: 复活", screen);
        Assert.DoesNotContain("ReviveButton (disabled)", screen);

        string xml = HostRun.SaveXml(save);
        // Deaths are already counted at game over, but the report distances are still 0.
        Assert.Matches(@"<today_roport>\s*<distance>0</distance>\s*<death>3</death>", xml);
        Assert.Matches(@"<total_roport>\s*<distance>0</distance>\s*<death>8</death>", xml);
        // Today's best takes this run's distance; the tolerance covers rounding between the panel
        // and the file.
        Assert.InRange(F(Regex.Match(xml, @"<today_roport>[\s\S]*?<best_distance>([0-9.]+)").Groups[1].Value), distance - 0.01f, distance + 0.01f);
        Assert.Contains("<best_distance>50</best_distance>", xml);
    }

    [Fact]
    public void RestartPaysHalfTheDistanceBeginsANewRunAndLeavesATombstoneWhereThePlayerDied()
    {
        // Ten coins to start, so the payout can be told apart from what was already there.
        string save = Save("<coin>0</coin>", "<coin>10</coin>");
        // Prints three screens: at game over, 2 s after the restart, and after the second run has
        // fallen.
        var shots = HostRun.Screens(HostRun.Run(save, null, Die.Concat(new[] { "screen", "click PlayAgainButton", "wait 2", "screen",
            "tap 960 540", "wait 1", "tap 960 540", "wait 3", "screen" }).ToArray()));
        string over = shots[0], again = shots[1], second = shots[2];

        float distance = F(Text(over, "Distance"));
        var died = At(over, "Role");
        // Half the distance rounded up, e.g. 3.2 m → 1.6 → 2 coins.
        int paid = (int)MathF.Ceiling(distance / 2);
        Assert.Equal(paid.ToString(), Text(over, "Coin"));   // what the restart pays
        // The payout is added to the ten coins and written to the file.
        Assert.Equal(10 + paid, Coins(save));

        Windows(again, "GameUI");
        Assert.Equal("0.00M", Text(again, "DistanceText"));
        // Two runs started from a template that counts none.
        Assert.Contains("<play_number>2</play_number>", HostRun.SaveXml(save));

        // the new run went on and ended near the first: the tombstone stands where the player died
        Windows(second, "GameUI", "GameOverUI");
        // The stone stands at the first death's x (within 0.1) and on the ground (y near 0).
        var stone = At(second, "Tombstone");
        Assert.InRange(stone.x, died.x - 0.1f, died.x + 0.1f);
        Assert.InRange(stone.y, -0.1f, 0.1f);
    }

    [Fact]
    public void MainMenuFromGameOverPaysHalfTheDistanceAndTheShopPaysNothingAndOpensOnRolesAndRopes()
    {
        // No replacements: the template's coins, so the final count is only what the runs paid.
        string save = Save();
        // Four prints: first game over, main menu, second game over, shop.
        var shots = HostRun.Screens(HostRun.Run(save, null, Die.Concat(new[] { "screen", "click MainMenuButton", "wait 2", "screen" })
            .Concat(Die).Concat(new[] { "screen", "click ToShopButton", "wait 3", "screen" }).ToArray()));
        int paid = (int)MathF.Ceiling(F(Text(shots[0], "Distance")) / 2);
        Assert.True(paid > 0);
        Windows(shots[1], "MainMenuUI");
        Assert.Contains("[playing bgm_main_menu]", shots[1]);

        Windows(shots[2], "GameUI", "GameOverUI");
        // The second game over still shows only the first payout, so leaving for the menu paid
        // once.
        Assert.Equal(paid.ToString(), Text(shots[2], "CoinText"));
        Windows(shots[3], "ShopUI");
        Assert.Contains("toggle RoleAndRopeToggle on", shots[3]);
        // Going to the shop added nothing on top of the first payout.
        Assert.Equal(paid.ToString(), Text(shots[3], "CoinText"));
        Assert.Equal(paid, Coins(save));
    }

    /// <summary>From game over, the next game to its game over: restart, begin, let go at once, fall.</summary>
    static readonly string[] Again = { "click PlayAgainButton", "wait 1", "tap 960 540", "wait 0.3", "tap 960 540", "wait 3" };

    [Fact]
    public void ANewTotalBestIsUploadedAndTheRankingOpensWithIt()
    {
        using var server = new ServerRun();
        string save = Save();
        string screen = HostRun.Screens(HostRun.Run(save, server.Proxy, Die.Concat(new[] { "wait 2.5", "screen" }).ToArray()))[0];

        float distance = F(Text(screen, "Distance"));
        Assert.Equal("新记录", Text(screen, "Title"));
        // The template best is 0, so any distance is a new total best.
        Assert.Equal(Text(screen, "Distance"), Text(screen, "BestDistance"));   // this run is the new best
        string requests = server.Requests;
        int upload = requests.IndexOf("POST /app/v1/rank/upload");
        Assert.True(upload >= 0 && requests.IndexOf("GET /app/v1/rank/total", upload) > upload, requests);
        Assert.Contains("[panel RankingListUI]", screen);
        // The first ranking row belongs to this player; 0.005 covers two-decimal rounding.
        var row = Regex.Match(screen, @"text TopNumber: 1\s+text PlayerName: 玩家\s+text Distance: ([0-9.]+)");
        Assert.True(row.Success, screen);
        Assert.InRange(F(row.Groups[1].Value), distance - 0.005f, distance + 0.005f);
        Assert.Contains("text CurrentRank: 1", screen);
        // Carriage returns are dropped so the newline and two-space indent before the closing
        // report tag match on any platform.
        Assert.Contains($"<best_distance>{row.Groups[1].Value}</best_distance>\n  </total_roport>", HostRun.SaveXml(save).Replace("\r", ""));
    }

    /// <summary>The output of each game of a run, cut where the next one is restarted.</summary>
    static string[] Games(string output) => output.Split("> click PlayAgainButton");

    [Fact]
    public void EveryFourthGameOverPlaysAnInterstitial()
    {
        // Die plus four Again gives five game overs; cutting at each restart leaves five pieces,
        // one per game.
        var games = Games(HostRun.Run(Save(), null, Die.Concat(Again).Concat(Again).Concat(Again).Concat(Again).Concat(new[] { "screen" }).ToArray()));
        Assert.Equal(5, games.Length);
        for (int i = 0; i < 5; i++)
        {
            Assert.Contains("[Umeng] FinishLevel(普通模式)", games[i]);
            // Only the fourth game over shows the interstitial.
            Assert.Equal(i == 3, games[i].Contains("[Polymer] showInterstitialAd"));
        }
        Windows(HostRun.Screens(games[4])[0], "GameUI", "GameOverUI");
    }

    [Fact]
    public void WithNoAdsOwnedNoInterstitialPlaysAndTheVideoReviveIsFree()
    {
        // Three Again give four game overs, the count at which an interstitial would play; then a
        // video revive.
        string output = HostRun.Run(Save("<no_ads>false</no_ads>", "<no_ads>true</no_ads>"), null,
            Die.Concat(Again).Concat(Again).Concat(Again).Concat(new[] { "click ReviveButton", "click VideoReviveButton", "wait 2", "screen" }).ToArray());
        var games = Games(output);
        Assert.Equal(4, games.Length);
        Assert.All(games, g => Assert.Contains("[Umeng] FinishLevel(普通模式)", g));
        // Neither the interstitial nor the reward video is shown when no_ads is true.
        Assert.DoesNotContain("[Polymer] showInterstitialAd", output);
        Assert.DoesNotContain("[Polymer] showRewardAd", output);
        string revived = HostRun.Screens(output).Last();
        Windows(revived, "GameUI");
        Assert.True(At(revived, "Role").y > 5, revived);                  // back up on a tree
    }

    [Fact]
    public void ReviveByCoinsCostsMoreEachTimeComesBackAtTheNextTreeAndStopsAfterTwo()
    {
        // 300 coins pay exactly for both revives, 100 and then 200.
        string save = Save("<coin>0</coin>", "<coin>300</coin>");
        // Each round prints three screens (the revive window, the revive, 1 s after tapping) and
        // then falls again, so shots 1–3 and 4–6 are the two revives and shot 7 is the last game
        // over.
        string[] revive = { "click ReviveButton", "wait 0.5", "screen", "click CoinReviveButton", "wait 2", "screen", "tap 960 540", "wait 1", "screen", "tap 960 540", "wait 3.5" };
        var shots = HostRun.Screens(HostRun.Run(save, null, Die.Concat(new[] { "screen" }).Concat(revive).Concat(revive).Concat(new[] { "screen" }).ToArray()));
        string over = shots[0];
        var died = At(over, "Role");

        Assert.Contains("button CoinReviveButton: 100G", shots[1]);
        Windows(shots[1], "GameUI", "GameOverUI", "ReviveUI");
        Windows(shots[2], "GameUI");
        // 300 − 100 for the first revive.
        Assert.Equal("200", Text(shots[2], "CoinText"));
        // back on the first tree ahead of where the player fell, waiting for a tap; the distance goes on from there
        var trees = HostRun.World(over).Where(t => t.Name == "Trunk" && t.Layer == "Linkable").Select(t => t.X);
        // Min throws when no linkable trunk lies ahead of where the player died.
        float next = trees.Where(x => x > died.x).Min();
        var back = At(shots[2], "Role");
        Assert.InRange(back.x, next - 0.5f, next + 0.5f);
        Assert.True(back.y > 5, shots[2]);
        // The distance is unchanged by the revive.
        Assert.Equal(Text(over, "DistanceText"), Text(shots[2], "DistanceText"));
        // After tapping, the run goes on more than 1 m past the first death's distance.
        Assert.True(F(Text(shots[3], "DistanceText").TrimEnd('M')) > F(Text(over, "Distance")) + 1, shots[3]);

        Assert.Contains("button CoinReviveButton: 200G", shots[4]);
        // 200 − 200 for the second revive.
        Assert.Equal("0", Text(shots[5], "CoinText"));
        Assert.Contains("<coin>0</coin>", HostRun.SaveXml(save));

        Windows(shots[7], "GameUI", "GameOverUI");
        // After two revives the revive button is turned off.
        Assert.Contains("button ReviveButton (disabled)", shots[7]);
    }

    [Fact]
    public void ShortOfCoinsTheCoinButtonDoesNothingTheBarRunsOutToGameOverAndAVideoRevives()
    {
        // One coin short of the first revive price of 100.
        string save = Save("<coin>0</coin>", "<coin>99</coin>");
        // Four prints: the revive window, after the coin click, 5.5 s later, and after the video
        // revive.
        string output = HostRun.Run(save, null, Die.Concat(new[] { "click ReviveButton", "screen", "click CoinReviveButton", "screen",
            "wait 5.5", "screen", "click ReviveButton", "click VideoReviveButton", "wait 2", "screen" }).ToArray());
        var shots = HostRun.Screens(output);

        Assert.Contains("button CoinReviveButton (disabled)", shots[0]);
        Assert.Contains("金币不足", shots[0]);
        // The start logs a click on a button that cannot be used, and nothing happens.
        Assert.Contains("not interactable: CoinReviveButton", output);
        Windows(shots[1], "GameUI", "GameOverUI", "ReviveUI");
        Assert.Equal("99", Text(shots[1], "CoinText"));

        Windows(shots[2], "GameUI", "GameOverUI");                        // the bar ran out: back to game over

        Assert.Contains("[Polymer] showRewardAd", output);
        Windows(shots[3], "GameUI");
        Assert.True(At(shots[3], "Role").y > 5, shots[3]);
        // The failed coin revive and the video revive both leave the coins untouched.
        Assert.Contains("<coin>99</coin>", HostRun.SaveXml(save));
    }

    [Fact]
    public void PauseStopsTheWorldSlidersSetTheVolumesContinueSavesThemAndMainMenuReturns()
    {
        string save = Save();
        // Four prints: paused, paused with the sliders moved 1 s later, 0.5 s after continuing,
        // and back at the menu.
        var shots = HostRun.Screens(HostRun.Run(save, null, "click StartButton", "wait 0.5", "click PauseButton", "screen", "wait 1",
            "slide MusicSlider 0.3", "slide SoundSlider 0.6", "screen", "click ContinueButton", "wait 0.5", "screen",
            "click PauseButton", "click MainMenuButton", "wait 2", "screen"));
        Windows(shots[0], "GameUI", "PauseUI");
        Assert.Contains("[playing bgm_forest] volume 1", shots[0]);
        // Exact equality of positions across 1 s shows the world stopped while paused.
        Assert.Equal(At(shots[0], "Role"), At(shots[1], "Role"));
        Assert.Contains("[playing bgm_forest] volume 0.3", shots[1]);

        Windows(shots[2], "GameUI");
        Assert.NotEqual(At(shots[1], "Role"), At(shots[2], "Role"));
        string xml = HostRun.SaveXml(save);
        // Continue writes the slider values to the save.
        Assert.Contains("<bgm_volume>0.3</bgm_volume>", xml);
        Assert.Contains("<sound_volume>0.6</sound_volume>", xml);

        Windows(shots[3], "MainMenuUI");
    }

    [Fact]
    public void SettingsOkSavesTheVolumesCloseRestoresThemAndTheAgreementOpensAndCloses()
    {
        string save = Save();
        // Six prints: the agreement open, the agreement closed, settings closed, settings
        // reopened, after OK, and 0.2 s into a run.
        var shots = HostRun.Screens(HostRun.Run(save, null, "click SettingButton", "slide MusicSlider 0.3", "slide SoundSlider 0.6",
            "click UserAgreementButton", "screen", "click CloseAgreementButton", "screen", "click CloseButton", "screen",
            "click SettingButton", "screen", "slide MusicSlider 0.4", "slide SoundSlider 0.2", "click OkButton", "screen",
            "click StartButton", "wait 0.2", "screen"));
        Assert.Contains("button CloseAgreementButton", shots[0]);
        Assert.DoesNotContain("button CloseAgreementButton", shots[1]);
        Windows(shots[1], "MainMenuUI", "SettingUI");
        Windows(shots[2], "MainMenuUI");

        Assert.Contains("slider MusicSlider: 1", shots[3]);                // closed: the volumes it opened with
        Assert.Contains("slider SoundSlider: 1", shots[3]);
        Windows(shots[4], "MainMenuUI");
        // The music starts at the volume set with OK.
        Assert.Contains("[playing bgm_forest] volume 0.4", shots[5]);
        string xml = HostRun.SaveXml(save);
        Assert.Contains("<bgm_volume>0.4</bgm_volume>", xml);
        Assert.Contains("<sound_volume>0.2</sound_volume>", xml);
    }
}
