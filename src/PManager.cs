/*
 * Runs one penalty shootout scene: Start looks up the scene's screens by name, picks the player's
 * team from PlayerPrefs by gameMod and spawns the first kicker and keeper. Each round,
 * SpawnPlayers clears the previous players and resets the ball and flags, while Update only reads
 * goal and catchBall to swap the game screen for the score screen. CheckGoal ends the match once
 * the kick counts allow, and ShowWin or ShowLose fills the finish screen, records tournament
 * progress on a win and loads the next scene. Escape pauses through Time.timeScale and the exit
 * dialog.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using UnityEngine.SceneManagement;

public class PManager : MonoBehaviour
{
    /// <summary>
    /// pFPos and pGPos are where SpawnPlayers places the new footballer and goalkeeper.
    /// </summary>
    public Vector2 pFPos; public Vector2 pGPos; public Vector2 ballPos;
    public string team1Name, team2Name;
    public GameObject ball;
    public GameObject gameScreen, scoreScreen, finishScreen, exitDialog, getCup;
    public bool shootStart, goal, catchBall, showStatu;
    /// <summary>
    /// CheckGoal compares the goal totals only once both penalty counts allow a decision.
    /// </summary>
    public int whichTeam, t1Goal, t2Goal, penaltyCountt1, penaltyCountt2;
    public Text t1Name, t2Name, tt1Score, tt2Score, t1GName, t2GName;
    public Sprite wcImage,clImage;

    private void Start()
    {
        // Keeps the device screen from dimming during play.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        // GameObject.Find returns only active objects, so every screen is looked up here before
        // the SetActive(false) calls below; deactivating first would leave these fields null.
        ball = GameObject.Find("Ball");
        ball.transform.position = new Vector2(0f, -2.8f);
        gameScreen = GameObject.Find("Game");
        scoreScreen = GameObject.Find("Score");
        finishScreen = GameObject.Find("Finish");
        getCup = GameObject.Find("GetCup");
        exitDialog = GameObject.Find("ExitDialog");
        gameScreen.SetActive(true);
        scoreScreen.SetActive(false);
        finishScreen.SetActive(false);
        getCup.SetActive(false);
        exitDialog.SetActive(false);
        showStatu = false;
        // gameMod 0 reads the World Cup team key and 1 the Champions League key; any other value
        // leaves team1Name unchanged.
        if (PlayerPrefs.GetInt("gameMod") == 0)
        {
            team1Name = PlayerPrefs.GetString("WCteam1");
        }
        else if (PlayerPrefs.GetInt("gameMod") == 1)
        {
            team1Name = PlayerPrefs.GetString("CLteam1");
        }
        whichTeam = 0;
        team2Name = PlayerPrefs.GetString("team2");
        // The player's team kicks first and team2 keeps goal.
        SpawnPlayers(team1Name, team2Name);
    }


    void Update()
    {
        // Setting timeScale to 0 also stalls the WaitForSeconds coroutines, since they count
        // scaled time; NoBtn and YesBtn set it back to 1.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Time.timeScale = 0;
            exitDialog.SetActive(true);

        }
        // This runs every frame while a flag is set, so the screens stay swapped until
        // SpawnPlayers clears goal and catchBall.
        if (goal || catchBall)
        {
            gameScreen.SetActive(false);
            scoreScreen.SetActive(true);
            if (scoreScreen.activeSelf)
            {
                t1GName.text = team1Name;
                t2GName.text = team2Name;
            }
        }
    }

    public void CheckGoal()
    {
        // A result is decided only when each side has taken at least five kicks and both have
        // taken the same number; for example counts 5 and 5 with goals 4 to 3 start ShowWin, while
        // counts 5 and 4, or level goals, decide nothing and play continues.
        if (penaltyCountt2 > 4 && penaltyCountt2 == penaltyCountt1)
        {
            if (t1Goal > t2Goal)
            {
                // Muting this object's audio and stopping the ball's coroutines halts play before
                // the delayed finish screen.
                GetComponent<AudioSource>().mute = true;
                ball.GetComponent<PBall>().StopAllCoroutines();
                StartCoroutine(ShowWin());
            }
            else if (t1Goal < t2Goal)
            {
                GetComponent<AudioSource>().mute = true;
                ball.GetComponent<PBall>().StopAllCoroutines();
                StartCoroutine(ShowLose());
            }
        }
    }

    /// <summary>
    /// Waits two seconds, fills the finish screen, then advances the active tournament; if neither
    /// branch below matches, no scene is loaded.
    /// </summary>
    IEnumerator ShowWin()
    {
        yield return new WaitForSeconds(2f);
        finishScreen.SetActive(true);
        t1Name.text = team1Name;
        t2Name.text = team2Name;
        tt1Score.text = t1Goal.ToString();
        tt2Score.text = t2Goal.ToString();
        if (PlayerPrefs.GetInt("WC") == 1 && PlayerPrefs.GetInt("gameMod") == 0)
        {
            // From 17 up, the win shows the cup panel and returns to Menu instead of continuing.
            if (PlayerPrefs.GetInt("WCmatchNumber") >= 17)
            {
                PlayerPrefs.SetInt("WCmatchNumber", PlayerPrefs.GetInt("WCmatchNumber") + 1);
                // The counter is incremented first, so the key uses the new number: WCmatchNumber
                // 17 becomes 18 and team2Name is stored under "WCwin18".
                PlayerPrefs.SetString("WCwin" + PlayerPrefs.GetInt("WCmatchNumber"), team2Name);
                getCup.SetActive(true);
                // GetCup's child 1 must carry a Text and child 2 an Image.
                getCup.transform.GetChild(1).GetComponent<Text>().text = "WORLD CUP \n" + team1Name;
                getCup.transform.GetChild(2).GetComponent<Image>().sprite = wcImage;
                yield return new WaitForSeconds(4f);
                SceneManager.LoadScene("Menu");
            }
            else
            {
                PlayerPrefs.SetInt("WCmatchNumber", PlayerPrefs.GetInt("WCmatchNumber") + 1);
                PlayerPrefs.SetString("WCwin" + PlayerPrefs.GetInt("WCmatchNumber"), team2Name);
                // continue is set to 2 and Save flushes PlayerPrefs before the 1PlayerMod scene
                // loads three seconds later.
                PlayerPrefs.SetInt("continue", 2);
                PlayerPrefs.Save();
                StartCoroutine(OpenMenuOrSelectMod("1PlayerMod"));
            }
        }
        else if (PlayerPrefs.GetInt("CL") == 1 && PlayerPrefs.GetInt("gameMod") == 1)
        {
            // The Champions League branch mirrors the World Cup one, with 22 as its threshold and
            // the CL keys.
            if (PlayerPrefs.GetInt("CLmatchNumber") >= 22)
            {
                PlayerPrefs.SetInt("CLmatchNumber", PlayerPrefs.GetInt("CLmatchNumber") + 1);
                PlayerPrefs.SetString("CLwin" + PlayerPrefs.GetInt("CLmatchNumber"), team2Name);
                getCup.SetActive(true);
                getCup.transform.GetChild(1).GetComponent<Text>().text = "CHAMPIONS LEAGUE \n" + team1Name;
                getCup.transform.GetChild(2).GetComponent<Image>().sprite = clImage;
                yield return new WaitForSeconds(4f);
                SceneManager.LoadScene("Menu");
            }
            else
            {
                PlayerPrefs.SetInt("CLmatchNumber", PlayerPrefs.GetInt("CLmatchNumber") + 1);
                PlayerPrefs.SetString("CLwin" + PlayerPrefs.GetInt("CLmatchNumber"), team2Name);
                PlayerPrefs.SetInt("continue", 2);
                PlayerPrefs.Save();
                StartCoroutine(OpenMenuOrSelectMod("1PlayerMod"));
            }
        }
    }

    /// <summary>
    /// A loss changes no PlayerPrefs and returns to Menu after 2 plus 3 seconds.
    /// </summary>
    IEnumerator ShowLose()
    {
        yield return new WaitForSeconds(2f);
        finishScreen.SetActive(true);
        t1Name.text = team1Name;
        t2Name.text = team2Name;
        tt1Score.text = t1Goal.ToString();
        tt2Score.text = t2Goal.ToString();
        StartCoroutine(OpenMenuOrSelectMod("Menu"));
    }

    /// <summary>
    /// Shared by both results: loads the named scene after three seconds of scaled time.
    /// </summary>
    IEnumerator OpenMenuOrSelectMod(string sName)
    {
        yield return new WaitForSeconds(3);
        SceneManager.LoadScene(sName);
    }

    /// <summary>
    /// pF names the kicking team and pG the goalkeeping team; each must equal team1Name or
    /// team2Name, or that player is not spawned.
    /// </summary>
    public void SpawnPlayers(string pF, string pG)
    {
        shootStart = false;
        goal = false;
        catchBall = false;
        gameScreen.SetActive(true);
        scoreScreen.SetActive(false);
        // Re-enables the goal's trigger collider for the new kick.
        GameObject.Find("Goal").GetComponent<BoxCollider2D>().enabled = true;
        // This array is taken before the new players are created, so the loop destroys only the
        // previous round's objects, matched by the same name suffixes used below.
        GameObject[] allObjects = FindObjectsOfType<GameObject>();
        foreach (GameObject item in allObjects)
        {
            if (item.name.Contains("Footballer") || item.name.Contains("Goalkeeper"))
            {
                Destroy(item);
            }
        }
        ball.GetComponent<PBall>().ResetBall();

        // The branch sets the tag: Team1 for the player's team, Team2 otherwise; if both names are
        // equal the Team1 branch wins.
        if (pF == team1Name)
        {
            GameObject footballer = new GameObject();
            footballer.transform.localScale = new Vector2(4.5f, 4.5f);
            footballer.transform.position = pFPos;
            footballer.name = pF + "Footballer";
            footballer.tag = "Team1";
            footballer.AddComponent<SpriteRenderer>();
            footballer.AddComponent<AudioSource>();
            footballer.AddComponent<Rigidbody2D>();
            footballer.AddComponent<PFootballer>();
            // Zero gravity stops the 2D body from falling in the top-down view.
            footballer.GetComponent<Rigidbody2D>().gravityScale = 0;
        }
        else if (pF == team2Name)
        {
            GameObject footballer = new GameObject();
            footballer.transform.localScale = new Vector2(4.5f, 4.5f);
            footballer.transform.position = pFPos;
            footballer.name = pF + "Footballer";
            footballer.tag = "Team2";
            footballer.AddComponent<SpriteRenderer>();
            footballer.AddComponent<AudioSource>();
            footballer.AddComponent<Rigidbody2D>();
            footballer.AddComponent<PFootballer>();
            footballer.GetComponent<Rigidbody2D>().gravityScale = 0;
        }

        if (pG == team1Name)
        {
            // Unlike the footballer, the goalkeeper gets no AudioSource and its rotation is
            // frozen.
            GameObject goalkeeper = new GameObject();
            goalkeeper.transform.localScale = new Vector2(4.5f, 4.5f); goalkeeper.transform.position = pGPos;
            goalkeeper.name = pG + "Goalkeeper"; goalkeeper.tag = "Team1";
            goalkeeper.AddComponent<SpriteRenderer>();
            goalkeeper.AddComponent<Rigidbody2D>();
            goalkeeper.AddComponent<PFootballer>();
            goalkeeper.GetComponent<Rigidbody2D>().gravityScale = 0;
            goalkeeper.GetComponent<Rigidbody2D>().freezeRotation = true;
        }
        else if (pG == team2Name)
        {
            GameObject goalkeeper = new GameObject();
            goalkeeper.transform.localScale = new Vector2(4.5f, 4.5f); goalkeeper.transform.position = pGPos;
            goalkeeper.name = pG + "Goalkeeper"; goalkeeper.tag = "Team2";
            goalkeeper.AddComponent<SpriteRenderer>();
            goalkeeper.AddComponent<Rigidbody2D>();
            goalkeeper.AddComponent<PFootballer>();
            goalkeeper.GetComponent<Rigidbody2D>().gravityScale = 0;
            goalkeeper.GetComponent<Rigidbody2D>().freezeRotation = true;
        }
    }

    /// <summary>
    /// Resumes play and hides the exit dialog.
    /// </summary>
    public void NoBtn()
    {
        Time.timeScale = 1;
        exitDialog.SetActive(false);
    }

    public void YesBtn()
    {
        // Time.timeScale is global and persists across scene loads, so it is restored before
        // leaving.
        Time.timeScale = 1;
        SceneManager.LoadScene("Menu");
    }
}
