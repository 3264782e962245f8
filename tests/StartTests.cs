/*
 * Runs the built game from its login screen in a fresh process, checking the empty login form, the
 * loading screen's progress on the way to the main menu, and what happens on an unknown click, an
 * empty account or Escape during loading.
 */
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

public class StartTests
{
    [Fact]
    public void TheGameStartsOnTheLoginScreen()
    {
        string screen = Start.Screens(Start.Run("show"))[0];

        Assert.Contains("LoginMenu", screen);
        Assert.Contains("InputAcc value=\"\"", screen);
        Assert.Contains("InputPwd value=\"\"", screen);
        Assert.Contains("loginbtn", screen);
    }

    [Fact]
    public void LoginLeadsThroughTheLoadingScreenToTheMainMenu()
    {
        // The account and password are typed before the click; only the account is checked in what
        // the click prints.
        string output = Start.Run("type InputAcc alice", "type InputPwd secret", "click loginbtn", "show", "wait 1", "show", "wait 2", "show");
        string[] screens = Start.Screens(output);

        Assert.StartsWith("acc:alice\n", output);
        Assert.DoesNotContain("LoginMenu", screens[0]);
        // Right after the click the bar shows 0.1 and its label 10.00%, with two decimals.
        Assert.Contains("progressbar value=0.1\n", screens[0]);
        Assert.Contains("Label text=\"10.00%\"", screens[0]);
        // One second later the label must read between 40 and 70 percent; after two more seconds
        // the loading screen has given way to the main menu's buttons, in this order.
        float half = float.Parse(Regex.Match(screens[1], "Label text=\"([0-9.]+)%\"").Groups[1].Value);
        Assert.InRange(half, 40, 70);
        Assert.DoesNotContain("TransMenu", screens[2]);
        Assert.Matches("MainMenu\n *SceneMain\n *Head\n *BtnMail\n *Fight\n", screens[2]);
        // No percentage printed anywhere may exceed 100.
        Assert.All(Regex.Matches(output, "([0-9.]+)%").Select(m => float.Parse(m.Groups[1].Value)), p => Assert.True(p <= 100));
    }

    [Fact]
    public void UnknownObjectsAreSaidAnEmptyAccountGoesOnAndEscapeIsIgnoredWhileLoading()
    {
        // A click on an unknown object prints a message and changes nothing; an empty account
        // still logs in.
        string output = Start.Run("click nothere", "click loginbtn", "key Escape", "show", "wait 3", "show");
        string[] screens = Start.Screens(output);

        Assert.StartsWith("no such object: nothere\nacc:\n", output);
        Assert.Contains("TransMenu", screens[0]);
        // Escape pressed during loading opens no exit dialog at any point.
        Assert.DoesNotContain("ConfigMenu", output);
        Assert.Contains("MainMenu", screens[1]);
    }
}
