/*
 * Plays whole battles through the built game: each run logs in, clicks Fight, then feeds wait,
 * click and show commands and checks the printed screens. Bars pulls every fighter's HP bar out of
 * a screen and FirstTurn measures how many shown frames a fighter's turn spans, so HP order, hurt
 * labels, the end dialog, replay and speed are all judged from the printed hierarchy alone. Each
 * run is a fresh process, so nothing carries over between tests.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

public class BattleTests
{
    /// <summary>
    /// In the order FirstTurn pairs them with its home positions.
    /// </summary>
    static readonly string[] Fighters = { "Hero1", "Hero2", "Foe1", "Foe2" };
    const string PlayersWon = "[aa00cc]正义[-]获得战斗的胜利，是否播放战斗记录？";
    const string EnemiesWon = "[0099cc]邪恶[-]获得战斗的胜利，是否播放战斗记录？";

    /// <summary>
    /// Every battle run logs in and clicks Fight before the given lines, and the output is split
    /// into one string per show.
    /// </summary>
    static string[] Screens(params string[] lines)
    {
        return Start.Screens(Start.Run(Start.Login.Concat(new[] { "click Fight" }).Concat(lines).ToArray()));
    }

    static string[] Repeat(int times, params string[] lines)
    {
        // Flattens the copies, so Repeat(2, "wait 1", "show") gives wait 1, show, wait 1, show.
        return Enumerable.Repeat(lines, times).SelectMany(l => l).ToArray();
    }

    // Each HP bar shown, by fighter, with its value.
    static Dictionary<string, float> Bars(string screen)
    {
        // Matches a fighter line at four spaces of indent followed directly by its name label and
        // hp value lines; a fighter whose lines are absent or laid out otherwise is missing from
        // the result, and a repeated fighter name makes ToDictionary throw.
        return Regex.Matches(screen, "^    (\\w+) position=.*\n      name text=\"\\w+\"\n      hp value=([0-9.]+)$", RegexOptions.Multiline)
            .ToDictionary(m => m.Groups[1].Value, m => float.Parse(m.Groups[2].Value));
    }

    [Fact]
    public void TheFightGoesRoundUntilOneSideIsGoneAndTheDialogNamesTheWinner()
    {
        // One screen after 3 s, then one per second for 60 s: 61 screens in all.
        string[] screens = Screens(new[] { "wait 3", "show" }.Concat(Repeat(60, "wait 1", "show")).ToArray());

        Assert.Matches("\n    BottomCenter\n      ControlMenu", screens[0]);
        Assert.Equal(Fighters, Bars(screens[0]).Keys);
        Assert.All(Bars(screens[0]).Values, hp => Assert.Equal(1, hp));
        // The first screen with the dialog's tip is where the fight ended; end > 0 also requires
        // the fight to outlast the first screen.
        int end = System.Array.FindIndex(screens, s => s.Contains("tip text"));
        Assert.True(end > 0);
        foreach (string fighter in Fighters)
        {
            // A fighter with no bar counts as -1, so the non-increasing check also fails when a
            // bar vanishes and later returns.
            float[] hps = screens.Take(end + 1).Select(s => Bars(s).TryGetValue(fighter, out float hp) ? hp : -1).ToArray();
            for (int i = 1; i < hps.Length; i++) Assert.True(hps[i] <= hps[i - 1], fighter + " never heals nor comes back");
        }
        // Hurt labels from all screens: x must stay within 30 of 0, y between -50 and 60, and the
        // number shown between 0 and 1000.
        MatchCollection hurts = Regex.Matches(string.Join("", screens), "hurt position=([-0-9.]+),([-0-9.]+),0 text=\"(\\d+)\"");
        Assert.NotEmpty(hurts);
        foreach (Match hurt in hurts)
        {
            Assert.InRange(float.Parse(hurt.Groups[1].Value), -30, 30);
            Assert.InRange(float.Parse(hurt.Groups[2].Value), -50, 60);
            Assert.InRange(int.Parse(hurt.Groups[3].Value), 0, 1000);
        }
        // Exactly one side must still show bars on the end screen, and the dialog must name that
        // side.
        bool playersLeft = Bars(screens[end]).Keys.Any(k => k.StartsWith("Hero"));
        Assert.NotEqual(playersLeft, Bars(screens[end]).Keys.Any(k => k.StartsWith("Foe")));
        Assert.Contains("tip text=\"" + (playersLeft ? PlayersWon : EnemiesWon) + "\"", screens[end]);
        // The start line at ten spaces of indent is the button
        // StartBeginsANewFightOnceTheDialogIsClosed clicks.
        Assert.Contains("          start\n", screens[end]);
    }

    [Fact]
    public void TheReplayStartsEveryoneAtFullHpAndEndsWhereTheFightEnded()
    {
        // After 90 s the fight has ended (screens[0]); ok starts the replay, seen after 0.1 s
        // (screens[1]) and after 90 more s (screens[2]).
        string[] screens = Screens("wait 90", "show", "click ok", "wait 0.1", "show", "wait 90", "show");

        Assert.Contains("tip text", screens[0]);
        Assert.Equal(Fighters, Bars(screens[1]).Keys);
        Assert.All(Bars(screens[1]).Values, hp => Assert.Equal(1, hp));
        // The replay ends on the same fighters with the same HP as the fight it replays, with no
        // dialog open.
        Assert.Equal(Bars(screens[0]), Bars(screens[2]));
        Assert.DoesNotContain("ConfigMenu", screens[2]);
    }

    [Fact]
    public void SpeedButtonsChangeHowLongATurnTakes()
    {
        // Speed 4 is clicked 4.5 s in, then 60 shows, then speed 1 and 200 shows; a show with no
        // wait before it counts as one frame, the unit FirstTurn measures.
        string[] screens = Screens(new[] { "wait 4.5", "click 4" }.Concat(Repeat(60, "show")).Concat(new[] { "click 1" }).Concat(Repeat(200, "show")).ToArray());

        // The bounds fit a ratio of about four, e.g. 20 frames at speed 4 and 80 at speed 1.
        Assert.InRange(FirstTurn(screens.Take(60).ToArray()), 15, 25);
        Assert.InRange(FirstTurn(screens.Skip(60).ToArray()), 75, 85);
    }

    // In frames: the first turn that starts and ends within these screens, from walking up to being back.
    static int FirstTurn(string[] screens)
    {
        // Home positions as printed, in the order of Fighters: heroes at x -3, foes at x 3.
        string[] homes = { "-3,0,1", "-3,0,-1", "3,0,1", "3,0,-1" };
        int best = -1, bestStart = int.MaxValue;
        for (int f = 0; f < Fighters.Length; f++)
        {
            // away[i] is true when the fighter's line at two spaces of indent on screen i shows
            // any position other than its home.
            bool[] away = screens.Select(s => Regex.IsMatch(s, "\n  " + Fighters[f] + " position=(?!" + homes[f] + "\n)")).ToArray();
            // Searching from index 1 keeps a screen before the start to look at.
            int start = System.Array.FindIndex(away, 1, i => i);
            // A fighter already away on the screen before start began its turn earlier, so it
            // gives -1; start < 0 is tested first so away[-1] is never read, and back is the first
            // screen home again.
            int back = start < 0 || away[start - 1] ? -1 : System.Array.FindIndex(away, start, i => !i);
            // back > 0 drops turns that don't end within these screens; of the rest the earliest
            // start wins. Example: away F F T T T F gives start 2, back 5 and a turn of 3 frames.
            if (back > 0 && start < bestStart)
            {
                bestStart = start;
                best = back - start;
            }
        }
        // -1 when no fighter has a whole turn in these screens.
        return best;
    }

    [Fact]
    public void StartBeginsANewFightOnceTheDialogIsClosed()
    {
        // wait 90 ends the fight, cancel closes the dialog, start is clicked, and then clicked
        // again once it has gone.
        string output = Start.Run(Start.Login.Concat(new[] { "click Fight", "wait 90", "click cancel", "wait 1", "show", "click start", "wait 0.5", "show", "click start" }).ToArray());
        string[] screens = Start.Screens(output);

        Assert.DoesNotContain("ConfigMenu", screens[0]);
        Assert.Contains("          start\n", screens[0]);
        Assert.Equal(Fighters, Bars(screens[1]).Keys);
        Assert.All(Bars(screens[1]).Values, hp => Assert.Equal(1, hp));
        Assert.DoesNotContain("          start\n", screens[1]);
        // The second click on start finds no object, and that message is the last thing printed.
        Assert.EndsWith("no such object: start\n", output);
    }
}
