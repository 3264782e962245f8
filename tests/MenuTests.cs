/*
 * Checks the main menu panels through the built game, each test logging in first and asserting on
 * what the process prints: the mail list and the way back, the user info panel sliding in and out,
 * and the Escape exit dialog. Besides the screens, lines that clicks print (acc:, mail, a row's
 * index) are checked in the raw output.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

public class MenuTests
{
    static string Run(params string[] lines) { return Start.Run(Start.Login.Concat(lines).ToArray()); }

    [Fact]
    public void TheMailListShowsTenRowsAndReturnsToTheMainMenu()
    {
        string output = Run("click BtnMail", "show", "click 3", "click return", "show");
        string[] screens = Start.Screens(output);

        MatchCollection rows = Regex.Matches(screens[0], "Item position=0,(-?\\d+),0\n *name text=\"(\\w+)\"\n *time text=\"(.+)\"");
        // Ten rows spaced 90 apart from 114 down: row 0 at 114, row 1 at 24, row 9 at -696, named
        // TesT0 to TesT9.
        Assert.Equal(Enumerable.Range(0, 10).Select(i => (114 - 90 * i) + " TesT" + i), rows.Select(m => m.Groups[1].Value + " " + m.Groups[2].Value));
        // Each time label only has to parse as a date.
        Assert.All(rows, m => DateTime.Parse(m.Groups[3].Value));
        Assert.Equal(10, Regex.Matches(screens[0], " Item[ \n]").Count);
        Assert.DoesNotContain("MainMenu", screens[0]);
        // The account line is empty since Login types nothing, and opening the mail list prints
        // mail.
        Assert.StartsWith("acc:\nmail\n", output);
        // Clicking row 3 prints 3, and return prints nothing before the next show.
        Assert.Contains("\n3\nUI Root\n", output);
        Assert.Contains("MainMenu", screens[1]);
        Assert.DoesNotContain("MailMenu", screens[1]);
    }

    [Fact]
    public void TheUserInfoPanelSlidesUpTakesItsClicksAndSlidesAway()
    {
        string output = Run("click Head", "show", "wait 0.2", "show", "click BtnMail", "click close", "wait 0.3", "show", "click Head", "wait 0.3", "show");
        string[] screens = Start.Screens(output);

        // Read on the first show, while the panel is still low on its way up; after 0.2 s it rests
        // at 1,1,1.
        float y = float.Parse(Regex.Match(screens[0], "UserInfo position=[-0-9.]+,([-0-9.]+),").Groups[1].Value);
        Assert.InRange(y, -400, -300);
        Assert.Contains("UserInfo position=1,1,1\n", screens[1]);
        // BtnMail clicked with the panel open prints mail exactly once in the whole run, yet
        // MailMenu never appears in any screen.
        Assert.Single(Regex.Matches(output, "^mail$", RegexOptions.Multiline));
        Assert.DoesNotContain("UserInfo", screens[2]);
        Assert.Contains("MainMenu", screens[2]);
        Assert.DoesNotContain("MailMenu", output);
        Assert.Contains("UserInfo position=1,1,1\n", screens[3]);
    }

    [Fact]
    public void EscapeOpensOneExitDialogThatLocksThePanelsAndOkQuits()
    {
        string output = Run("click Head", "wait 0.3", "key Escape", "wait 0.1", "show", "key Escape", "wait 0.3", "click close", "show",
            "click cancel", "wait 0.3", "click close", "wait 0.3", "show", "key Escape", "wait 0.3", "click ok", "show");
        string[] screens = Start.Screens(output);

        // 0.1 s after Escape the dialog sits under the Center anchor, its scale still between 0.1
        // and 0.9.
        Assert.Matches("\n    Center\n(.*\n)*      ConfigMenu scale=0\\.[1-9]", screens[0]);
        Assert.Contains("tip text=\"是否退出游戏？\"", screens[0]);
        // A second Escape opens no second dialog, and close on the user info panel does nothing
        // while the dialog holds the lock.
        Assert.Single(Regex.Matches(screens[1], "ConfigMenu"));
        Assert.Contains("UserInfo", screens[1]);
        Assert.DoesNotContain("ConfigMenu", screens[2]);
        Assert.DoesNotContain("UserInfo", screens[2]);
        // ok quits the game, so the final show prints nothing and there are only three screens.
        Assert.Equal(3, screens.Length);
    }
}
