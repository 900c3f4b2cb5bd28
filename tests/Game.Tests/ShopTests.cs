/*
 * Drives the shop through the host process from a returning player's save, then reads the printed
 * screens and the save XML. Player edits the save to set the coins and unlock one extra role.
 * Items cuts a screen print into one "name|state|state" string per role or rope, so position and
 * state can be compared as text. Saved reads one element back from the save, and TrunkX finds the
 * menu's tree on screen to show where the camera is. The try-out items are drawn at random among
 * the locked ones, so tests find them by their Tryout button or Tryouting state.
 */
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

/// <summary>
/// Issue 10, the shop, through the start. The shop picks its try-out role and rope at random among the locked
/// ones, and a try-out item cannot be bought, so the tests read which item is which from the screen.
/// </summary>
public class ShopTests
{
    /// <summary>The names in the game's role or rope config, which the shop's items must match.</summary>
    static string[] Names(string config) => Regex.Matches(File.ReadAllText(Path.Combine(System.AppContext.BaseDirectory, "Resources", "Config", config + ".json")),
        "\"name\": \"([^\"]+)\"").Select(m => m.Groups[1].Value).ToArray();

    /// <summary>A returning player with these coins who also owns 天宫养马官.</summary>
    static string Player(int coins)
    {
        // The edits are plain text replacements, so each one only takes effect if the save
        // contains exactly that text. The role's opening tag is matched together with "false".
        string save = HostRun.ReturningPlayer();
        string file = Path.Combine(save, "save.xml");
        File.WriteAllText(file, File.ReadAllText(file).Replace("<coin>0</coin>", $"<coin>{coins}</coin>")
            .Replace("<天宫养马官>false", "<天宫养马官>true"));
        return save;
    }

    /// <summary>
    /// Returns the first such element's text, or an empty string when the element is absent.
    /// </summary>
    static string Saved(string save, string element) => Regex.Match(HostRun.SaveXml(save), $"<{element}>([^<]*)</{element}>").Groups[1].Value;

    /// <summary>The screen x of the first trunk (world x 0, the menu's tree).</summary>
    static int TrunkX(string screen) => HostRun.World(screen).First(t => t.Name == "Trunk" && t.Layer == "Linkable" && t.X == 0 && t.Y == 7).Sx;

    /// <summary>The name and state lines of the kind's items (Role or Rope), one string an item.</summary>
    static string[] Items(string screen, string kind) => Regex.Split(screen, $"\n\\s+button {kind}Button: ").Skip(1)
        .Select(s => string.Join("|", s.Split('\n').TakeWhile(l => !l.Contains("Button: ") || l.Contains(kind)).Select(l => l.Trim()))).ToArray();

    [Fact]
    public void ShopOpensFromTheMenuWithTheCameraMovedAndListsEveryRoleAndRope()
    {
        var screens = HostRun.Screens(HostRun.Run(Player(0), null, "wait 0.5", "screen", "click ShopButton", "wait 1", "screen"));

        Assert.InRange(TrunkX(screens[0]), 400, 440);
        // The menu trunk sits at 400–440 px, and opening the shop moves it to 330–360 px.
        Assert.InRange(TrunkX(screens[1]), 330, 360); // shopPos x 1.7, size 1.5: world 0 is 1.7 m left of the middle
        var roles = Items(screens[1], "Role");
        // Every item's name, in config order, is the first field of its string.
        Assert.Equal(Names("RoleConfig"), roles.Select(r => r.Split('|')[0]));
        // The default role is owned and selected. The role that Player unlocked is owned but not
        // selected.
        Assert.Equal("隔壁的泰山|text Selected: 选中|text Purchased: 已拥有", roles[0]);
        Assert.Equal("天宫养马官|text Purchased: 已拥有", roles[1]);
        // Each remaining role is locked and shows either a price or the free try-out button.
        for (int i = 2; i < roles.Length; i++)
            Assert.Matches(@"^\S+\|button Role(BuyButton: \d+|TryoutButton: 免费试用)$", roles[i]);
        var ropes = Items(screens[1], "Rope");
        Assert.Equal(Names("RopeConfig"), ropes.Select(r => r.Split('|')[0]));
        Assert.Equal("爱情的藤蔓|text Selected: 选中|text Purchased: 已拥有", ropes[0]);
        // The role-and-rope list is the shop's default tab, and the name input shows the saved
        // name.
        Assert.Contains("toggle RoleAndRopeToggle on", screens[1]);
        Assert.Contains("input PlayerNameInput: 玩家", screens[1]);
    }

    [Fact]
    public void PressingARolePreviewsItAndAnOwnedOneBecomesCurrentALockedOneOrTheUnwatchedTryOutNot()
    {
        string save = Player(0);
        // Button numbers start at 1. Range(3, 4) presses roles #3 to #6 and Range(2, 6) presses
        // ropes #2 to #7, so the last pressed items sit at index 5 among roles and index 6 among
        // ropes.
        var locked = Enumerable.Range(3, 4).Select(i => "click RoleButton#" + i).Concat(Enumerable.Range(2, 6).Select(i => "click RopeButton#" + i));
        var screens = HostRun.Screens(HostRun.Run(save, null, new[] { "click ShopButton", "click RoleButton#2", "screen" }
            .Concat(locked).Append("wait 0.2").Append("screen").ToArray()));

        // Pressing the owned role #2 selects it and clears the selection on the default role.
        Assert.Equal("天宫养马官|text Selected: 选中|text Purchased: 已拥有", Items(screens[0], "Role")[1]);
        Assert.DoesNotContain("Selected", Items(screens[0], "Role")[0]);
        // The last locked role and rope pressed are shown as selected.
        Assert.Contains("深海章鱼哥|text Selected: 选中", Items(screens[1], "Role")[5]);
        Assert.Contains("章鱼触手|text Selected: 选中", Items(screens[1], "Rope")[6]);
        Assert.DoesNotContain("Selected", Items(screens[1], "Role")[1]);
        // The owned role became current; the locked ones, the try-out among them, were only shown.
        Assert.Equal("天宫养马官", Saved(save, "current_role"));
        // The pressed ropes were all locked, so the current rope stays the default one.
        Assert.Equal("爱情的藤蔓", Saved(save, "current_rope"));
    }

    [Fact]
    public void BuyingWithEnoughCoinsOwnsTheItemAndWithTooFewIsRefused()
    {
        // 3000 coins buy the first locked role (1500 or 2000) and rope (800 or 1000) on sale, and then no other.
        string save = Player(3000);
        // "#1" is the first buy button on screen. After the first purchase it points to the next
        // item on sale, which is too expensive. Each attempt is printed, and the refusals are
        // closed with CloseButton.
        var screens = HostRun.Screens(HostRun.Run(save, null, "click ShopButton", "screen",
            "click RoleBuyButton#1", "click OkButton", "screen", "click OkButton",
            "click RopeBuyButton#1", "click OkButton", "click OkButton",
            "click RoleBuyButton#1", "screen", "click CloseButton", "click RopeBuyButton#1", "screen", "click CloseButton", "wait 1", "screen"));

        // Takes the first role and rope whose name line is followed directly by a buy button,
        // which skips a try-out item.
        var role = Regex.Match(screens[0], @"RoleButton: (\S+)\n\s+button RoleBuyButton: (\d+)");
        var rope = Regex.Match(screens[0], @"RopeButton: (\S+)\n\s+button RopeBuyButton: (\d+)");
        Assert.Contains("text Title: 购买成功！", screens[1]);
        Assert.Contains(role.Groups[1].Value + "|text Purchased: 已拥有", Items(screens[1], "Role"));
        // screens[2] and screens[3] are the second role and rope attempts.
        foreach (var refused in new[] { screens[2], screens[3] })
        {
            Assert.Contains("text Title: 无法购买", refused);
            Assert.Contains("button OkButton (disabled): 金币不足", refused);
        }
        // For example, a 1500 role and an 800 rope leave 700 coins.
        int left = 3000 - int.Parse(role.Groups[2].Value) - int.Parse(rope.Groups[2].Value);
        Assert.Contains("text CoinText: " + left, screens[4]);
        Assert.Contains(rope.Groups[1].Value + "|text Purchased: 已拥有", Items(screens[4], "Rope"));
        Assert.Equal(left.ToString(), Saved(save, "coin"));
        Assert.Equal("true", Saved(save, role.Groups[1].Value));
        Assert.Equal("true", Saved(save, rope.Groups[1].Value));
        // A bought item also becomes the current one.
        Assert.Equal(role.Groups[1].Value, Saved(save, "current_role"));
        Assert.Equal(rope.Groups[1].Value, Saved(save, "current_rope"));
    }

    [Fact]
    public void ATryOutByVideoIsCurrentAtOnceAndTheReturnToTheMenuGivesBackTheFirstRoleAndRope()
    {
        string save = Player(0);
        // Each opening draws the try-out again until one is drawn (a draw may be none).
        var screens = HostRun.Screens(HostRun.Run(save, null, "wait 3", "click ShopButton", "click BackgroundButton", "click ShopButton", "click BackgroundButton",
            "click ShopButton", "click RoleTryoutButton", "click RopeTryoutButton", "click BackgroundButton", "click ShopButton", "screen",
            "click BackgroundButton", "click StartButton", "wait 0.5", "click PauseButton", "click MainMenuButton", "wait 1", "click ShopButton", "screen"));

        // Single requires exactly one role and exactly one rope to show the try-out state.
        string role = Items(screens[0], "Role").Single(i => i.Contains("Tryouting")), rope = Items(screens[0], "Rope").Single(i => i.Contains("Tryouting"));
        Assert.EndsWith("|text Selected: 选中|text Tryouting: 试用中", role);
        Assert.EndsWith("|text Selected: 选中|text Tryouting: 试用中", rope);
        // After returning from a game, the default role and rope are selected again and no try-out
        // remains.
        Assert.Equal("隔壁的泰山|text Selected: 选中|text Purchased: 已拥有", Items(screens[1], "Role")[0]);
        Assert.Equal("爱情的藤蔓|text Selected: 选中|text Purchased: 已拥有", Items(screens[1], "Rope")[0]);
        Assert.DoesNotContain("Tryouting", screens[1]);
        Assert.Equal("隔壁的泰山", Saved(save, "current_role"));
        Assert.Equal("爱情的藤蔓", Saved(save, "current_rope"));
        // A tried-out item was never owned.
        Assert.Equal("false", Saved(save, role.Split('|')[0]));
        Assert.Equal("false", Saved(save, rope.Split('|')[0]));
    }

    [Fact]
    public void CashItemsGoToTheStoreWhichLeavesThemUnpaidAndRestoreGrantsNothing()
    {
        string save = Player(0);
        // The diamond list is opened and its first pack is bought. Then the no-ads package is
        // bought, and restore is pressed.
        string output = HostRun.Run(save, null, "wait 0.5", "click ShopButton", "click DiamondToggle", "screen",
            "click DiamondBuyButton#1", "click OkButton", "screen", "click CloseButton",
            "click PackageToggle", "click AdsBuyButton", "click OkButton", "click CloseButton", "click RestoreButton", "wait 0.5", "screen");
        var screens = HostRun.Screens(output);

        // The diamond tab replaces the role list.
        Assert.Contains("button DiamondBuyButton: 6￥", screens[0]);
        Assert.DoesNotContain("RoleButton", screens[0]);
        // After OK the purchase window still shows its question, and the diamond count stays 0.
        Assert.Contains("text Title: 是否购买？", screens[1]);
        Assert.Contains("text DiamondText: 0", screens[1]);
        // Both the diamond pack and the no-ads package reach the store as item1, and each is
        // declined. The whole output is counted.
        Assert.Equal(2, Regex.Matches(output, @"\[Store\] Purchase\(item1\): not paid").Count);
        Assert.Contains("[Store] Restore(): nothing found", output);
        // After restore, the no-ads price is still offered and no purchase window is open.
        Assert.Contains("text NoPurchase: 12￥", screens[2]);
        Assert.DoesNotContain("PurchaseUI", screens[2]);
        Assert.Equal("0", Saved(save, "diamond"));
        Assert.Equal("false", Saved(save, "no_ads"));
    }

    [Fact]
    public void ATypedNameIsSavedAndTheRandomNameComesFromTheNamePool()
    {
        string save = Player(0);
        // The typed name has to survive leaving and reopening the shop before the random name
        // replaces it.
        var screens = HostRun.Screens(HostRun.Run(save, null, "click ShopButton", "type PlayerNameInput 荡秋千的人",
            "click BackgroundButton", "click ShopButton", "screen", "click RandomNameButton", "wait 0.2", "screen"));

        Assert.Contains("input PlayerNameInput: 荡秋千的人", screens[0]);
        string name = Regex.Match(screens[1], "input PlayerNameInput: (.+)").Groups[1].Value;
        // The random name is drawn from the game's name pool and is saved right away.
        Assert.Contains(name, Username.chineseName);
        Assert.Equal(name, Saved(save, "player_name"));
    }

    [Fact]
    public void TheBackgroundReturnsToTheMenuWithTheCurrentRoleAndRope()
    {
        string save = Player(0);
        // Roles #3 and #2 in the rope list are locked, so pressing them only previews them.
        var screens = HostRun.Screens(HostRun.Run(save, null, "click ShopButton", "click RoleButton#3", "click RopeButton#2",
            "click BackgroundButton", "wait 1", "screen"));

        Assert.Contains("[window MainMenuUI]", screens[0]);
        Assert.DoesNotContain("ShopUI", screens[0]);
        // The camera is back at the menu position.
        Assert.InRange(TrunkX(screens[0]), 400, 440);
        Assert.Equal("隔壁的泰山", Saved(save, "current_role"));
        Assert.Equal("爱情的藤蔓", Saved(save, "current_rope"));
    }
}
