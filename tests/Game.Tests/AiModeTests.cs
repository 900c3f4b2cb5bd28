using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

/// <summary>
/// Issue 12 through the start: the AI mode. One race is watched by all the checks: the AI button, finding, three
/// rivals spawned a few seconds apart, the countdown, then the switch-camera button pressed four times while the
/// player still swings on the first vine, then the pause button. The player never taps: the pursuer knocks it off the
/// vine and it falls, while the rivals race on by themselves until they fall in turn; the result tip comes last.
/// </summary>
public class AiModeTests
{
    /// <summary>GameParameter.aiCount's default.</summary>
    const int Rivals = 3;

    /// <summary>Where the camera draws what it follows: 1.6 m left of its centre.</summary>
    const int FollowX = 660;

    /// <summary>A rival's label: over its head (no distance) or at the screen's edge (its distance from the player).</summary>
    record Label(string Name, float? Distance, int Place);

    record Shot(string Text, List<Label> Labels, List<Thing> Roles)
    {
        /// <summary>The role the camera follows.</summary>
        public Thing Followed => Roles.FirstOrDefault(r => System.Math.Abs(r.Sx - FollowX) < 60);
    }

    static float F(string s) => float.Parse(s, CultureInfo.InvariantCulture);

    static Shot Read(string screen)
    {
        var labels = new List<Label>();
        string hud = Regex.Match(screen, @"\[window GameUI\]\n((?:  .*\n)*)").Groups[1].Value;
        foreach (Match m in Regex.Matches(hud, @"^  text Name: (.*)\n(?:  text Distance: ([-0-9.]+) M\n)?  text Place: (\d+)$", RegexOptions.Multiline))
            labels.Add(new Label(m.Groups[1].Value, m.Groups[2].Success ? F(m.Groups[2].Value) : null, int.Parse(m.Groups[3].Value)));
        var roles = HostRun.World(screen).Where(t => t.Name == "Role").ToList();
        return new Shot(screen, labels, roles);
    }

    /// <summary>Shots: 0 the menu; 1-20 every 0.5 s from the AI button on; 21 at 13.2 s; 22-25 after each camera switch;
    /// 26-27 after the pause button; then one every second until the result tip has come and gone.</summary>
    static readonly Lazy<List<Shot>> race = new(() => HostRun.Screens(HostRun.Run(HostRun.ReturningPlayer(), null,
            new[] { "screen", "click AIButton" }.Concat(HostRun.Watch(20, "wait 0.5")).Concat(new[] { "wait 3.2", "screen" })
            .Concat(Enumerable.Range(0, 4).SelectMany(_ => new[] { "click SwitchCameraButton", "wait 0.05", "screen" }))
            .Concat(new[] { "click PauseButton" }).Concat(HostRun.Watch(2, "wait 0.5")).Concat(HostRun.Watch(34, "wait 1")).ToArray()))
        .Select(Read).ToList());

    const int Switched = 22, Paused = 26, After = 28;

    [Fact]
    public void TheAiButtonFindsRivalsAFewSecondsApartCountsDownAndRefusesThePause()
    {
        // Before the guide is finished the menu has no AI button.
        var first = HostRun.Screens(HostRun.Run(HostRun.NewSave(), null, "screen"))[0];
        Assert.Contains("button StartButton", first);
        Assert.DoesNotContain("AIButton", first);

        var shots = race.Value;
        Assert.Contains("button AIButton: 匹配模式", shots[0].Text);
        Assert.Contains("text FindingText: 匹配中", shots[1].Text);
        Assert.Empty(shots[1].Labels);

        // One more rival's label at a time, two or three seconds apart (a shot every 0.5 s).
        var counts = shots.Take(21).Select(s => s.Labels.Count).ToList();
        var spawned = Enumerable.Range(1, Rivals).Select(n => counts.IndexOf(n)).ToList();
        Assert.All(spawned, at => Assert.True(at > 0, string.Join(",", counts)));
        Assert.True(spawned[0] >= 4 && spawned[1] - spawned[0] >= 4 && spawned[2] - spawned[1] >= 4, string.Join(",", counts));
        Assert.Equal(Rivals, counts.Last());

        // Then "finding" goes and 3, 2, 1 count down; the race starts after 1.
        var countdown = shots.Take(21).Select(s => Regex.Match(s.Text, @"text CountdownText: (\d)")).Where(m => m.Success).Select(m => m.Groups[1].Value).Distinct();
        Assert.Equal(new[] { "3", "2", "1" }, countdown);
        int three = shots.FindIndex(s => s.Text.Contains("CountdownText: 3"));
        Assert.True(three > spawned[2]);
        Assert.DoesNotContain("FindingText", shots[three].Text);

        // The pause button opens the pause window, but the race goes on under it.
        Assert.Contains("[window PauseUI]", shots[Paused].Text);
        Assert.NotEqual(Where(shots[Paused]), Where(shots[Paused + 1]));
    }

    static string Where(Shot s) => string.Join(";", s.Roles.Select(r => r.X + "," + r.Y)) + string.Join(";", s.Labels.Select(l => l.Distance));

    [Fact]
    public void EachRivalWaitsOnTheFirstVineThenSwingsAheadOnItsOwnUntilItFalls()
    {
        var shots = race.Value;
        // Ready: until the countdown ends every role hangs from the first vine (anchored at 0, 10; 3 m long).
        int start = shots.FindLastIndex(20, s => s.Text.Contains("CountdownText"));
        Assert.All(shots.Skip(1).Take(start), s => Assert.All(s.Roles, r => Assert.True(System.Math.Abs(r.X) < 2 && r.Y > 6 && r.Y < 7.5, s.Text)));

        // The player falls near the start (game over); every rival, on its own, gets more than 30 m past it.
        int over = shots.FindIndex(s => s.Text.Contains("[window GameOverUI]"));
        Assert.True(over > After, "no game over");
        var all = shots.Skip(over).Where(s => s.Labels.Count == Rivals).ToList();
        for (int i = 0; i < Rivals; i++)
            Assert.Contains(all, s => s.Labels[i].Distance > 30);

        // A rival that falls to the ground stays there: its distance no longer changes.
        var last = all.TakeLast(6).ToList();
        var still = Enumerable.Range(0, Rivals).Where(i => last.Select(s => s.Labels[i].Distance).Distinct().Count() == 1).ToList();
        Assert.NotEmpty(still);
    }

    [Fact]
    public void EachRivalsLabelShowsItsNameAndPlaceOverItsHeadOrItsDistanceAtTheEdge()
    {
        var shots = race.Value;
        // Near the start every rival is in view: name and place over its head.
        var near = shots[20];
        Assert.Equal(Rivals, near.Labels.Count);
        Assert.All(near.Labels, l => { Assert.NotEmpty(l.Name); Assert.Null(l.Distance); Assert.InRange(l.Place, 1, Rivals + 1); });

        // Far ahead of the fallen player: at the right edge with the distance, placed by how far ahead each is.
        var far = shots.Last(s => s.Labels.All(l => l.Distance > 10));
        foreach (var l in far.Labels)
            Assert.Equal(1 + far.Labels.Count(o => o.Distance > l.Distance), l.Place);
        Assert.Equal(near.Labels.Select(l => l.Name), far.Labels.Select(l => l.Name));
    }

    [Fact]
    public void TheSwitchCameraButtonFollowsEachRivalInTurnThenThePlayer()
    {
        var shots = race.Value;
        // Before: the camera follows the player, still on the first vine near the start.
        Assert.True(shots[Switched - 1].Followed?.X < 5, shots[Switched - 1].Text);
        // Three presses: three rivals in turn, each ahead of the player and each somewhere else.
        var rivals = shots.Skip(Switched).Take(Rivals).Select(s => s.Followed).ToList();
        Assert.All(rivals, r => Assert.True(r?.X > 5, string.Join("\n", shots.Skip(Switched).Take(Rivals).Select(s => s.Text))));
        for (int i = 0; i < Rivals; i++)
            for (int j = 0; j < i; j++)
                Assert.True(System.Math.Abs(rivals[i].X - rivals[j].X) + System.Math.Abs(rivals[i].Y - rivals[j].Y) > 0.5);
        // The fourth press brings the camera back to the player.
        Assert.True(shots[Switched + Rivals].Followed?.X < 5, shots[Switched + Rivals].Text);
    }

    [Fact]
    public void AtGameOverTheResultTipShowsThePlayersPlaceAmongTheRivals()
    {
        var shots = race.Value;
        int over = shots.FindIndex(s => s.Text.Contains("[window GameOverUI]"));
        // The player fell first: all three rivals were still racing ahead of it, so it comes fourth.
        Assert.All(shots[over].Labels, l => Assert.True(l.Distance > 0));
        var tip = shots.Skip(over).Select(s => Regex.Match(s.Text, @"\[window ResultTipUI\]\n  text TipText: (.*)")).First(m => m.Success);
        Assert.Equal("第 4 名", tip.Groups[1].Value);
    }
}
