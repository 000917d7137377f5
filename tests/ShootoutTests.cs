using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ShootoutTests : GameTest
{
    static PManager Manager { get { return Camera.main.GetComponent<PManager>(); } }

    /// <summary>The marks shown in a team's row of the score screen, in order.</summary>
    static string Marks(string row)
    {
        Transform marks = Find(row).transform;
        string shown = "";
        for (int i = 0; i < marks.childCount; i++) shown += marks.GetChild(i).GetComponent<Text>().text;
        return shown;
    }

    static void StartShootout(int gameMod, int matchNumber)
    {
        SaveRun(gameMod, "Brazil", "England", matchNumber);
        Load("1PlayerPenalty");
        Wait(0.5f);
    }

    [Fact]
    public void KicksAlternateAndMarkGoalsAndSavesInTheShootersRow()
    {
        StartShootout(0, 3);
        Stick(1, 0);
        Click("AButton");
        Wait(0.8f);
        Assert.True(Find("Ball").transform.position.x < -1, "the stick held right aims at x = -3.9");
        // A goal unless the computer's keeper happened to dive that way.
        string first = Find("EnglandGoalkeeper").GetComponent<PFootballer>().catchSide == "Left" ? "X" : "O";
        Assert.Equal(first, Marks("Team1"));

        Wait(2f);
        Find("EnglandFootballer").GetComponent<PFootballer>().randomShoot = 2; // the computer's draw: x = +3.9
        Stick(1, 0);
        Click("AButton"); // A does not stop the human's keeper from diving
        Wait(2.8f);
        Assert.Equal(new Vector3(0, -2.8f, 0), Find("Ball").transform.position);
        Wait(1.2f);
        Assert.True(Find("BrazilGoalkeeper").transform.position.x < -3, "the stick held right dives toward -x");
        Assert.Equal("O", Marks("Team2"));

        Wait(2f);
        Stick(0, 1); // aims at the middle, which is saved whichever way the keeper dives
        Click("AButton");
        Wait(0.8f);
        Assert.Equal(first + "X", Marks("Team1"));
    }

    [Theory]
    [InlineData(0, 3, 4, 2, null, "1PlayerMod", 4, 2)]
    [InlineData(1, 22, 4, 2, "CHAMPIONS LEAGUE \nBrazil", "Menu", 23, 0)]
    [InlineData(0, 3, 2, 4, null, "Menu", 3, 0)]
    public void TheLastKickDecidesTheRun(int gameMod, int matchNumber, int t1Goal, int t2Goal, string cup, string scene, int savedMatchNumber, int continueAt)
    {
        StartShootout(gameMod, matchNumber);
        PManager manager = Manager;
        manager.penaltyCountt1 = manager.penaltyCountt2 = 4;
        manager.t1Goal = t1Goal;
        manager.t2Goal = t2Goal;
        Click("AButton");
        Wait(8.8f); // Brazil's fifth kick, then England's after three seconds, then the finish screen
        Assert.NotNull(Find("Finish"));
        Assert.Equal(cup, Find("CupTitle")?.GetComponent<Text>().text);
        Wait(4.2f);
        string prefix = gameMod == 0 ? "WC" : "CL";
        Assert.Equal(scene, Engine.sceneName);
        Assert.Equal(savedMatchNumber, PlayerPrefs.GetInt(prefix + "matchNumber"));
        Assert.Equal(savedMatchNumber > matchNumber ? "England" : "", PlayerPrefs.GetString(prefix + "win" + savedMatchNumber));
        Assert.Equal(continueAt, PlayerPrefs.GetInt("continue"));
    }

    [Fact]
    public void EscapePausesTheShootoutUntilNoAndYesOpensTheMenu()
    {
        StartShootout(0, 3);
        Key(KeyCode.Escape);
        Assert.Equal(0, Time.timeScale);
        Assert.NotNull(Find("ExitDialog"));
        Click("AButton");
        Wait(1f);
        Assert.Equal(new Vector3(0, -2.8f, 0), Find("Ball").transform.position);

        Click("No");
        Assert.Equal(1, Time.timeScale);
        Assert.Null(Find("ExitDialog"));
        Wait(1f);
        Assert.Equal(1, Find("Team1").transform.childCount);

        Key(KeyCode.Escape);
        Click("Yes");
        Assert.Equal("Menu", Engine.sceneName);
        Assert.Equal(1, Time.timeScale);
    }

    [Theory]
    [InlineData(4, 4, 3, 0, false)] // fewer than five kicks each
    [InlineData(6, 5, 5, 4, false)] // England still to reply to the sixth kick
    [InlineData(5, 5, 3, 3, false)] // a tie plays on
    [InlineData(6, 6, 5, 4, true)]  // then a lead after as many kicks decides
    public void ALeadDecidesOnlyAfterFiveKicksEachAndAsManyOnBothSides(int kicks1, int kicks2, int goals1, int goals2, bool decided)
    {
        StartShootout(0, 3);
        PManager manager = Manager;
        manager.penaltyCountt1 = kicks1;
        manager.penaltyCountt2 = kicks2;
        manager.t1Goal = goals1;
        manager.t2Goal = goals2;
        manager.CheckGoal();
        Wait(2.1f);
        Assert.Equal(decided, Find("Finish") != null);
    }
}
