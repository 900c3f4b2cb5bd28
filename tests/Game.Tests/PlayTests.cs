using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

/// <summary>
/// Issue 5, play: begin, the guide, swinging on the rope and flying, combo; run through the start as a user plays.
/// A run is repeatable (fixed frames, --seed 1), so a test first watches a run to find where the trees are,
/// then plays the same run again with its taps.
/// </summary>
public class PlayTests
{
    /// <summary>Screen pixels per world metre: the camera's orthographic size is 2.88 on a 1080 pixel high screen.</summary>
    const float PixelsPerMetre = 1080 / (2 * 2.88f);

    /// <summary>A hook that stands on the ground (a trunk), not a tree top, a cloud or an animal passing by.</summary>
    static bool IsBuilding(Thing t) => t.Layer == "Linkable" && !Regex.IsMatch(t.Name, "Top|Cloud|Owl|Dragon|Ghost|Mammoth|saurus");

    /// <summary>Start the run, then let go of the first vine while it swings up and forward.</summary>
    static readonly string[] Begin = { "click StartButton", "wait 0.5", "tap 960 540" };

    /// <summary>A tap takes two frames; this wait makes a tap and it one watch step (six frames) long.</summary>
    const string AfterTap = "wait 0.0667";

    /// <summary>One `screen` print.</summary>
    class Shot
    {
        public string Text;
        public List<Thing> Things = new();
        public Thing Role => Things.FirstOrDefault(t => t.Name == "Role");

        public float Distance
        {
            get
            {
                var m = Regex.Match(Text, @"text DistanceText: ([0-9.]+)M");
                Assert.True(m.Success, Text);
                return float.Parse(m.Groups[1].Value, CultureInfo.InvariantCulture);
            }
        }

        /// <summary>The combo number the HUD shows, 0 when the combo is hidden.</summary>
        public int Combo => !Text.Contains("text ComboLabel") ? 0
            : Regex.Matches(Text, @"text Text[12]: (\d+)").Select(m => int.Parse(m.Groups[1].Value)).DefaultIfEmpty(0).Max();

        /// <summary>The camera's height, from where the player is drawn.</summary>
        public float CameraY => Role.Y - (Role.Sy - 540) / PixelsPerMetre;
    }

    static List<Shot> Shots(string output) => HostRun.Screens(output).Select(b => new Shot { Text = b, Things = HostRun.World(b) }).ToList();

    static IEnumerable<string> Watch(int steps) => HostRun.Watch(steps, "wait 0.1");

    static List<Shot> Play(string save, IEnumerable<string> commands) => Shots(HostRun.Run(save, null, commands.ToArray()));

    /// <summary>The flight after letting go of the first vine, watched for 3 s without a tap.</summary>
    static readonly Lazy<List<Shot>> flight = new(() => Play(HostRun.ReturningPlayer(), Begin.Concat(Watch(30))));

    /// <summary>
    /// The first moment the falling player has a tree ahead whose upper trunk is above and ahead, across the way it flies
    /// (not toward it, or the rope would hang slack): a tap there pulls the rope taut at once and swings the player
    /// down through the bottom, fast. Returns the shot, the screen point to tap and the world point it hooks.
    /// </summary>
    static (int shot, int x, int y, float ax, float ay) TreeToSwingOn(List<Shot> shots)
    {
        for (int i = 1; i < shots.Count; i++)
        {
            Thing p = shots[i].Role, q = shots[i - 1].Role;
            if (p == null || q == null || p.Y >= q.Y || p.Y < 4) continue;
            float vx = p.X - q.X, vy = p.Y - q.Y, camY = shots[i].CameraY;
            float ay = MathF.Min(11.5f, camY + 2.4f);
            foreach (var t in shots[i].Things.Where(IsBuilding))
            {
                float dx = t.X - p.X, dy = ay - p.Y, length = MathF.Sqrt(dx * dx + dy * dy);
                if (dx < 1.5f || dx > 5 || dy < 1.5f || ay - length < 2) continue;
                if ((vx * dx + vy * dy) / (length * MathF.Sqrt(vx * vx + vy * vy)) > 0.3f) continue;
                return (i, t.Sx, (int)MathF.Round(540 + (ay - camY) * PixelsPerMetre), t.X, ay);
            }
        }
        throw new Xunit.Sdk.XunitException("no tree to swing on in the flight:\n" + string.Join("\n", shots.Select(s => s.Text)));
    }

    /// <summary>
    /// A moment before the given shot, and a point high in the sky then, with nothing to hook near it
    /// (the tap also tries half a metre right, down and left): clear of trunks by 1.3 m, of tree tops and clouds by 2.2 m.
    /// </summary>
    static (int shot, int x, int y) EmptySky(List<Shot> shots, int before)
    {
        for (int i = 1; i < before - 1; i++)
        {
            var hooks = shots[i].Things.Where(t => t.Layer == "Linkable").ToList();
            for (int y = 1000; y >= 800; y -= 100)
                for (int x = 1700; x >= 200; x -= 50)
                    if (hooks.All(t => MathF.Abs(t.Sx - x) > (IsBuilding(t) ? 1.3f : 2.2f) * PixelsPerMetre
                                       || !IsBuilding(t) && MathF.Abs(t.Sy - y) > 2.2f * PixelsPerMetre))
                        return (i, x, y);
        }
        throw new Xunit.Sdk.XunitException("no empty sky on screen:\n" + string.Join("\n", shots.Take(before).Select(t => t.Text)));
    }

    /// <summary>The player's way, shot by shot, with the combo shown, for failure messages.</summary>
    static string Track(IEnumerable<Shot> shots) => string.Join(" ", shots.Select(t => $"({t.Role?.X},{t.Role?.Y}){(t.Combo > 0 ? "c" + t.Combo : "")}"));

    [Fact]
    public void StartBeginsTheRunAndAfterARestartOnlyATapOnTheWorldBeginsIt()
    {
        var shots = Play(HostRun.ReturningPlayer(), new[] { "screen", "click StartButton", "wait 1", "screen",
            "click RestartButton", "wait 1", "screen", "click SwitchCameraButton", "wait 1", "screen", "tap 960 540", "wait 2", "screen" });
        Shot menu = shots[0], started = shots[1], restarted = shots[2], afterButton = shots[3], afterTap = shots[4];

        Assert.Contains("[window MainMenuUI]", menu.Text);
        Assert.DoesNotContain("[window GameUI]", menu.Text);

        Assert.Contains("[window GameUI]", started.Text);
        Assert.DoesNotContain("[window MainMenuUI]", started.Text);
        Assert.DoesNotContain("[window GuideUI]", started.Text);
        Assert.True(started.Distance > 0, started.Text);             // the player swings forward on the first vine
        Assert.Contains("[playing Sound/Wave]", started.Text);       // the pursuer set off

        Assert.Equal(0, restarted.Distance);
        Assert.DoesNotContain("[playing Sound/Wave]", restarted.Text);
        Assert.Equal(0, afterButton.Distance);                       // a press on a button is not a tap on the world
        Assert.DoesNotContain("[playing Sound/Wave]", afterButton.Text);

        Assert.True(afterTap.Distance > 0, afterTap.Text);
        Assert.Contains("[playing Sound/Wave]", afterTap.Text);
        Assert.Contains("[window GameUI]", afterTap.Text);
    }

    [Fact]
    public void TheGuideShowsOnTheFirstPlayStepByStepAndNotAgain()
    {
        string save = HostRun.NewSave();
        var shots = Play(save, new[] { "click BackgroundButton", "click StartButton", "wait 1", "screen",
            "click StepOneButton", "wait 4", "screen", "click StepTwoButton", "wait 3", "screen",
            "click StepThreeButton", "wait 2.5", "screen", "click StepFourButton", "wait 0.5", "screen",
            "click RestartButton", "wait 1", "tap 960 540", "wait 1", "screen" });
        string[] steps = { "StepOneButton", "StepTwoButton", "StepThreeButton", "StepFourButton" };
        for (int i = 0; i < 4; i++)
        {
            Assert.Contains("[window GameUI]", shots[i].Text);
            Assert.Contains("[window GuideUI]", shots[i].Text);
            foreach (var step in steps) Assert.Equal(step == steps[i], shots[i].Text.Contains("button " + step));
        }
        Assert.True(shots[3].Distance > shots[0].Distance + 4, shots[3].Text);   // let go, flew on and hooked the next tree

        Assert.DoesNotContain("[window GuideUI]", shots[4].Text);
        Assert.Contains("<finish_guide>true</finish_guide>", File.ReadAllText(Path.Combine(save, "save.xml")));

        Assert.DoesNotContain("[window GuideUI]", shots[5].Text);               // the next play goes without it
        Assert.True(shots[5].Distance > 0, shots[5].Text);
    }

    [Fact]
    public void ATapOnATreeSwingsTheRopeATapLetsGoAndATapOnTheSkyDoesNothing()
    {
        var probe = flight.Value;
        var (k, x, y, ax, ay) = TreeToSwingOn(probe);
        var (s, sx, sy) = EmptySky(probe, k);
        var shots = Play(HostRun.ReturningPlayer(), Begin.Concat(Watch(s + 1))
            .Concat(new[] { $"tap {sx} {sy}", AfterTap, "screen" }).Concat(Watch(k - s - 1))
            .Concat(new[] { $"tap {x} {y}", AfterTap, "screen" }).Concat(Watch(14))
            .Concat(new[] { "tap 960 540", AfterTap, "screen" }).Concat(Watch(40)));

        // the sky tap launched nothing: the flight went on as in the run without it
        for (int i = 0; i <= k; i++) Assert.Equal(probe[i].Role, shots[i].Role);

        // hooked: the player swings about the tree, held within the rope's reach (it stretches), and rises again
        var held = shots.Skip(k + 1).Take(15).Select(t => t.Role).ToList();
        float reach = MathF.Sqrt((ax - shots[k].Role.X) * (ax - shots[k].Role.X) + (ay - shots[k].Role.Y) * (ay - shots[k].Role.Y));
        foreach (var r in held) Assert.True(MathF.Sqrt((r.X - ax) * (r.X - ax) + (r.Y - ay) * (r.Y - ay)) < reach * 1.6f + 0.5f, $"{r} off the rope of {reach:F1} m at ({ax},{ay})");
        int low = held.FindIndex(r => r.Y == held.Min(h => h.Y));
        Assert.True(held.Skip(low).Max(r => r.Y) > held[low].Y + 1, string.Join("\n", held));
        Assert.True(held[low].Y > 1.5f);
        int later = Enumerable.Min(new[] { k + 10, probe.Count - 1 });
        Assert.True(probe[later].Role.Y < shots[later].Role.Y, "without the tap the player would have fallen further");

        // let go: the player flies off the rope and falls to the ground
        Assert.True(shots.Last().Role.Y < 2, Track(shots));

        // the HUD distance is the furthest x the player reached
        float furthest = 0, shown = 0;
        foreach (var shot in shots)
        {
            furthest = MathF.Max(furthest, shot.Role.X);
            Assert.True(shot.Distance >= shown, shot.Text);
            Assert.InRange(shot.Distance, furthest - 0.6f, furthest + 0.6f);
            shown = shot.Distance;
        }
        Assert.True(shots.Last().Distance > shots[0].Distance + 5, Track(shots));
    }

    [Fact]
    public void AFastSwingThroughTheBottomRaisesTheComboAndHoldingOnResetsIt()
    {
        var (k, x, y, _, _) = TreeToSwingOn(flight.Value);
        var shots = Play(HostRun.ReturningPlayer(), Begin.Concat(Watch(k + 1))
            .Concat(new[] { $"tap {x} {y}", AfterTap, "screen" }).Concat(Watch(9))
            .Concat(Enumerable.Range(0, 16).SelectMany(_ => new[] { "wait 0.5", "screen" })));

        Assert.All(shots.Take(k + 1), t => Assert.Equal(0, t.Combo));
        var swing = shots.Skip(k + 1).Take(10).ToList();
        int raised = swing.FindIndex(t => t.Combo == 1);
        Assert.True(raised >= 0, $"tap {x} {y} after shot {k}: " + Track(shots));

        // held on, the player swings back or round a third time: the combo is gone while the player is still on the rope
        var held = shots.Skip(k + 1 + raised).ToList();
        int reset = held.FindIndex(t => t.Combo == 0);
        Assert.True(reset > 0, Track(shots));
        Assert.True(held[reset].Role.Y > 1.5f, held[reset].Text);
        Assert.DoesNotContain("GameOverUI", held[reset].Text);
    }
}
