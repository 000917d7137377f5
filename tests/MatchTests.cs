/*
 * Checks whole-match flow through the one-player manager: kick-off placement, the clock, half and
 * full time, goals, throw-ins, corners and goal kicks, player control, camera limits, the pause
 * dialog and saved progress in PlayerPrefs. Each test starts a match, moves the ball or players
 * directly or through simulated input, then waits a set time and asserts on scene objects,
 * on-screen texts and manager fields. The helpers make team line-ups comparable as sorted text.
 * LooseBall and PlayToFullTime cut short the setup that real play would otherwise need.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MatchTests : GameTest
{
    static OnePlayerManager Manager => Camera.main.GetComponent<OnePlayerManager>();
    static GameObject TheBall => Find("Ball");
    static GameObject Santra => Find("BrazilSantra");
    static string Shown(string name) => Find(name).GetComponent<Text>().text;
    /// <summary>
    /// Outfield players are the objects with the team's tag that carry a FootballerAI.
    /// </summary>
    static IEnumerable<GameObject> Outfield(string team) => GameObject.FindGameObjectsWithTag(team).Where(p => p.GetComponent<FootballerAI>() != null);
    /// <summary>
    /// The positions are turned to text and sorted, so two line-ups compare equal whatever order
    /// the players are found in.
    /// </summary>
    static string Spots<T>(IEnumerable<T> spots) => string.Join(" ", spots.Select(s => s.ToString()).OrderBy(s => s));
    static string Spots(string team, string name = "") => Spots(Outfield(team).Where(p => p.name.StartsWith(name)).Select(p => (Vector2)p.transform.position));

    static void KickOff() { StartMatch(); Click("AButton"); }

    /// <summary>
    /// This jumps to the second half with the given second-half goals and 5 s on the clock. The 9 s
    /// wait covers the end of the half and the screens after it, so the tests can check the scene
    /// that follows.
    /// </summary>
    static void PlayToFullTime(int goals1, int goals2)
    {
        Click("AButton");
        Manager.whichHalf = 1;
        Manager.team1SecondGoalSize = goals1;
        Manager.team2SecondGoalSize = goals2;
        ClockAt(0, 5);
        Wait(9f);
    }

    // The ball loose at (x, y), last touched by the tagged side, rolling at (vx, vy).
    static void LooseBall(float x, float y, string tag, float vx = 0, float vy = 0)
    {
        // ResetBall runs before the position, tag and velocity are set, so nothing it does can
        // override them.
        TheBall.GetComponent<Ball>().ResetBall();
        TheBall.transform.position = new Vector2(x, y);
        TheBall.tag = tag;
        TheBall.GetComponent<Rigidbody2D>().velocity = new Vector2(vx, vy);
    }

    [Fact]
    public void KickOffPlacesBothSidesAndAStartsPlay()
    {
        StartMatch();
        Assert.Single(GameObject.FindGameObjectsWithTag("Team1"), p => p.name == "BrazilGoalkeeper(Clone)");
        Assert.Single(GameObject.FindGameObjectsWithTag("Team2"), p => p.name == "EnglandGoalkeeper(Clone)");
        // The first spot of pSantra is left out of the expected spots, and Santra's name does not
        // start with BrazilFootballer, so he is not among the compared players.
        Assert.Equal(Spots(TeamPos.pSantra.Skip(1)), Spots("Team1", "BrazilFootballer"));
        Assert.Equal(Spots(TeamPos.cSantraDefend), Spots("Team2"));
        Assert.Equal(Santra.transform, TheBall.transform.parent);
        Wait(1f);
        // Before A is pressed the clock does not run, even after a second. Pressing A sets
        // gameStart, and one step within 0.7 s takes 5 s off the clock.
        Assert.Equal("30 : 0", Shown("Timer"));

        Click("AButton");
        Assert.True(Manager.gameStart);
        Wait(0.7f);
        Assert.Equal("29 : 55", Shown("Timer"));
    }

    [Fact]
    public void TimeUpShowsTheHalfTimeBoardThenTheComputerKicksOff()
    {
        KickOff();
        Manager.team1GoalSize = 2;
        Manager.team2GoalSize = 1;
        ClockAt(0, 5);
        Wait(0.7f);
        Assert.NotNull(Find("TimeUp"));
        Wait(1.4f);
        Assert.Null(Find("TimeUp"));
        string[] board = { "T1Name", "T2Name", "FT1Score", "FT2Score", "ST1Score", "ST2Score", "TT1Score", "TT2Score" };
        // In the first half the second-half columns stay empty, and the totals repeat the
        // first-half score.
        Assert.Equal(new[] { "Brazil", "England", "2", "1", "", "", "2", "1" }, board.Select(Shown));

        Wait(6f);
        Assert.Null(Find("HalfOrFinish"));
        // After the board closes, the computer's Santra holds the ball with gameStart still false.
        // Play starts again by itself within 1.1 s, and the clock is back at 30 : 0.
        Assert.Equal("EnglandSantra", TheBall.transform.parent.name);
        Assert.False(Manager.gameStart);
        Wait(1.1f);
        Assert.True(Manager.gameStart);
        Assert.Equal("30 : 0", Shown("Timer"));
    }

    [Fact]
    public void AShotIntoTheComputersGoalScoresAndTheComputerKicksOff()
    {
        KickOff();
        Wait(0.1f);
        // Santra is put just short of the computer's goal, facing straight up the field with zRot
        // 0, so A shoots at the goal.
        Santra.transform.position = new Vector2(3, 15.5f);
        Santra.GetComponent<Footballer>().zRot = 0;
        Wait(0.04f);
        Click("AButton");
        Wait(0.5f);
        Assert.Equal(1, Manager.team1GoalSize);
        Assert.NotNull(Find("GoalScreen"));
        Wait(1f);
        Assert.Equal(new[] { "1", "0" }, new[] { Shown("GoalTeam1Total"), Shown("GoalTeam2Total") });

        // The goal screen lasts under 4.7 s in all. After it the sides swap places: the human side
        // now stands in its defending spots and the computer kicks off.
        Wait(3.2f);
        Assert.Null(Find("GoalScreen"));
        Assert.Equal("EnglandSantra", TheBall.transform.parent.name);
        Assert.Equal(Spots(TeamPos.pSantraDefend), Spots("Team1"));
        Assert.Equal(Spots(TeamPos.cSantra), Spots("Team2"));
        Wait(1.1f);
        Assert.True(Manager.gameStart);
    }

    [Fact]
    public void BallCarriedOverATouchlineIsThrownInByTheComputer()
    {
        KickOff();
        // Starting 0.1 units inside x 12 and running right carries the ball over the touchline
        // within 0.1 s.
        Santra.transform.position = new Vector2(11.9f, 5);
        Stick(1, 0);
        Wait(0.1f);
        Stick(0, 0);
        Assert.NotNull(Find("ThrowInScreen"));
        Transform thrower = TheBall.transform.parent;
        Assert.Equal("Team2", thrower.tag);
        // The computer's thrower stands at x 12.15, on the line the ball crossed, at its y of 5.
        // He must still hold the ball 1.8 s later and must have thrown it by 2.1 s, when throwBall
        // is true until about 2.4 s.
        Assert.Equal(new Vector2(12.15f, 5), (Vector2)thrower.position);
        Wait(1.8f);
        Assert.Equal(thrower, TheBall.transform.parent);
        Wait(0.3f);
        Assert.Null(TheBall.transform.parent);
        Assert.True(Manager.throwBall);
        Wait(0.3f);
        Assert.False(Manager.throwBall);
    }

    [Theory]
    [InlineData(-17.4f, "OutScreen", "EnglandFootballer(Clone)", 2f, true)]  // carried behind the human's goal line: a corner
    [InlineData(17.4f, "GOutScreen", "EnglandGoalkeeper(Clone)", 3.3f, false)]  // loose behind the computer's: a goal kick
    public void BallOverAnEndLineGivesACornerOrAGoalKick(float y, string banner, string taker, float kickAfter, bool carried)
    {
        KickOff();
        // In the carried case Santra starts 0.2 units inside the line and runs down over it. In
        // the loose case the ball is given a y speed equal to its y of 17.4, so it rolls out at
        // once.
        if (carried) Santra.transform.position = new Vector2(5, y + 0.2f);
        else LooseBall(5, y, "Team1", 0, y);
        Stick(0, carried ? -1 : 0);
        Wait(0.5f);
        Stick(0, 0);
        Assert.NotNull(Find(banner));
        Assert.True(Manager.outBall);
        Assert.Equal(taker, TheBall.transform.parent.name);
        // The taker must still hold the ball at kickAfter minus 0.2 s after the start, and must
        // have kicked it by kickAfter plus 0.6 s.
        Wait(kickAfter - 0.7f);
        Assert.Equal(taker, TheBall.transform.parent.name);
        Wait(0.8f);
        Assert.Null(TheBall.transform.parent);
        Assert.False(Manager.outBall);
    }

    [Fact]
    public void TheStickRunsAndTurnsThePlayerAndBKicksALongBall()
    {
        KickOff();
        Santra.transform.position = new Vector2(-6, -10);
        Stick(1, 0);
        Wait(0.5f);
        Stick(0, 0);
        Wait(0.04f);
        // Half a second of running right moves Santra 1 to 1.3 units from x -6, and leaves his
        // zRot at -90.
        Assert.InRange(Santra.transform.position.x, -5f, -4.7f);
        Assert.Equal(-90f, Santra.GetComponent<Footballer>().zRot);
        Click("BButton");
        Wait(0.1f);
        Assert.Null(TheBall.transform.parent);
        // A long ball flies over the players: its collider is off while it is fast.
        Assert.False(TheBall.GetComponent<CircleCollider2D>().enabled);
        Assert.True(TheBall.transform.position.x > Santra.transform.position.x + 0.5f);
    }

    [Fact]
    public void WhileTheBallIsLooseTheNearestHumanPlayerTakesControl()
    {
        KickOff();
        LooseBall(11, -6, "Team1");
        Wait(1.4f);
        // The player checked is whichever Team1 outfielder stands nearest the loose ball after 1.4
        // s. He must have taken over Footballer control and the Selected marker from Santra.
        GameObject nearest = Outfield("Team1").OrderBy(p => Vector2.Distance(p.transform.position, TheBall.transform.position)).First();
        Assert.NotEqual(Santra, nearest);
        Assert.True(nearest.GetComponent<Footballer>().enabled);
        Assert.True(nearest.transform.Find("Selected").gameObject.activeSelf);
        Assert.False(Santra.GetComponent<Footballer>().enabled);
        Assert.False(Santra.transform.Find("Selected").gameObject.activeSelf);
    }

    [Fact]
    public void TheComputersCarrierPassesOrPlaysALongBall()
    {
        KickOff();
        // The holder is found by his defending spot, so the test always uses the same player far
        // from the human goal.
        GameObject holder = Outfield("Team2").First(p => p.GetComponent<FootballerAI>().santraDefendPos == new Vector3(-5.26f, 7.59f, 0));
        AnimatorStateInfo kick() => TheBall.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0);
        // Every 0.7 s the carrier may keep the ball, so he is given it again far from goal until he lets it go.
        for (int tries = 0; tries < 20 && !kick().IsName("BallShoot") && !kick().IsName("BallLongShoot"); tries++)
        {
            holder.transform.position = new Vector2(-5.26f, 7.59f);
            TheBall.transform.parent = holder.transform;
            TheBall.transform.localPosition = new Vector2(0, 0.1f);
            // One try lasts up to 40 frames of 0.02 s, which is 0.8 s. That is longer than the 0.7
            // s between the carrier's choices, so each try gives him at least one chance to let
            // the ball go.
            for (int frame = 0; frame < 40 && TheBall.transform.parent == holder.transform; frame++) Wait(0.02f);
        }
        // A pass plays "BallShoot", a long ball "BallLongShoot" (a shot at goal plays "BallShootPas").
        Assert.True(kick().IsName("BallShoot") || kick().IsName("BallLongShoot"));
    }

    [Fact]
    public void CameraFollowsTheCarrierThenTheLooseBall()
    {
        KickOff();
        Santra.transform.position = new Vector2(3, -5);
        Stick(0, 1);
        Wait(0.5f);
        Transform camera = Camera.main.transform;
        // The camera sits exactly on the carrier, 10 units back along z. Running up for 0.5 s
        // takes Santra from y -5 past y -4.5.
        Assert.Equal(Santra.transform.position + new Vector3(0, 0, -10), camera.position);
        Assert.True(camera.position.y > -4.5f);
        LooseBall(-4, 6, "Team1");
        Wait(0.04f);
        // Once the ball is loose, the camera moves onto it within 0.04 s.
        Assert.Equal(new Vector3(-4, 6, -10), camera.position);
    }

    [Fact]
    public void SelectedMarkerFlashesTwoFramesHalfASecondEach()
    {
        // The scene is loaded directly from saved run data rather than through StartMatch, so the
        // marker's flashing starts with the load.
        SaveRun(0, "Brazil", "England", 0);
        Load("1Player");
        Wait(0.02f);
        Transform marker = Santra.transform.Find("Selected");
        var shown = new List<string>();
        // Sampled in the middle of each half second.
        foreach (float wait in new[] { 0.24f, 0.5f, 0.54f, 0.5f })
        {
            Wait(wait);
            shown.Add(marker.GetChild(0).GetComponent<SpriteRenderer>().sprite.name);
            Assert.Equal(marker.GetChild(0).GetComponent<SpriteRenderer>().sprite, marker.GetChild(1).GetComponent<SpriteRenderer>().sprite);
        }
        Assert.Equal(new[] { "Brazil_34", "Brazil_35", "Brazil_34", "Brazil_35" }, shown);
    }

    [Fact]
    public void EscapePausesNoPlaysOnYesGivesUpTheRun()
    {
        KickOff();
        Key(KeyCode.Escape);
        // The pause sets timeScale to 0, so the clock shows the same time 2 s later.
        Assert.Equal(0, Time.timeScale);
        Assert.NotNull(Find("ExitDialog"));
        string clock = Shown("Timer");
        Wait(2f);
        Assert.Equal(clock, Shown("Timer"));

        Click("No");
        Assert.Equal(1, Time.timeScale);
        Assert.Null(Find("ExitDialog"));
        Wait(1.3f);
        // After No, 1.3 s is enough for at least one clock step.
        Assert.NotEqual(clock, Shown("Timer"));

        Key(KeyCode.Escape);
        Click("Yes");
        Assert.Equal("Menu", Engine.sceneName);
        Assert.Equal(1, Time.timeScale);
        // Giving up through Yes loads the menu, restores timeScale to 1 and leaves the WC progress
        // at 0.
        Assert.Equal(0, PlayerPrefs.GetInt("WC"));
    }

    [Fact]
    public void TheInterstitialAdIsShownOnceAtFullTime()
    {
        var log = new List<string>();
        // Debug output is collected into the list, so the test can count the ad's log line. It
        // must be absent after a second of play and appear exactly once after a 0 : 0 full time,
        // which goes to penalties.
        Debug.output = log.Add;
        StartMatch();
        Wait(1f);
        Assert.DoesNotContain(log, line => line.Contains("Interstitial ad shown"));
        PlayToFullTime(0, 0);
        Assert.Single(log, line => line.Contains("Interstitial ad shown"));
        Assert.Equal("1PlayerPenalty", Engine.sceneName);
    }

    [Theory]
    [InlineData(30, 0, "29 : 55")]
    [InlineData(12, 0, "11 : 55")]
    [InlineData(12, 35, "12 : 30")]
    [InlineData(0, 5, "0 : 0")]
    public void ClockStepsFiveSecondsAndTheHalfEndsAtZero(int minute, int second, string shown)
    {
        KickOff();
        ClockAt(minute, second);
        Wait(0.64f);
        Assert.Equal(shown, Shown("Timer"));
        Assert.Equal(shown == "0 : 0", Find("TimeUp") != null);
    }

    [Theory]
    [InlineData(0, "Team1", "Team2Goal", "1 0 0 0", "England")]
    [InlineData(0, "Team1", "Team1Goal", "0 1 0 0", "Brazil")]
    [InlineData(0, "Team2", "Team1Goal", "0 1 0 0", "Brazil")]
    [InlineData(0, "Team2", "Team2Goal", "1 0 0 0", "England")]
    [InlineData(1, "Team1", "Team2Goal", "0 0 1 0", "England")]
    [InlineData(1, "Team1", "Team1Goal", "0 0 0 1", "Brazil")]
    [InlineData(1, "Team2", "Team1Goal", "0 0 0 1", "Brazil")]
    [InlineData(1, "Team2", "Team2Goal", "0 0 1 0", "England")]
    public void LooseBallInAGoalScoresForTheSideThatDidNotDefendIt(int half, string lastTouch, string goal, string goals, string kickOff)
    {
        KickOff();
        Manager.whichHalf = half;
        // side is +1 for Team2Goal at y 16.5 and -1 for Team1Goal at y -16.5, and the ball rolls
        // further in at 5 units per second. A goal in Team2Goal counts for team 1 in the counter
        // of the given half, whoever touched the ball last, and the other side then kicks off.
        float side = goal == "Team2Goal" ? 1 : -1;
        LooseBall(3, 16.5f * side, lastTouch, 0, 5 * side);
        Wait(0.2f);
        // A second ball into the other goal while the first goal is pending does not count.
        LooseBall(3, -16.5f * side, lastTouch, 0, -5 * side);
        Wait(0.2f);
        OnePlayerManager m = Manager;
        Assert.Equal(goals, $"{m.team1GoalSize} {m.team2GoalSize} {m.team1SecondGoalSize} {m.team2SecondGoalSize}");
        Assert.Equal(kickOff, Manager.santraPlayerName);
    }

    [Fact]
    public void BallPastATouchlineAndAnEndLineAtOnceIsAThrowIn()
    {
        KickOff();
        // At (12.3, 17.8) the ball is past both a touchline and an end line. Only the throw-in
        // screen may appear.
        LooseBall(12.3f, 17.8f, "Team1");
        Wait(0.1f);
        Assert.NotNull(Find("ThrowInScreen"));
        Assert.Null(Find("OutScreen"));
        Assert.Null(Find("GOutScreen"));
    }

    [Theory]
    [InlineData(0, 2, 1, "1PlayerMod", 1, 1, 2)]
    [InlineData(1, 2, 1, "1PlayerMod", 1, 1, 2)]
    [InlineData(0, 1, 1, "1PlayerPenalty", 0, 1, 0)]
    [InlineData(0, 0, 1, "Menu", 0, 0, 0)]
    public void FullTimeWinAdvancesTheRunDrawGoesToPenaltiesLossEndsIt(int gameMod, int goals1, int goals2, string scene, int matchNumber, int run, int next)
    {
        string prefix = gameMod == 0 ? "WC" : "CL", team2 = gameMod == 0 ? "England" : "Barcelona";
        StartMatch(gameMod, gameMod == 0 ? "Brazil" : "Madrid", team2);
        PlayToFullTime(goals1, goals2);
        Assert.Equal(scene, Engine.sceneName);
        Assert.Equal(matchNumber, PlayerPrefs.GetInt(prefix + "matchNumber"));
        Assert.Equal(goals1 > goals2 ? team2 : "", PlayerPrefs.GetString(prefix + "win1"));
        Assert.Equal(run, PlayerPrefs.GetInt(prefix));
        Assert.Equal(next, PlayerPrefs.GetInt("continue"));
    }

    [Theory]
    [InlineData(0, "Brazil", 17, "WORLD CUP \nBrazil")]
    [InlineData(1, "Madrid", 22, "CHAMPIONS LEAGUE \nMadrid")]
    public void WinningTheLastMatchShowsTheTrophyThenTheMenu(int gameMod, string team1, int matchNumber, string title)
    {
        string prefix = gameMod == 0 ? "WC" : "CL";
        // Matches 17 and 22 are the last of each run. A win there stores matchNumber plus 1 and
        // that match's beaten side, shows GetCup with the title in its second child, and returns
        // to the menu within 4 s.
        StartMatch(gameMod, team1, "Barcelona", matchNumber);
        PlayToFullTime(1, 0);
        Assert.NotNull(Find("GetCup"));
        Assert.Equal(title, Find("GetCup").transform.GetChild(1).GetComponent<Text>().text);
        Assert.Equal(matchNumber + 1, PlayerPrefs.GetInt(prefix + "matchNumber"));
        Assert.Equal("Barcelona", PlayerPrefs.GetString(prefix + "win" + (matchNumber + 1)));
        Wait(4f);
        Assert.Equal("Menu", Engine.sceneName);
    }

    [Theory]
    [InlineData(1280, 5.68f)]
    [InlineData(480, 6.7f)]
    [InlineData(1000, 5.66f)]  // a width with no limits of its own takes the 1920 ones
    public void CameraStopsAtTheLimitsOfTheScreensWidth(int width, float limit)
    {
        // The width only matters while the match starts, since it is restored to 1280 before the
        // ball moves. The camera's x is then clamped to plus or minus that width's limit on both
        // sides. An Untagged ball has no side that touched it last.
        Screen.width = width;
        StartMatch();
        Screen.width = 1280;
        LooseBall(10, 4, "Untagged");
        Wait(0.04f);
        Assert.Equal(limit, Camera.main.transform.position.x, 3);
        LooseBall(-10, -4, "Untagged");
        Wait(0.04f);
        Assert.Equal(-limit, Camera.main.transform.position.x, 3);
    }
}
