/*
 * Drives the 1PlayerMod scene through GameTest's Load, Click, Wait and Find helpers, then checks
 * which scene is loaded, the colours of the team buttons and the PlayerPrefs keys. SaveBeaten
 * seeds a saved run before Load so that the resume tests start mid-tournament. Colour reads a team
 * button's text colour: blue marks the player's team, and red marks beaten teams and the team the
 * draw is currently on.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class TournamentTests : GameTest
{
    /// <summary>
    /// Colours are compared exactly, so every channel must match what the scene sets.
    /// </summary>
    static readonly Color32 Blue = new Color32(77, 178, 249, 255);
    static readonly Color32 Red = new Color32(255, 50, 50, 255);

    /// <summary>
    /// The button's label is its child named "Text". A team missing from the scene gives a null
    /// from Find, and the call then throws.
    /// </summary>
    static Color32 Colour(string team) { return Find(team).transform.FindChild("Text").GetComponent<Text>().color; }

    /// <summary>
    /// Assert.Single fails unless exactly one of the given teams is red, and returns that team.
    /// Callers pass only teams that cannot be red for another reason.
    /// </summary>
    static string Highlighted(string[] teams) { return Assert.Single(teams, t => Colour(t).Equals(Red)); }

    /// <summary>A run of the list's first team that has beaten the next <paramref name="won"/> teams.</summary>
    static string[] SaveBeaten(int gameMod, int won, int entry)
    {
        // gameMod 0 selects the World Cup list, and any other value selects the Champions League
        // list.
        string[] teams = gameMod == 0 ? Scenes.WorldCupTeams : Scenes.ChampionsLeagueTeams;
        // For example, won = 2 passes teams[0], teams[2] and a count of 2.
        SaveRun(gameMod, teams[0], teams[won], won);
        // Each beaten team is stored under keys win1 to winN, prefixed by the tournament. For
        // gameMod 1 and won 2, this sets CLwin1 = teams[1] and CLwin2 = teams[2].
        for (int n = 1; n <= won; n++) PlayerPrefs.SetString((gameMod == 0 ? "WC" : "CL") + "win" + n, teams[n]);
        // The tests use 2 for a run that resumes on load and 1 for one that resumes only after a
        // mode button is clicked.
        PlayerPrefs.SetInt("continue", entry);
        return teams;
    }

    [Fact]
    public void PickingAWorldCupTeamDrawsAnOpponentAndOpensTheMatch()
    {
        // Setting 0 makes the scene start on a fresh team pick instead of resuming.
        PlayerPrefs.SetInt("continue", 0);
        Load("1PlayerMod");
        Click("Brazil");
        Assert.Null(Find("CLTeams"));
        Assert.Equal(Blue, Colour("Brazil"));
        // At 2.9 s after the pick the draw is running: one other team is red, the selection sound
        // plays, and team2 has not been saved yet.
        Wait(2.9f);
        string highlighted = Highlighted(Scenes.WorldCupTeams);
        Assert.NotEqual("Brazil", highlighted);
        Assert.True(Find("TSelect").GetComponent<AudioSource>().isPlaying);
        Assert.Equal("", PlayerPrefs.GetString("team2"));
        // Only 0.1 s later the red mark has moved, so the draw steps from team to team.
        Wait(0.1f);
        Assert.NotEqual(highlighted, Highlighted(Scenes.WorldCupTeams));
        Wait(3.1f); // the draw has ended (3 to 5 s) and the banner is up
        string team2 = PlayerPrefs.GetString("team2");
        Assert.Equal(team2, Highlighted(Scenes.WorldCupTeams));
        Assert.NotEqual("Brazil", team2);
        Assert.Equal("1.ST\nGAME", Find("Info").GetComponent<Text>().text);
        Assert.Equal("1PlayerMod", Engine.sceneName);
        // In total 11.5 s after the pick, the match scene opens with the World Cup run recorded.
        Wait(5.4f);
        Assert.Equal("1Player", Engine.sceneName);
        Assert.Equal("Brazil", PlayerPrefs.GetString("WCteam1"));
        Assert.Equal(1, PlayerPrefs.GetInt("WC"));
        Assert.Equal(0, PlayerPrefs.GetInt("gameMod"));
        Assert.Equal(0, PlayerPrefs.GetInt("WCmatchNumber"));
    }

    [Fact]
    public void NextAndPreviousSwitchTheTournament()
    {
        Load("1PlayerMod");
        Click("Next");
        Assert.Null(Find("WCTeams"));
        Assert.NotNull(Find("CLTeams"));
        Click("Previous");
        Assert.NotNull(Find("WCTeams"));
        Assert.Null(Find("CLTeams"));
        Click("Next");
        Click("Madrid");
        Assert.Equal(Blue, Colour("Madrid"));
        // The same 11.5 s as the World Cup pick.
        Wait(11.5f);
        Assert.Equal("1Player", Engine.sceneName);
        // The opponent never comes from the list's first entry.
        Assert.Contains(PlayerPrefs.GetString("team2"), Scenes.ChampionsLeagueTeams.Skip(1));
        Assert.Equal("Madrid", PlayerPrefs.GetString("CLteam1"));
        Assert.Equal(1, PlayerPrefs.GetInt("CL"));
        Assert.Equal(1, PlayerPrefs.GetInt("gameMod"));
        Assert.Equal(0, PlayerPrefs.GetInt("CLmatchNumber"));
    }

    [Theory]
    [InlineData(2, null, 0)]
    [InlineData(1, "WorldCupButton", 0)]
    [InlineData(1, "ChampionsLeagueButton", 1)]
    public void ASavedRunResumesWithItsTeamsMarkedAndDraws(int entry, string button, int gameMod)
    {
        string[] teams = SaveBeaten(gameMod, 2, entry);
        Load("1PlayerMod");
        // Entry 1 resumes only through the button that matches the run; entry 2 needs no click.
        if (button != null) Click(button);
        Wait(1);
        Assert.Null(Find("SelectMod"));
        Assert.Equal(Blue, Colour(teams[0]));
        Assert.Equal(Red, Colour(teams[1]));
        Assert.Equal(Red, Colour(teams[2]));
        // Exactly one team that has not been beaten is red, namely the draw's current pick.
        Highlighted(teams.Skip(3).ToArray());
        Wait(11);
        Assert.Equal("1Player", Engine.sceneName);
    }

    [Theory]
    [InlineData("ExitW")]
    [InlineData("ExitC")]
    public void ExitGoesBackToTheMenu(string exit)
    {
        Load("1PlayerMod");
        // ExitC is clicked from the Champions League view, which Next opens.
        if (exit == "ExitC") Click("Next");
        Click(exit);
        Assert.Equal("Menu", Engine.sceneName);
    }

    [Theory]
    [InlineData(0, 4, "5.ST\nGAME")]
    [InlineData(0, 15, "QUARTER FINAL \nGAME")]
    [InlineData(0, 16, "SEMI FINAL \nGAME")]
    [InlineData(0, 17, "FINAL \nGAME")]
    [InlineData(1, 15, "16.ST\nGAME")]
    [InlineData(1, 20, "QUARTER FINAL \nGAME")]
    [InlineData(1, 21, "SEMI FINAL \nGAME")]
    [InlineData(1, 22, "FINAL \nGAME")]
    public void TheRoundBannerNamesTheNextMatch(int gameMod, int won, string banner)
    {
        // The banner follows the win count. In the World Cup, 4 wins give the 5th game and 15, 16
        // and 17 give the quarter final, semi final and final; the Champions League reaches each
        // of these five wins later.
        SaveBeaten(gameMod, won, 2);
        Load("1PlayerMod");
        Wait(6);
        // With ?. a missing banner fails as a mismatch against null instead of throwing.
        Assert.Equal(banner, Find("Info")?.GetComponent<Text>().text);
    }

    [Fact]
    public void TheDrawNeverGivesTheOwnTeamOrABeatenOne()
    {
        // Twenty-one beaten clubs leave only teams[22] onward for the draw.
        string[] teams = SaveBeaten(1, 21, 2);
        Load("1PlayerMod");
        Wait(6);
        Assert.Contains(PlayerPrefs.GetString("team2"), teams.Skip(22));
        Assert.Equal(Blue, Colour(teams[0]));
        // The draw whitens each team it steps past, so beaten teams still red were never in it.
        Assert.All(teams.Skip(1).Take(21), t => Assert.Equal(Red, Colour(t)));
    }

    [Theory]
    [InlineData(false, "Brazil", "Germany", "Next")]
    [InlineData(true, "Madrid", "Barcelona", "Previous")]
    public void AfterAPickAnotherTeamOrTheSwitchChangesNothing(bool clubs, string team, string other, string switchButton)
    {
        Load("1PlayerMod");
        if (clubs) Click("Next");
        // The first pick locks the choice, so neither the second team click nor the switch button
        // may change the list or the saved team1.
        Click(team);
        Click(other);
        Click(switchButton);
        Assert.NotNull(Find(clubs ? "CLTeams" : "WCTeams"));
        Assert.Null(Find(clubs ? "WCTeams" : "CLTeams"));
        Assert.NotEqual(Blue, Colour(other));
        Assert.Equal(team, PlayerPrefs.GetString(clubs ? "CLteam1" : "WCteam1"));
    }

    [Theory]
    [InlineData("WorldCupButton")]
    [InlineData("ChampionsLeagueButton")]
    public void WithoutASavedRunTheModeButtonsDoNothing(string button)
    {
        // No beaten teams are saved in this test, so the mode buttons find no run to resume.
        PlayerPrefs.SetInt("continue", 1);
        Load("1PlayerMod");
        Click(button);
        Wait(1);
        Assert.NotNull(Find("SelectMod"));
        // Every team stays white, so no run was resumed and no draw started.
        Assert.All(Scenes.WorldCupTeams.Concat(Scenes.ChampionsLeagueTeams), t => Assert.Equal(new Color32(255, 255, 255, 255), Colour(t)));
    }
}
