/*
 * Builds every scene of the game in code and registers the resources the scripts load by name.
 * Register runs once: it fixes the screen width and two layer names, then registers blank sound
 * clips and, for each team, player prefabs and sprite sheets. Finally it maps each scene name to a
 * builder that Engine calls when that scene loads. The builders wire button clicks to the manager
 * scripts through lambdas and fill the managers' fields directly. They use the small helpers at
 * the end (Make, Text, Button, Clip), so every object gets its name and parent in one call.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;

/// <summary>
/// The scenes that the scripts load, written as code: each creates just the objects that the scripts
/// look up, with their names, tags, parents and components, and sets the fields that the Inspector
/// would set. No layout; the art is blank placeholders.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Each name is both the object name of an entry in the competition's team list and, through
    /// RegisterTeam, the prefix of that team's resource keys. A name added here gets its resources
    /// with no other change.
    /// </summary>
    public static readonly string[] WorldCupTeams =
    {
        "Argentina", "Brazil", "Germany", "France", "Spain", "Italy", "England", "Portugal", "Netherlands",
        "Belgium", "Croatia", "Uruguay", "Mexico", "Japan", "Korea", "Senegal", "Morocco", "Denmark", "Sweden", "Poland",
    };

    public static readonly string[] ChampionsLeagueTeams =
    {
        "Madrid", "Barcelona", "Munich", "Dortmund", "Paris", "Lyon", "Milan", "Turin", "Rome", "Naples", "Liverpool",
        "Manchester", "London", "Lisbon", "Oporto", "Amsterdam", "Eindhoven", "Glasgow", "Istanbul", "Kyiv", "Vienna",
        "Bruges", "Salzburg", "Zagreb",
    };

    static bool registered;

    /// <summary>Sets the project's settings, registers the resources and every scene.</summary>
    public static void Register()
    {
        // Only the first call does anything, so calling Register again cannot register resources
        // or scenes a second time.
        if (registered) return;
        registered = true;
        Screen.width = 1280;
        // Layers 10 and 11 get the names Team1 and Team2, so scripts can refer to these layers by
        // name.
        LayerMask.SetLayerName(10, "Team1");
        LayerMask.SetLayerName(11, "Team2");
        foreach (string clip in new[] { "Shoot", "Throw", "Slide" }) Resources.Register(clip, Clip(clip));
        // Both competitions together give 44 teams (20 plus 24), each registered once because no
        // name appears in both arrays.
        foreach (string team in WorldCupTeams.Concat(ChampionsLeagueTeams)) RegisterTeam(team);

        // Splash needs only its own script. Menu's builder is empty, so loading Menu creates no
        // objects at all.
        Engine.RegisterScene("Splash", () => new GameObject("Splash").AddComponent<Splash>());
        Engine.RegisterScene("Menu", () => { });
        Engine.RegisterScene("1PlayerMod", BuildTournament);
        Engine.RegisterScene("1Player", BuildMatch);
        Engine.RegisterScene("1PlayerPenalty", BuildShootout);
    }

    static void RegisterTeam(string team)
    {
        // For "Brazil" this registers BrazilFootballer, BrazilGoalkeeper, Teams/Brazil/Brazil (36
        // sprites, Brazil_0 to Brazil_35) and Teams/Brazil/BrazilP (8 sprites, BrazilP_0 to
        // BrazilP_7).
        Resources.Register(team + "Footballer", Player(team + "Footballer", 0.2f));
        // The goalkeeper's collider box has twice the footballer's side: 0.4 against 0.2.
        Resources.Register(team + "Goalkeeper", Player(team + "Goalkeeper", 0.4f));
        Resources.Register("Teams/" + team + "/" + team, Enumerable.Range(0, 36).Select(i => new Sprite { name = team + "_" + i }).ToArray());
        Resources.Register("Teams/" + team + "/" + team + "P", Enumerable.Range(0, 8).Select(i => new Sprite { name = team + "P_" + i }).ToArray());
    }

    /// <summary>A player prefab: a body, a box, an animator, a sprite and the "Selected" marker.</summary>
    static GameObject Player(string name, float boxSize)
    {
        var player = new GameObject(name);
        player.AddComponent<Rigidbody2D>().gravityScale = 0;
        player.AddComponent<BoxCollider2D>().size = new Vector2(boxSize, boxSize);
        player.AddComponent<Animator>();
        player.AddComponent<SpriteRenderer>();
        // Selected carries SelectedAnim and two children both named Sprite, each with its own
        // SpriteRenderer. A lookup by that name finds only the first one.
        GameObject selected = Make("Selected", player.transform);
        selected.AddComponent<SelectedAnim>();
        Make("Sprite", selected.transform).AddComponent<SpriteRenderer>();
        Make("Sprite", selected.transform).AddComponent<SpriteRenderer>();
        return player;
    }

    /// <summary>
    /// The tournament menu: a Canvas holding the competition choice, one panel per competition with
    /// its team list and navigation buttons, a Black image and an Info text. The OnePlayerMod
    /// object gets an AudioSource and the two clips.
    /// </summary>
    static void BuildTournament()
    {
        Transform canvas = Make("Canvas").transform;
        var mod = new GameObject("OnePlayerMod");
        mod.AddComponent<AudioSource>();
        OnePlayerMod script = mod.AddComponent<OnePlayerMod>();
        script.tSelect = Clip("TeamSelect");
        script.start = Clip("Start");
        // TSelect and Start are separate root objects with their own AudioSources, apart from the
        // clips held in the script's fields.
        Make("TSelect").AddComponent<AudioSource>();
        Make("Start").AddComponent<AudioSource>();

        Transform selectMod = Make("SelectMod", canvas).transform;
        // Each click calls the matching OnePlayerMod method through a lambda, as an OnClick entry
        // set in the Inspector would.
        Button("WorldCupButton", selectMod, () => script.WCButton());
        Button("ChampionsLeagueButton", selectMod, () => script.CLButton());

        Transform worldCup = Make("WorldCup", canvas).transform;
        Teams("WCTeams", worldCup, WorldCupTeams);
        Button("Next", worldCup, () => script.Next());
        Button("ExitW", worldCup, () => script.ExitButton());

        Transform championsLeague = Make("ChampionsLeague", canvas).transform;
        Teams("CLTeams", championsLeague, ChampionsLeagueTeams);
        Button("Previous", championsLeague, () => script.Previous());
        Button("ExitC", championsLeague, () => script.ExitButton());

        Make("Black", canvas).AddComponent<Image>();
        Text("Info", canvas);
    }

    /// <summary>
    /// Creates a list object with one child per team, named after the team, holding a Button and a
    /// child Text that shows the name. WCTeams gets 20 entries from Argentina to Poland; CLTeams
    /// gets 24.
    /// </summary>
    static void Teams(string name, Transform parent, string[] teams)
    {
        Transform list = Make(name, parent).transform;
        foreach (string team in teams)
        {
            GameObject entry = Make(team, list);
            entry.AddComponent<Button>();
            Text("Text", entry.transform, team);
        }
    }

    /// <summary>
    /// The match scene. The main camera carries OnePlayerManager, CameraFollow and four named child
    /// AudioSources. The manager's clips, trophy sprites and score texts are assigned straight into
    /// its fields.
    /// </summary>
    static void BuildMatch()
    {
        GameObject camera = MainCamera();
        foreach (string sound in new[] { "GoalSound", "WhistleSound", "ClapSound", "HalfTimeSound" })
            Make(sound, camera.transform).AddComponent<AudioSource>();
        // On a live object AddComponent sends OnEnable at once, so any OnEnable of the manager
        // runs before the fields below are set. The sound children already exist by then.
        OnePlayerManager manager = camera.AddComponent<OnePlayerManager>();
        camera.AddComponent<CameraFollow>();
        manager.goalSound = Clip("Goal");
        manager.whistleSound = Clip("Whistle");
        manager.clapSound = Clip("Clap");
        manager.halfTimeSound = Clip("HalfTime");
        manager.wcImage = new Sprite { name = "WorldCupTrophy" };
        manager.clImage = new Sprite { name = "ChampionsLeagueTrophy" };

        var ball = new GameObject("Ball");
        ball.AddComponent<Rigidbody2D>().gravityScale = 0;
        ball.AddComponent<CircleCollider2D>().radius = 0.06f;
        ball.AddComponent<Animator>();
        // Ball is added last, so the body, collider and animator are already on the object when
        // its script is attached.
        ball.AddComponent<Ball>();

        // The two goal triggers sit at the ends of the pitch, y = -17.4 for Team1Goal and y =
        // +17.4 for Team2Goal. Each is 7 wide and 0.2 deep.
        GoalTrigger("Team1Goal", new Vector2(0, -17.4f), new Vector2(7, 0.2f));
        GoalTrigger("Team2Goal", new Vector2(0, 17.4f), new Vector2(7, 0.2f));

        Transform canvas = Make("Canvas").transform;
        manager.timer = Text("Timer", canvas);
        // GoalScreen holds the goal animation and both total texts. The throw-in, corner,
        // goal-kick and time-up screens each hold one text with a fixed caption.
        Transform goalScreen = Make("GoalScreen", canvas).transform;
        Make("GoalAnimation", goalScreen).AddComponent<Animator>();
        Text("GoalTeam1Total", goalScreen);
        Text("GoalTeam2Total", goalScreen);
        Text("ThrowInText", Make("ThrowInScreen", canvas).transform, "THROW IN");
        Text("OutText", Make("OutScreen", canvas).transform, "CORNER");
        Text("GOutText", Make("GOutScreen", canvas).transform, "GOAL KICK");
        Text("TimeUpText", Make("TimeUp", canvas).transform, "TIME UP");

        // The board holds the two team-name texts and three pairs of score texts, all handed to
        // the manager's fields.
        Transform board = Make("HalfOrFinish", canvas).transform;
        manager.t1Name = Text("T1Name", board);
        manager.t2Name = Text("T2Name", board);
        manager.ft1Score = Text("FT1Score", board);
        manager.ft2Score = Text("FT2Score", board);
        manager.st1Score = Text("ST1Score", board);
        manager.st2Score = Text("ST2Score", board);
        manager.tt1Score = Text("TT1Score", board);
        manager.tt2Score = Text("TT2Score", board);

        ExitDialog(canvas, () => manager.YesBtn(), () => manager.NoBtn());
        Cup(canvas);
        // The match gets both the A and B buttons; the shootout passes false and gets only A.
        Controls(canvas, true);
    }

    static void BuildShootout()
    {
        var ball = new GameObject("Ball");
        // The shootout ball is scaled tenfold in x and y. It is created before the camera, so it
        // already exists when PManager is added.
        ball.transform.localScale = new Vector3(10, 10, 1);
        ball.AddComponent<Rigidbody2D>().gravityScale = 0;
        ball.AddComponent<CircleCollider2D>().radius = 0.03f;
        ball.AddComponent<PBall>().textFont = new Font { name = "Placeholder" };

        GameObject camera = MainCamera();
        PManager manager = camera.AddComponent<PManager>();
        manager.pFPos = new Vector2(-1, -3);
        manager.pGPos = new Vector2(0, 2);
        manager.wcImage = new Sprite { name = "WorldCupTrophy" };
        manager.clImage = new Sprite { name = "ChampionsLeagueTrophy" };

        // A single trigger marks the goal: centred at y = 0.9, 8.5 wide and 0.8 deep.
        GoalTrigger("Goal", new Vector2(0, 0.9f), new Vector2(8.5f, 0.8f));
        Make("penaltyBg0").AddComponent<Animator>();

        Transform canvas = Make("Canvas").transform;
        // Game holds the PENALTIES caption. Score holds empty Team1 and Team2 objects plus two
        // name texts, and Finish holds the final names and totals.
        Text("GameText", Make("Game", canvas).transform, "PENALTIES");
        Transform score = Make("Score", canvas).transform;
        Make("Team1", score);
        Make("Team2", score);
        manager.t1GName = Text("T1GName", score);
        manager.t2GName = Text("T2GName", score);
        Transform finish = Make("Finish", canvas).transform;
        manager.t1Name = Text("T1Name", finish);
        manager.t2Name = Text("T2Name", finish);
        manager.tt1Score = Text("TT1Score", finish);
        manager.tt2Score = Text("TT2Score", finish);

        ExitDialog(canvas, () => manager.YesBtn(), () => manager.NoBtn());
        Cup(canvas);
        Controls(canvas, false);
    }

    /// <summary>The camera that the scene's manager sits on, with the AudioSource that the manager mutes.</summary>
    static GameObject MainCamera()
    {
        // Tagged MainCamera and placed at z = -10, in front of the z = 0 plane where every other
        // object starts.
        var camera = new GameObject("Main Camera") { tag = "MainCamera" };
        camera.transform.position = new Vector3(0, 0, -10);
        camera.AddComponent<Camera>();
        camera.AddComponent<AudioSource>();
        return camera;
    }

    static void GoalTrigger(string name, Vector2 position, Vector2 size)
    {
        GameObject goal = Make(name);
        goal.transform.position = position;
        BoxCollider2D box = goal.AddComponent<BoxCollider2D>();
        box.size = size;
        // A trigger collider reports overlaps instead of blocking bodies, so the ball can pass
        // into the goal area.
        box.isTrigger = true;
    }

    static void ExitDialog(Transform canvas, UnityAction yes, UnityAction no)
    {
        Transform dialog = Make("ExitDialog", canvas).transform;
        Text("ExitQuestion", dialog, "EXIT?");
        Button("Yes", dialog, yes);
        Button("No", dialog, no);
    }

    /// <summary>The trophy screen: child 1 holds its Text and child 2 its Image.</summary>
    static void Cup(Transform canvas)
    {
        Transform cup = Make("GetCup", canvas).transform;
        // CupBackground must stay the first child. Adding or reordering children before CupTitle
        // would shift the indices 1 and 2 that the trophy screen relies on.
        Make("CupBackground", cup).AddComponent<Image>();
        Text("CupTitle", cup);
        Make("CupImage", cup).AddComponent<Image>();
    }

    /// <summary>
    /// Adds the on-screen A button, the B button only when withB is true, and a Joystick object.
    /// The buttons get no onClick listener.
    /// </summary>
    static void Controls(Transform canvas, bool withB)
    {
        Button("AButton", canvas, null);
        if (withB) Button("BButton", canvas, null);
        GameObject stick = Make("Joystick", canvas);
        // AddComponent<RectTransform> swaps the plain Transform for a RectTransform rather than
        // adding a second one. It is done before Joystick so the script is attached to a rect
        // transform.
        stick.AddComponent<RectTransform>();
        stick.AddComponent<Joystick>();
    }

    static GameObject Make(string name, Transform parent = null)
    {
        var go = new GameObject(name);
        // A null parent leaves the object at the scene root. Setting parent keeps the world
        // position, which for a new object is the origin.
        go.transform.parent = parent;
        return go;
    }

    static Text Text(string name, Transform parent, string text = "")
    {
        // The caption is empty unless given. The component is returned so that builders can store
        // it in manager fields.
        Text t = Make(name, parent).AddComponent<Text>();
        t.text = text;
        return t;
    }

    static void Button(string name, Transform parent, UnityAction onClick)
    {
        Button button = Make(name, parent).AddComponent<Button>();
        // A null action leaves the button with no listener; the A and B controls are built this
        // way.
        if (onClick != null) button.onClick.AddListener(onClick);
    }

    static AudioClip Clip(string name)
    {
        // Every clip is blank and half a second long, so only the name tells clips apart.
        return new AudioClip { name = name, length = 0.5f };
    }
}
