using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

/// <summary>
/// Issue 8, on the way: peppers and the sprint, bullet warnings and bullets, clouds and animals as rope targets, the pursuer.
/// A run is repeatable (fixed frames, --seed 1): the plays below were found by watching the same runs, and each test
/// first checks that what it taps at is there.
/// </summary>
public class OnTheWayTests
{
    /// <summary>One `screen` print: its text and the world objects listed in it.</summary>
    record Shot(string Text, List<Thing> Things)
    {
        public Thing Role => Get("Role");
        public Thing Get(string name) => Things.FirstOrDefault(t => t.Name == name);
        /// <summary>The peppers the HUD meter shows.</summary>
        public int Peppers => Regex.Matches(Text, @"text Label: 辣椒").Count;
        public bool Warning => Text.Contains("text Text: 危险");
        public bool Played(string clip) => Text.Contains("[played " + clip);
    }

    static List<Shot> Play(string save, IEnumerable<string> commands) => HostRun.Screens(HostRun.Run(save, null, commands.ToArray()))
        .Select(b => new Shot(b, HostRun.World(b))).ToList();

    /// <summary>Start, let go of the first vine, fly for the given seconds and press the test sprint button.</summary>
    static string[] SprintAfter(float seconds) => new[] { "click StartButton", "wait 0.5", "tap 960 540",
        "wait " + seconds.ToString(CultureInfo.InvariantCulture), "screen", "click TestSprintButton" };

    static string Track(IEnumerable<Shot> shots) => string.Join(" ", shots.Select(s => $"({s.Role?.X},{s.Role?.Y})p{s.Peppers}"));

    /// <summary>A thing of that name listed within the given pixels (200 by default) of the screen point.</summary>
    static void AssertThere(Shot shot, string name, int x, int y, int within = 200) => Assert.True(shot.Things.Any(t => t.Name.Contains(name)
        && MathF.Abs(t.Sx - x) < within && MathF.Abs(t.Sy - y) < within), $"no {name} at {x},{y} to tap:\n{shot.Text}");

    [Fact]
    public void TheSprintRushesThroughPeppersWithoutCountingThemAndAPepperFlownThroughAfterwardsShowsOnTheMeter()
    {
        // low in the first flight the sprint runs through the pepper band (5-9 m) and ends in flight; the fall passes a pepper
        var shots = Play(HostRun.ReturningPlayer(), SprintAfter(1.9f).Concat(HostRun.Watch(18, "wait 0.25")));
        Shot before = shots[0];
        var after = shots.Skip(1).ToList();
        Assert.Equal(0, before.Peppers);
        Assert.DoesNotContain("button SprintButton", before.Text);

        // the player holds still for the sprint's wait, then rushes ahead at the sprint speed (20 m/s: 5 m a shot)
        Assert.True(after[0].Role.X - before.Role.X < 1, Track(shots));
        int rush = after.FindIndex(s => s.Role.X - before.Role.X > 4);
        Assert.InRange(rush, 1, 2);
        for (int i = rush + 1; i < rush + 6; i++) Assert.InRange(after[i].Role.X - after[i - 1].Role.X, 4.8f, 5.2f);

        // a pepper in the sprint's way is gone once the player is past it, and the meter stayed empty
        var sprint = after.Skip(rush).Take(6).ToList();
        var met = sprint.SelectMany(s => s.Things.Where(t => t.Name == "Pepper" && t.X > s.Role.X && t.Y > s.Role.Y - 2 && t.Y < s.Role.Y + 0.4f))
            .Where(p => sprint.Any(s => s.Role.X > p.X + 1 && s.Role.X < p.X + 3 && !s.Things.Any(t => t.Name == "Pepper" && t.X == p.X))).ToList();
        Assert.NotEmpty(met);
        Assert.All(sprint, s => Assert.Equal(0, s.Peppers));

        // the sprint ends in flight: the player falls forward to the ground, and a pepper flown through fills one place
        var fall = after.Skip(rush + 6).ToList();
        Assert.Contains(fall, s => s.Role.Y < 0.5f);
        Assert.True(fall.First(s => s.Role.Y < 0.5f).Role.X > sprint.Last().Role.X + 5, Track(shots));
        int caught = fall.FindIndex(s => s.Peppers == 1);
        Assert.True(caught > 0, Track(shots));
        Assert.Contains(fall[caught - 1].Things, t => t.Name == "Pepper" && t.X > fall[caught - 1].Role.X);
        Assert.DoesNotContain("button SprintButton", shots.Last().Text);   // one of five: no sprint button yet
    }

    [Fact]
    public void FivePeppersFillTheMeterAndShowTheSprintButtonWhichSprintsAndTheSprintsEndEmptiesTheMeter()
    {
        // the parameter editor makes peppers thick along the first flight: ten a 20 m cycle, 9-13 m high
        var shots = Play(HostRun.ReturningPlayer(), new[] { "click ParameterEditButton", "type Cycle/Input 20",
                "type PepperLimit/MinInput 10", "type PepperLimit/MaxInput 10", "type PepperHeight/MaxInput 13", "type PepperHeight/MinInput 9",
                "click OkButton", "click StartButton", "wait 0.4", "tap 960 540" }.Concat(HostRun.Watch(9, "wait 0.25"))
            .Append("click SprintButton").Concat(HostRun.Watch(16, "wait 0.25")));
        var filling = shots.Take(9).ToList();
        Assert.True(filling.Zip(filling.Skip(1)).All(p => p.Second.Peppers >= p.First.Peppers), Track(filling));
        Assert.Equal(5, filling.Last().Peppers);
        Assert.All(filling, s => Assert.Equal(s.Peppers == 5, s.Text.Contains("button SprintButton")));

        // pressed, the player holds still for the sprint's wait, then rushes ahead at 20 m/s (5 m a shot)
        var sprint = shots.Skip(9).ToList();
        Assert.True(sprint[0].Role.X - filling.Last().Role.X < 1, Track(shots));
        int rush = sprint.FindIndex(s => s.Role.X - filling.Last().Role.X > 4);
        Assert.InRange(rush, 1, 3);
        for (int i = rush + 1; i < rush + 8; i++) Assert.InRange(sprint[i].Role.X - sprint[i - 1].Role.X, 4.8f, 5.2f);

        // it ends in flight: the button goes, the meter empties, and peppers flown through afterwards count again
        int end = sprint.FindIndex(s => !s.Text.Contains("button SprintButton"));
        Assert.True(end > rush, Track(sprint));
        Assert.Equal(0, sprint[end].Peppers);
        Assert.True(sprint[end].Role.Y > 5, Track(sprint));
        Assert.Contains(sprint.Skip(end), s => s.Peppers > 0);
    }

    [Fact]
    public void PassingABulletMarkWarnsThenABulletComesAndItsHitKnocksThePlayerBackAndShakesTheCamera()
    {
        // two sprints carry the player past bullet marks; a warned bullet meets the player falling after the second
        var shots = Play(HostRun.ReturningPlayer(), SprintAfter(1).Concat(new[] { "wait 3.2", "click TestSprintButton", "wait 3.5" })
            .Concat(HostRun.Watch(26, "wait 0.1")));
        var run = shots.Skip(1).ToList();
        int warned = run.FindIndex(s => s.Warning);
        int bullet = run.FindIndex(s => s.Get("Bullet") != null);
        int hit = run.FindIndex(s => s.Played("BulletHit"));
        Assert.True(warned >= 0 && bullet > warned && hit > bullet, Track(run));

        // the bullet comes in from the right and flies left toward the player
        Assert.True(run[bullet].Get("Bullet").Sx > 1500, run[bullet].Text);
        Assert.True(run[bullet + 1].Get("Bullet").X < run[bullet].Get("Bullet").X, run[bullet + 1].Text);

        // the hit: the player flying forward is knocked back, the camera shakes, the bullet is gone
        Assert.True(run[hit - 1].Role.X > run[hit - 2].Role.X + 1, Track(run));
        for (int i = hit + 1; i < hit + 5; i++) Assert.True(run[i].Role.X < run[i - 1].Role.X, Track(run));
        Assert.NotEqual((run[hit - 1].Role.Sx, run[hit - 1].Role.Sy), (run[hit].Role.Sx, run[hit].Role.Sy));
        Assert.True(run[hit].Get("Bullet") == null || run[hit].Get("Bullet").X > run[hit].Role.X + 2, run[hit].Text);
    }

    [Fact]
    public void AFlyingAnimalLinkedCarriesThePlayerUntilItCutsTheRopeAndCannotBeLinkedAgain()
    {
        // swinging under the cloud, the player lets go as a ghost comes flying from behind, and taps it
        var shots = Play(HostRun.ReturningPlayer(), SprintAfter(1).Concat(new[] { "wait 2.2", "screen", "wait 0.3", "screen",
                "wait 0.0334", "tap 560 80", "wait 0.0667", "screen" }).Concat(HostRun.Watch(7, "wait 0.05"))
            .Concat(new[] { "tap 960 540", "wait 0.0667", "screen", "tap 70 200", "wait 0.0667", "screen" }).Concat(HostRun.Watch(14, "wait 0.1"))
            .Concat(new[] { "wait 0.0167", "tap 1000 700", "wait 0.0667", "screen" }).Concat(HostRun.Watch(8, "wait 0.1")));
        Shot before = shots[11];
        AssertThere(before, "Ghost", 70, 200);
        Assert.True(before.Get("Ghost").X < before.Role.X, "it comes from behind: " + before.Text);

        var carried = shots.Skip(12).Take(15).ToList();
        Assert.True(carried[0].Played("Sound/RopeLaunch"), carried[0].Text);
        // linked, the rope's end goes with the ghost: for its first 15 m (ghostDistance) the player is pulled along
        // close behind it and held up off the ground
        float linkedAt = carried[0].Get("Ghost").X;
        var held = carried.Where(s => s.Get("Ghost").X < linkedAt + 14).ToList();
        Assert.True(held.Count >= 10, Track(carried));
        Assert.All(held, s => Assert.InRange(s.Get("Ghost").X - s.Role.X, -2, 3.5f));
        Assert.All(held, s => Assert.InRange(s.Role.Y, 6.5f, 10.5f));
        Assert.True(held.Last().Role.X > held[0].Role.X + 9, Track(carried));

        // then it cuts the rope; a tap on it launches nothing and the player falls on to the ground
        AssertThere(shots[26], "Ghost", 1000, 700);
        var after = shots.Skip(27).ToList();
        Assert.DoesNotContain(after, s => s.Played("Sound/RopeLaunch"));
        Assert.True(after.Zip(after.Skip(1)).All(p => p.Second.Role.Y <= p.First.Role.Y), Track(after));
        Assert.True(after.Last().Role.Y < 2, Track(after));
    }

    [Fact]
    public void ABulletHittingThePlayerOnTheFirstVineBreaksTheRope()
    {
        // the parameter editor sets three bullets a 20 m cycle, 6-8 m high: the first vine's swing passes marks, and
        // the bullets sweep through the bottom of its swing
        var shots = Play(HostRun.ReturningPlayer(), new[] { "click ParameterEditButton", "type Cycle/Input 20",
                "type BulletLimit/MaxInput 3", "type BulletLimit/MinInput 3", "type BulletHeight/MinInput 6", "type BulletHeight/MaxInput 8",
                "click OkButton", "click StartButton" }.Concat(HostRun.Watch(18, "wait 0.2")));
        int warned = shots.FindIndex(s => s.Warning && s.Played("warning"));
        int bullet = shots.FindIndex(s => s.Get("Bullet") != null);
        int hit = shots.FindIndex(s => s.Played("BulletHit"));
        Assert.True(warned >= 0 && bullet > warned && hit > bullet, Track(shots));
        Assert.InRange(shots[bullet].Get("Bullet").Y, 6, 8);

        // swinging on the vine (up to 12 m and back down through the bottom) until the hit throws the player back off it
        Assert.All(shots.Take(hit), s => Assert.True(s.Role.Y > 6 && MathF.Abs(s.Role.X) < 4, Track(shots)));
        Assert.Contains(shots.Take(hit), s => s.Role.Y > 12);
        Assert.True(shots[hit - 1].Role.X > shots[hit - 2].Role.X, Track(shots));
        var after = shots.Skip(hit).ToList();
        Assert.True(after.Zip(after.Skip(1)).Take(4).All(p => p.Second.Role.X < p.First.Role.X), Track(after));
        Assert.True(after.Zip(after.Skip(1)).All(p => p.Second.Role.Y <= p.First.Role.Y), Track(after));
        Assert.True(after.Last().Role.Y < 0.5f, Track(after));
    }

    [Fact]
    public void ACloudLinkedStopsDriftingAndALandAnimalLinkedStopsWalkingWhileThePlayerSwingsOnThem()
    {
        // the sprint ends beside a drifting cloud; a tap on it launches the rope there; swinging low under it,
        // the player lets go as a mammoth walks up from behind, and taps its back
        var shots = Play(HostRun.ReturningPlayer(), SprintAfter(1).Concat(new[] { "wait 2.2", "screen", "wait 0.3", "screen",
                "wait 0.0334", "tap 560 80", "wait 0.0667", "screen" }).Concat(HostRun.Watch(12, "wait 0.05"))
            .Concat(new[] { "wait 0.05", "screen", "tap 960 540", "wait 0.0167", "screen", "tap 437 230" }).Concat(HostRun.Watch(12, "wait 0.1"))
            .Concat(new[] { "tap 960 540" }).Concat(HostRun.Watch(5, "wait 0.1")));
        AssertThere(shots[2], "Cloud", 560, 80);
        var cloud = shots[2].Things.First(t => t.Name.Contains("Cloud"));
        Assert.True(cloud.X > shots[1].Get(cloud.Name).X + 0.1f, "the cloud drifts while seen: " + shots[1].Text);

        // linked, the cloud stays where it is while the player swings down under it
        var onCloud = shots.Skip(3).Take(14).ToList();
        Assert.True(onCloud[0].Played("Sound/RopeLaunch"), onCloud[0].Text);
        var held = onCloud.Skip(2).Select(s => s.Get(cloud.Name)).Where(c => c != null).ToList();
        Assert.True(held.Count >= 2, Track(onCloud));
        Assert.All(held, c => Assert.InRange(c.X, held[0].X - 0.05f, held[0].X + 0.05f));
        Assert.True(onCloud.Last().Role.Y < cloud.Y - 3, Track(onCloud));
        Assert.All(onCloud, s => Assert.True(MathF.Abs(s.Role.X - held[0].X) < 7, Track(onCloud)));

        Shot before = shots[17];
        AssertThere(before, "Mammoth", 437 - 300, 230, 300);   // its back is 4 m (750 pixels) long

        // linked, the mammoth stands while the player swings on it, held by the short rope off the ground
        var linked = shots.Skip(18).Take(12).ToList();
        Assert.True(linked[0].Played("Sound/RopeLaunch"), linked[0].Text);
        float x = linked[1].Get("Mammoth").X;
        Assert.All(linked.Skip(1), s => Assert.InRange(s.Get("Mammoth").X, x - 0.05f, x + 0.05f));
        Assert.All(linked, s => Assert.InRange(s.Role.Y, 2.5f, 5.5f));
        Assert.True(linked.Max(s => s.Role.X) - linked.Min(s => s.Role.X) > 1, Track(linked));

        // let go, it walks on
        var let = shots.Skip(30).ToList();
        Assert.True(let.Last().Get("Mammoth").X > x + 5, Track(let));
    }

    [Fact]
    public void ThePursuerComesAtTheSegmentSpeedItsTouchKnocksThePlayerBackAndThenTapsDoNothing()
    {
        // left swinging on the first vine, the player is caught up by the pursuer; then a tap on a tree
        var shots = Play(HostRun.ReturningPlayer(), new[] { "click StartButton" }.Concat(HostRun.Watch(21, "wait 0.25"))
            .Concat(new[] { "wait 0.0167", "tap 1400 540", "wait 0.0667", "screen" }).Concat(HostRun.Watch(8, "wait 0.25"))
            .Concat(new[] { "wait 2", "click ToShopButton", "wait 2", "click BackgroundButton", "wait 2", "click StartButton", "wait 1.5",
                "tap 960 540", "wait 3", "screen" }));
        var seen = shots.Select((s, i) => (s, i)).Where(p => p.s.Get("Pursuer") != null).ToList();
        Assert.True(seen.Count >= 3, Track(shots));

        // it comes at 4 m/s, the first segment's speed (distanceSegmentSpeed[1] x pursuerSpeed), at the player's height
        var (first, i0) = seen[0];
        Assert.Equal(i0 + 1, seen[1].i);
        Assert.InRange((seen[1].s.Get("Pursuer").X - first.Get("Pursuer").X) / 0.25f, 3.8f, 4.2f);
        Assert.InRange(first.Get("Pursuer").Y - first.Role.Y, -0.5f, 0.5f);

        // the touch: it stops, and the player swinging back toward it is thrown the other way off the rope
        int touched = seen.FindIndex(p => p.i > i0 && seen.Any(q => q.i == p.i + 1 && q.s.Get("Pursuer").X == p.s.Get("Pursuer").X));
        Assert.True(touched > 0, Track(shots));
        int t = seen[touched].i;
        Assert.True(shots[t].Role.X < shots[t - 1].Role.X, Track(shots));
        Assert.True(shots[t + 1].Role.X > shots[t].Role.X && shots[t + 2].Role.X > shots[t + 1].Role.X, Track(shots));

        // then a tap on a tree launches nothing: the player falls on to the ground and the distance stays
        AssertThere(shots[20], "Trunk", 1400, 540);
        var after = shots.Skip(21).Take(9).ToList();
        Assert.DoesNotContain(after, s => s.Played("Sound/RopeLaunch"));
        Assert.True(after.Last().Role.Y < 0.5f, Track(shots));
        Assert.Equal(Regex.Match(shots[t].Text, @"DistanceText: \S+").Value, Regex.Match(after.Last().Text, @"DistanceText: \S+").Value);

        // the touch ends with the game: after game over, the shop and a new start, a tap lets go of the first vine and the player falls
        Assert.True(shots.Last().Role.Y < 0.5f, shots.Last().Text);
    }
}
