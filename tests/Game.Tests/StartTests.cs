/*
 * Checks that the start prompt covers the main menu on the first launch only, and that a click
 * closes it. Windows takes the part of the nth screen print before its world section.
 */
using System.Linq;
using Xunit;

/// <summary>Issue 3: the start opens on the main menu; the first launch shows the start prompt, a click closes it.</summary>
public class StartTests
{
    /// <summary>The windows of the nth `screen` print (not what plays, nor the world, which moves with the swinging role).</summary>
    static string Windows(string output, int nth)
    {
        int at = -1;
        // at starts at -1, so the first search begins at 0 and each later search begins one past
        // the previous hit. For nth = 2 it finds the second print.
        for (int i = 0; i < nth; i++) at = output.IndexOf("> screen\n", at + 1, System.StringComparison.Ordinal);
        Assert.True(at >= 0, output);
        at += "> screen\n".Length;
        // The cut ends at "[world]", or at the end of the output when there is none. The playing
        // lines and the echoed command lines are dropped.
        int end = output.IndexOf("[world]", at, System.StringComparison.Ordinal);
        return string.Join("\n", output.Substring(at, (end < 0 ? output.Length : end) - at).Split('\n')
            .Where(l => !l.StartsWith("[playing") && !l.StartsWith(">")));
    }

    [Fact]
    public void FirstLaunchShowsThePromptOverTheMenuAndAClickClosesIt()
    {
        string save = HostRun.NewSave();

        // Carriage returns are removed so the "\n" searches also work with Windows line endings.
        string first = HostRun.Run(save, null, "screen", "click BackgroundButton", "screen").Replace("\r", "");
        string before = Windows(first, 1);
        Assert.Contains("[window MainMenuUI]", before);
        Assert.Contains("button StartButton: 开始游戏", before);
        Assert.Contains("button ShopButton: 商店", before);
        // The prompt window is printed after the menu's StartButton.
        Assert.True(before.IndexOf("[window StartPromptUI]") > before.IndexOf("button StartButton"), before);
        Assert.Contains("button BackgroundButton", before);
        string after = Windows(first, 2);
        Assert.DoesNotContain("StartPromptUI", after);
        Assert.Contains("button StartButton: 开始游戏", after);

        string second = HostRun.Run(save, null, "screen", "click BackgroundButton", "screen").Replace("\r", "");
        Assert.DoesNotContain("StartPromptUI", Windows(second, 1));
        // On the second launch no prompt appears, the click is reported as off screen, and the two
        // prints are identical.
        Assert.Contains("not on screen: BackgroundButton", second);
        Assert.Equal(Windows(second, 1), Windows(second, 2));
    }

    [Fact]
    public void WhileThePromptCoversTheMenuAClickOnAMenuButtonDoesNothing()
    {
        // A first launch shows the prompt, so the StartButton click must not start a game.
        string output = HostRun.Run(HostRun.NewSave(), null, "click StartButton", "screen").Replace("\r", "");
        string screen = Windows(output, 1);
        Assert.Contains("[window MainMenuUI]", screen);
        Assert.Contains("[window StartPromptUI]", screen);
        Assert.DoesNotContain("GameUI", screen);
    }
}
