/*
 * Runs a one-player match scene. Start reads the chosen teams from PlayerPrefs, finds and hides
 * the overlay screens, spawns both squads from Resources prefabs and attaches the ball to team1's
 * first outfield player. Update counts the clock down in 5-second steps from 30 : 0, starts the
 * overlay coroutines when other scripts raise the showThrowIn, showOut or showGout flags, and at 0
 * : 0 saves the half's goals and runs TimeUp. TimeUp sets halfTime, so HalfTime runs once per half
 * (guarded by halfStop) and either resets players for the second half or decides the match and
 * loads the next scene. The set-piece methods and Goal/ShowGoal reposition players and reparent
 * the ball for restarts.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.Linq;
using GoogleMobileAds.Api;

/// <summary>
/// Expects to sit on the main camera's GameObject, because several methods reach this instance
/// through Camera.main. It also needs child objects named GoalSound, WhistleSound, ClapSound and
/// HalfTimeSound, and an AudioSource on the same object that Update switches on and off.
/// </summary>
public class OnePlayerManager : MonoBehaviour {

	/// <summary>
	/// Used as name prefixes: Resources.Load paths such as team1 + "Footballer", spawned object
	/// names such as team1 + "Santra", and the keeper names searched for in SetCornerFootballers.
	/// </summary>
	public string team1, team2;

	/// <summary>
	/// Read by ShowGoal to choose which side's Santra object restarts play after a goal; its value
	/// is assigned outside this class.
	/// </summary>
	public string santraPlayerName,throwBallTeam;
	AudioSource goalAudio,whistleAudio,clapAudio,halfTimeAudio;

	/// <summary>
	/// Loop counters for SpawnFootballers; each climbs from 0 to 10 and indexes the TeamPos
	/// position arrays, so those arrays need at least 10 entries.
	/// </summary>
	public int t1FootballerSize,
	t2FootballerSize,
	whichHalf;

	/// <summary>
	/// minute and second hold the countdown shown on the timer. clockTime accumulates scaled time
	/// until it reaches the next 5-second step.
	/// </summary>
	public float minute,second,clockTime;

	/// <summary>
	/// The ft fields show the values saved under T1FGoal/T2FGoal, the st fields show
	/// T1SGoal/T2SGoal, and the tt fields show their sums, all filled in HalfTime.
	/// </summary>
	public Text timer,t1Name,t2Name,
	ft1Score,ft2Score,
    st1Score, st2Score,
	tt1Score, tt2Score;

	/// <summary>
	/// Match state flags. throwBall, outBall, timeUp and halfTime each pause the clock. The show
	/// flags make Update start the matching overlay coroutine. halfStop keeps HalfTime from being
	/// started twice.
	/// </summary>
	public bool gameStart,goal,throwBall,
	showThrowIn,showOut,outBall,showGout,timeUp,halfTime,halfStop;

	public bool hideSprites;

	[HideInInspector]
	public GameObject goalScreen,ball,throwInScreen,outScreen,goutScreen;

	[HideInInspector]
	public GameObject timeUpScreen,halfOrFinishScreen;
    
    [HideInInspector]
    public GameObject exitDialog;

	[HideInInspector]
	public GameObject getCup;

    /// <summary>
    /// Goals in the first half go in team1GoalSize/team2GoalSize and goals in the second half in
    /// the Second fields. They are raised outside this class, and the match total is always the sum
    /// of the two.
    /// </summary>
    public int team1GoalSize,
    team2GoalSize,
    team1SecondGoalSize,
    team2SecondGoalSize;
    
	/// <summary>
	/// Refilled in ShowGoal with every FootballerAI in the scene, just before they are sent back to
	/// their start positions.
	/// </summary>
	public FootballerAI[] allFootballers;

	/// <summary>
	/// Played with PlayOneShot on the child AudioSources found in Start.
	/// </summary>
	public AudioClip goalSound,whistleSound,clapSound,
	halfTimeSound;

    // Kazanıldığında gösterilecek arka planlar
    public Sprite wcImage;
    /// <summary>
    /// Put on the Image of getCup's third child when a tournament final is won.
    /// </summary>
    public Sprite clImage;

    // REKLAM DEĞİŞKENİ
    private InterstitialAd reklamObjesi;

    // Use this for initialization
    void Start () {

        // REKLAM OLUŞTURMA KISMI
        reklamObjesi = new InterstitialAd("ca-app-pub-XXXXXXXXXXXXXXXX/XXXXXXXXXX");
        // The request is sent at scene start so the interstitial can be ready by the end of the
        // second half.
        AdRequest request = new AdRequest.Builder().Build();
        reklamObjesi.LoadAd(request);

        // En iyi performans için ekran kapatma iptali
        Screen.sleepTimeout = SleepTimeout.NeverSleep;

        // WC ya da CL oynamak için seçilen takımı al
        if (PlayerPrefs.GetInt("gameMod") == 0)
        {
            team1 = PlayerPrefs.GetString("WCteam1");
        }
        else if(PlayerPrefs.GetInt("gameMod") == 1)
        {
            team1 = PlayerPrefs.GetString("CLteam1");
        }

        // Rakip Takımı al
        team2 = PlayerPrefs.GetString("team2");

		// The ball must be found before SpawnFootballers runs, because spawning parents the ball
		// to team1's first player.
		ball = GameObject.Find ("Ball");

		halfStop = false;

		// GameObject.Find only returns active objects, so each screen is looked up while still
		// active and hidden right after. Later code toggles these cached references instead of
		// searching again.
		goalScreen = GameObject.Find ("GoalScreen");
		goalScreen.SetActive (false);

		throwInScreen = GameObject.Find ("ThrowInScreen");
		throwInScreen.SetActive (false);

		outScreen = GameObject.Find ("OutScreen");
		outScreen.SetActive (false);

		goutScreen = GameObject.Find ("GOutScreen");
		goutScreen.SetActive (false);

		timeUpScreen = GameObject.Find ("TimeUp");
		timeUpScreen.SetActive (false);

		halfOrFinishScreen = GameObject.Find ("HalfOrFinish");
		halfOrFinishScreen.SetActive (false);

		exitDialog = GameObject.Find ("ExitDialog");
		exitDialog.SetActive (false);

		getCup = GameObject.Find ("GetCup");
		getCup.SetActive (false);

		// The spawn counters are reset here because SpawnFootballers loops until they reach 10.
		t1FootballerSize = 0;

		t2FootballerSize = 0;

		team1GoalSize = 0;
		team2GoalSize = 0;

		// Each half starts at 30 : 0; HalfTime sets the same values again for the second half.
		minute = 30;

		second = 0;

		// FindChild searches only the direct children of this object by name, so the four sound
		// objects must be immediate children.
		goalAudio = transform.FindChild ("GoalSound").GetComponent<AudioSource> ();
		whistleAudio = transform.FindChild ("WhistleSound").GetComponent<AudioSource> ();
		clapAudio = transform.FindChild ("ClapSound").GetComponent<AudioSource> ();
		halfTimeAudio = transform.FindChild ("HalfTimeSound").GetComponent<AudioSource> ();

		// Spawns both squads, once team1, team2 and ball are known.
		SpawnFootballers ();

		whistleAudio.PlayOneShot (whistleSound);

		// whichHalf is 0 during the first half. HalfTime sets it to 1 after the first half and 2
		// after the second.
		whichHalf = 0;

        // Clears the saved half scores so that the sums HalfTime computes start from zero for this
        // match. After the first half, T1SGoal and T2SGoal are still 0.
        PlayerPrefs.SetInt("T1FGoal", 0);
        PlayerPrefs.SetInt("T2FGoal", 0);
        PlayerPrefs.SetInt("T1SGoal", 0);
        PlayerPrefs.SetInt("T2SGoal", 0);
        PlayerPrefs.Save();
    }

    // Update is called once per frame
    void Update () {

        // Once the second half has ended, this check runs on every frame, including the frames of
        // the 6-second result wait in HalfTime.
        if (whichHalf == 2)
        {
            if (reklamObjesi.IsLoaded())
            {
                Debug.Log("Gösteriliyor");
                reklamObjesi.Show();
            }
        }

        // Escape freezes the game by setting timeScale to 0. WaitForSeconds uses scaled time, so
        // running overlay coroutines also stall until YesBtn or NoBtn set timeScale back to 1.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Time.timeScale = 0;
            exitDialog.SetActive(true);
        }

		// The clock only runs during open play: the match must be started, and no throw-in, out
		// ball, time-up or half-time pause may be active.
		if (gameStart && !throwBall && !outBall && !timeUp && !halfTime) {

			// clockTime grows by 0.1 per real second and fires SetTimer at 0.06, so one 5-second
			// clock step takes about 0.6 s. From 30 : 0, a half therefore lasts 360 steps, roughly
			// 3.6 real minutes of open play.
			clockTime += 0.1f * Time.deltaTime;

			if (clockTime >= 0.06f) {
				clockTime = 0;
				SetTimer ();
			}
		}

		// The numbers are not zero-padded, so 29 minutes and 0 seconds shows as "29 : 0".
		timer.text = minute + " : " + second;

		// Exact float comparison works here because minute and second only change by whole steps
		// of 1 and 5.
		if (minute == 0 && second == 0) {
			timeUp = true;
		}


		if (showThrowIn) {
			StartCoroutine (ShowThrowIn ());
		}

		if (showOut) {
			StartCoroutine (ShowOut ());
		}

		if (showGout) {
			StartCoroutine (ShowGOut ());
		}

		// Saves the half that just ended: whichHalf 0 writes the first-half keys and 1 writes the
		// second-half keys. Clearing gameStart stops the clock until play is started again.
		if (timeUp) {

            if(whichHalf == 0)
            {
                PlayerPrefs.SetInt("T1FGoal", team1GoalSize);
                PlayerPrefs.SetInt("T2FGoal", team2GoalSize);
            }
            else if(whichHalf == 1)
            {
                PlayerPrefs.SetInt("T1SGoal", team1SecondGoalSize);
                PlayerPrefs.SetInt("T2SGoal", team2SecondGoalSize);
            }

            PlayerPrefs.Save();

            StartCoroutine (TimeUp ());
			gameStart = false;
		}

		// halfStop makes sure only one HalfTime coroutine starts per half; HalfTime clears it at
		// its end.
		if (halfTime && !halfStop) {
			halfStop = true;
			StartCoroutine (HalfTime ());
		}

		// The manager's own AudioSource is off when goal is true and halfTime false, or when
		// halfTime is true and goal false. It is on in the other two cases: neither flag set, or
		// both set.
		if (goal && !halfTime) {
			GetComponent<AudioSource> ().enabled = false;
		} else if (!goal && halfTime) {
			GetComponent<AudioSource> ().enabled = false;
		} else {
			GetComponent<AudioSource> ().enabled = true;
		}
	}

	/// <summary>
	/// Freezes the players first, shows the throw-in screen for 1.3 scaled seconds, then clears the
	/// flag and turns on every footballer sprite again through ShowFootballers.
	/// </summary>
	IEnumerator ShowThrowIn(){
		ResetPhysic ();

		throwInScreen.SetActive (true);

		yield return new WaitForSeconds (1.3f);

		throwInScreen.SetActive (false);

        showThrowIn = false;
        
        ShowFootballers();

	}

	/// <summary>
	/// Works like ShowThrowIn but uses the out screen and clears showOut.
	/// </summary>
	IEnumerator ShowOut(){
		ResetPhysic ();

		outScreen.SetActive (true);

		yield return new WaitForSeconds (1.3f);

		outScreen.SetActive (false);

		showOut = false;

		ShowFootballers ();
	}

	/// <summary>
	/// Works like ShowThrowIn but uses the GOut screen and clears showGout.
	/// </summary>
	IEnumerator ShowGOut(){
		ResetPhysic ();

		goutScreen.SetActive (true);

		yield return new WaitForSeconds (1.3f);

		goutScreen.SetActive (false);

		showGout = false;

		ShowFootballers ();
	}

	/// <summary>
	/// After the 1.3-second time-up screen, clears timeUp and raises halfTime; Update then starts
	/// HalfTime once.
	/// </summary>
	IEnumerator TimeUp(){
		ResetPhysic ();

		timeUpScreen.SetActive (true);

		yield return new WaitForSeconds (1.3f);

		timeUpScreen.SetActive (false);

		timeUp = false;

		halfTime = true;
	}

	/// <summary>
	/// Shows the score table for 6 seconds. After the first half it resets the pitch for the second
	/// half; after the second half it decides the match and loads the next scene.
	/// </summary>
	IEnumerator HalfTime(){

		ResetPhysic ();

		// Incremented before anything else, so the checks below see 1 after the first half and 2
		// after the second.
		whichHalf++;

		halfOrFinishScreen.SetActive (true);

		halfTimeAudio.enabled = true;

		GetComponent<AudioSource> ().enabled = false;

		ball.GetComponent<Ball> ().ResetBall ();

		minute = 30;

		second = 0;

        
        // Totals come from the saved keys. Example: a first half of 2-1 and a second half of 1-1
        // give 3 and 2 here.
        int first = PlayerPrefs.GetInt("T1FGoal") + PlayerPrefs.GetInt("T1SGoal");
        int firsttwo = PlayerPrefs.GetInt("T2FGoal") + PlayerPrefs.GetInt("T2SGoal");

        t1Name.text = team1;
		t2Name.text = team2;

		// After the first half, the second-half fields are left blank and the totals equal the
		// first-half score.
		if (whichHalf == 1) {
			ft1Score.text = "" + PlayerPrefs.GetInt("T1FGoal");
			ft2Score.text = "" + PlayerPrefs.GetInt("T2FGoal");
			st1Score.text = "";
			st2Score.text = "";
			tt1Score.text = ""+first;
			tt2Score.text = ""+ firsttwo;
		} 
        else if (whichHalf == 2)
        {
            ft1Score.text = "" + PlayerPrefs.GetInt("T1FGoal");
            ft2Score.text = "" + PlayerPrefs.GetInt("T2FGoal");
			st1Score.text = "" + PlayerPrefs.GetInt("T1SGoal");
			st2Score.text = "" + PlayerPrefs.GetInt("T2SGoal");
			tt1Score.text = ""+first;
			tt2Score.text = ""+ firsttwo;
		}

		// The wait uses scaled time, so it also pauses while the exit dialog has timeScale at 0.
		yield return new WaitForSeconds (6);

		halfTimeAudio.enabled = false;

		if (whichHalf == 2) {

            // The result uses the in-memory goal fields. A win only moves a tournament on when the
            // WC or CL flag matches gameMod; otherwise neither branch loads a scene here.
            if(team1GoalSize + team1SecondGoalSize > team2GoalSize + team2SecondGoalSize)
            {
                if (PlayerPrefs.GetInt("WC") == 1 && PlayerPrefs.GetInt("gameMod") == 0)
                {
                    // At 17 or more the win ends the World Cup. Example: WCmatchNumber 17 becomes
                    // 18, team2 is stored under "WCwin18", the cup screen shows for 4 seconds and
                    // the Menu loads.
                    if (PlayerPrefs.GetInt("WCmatchNumber") >= 17)
                    {
                        PlayerPrefs.SetInt("WCmatchNumber", PlayerPrefs.GetInt("WCmatchNumber") + 1);
                        PlayerPrefs.SetString("WCwin" + PlayerPrefs.GetInt("WCmatchNumber"), team2);
                        PlayerPrefs.Save();
                        getCup.SetActive(true);
						// Relies on getCup's hierarchy: child 1 holds the Text and child 2 the
						// Image.
						getCup.transform.GetChild(1).GetComponent<Text>().text = "WORLD CUP \n" + team1;
						getCup.transform.GetChild(2).GetComponent<Image>().sprite = wcImage;
                        yield return new WaitForSeconds(4);
                        SceneManager.LoadScene("Menu");
                    }
                    else
                    {
                        // Below the threshold, the match number is raised and the opponent
                        // recorded in the same way, continue is set to 2, and 1PlayerMod is
                        // reloaded.
                        PlayerPrefs.SetInt("WCmatchNumber", PlayerPrefs.GetInt("WCmatchNumber") + 1);
                        PlayerPrefs.SetString("WCwin" + PlayerPrefs.GetInt("WCmatchNumber"), team2);
                        PlayerPrefs.Save();
                        PlayerPrefs.SetInt("continue", 2);
                        PlayerPrefs.Save();
                        SceneManager.LoadScene("1PlayerMod");
                    }
                }
                else if (PlayerPrefs.GetInt("CL") == 1 && PlayerPrefs.GetInt("gameMod") == 1)
                {

                    // The Champions League uses the same bookkeeping as the World Cup branch, with
                    // a threshold of 22 and CL-prefixed keys.
                    if (PlayerPrefs.GetInt("CLmatchNumber") >= 22)
                    {
                        PlayerPrefs.SetInt("CLmatchNumber", PlayerPrefs.GetInt("CLmatchNumber") + 1);
                        PlayerPrefs.SetString("CLwin" + PlayerPrefs.GetInt("CLmatchNumber"), team2);
                        PlayerPrefs.Save();
                        getCup.SetActive(true);
						getCup.transform.GetChild(1).GetComponent<Text>().text = "CHAMPIONS LEAGUE \n" + team1;
						getCup.transform.GetChild(2).GetComponent<Image>().sprite = clImage;
                        yield return new WaitForSeconds(4);
                        SceneManager.LoadScene("Menu");
                    }
                    else
                    {
                        PlayerPrefs.SetInt("CLmatchNumber", PlayerPrefs.GetInt("CLmatchNumber") + 1);
                        PlayerPrefs.SetString("CLwin" + PlayerPrefs.GetInt("CLmatchNumber"), team2);
                        PlayerPrefs.Save();
                        PlayerPrefs.SetInt("continue", 2);
                        PlayerPrefs.Save();
                        SceneManager.LoadScene("1PlayerMod");
                    }
                }
            }
            else if(team1GoalSize + team1SecondGoalSize == team2GoalSize + team2SecondGoalSize)
            {
                SceneManager.LoadScene("1PlayerPenalty");
            }
            else
            {
                // A loss clears the running tournament's flag before returning to the Menu.
                if (PlayerPrefs.GetInt("WC") == 1 && PlayerPrefs.GetInt("gameMod") == 0)
                {
                    PlayerPrefs.SetInt("WC",0);
                    PlayerPrefs.Save();
                }
                else if (PlayerPrefs.GetInt("CL") == 1 && PlayerPrefs.GetInt("gameMod") == 1)
                {
                    PlayerPrefs.SetInt("CL", 0);
                    PlayerPrefs.Save();
                }

                SceneManager.LoadScene("Menu");
            }
            
            
        }
		else {
			// First-half branch: hides the table, clears halfTime so the clock can run again,
			// resets every player and stops all coroutines started by this behaviour, including
			// pending overlay ones.
			ball = GameObject.Find ("Ball");
			halfOrFinishScreen.SetActive (false);
			halfTime = false;
			ResetFootballers ();
			GetComponent<AudioSource> ().enabled = false;
			StopAllCoroutines ();
		}

		// Re-arms the halfStop guard for the next half.
		halfStop = false;
	}

	/// <summary>
	/// Disables every SpriteRenderer whose name matches a footballer, Santra, keeper or selection
	/// pattern, or is exactly "Sprite", and records the hidden state in hideSprites. Each overlay
	/// coroutine reverses this through ShowFootballers.
	/// </summary>
	public void HideFootballers(){
		hideSprites = true;
		object[] allSprites = FindObjectsOfType(typeof(SpriteRenderer));
		foreach (SpriteRenderer sr in allSprites) {
			if (sr.name.Contains ("Footballer") || sr.name.Contains ("Santra") || sr.name == "Sprite" || sr.name.Contains ("Selected") || sr.name.Contains("Goalkeeper")) {
				sr.enabled = false;
			}
		}
	}

	public void ShowFootballers(){
		hideSprites = false;
		object[] allSprites = FindObjectsOfType(typeof(SpriteRenderer));
		foreach (SpriteRenderer sr in allSprites) {
			if (sr.name.Contains ("Footballer") || sr.name.Contains ("Santra") || sr.name == "Sprite" || sr.name.Contains ("Selected") || sr.name.Contains("Goalkeeper")) {
				sr.enabled = true;
			}
		}
	} 

	/// <summary>
	/// Sets up a throw-in. A parentTag of "Team1" gives the ball to t2Players[0] and "Team2" gives
	/// it to t1Players[0]. The sign of lastPos.x picks the left or right touchline, and the "Up"
	/// and "Down" branches place everyone the same way. For any other tag or side, the method only
	/// freezes the players, whistles and disables the Footballer components.
	/// </summary>
	public void SetThrowFootballers(string side,string parentTag,List<GameObject> t1Players,List<GameObject> t2Players,Vector2 lastPos){
		ResetPhysic ();
		whistleAudio.PlayOneShot (whistleSound);
		// Every Footballer component in the scene is disabled before anyone is moved.
		Footballer[] thems = FindObjectsOfType<Footballer> ();
		foreach (Footballer them in thems) {
			them.enabled = false;
		}
		// Only players with an active FootballerAI are moved: Team1 to defendPos and Team2 to
		// attackPos.
		if (parentTag == "Team1") {
			foreach (GameObject t1Player in t1Players) {
				if (t1Player.GetComponent<FootballerAI> () != null && t1Player.GetComponent<FootballerAI>().isActiveAndEnabled)
				{
					t1Player.transform.position = t1Player.GetComponent<FootballerAI>().defendPos;
				}
			}
			foreach (GameObject t2Player in t2Players) {
				if (t2Player.GetComponent<FootballerAI> () != null && t2Player.GetComponent<FootballerAI>().isActiveAndEnabled)
				{
					t2Player.transform.position = t2Player.GetComponent<FootballerAI>().attackPos;
				}
			}
				// Example: lastPos (3, -5) puts the ball and thrower at (12.15, -5); an x of 0 or
				// less uses -12.15.
				if (side == "Up") {
					if (lastPos.x > 0) {
						ball.transform.position = new Vector2 (12.15f, lastPos.y);
						t2Players [0].transform.position = new Vector2 (12.15f, lastPos.y);
					} else if (lastPos.x <= 0) {
						ball.transform.position = new Vector2 (-12.15f, lastPos.y);
						t2Players [0].transform.position = new Vector2 (-12.15f, lastPos.y);
					}

					// The ball is detached, loses its Rigidbody2D so physics stops moving it, and
					// is then parented to the thrower so it travels with them. The local offset
					// depends on throwBall on the camera's manager.
					ball.transform.parent = null;
					Destroy (ball.GetComponent<Rigidbody2D> ());
					ball.transform.parent = t2Players [0].transform;

					if (!Camera.main.GetComponent<OnePlayerManager> ().throwBall) { 
						ball.transform.localPosition = new Vector2 (0, 0.05f);
					} else {
						ball.transform.localPosition = new Vector2 (0, 0.03f);
					}

					// On the left line the thrower faces 270 degrees; otherwise 90. Two teammates
					// line up 7.35 and 9.75 units from the centre, the second 2.4 units lower.
					if (lastPos.x < 0) {
						t2Players [0].transform.rotation = Quaternion.Euler (0, 0, 270);

						t2Players [0].GetComponent<FootballerAI> ().ThrowBall();
						t2Players [1].transform.position = new Vector2 (-7.35f, lastPos.y);
						t2Players [2].transform.position = new Vector2 (-9.75f, lastPos.y - 2.4f);

					} else {
						t2Players [0].transform.rotation = Quaternion.Euler (0, 0, 90);

						t2Players [0].GetComponent<FootballerAI> ().ThrowBall();
						t2Players [1].transform.position = new Vector2 (7.35f, lastPos.y);
						t2Players [2].transform.position = new Vector2 (9.75f, lastPos.y - 2.4f);

					}



					// Team1 outfielders are switched to FootballerAI and sent to defendPos. Then
					// t1Players[0] is placed 6.15 units out on the thrower's side.
					GameObject[] team1s = GameObject.FindGameObjectsWithTag ("Team1");
					foreach(GameObject sn in team1s){
						if (sn.name.Contains ("Footballer") || sn.name.Contains("Santra")) {
							if (sn.GetComponent<Footballer> ().enabled) {
								sn.GetComponent<Footballer> ().enabled = false;
								sn.GetComponent<FootballerAI> ().enabled = true;
								sn.transform.position = sn.GetComponent<FootballerAI> ().defendPos;
							} else {
								sn.transform.position = sn.GetComponent<FootballerAI> ().defendPos;
							}
						}
					}

					if(lastPos.x < 0){
						t1Players [0].transform.position = new Vector2(-6.15f,lastPos.y);
					}
					else{
						t1Players [0].transform.position = new Vector2 (6.15f, lastPos.y);
					}

				}


				else if (side == "Down") {
					if (lastPos.x > 0) {
						ball.transform.position = new Vector2 (12.15f, lastPos.y);
						t2Players [0].transform.position = new Vector2 (12.15f, lastPos.y);
					} else if (lastPos.x <= 0) {
						ball.transform.position = new Vector2 (-12.15f, lastPos.y);
						t2Players [0].transform.position = new Vector2 (-12.15f, lastPos.y);
					}

					ball.transform.parent = null;
					Destroy (ball.GetComponent<Rigidbody2D> ());
					ball.transform.parent = t2Players [0].transform;

					if (!Camera.main.GetComponent<OnePlayerManager> ().throwBall) { 
						ball.transform.localPosition = new Vector2 (0, 0.05f);
					} else {
						ball.transform.localPosition = new Vector2 (0, 0.03f);
					}

					if (lastPos.x < 0) {
						t2Players [0].transform.rotation = Quaternion.Euler (0, 0, 270);

						t2Players [0].GetComponent<FootballerAI> ().ThrowBall();
						t2Players [1].transform.position = new Vector2 (-7.35f, lastPos.y);
						t2Players [2].transform.position = new Vector2 (-9.75f, lastPos.y - 2.4f);

					} else if (lastPos.x >= 0) {
						t2Players [0].transform.rotation = Quaternion.Euler (0, 0, 90);

						t2Players [0].GetComponent<FootballerAI> ().ThrowBall();
						t2Players [1].transform.position = new Vector2 (7.35f, lastPos.y);
						t2Players [2].transform.position = new Vector2 (9.75f, lastPos.y - 2.4f);

					}
					GameObject[] team1s = GameObject.FindGameObjectsWithTag ("Team1");
					foreach(GameObject sn in team1s){
						if (sn.name.Contains ("Footballer") || sn.name.Contains("Santra")) {
							if (sn.GetComponent<Footballer> ().enabled) {
								sn.GetComponent<Footballer> ().enabled = false;
								sn.GetComponent<FootballerAI> ().enabled = true;
								sn.transform.position = sn.GetComponent<FootballerAI> ().defendPos;
							} else {
								sn.transform.position = sn.GetComponent<FootballerAI> ().defendPos;
							}
						}
					}
					if(lastPos.x < 0){
						t1Players [0].transform.position = new Vector2(-6.15f,lastPos.y);
					}
					else{
						t1Players [0].transform.position = new Vector2 (6.15f, lastPos.y);
					}
				}

		} 

		else if (parentTag == "Team2") {
			// Mirror of the Team1 branch with the teams swapped. Team1 takes the throw, its
			// thrower's Footballer.zRot and rotation are set to 90 on the left and 270 on the
			// right, and no ThrowBall call is made.
			foreach (GameObject t1Player in t1Players) {
				if (t1Player.GetComponent<FootballerAI> () != null && t1Player.GetComponent<FootballerAI>().isActiveAndEnabled)
				{
					t1Player.transform.position = t1Player.GetComponent<FootballerAI>().attackPos;
				}
			}
			foreach (GameObject t2Player in t2Players) {
				if (t2Player.GetComponent<FootballerAI> () != null && t2Player.GetComponent<FootballerAI>().isActiveAndEnabled)
				{
					t2Player.transform.position = t2Player.GetComponent<FootballerAI>().defendPos;
				}
			}
				if (side == "Up") {
					if (lastPos.x > 0) {
						ball.transform.position = new Vector2 (12.15f, lastPos.y);
						t1Players [0].transform.position = new Vector2 (12.15f, lastPos.y);
					} else if (lastPos.x <= 0) {
						ball.transform.position = new Vector2 (-12.15f, lastPos.y);
						t1Players [0].transform.position = new Vector2 (-12.15f, lastPos.y);
					}

					ball.transform.parent = null;
					Destroy (ball.GetComponent<Rigidbody2D> ());
					ball.transform.parent = t1Players [0].transform;

					if (!Camera.main.GetComponent<OnePlayerManager> ().throwBall) { 
						ball.transform.localPosition = new Vector2 (0, 0.05f);
					} else {
						ball.transform.localPosition = new Vector2 (0, 0.03f);
					}

					if (lastPos.x < 0) {						
						t1Players [0].GetComponent<Footballer> ().zRot = 90;
						t1Players [0].transform.rotation = Quaternion.Euler (0, 0, 90);
						t1Players [1].transform.position = new Vector2 (-7.35f, lastPos.y);
						t1Players [2].transform.position = new Vector2 (-9.75f, lastPos.y - 2.4f);
					} else {
						t1Players [0].GetComponent<Footballer> ().zRot = 270;
						t1Players [0].transform.rotation = Quaternion.Euler (0, 0, 270);
						t1Players [1].transform.position = new Vector2 (7.35f, lastPos.y);
						t1Players [2].transform.position = new Vector2 (9.75f, lastPos.y - 2.4f);
					}


					// Only AI positions are used for Team2, since SpawnFootballers gives Team2
					// objects a FootballerAI but no Footballer.
					GameObject[] team2s = GameObject.FindGameObjectsWithTag ("Team2");
					foreach(GameObject sn in team2s){
						if (sn.name.Contains ("Footballer") || sn.name.Contains("Santra")) {
							sn.transform.position = sn.GetComponent<FootballerAI> ().defendPos;
						}
					}
					if(lastPos.x < 0){
						t2Players [0].transform.position = new Vector2(-6.15f,lastPos.y);
					}
					else{
						t2Players [0].transform.position = new Vector2 (6.15f, lastPos.y);
					}
				} else if (side == "Down") {
					if (lastPos.x > 0) {
						ball.transform.position = new Vector2 (12.15f, lastPos.y);
						t1Players [0].transform.position = new Vector2 (12.15f, lastPos.y);
					} else if (lastPos.x <= 0) {
						ball.transform.position = new Vector2 (-12.15f, lastPos.y);
						t1Players [0].transform.position = new Vector2 (-12.15f, lastPos.y);
					}

					ball.transform.parent = null;
					Destroy (ball.GetComponent<Rigidbody2D> ());
					ball.transform.parent = t1Players [0].transform;

					if (!Camera.main.GetComponent<OnePlayerManager> ().throwBall) { 
						ball.transform.localPosition = new Vector2 (0, 0.05f);
					} else {
						ball.transform.localPosition = new Vector2 (0, 0.03f);
					}

					if (lastPos.x < 0) {						
						t1Players [0].GetComponent<Footballer> ().zRot = 90;
						t1Players [0].transform.rotation = Quaternion.Euler (0, 0, 90);
						t1Players [1].transform.position = new Vector2 (-7.35f, lastPos.y);
						t1Players [2].transform.position = new Vector2 (-9.75f, lastPos.y - 2.4f);
					} else if (lastPos.x >= 0) {
						t1Players [0].GetComponent<Footballer> ().zRot = 270;
						t1Players [0].transform.rotation = Quaternion.Euler (0, 0, 270);
						t1Players [1].transform.position = new Vector2 (7.35f, lastPos.y);
						t1Players [2].transform.position = new Vector2 (9.75f, lastPos.y - 2.4f);

					}
					GameObject[] team2s = GameObject.FindGameObjectsWithTag ("Team2");
					foreach(GameObject sn in team2s){
						if (sn.name.Contains ("Footballer") || sn.name.Contains("Santra")) {
							sn.transform.position = sn.GetComponent<FootballerAI> ().defendPos;
						}
					}
					if(lastPos.x < 0){
						t2Players [0].transform.position = new Vector2(-6.15f,lastPos.y);
					}
					else{
						t2Players [0].transform.position = new Vector2 (6.15f, lastPos.y);
					}
				}
		}

	}

	/// <summary>
	/// Handles balls that go out over the ends. Team1 "Up" and Team2 "Down" raise showGout and put
	/// the ball on the other team's keeper. Team1 "Down" and Team2 "Up" raise showOut, push the
	/// teams into attack and defence positions, and move the closest player to a corner spot. Both
	/// paths set outBall, which pauses the clock.
	/// </summary>
	public void SetCornerFootballers(string side,string parentTag,List<GameObject> t1Players,List<GameObject> t2Players,Vector2 lastPos){
		ResetPhysic ();
		whistleAudio.PlayOneShot (whistleSound);
		// The ball is detached so that setting its position moves it on its own; its Rigidbody2D
		// is left in place here.
		ball.transform.parent = null;
		if (parentTag == "Team1") {

				if (side == "Up") {
					Camera.main.GetComponent<OnePlayerManager>().showGout = true;
					Camera.main.GetComponent<OnePlayerManager>().outBall = true;
					// SingleOrDefault returns null when no keeper has this exact name, which makes
					// the next line throw; it also throws if more than one matches. The "(Clone)"
					// suffix comes from Instantiate.
					GameObject t2goalkeeper = t2Players.Where(keeper => keeper.name == PlayerPrefs.GetString("team2") + "Goalkeeper(Clone)").SingleOrDefault();
					ball.transform.position = t2goalkeeper.transform.position;
				}
				else if(side == "Down"){
					Camera.main.GetComponent<OnePlayerManager>().showOut = true;
					Camera.main.GetComponent<OnePlayerManager>().outBall = true;
					foreach(GameObject sn in t1Players){
						if (sn.name.Contains ("Footballer") || sn.name.Contains("Santra")) {
							sn.transform.position = sn.GetComponent<FootballerAI> ().defendPos;
						}
					}
					foreach(GameObject sn in t2Players){
						if (sn.name.Contains ("Footballer") || sn.name.Contains("Santra")) {
							sn.transform.position = sn.GetComponent<FootballerAI> ().attackPos;
						}
					}


					if (lastPos.x < 0) {
						// Sorts by distance from this manager's transform and assigns a new list
						// to the local parameter only; the caller's list is unchanged. The nearest
						// player takes the corner at (-12, -17.15) with angle -75 on the left and
						// (12, -17.15) with 75 on the right.
						t2Players = t2Players.OrderBy(x => Vector2.Distance(transform.position, x.transform.position)).ToList();
						t2Players[0].transform.position = new Vector2 (-12.0f,-17.15f);
						ball.transform.position = new Vector2 (-12.0f,-17.15f);
						t2Players[0].transform.GetComponent<FootballerAI> ().angle = -75;
					} else if(lastPos.x >= 0) {
						t2Players = t2Players.OrderBy(x => Vector2.Distance(transform.position, x.transform.position)).ToList();
						t2Players[0].transform.position = new Vector2 (12.0f,-17.15f);
						t2Players[0].transform.GetComponent<FootballerAI> ().angle = 75;
						ball.transform.position = new Vector2 (12.0f,-17.15f);
					}
					t2Players[0].GetComponent<FootballerAI>().CornerBall();
				}
		}
		else if (parentTag == "Team2") {

				if (side == "Up") {
					Camera.main.GetComponent<OnePlayerManager>().showOut = true;
					Camera.main.GetComponent<OnePlayerManager>().outBall = true;
					foreach(GameObject sn in t1Players){
						if (sn.name.Contains ("Footballer") || sn.name.Contains("Santra")) {
							sn.transform.position = sn.GetComponent<FootballerAI> ().attackPos;
						}
					}
					foreach(GameObject sn in t2Players){
						if (sn.name.Contains ("Footballer") || sn.name.Contains("Santra")) {
							sn.transform.position = sn.GetComponent<FootballerAI> ().defendPos;
						}
					}
					// Team1's corner uses the opposite end, y = 17.15, and places the nearest
					// Team1 player on the ball without reparenting it or calling CornerBall.
					if (lastPos.x < 0) {
						t1Players = t1Players.OrderBy(x => Vector2.Distance(transform.position, x.transform.position)).ToList();
						ball.transform.position = new Vector2 (-12.0f,17.15f);
						t1Players[0].transform.position = new Vector2 (-12.0f,17.15f);
					} else if(lastPos.x >= 0) {
						t1Players = t1Players.OrderBy(x => Vector2.Distance(transform.position, x.transform.position)).ToList();
						ball.transform.position = new Vector2 (12.0f,17.15f);
						t1Players[0].transform.position = new Vector2 (12.0f,17.15f);
					}
				}
				else if(side == "Down"){
					Camera.main.GetComponent<OnePlayerManager>().showGout = true;
					Camera.main.GetComponent<OnePlayerManager>().outBall = true;
					// This branch matches the keeper by the team1 field, while the Team1 branch
					// matches by the team2 PlayerPrefs key.
					GameObject t1goalkeeper = t1Players.Where(keeper => keeper.name == team1 + "Goalkeeper(Clone)").SingleOrDefault();
					ball.transform.position = t1goalkeeper.transform.position;
				}

		} 

	}

	/// <summary>
	/// Example: 30 : 0 becomes 29 : 55, then 29 : 50, and so on down to 29 : 0, then 28 : 55.
	/// </summary>
	void SetTimer(){
		if (second == 0) {
			minute--;
			second = 55;
		} else {
			second -= 5;
		}

	}

	/// <summary>
	/// Freezes the players, plays the "Goal" animator state on the screen's first child, and stops
	/// the clock. ShowGoal then shows the score and performs the restart. Goal counters are updated
	/// outside this method.
	/// </summary>
	public void Goal(){
		ResetPhysic ();
		goalScreen.SetActive (true);
		goalScreen.transform.GetChild (0).GetComponent<Animator> ().Play ("Goal");
		StartCoroutine (ShowGoal ());
		gameStart = false;
	}

	/// <summary>
	/// Scans every GameObject by name and zeroes velocity, angular velocity and angular drag on any
	/// Rigidbody2D it finds. The ball is skipped while goal is true, so it keeps moving after a
	/// goal. Objects without a body, such as a carried ball whose body was destroyed, are skipped.
	/// </summary>
	void ResetPhysic(){
		GameObject[] allObjects = FindObjectsOfType<GameObject> ();
		foreach (GameObject f in allObjects) {
			if (f.name.Contains ("Footballer") || f.name.Contains ("Santra") || f.name.Contains("Goalkeeper") || f.name.Contains("Ball")) {
				if (f.GetComponent<Rigidbody2D> () != null) {
					if (f.name.Contains ("Ball")) {
						if (!goal) {
							f.GetComponent<Rigidbody2D> ().velocity = Vector2.zero;
							f.GetComponent<Rigidbody2D> ().angularVelocity = 0f;
							f.GetComponent<Rigidbody2D> ().angularDrag = 0f;
						}
					} else {
						f.GetComponent<Rigidbody2D> ().velocity = Vector2.zero;
						f.GetComponent<Rigidbody2D> ().angularVelocity = 0f;
						f.GetComponent<Rigidbody2D> ().angularDrag = 0f;
					}
				}
			}
		}
	}

	/// <summary>
	/// After 1 second, shows the match totals on the goal screen's second and third children. After
	/// 3.4 more seconds, sends every FootballerAI to its start position for santraPlayerName and
	/// hands the ball to that team's Santra object.
	/// </summary>
	IEnumerator ShowGoal(){
		whistleAudio.PlayOneShot (whistleSound);
		goalAudio.PlayOneShot (goalSound);
		yield return new WaitForSeconds (1);
		goalScreen.transform.GetChild (1).GetComponent<Text> ().enabled = true;
		goalScreen.transform.GetChild (1).GetComponent<Text> ().text = "" + (team1GoalSize + team1SecondGoalSize);
		goalScreen.transform.GetChild (2).GetComponent<Text> ().enabled = true;
		goalScreen.transform.GetChild (2).GetComponent<Text> ().text = "" + (team2GoalSize + team2SecondGoalSize);
		yield return new WaitForSeconds (3.4f);

		allFootballers = FindObjectsOfType<FootballerAI> ();

		foreach (FootballerAI x in allFootballers) {
			x.MoveStartPosition (santraPlayerName);
		}

		GameObject santraPlayer = GameObject.Find (santraPlayerName + "Santra");

		// A team1 restart is driven through the Footballer component with the AI off, and a team2
		// restart through FootballerAI.SantraStart. The ball is found again by the child name
		// "Ball", so the ball object must keep that name.
		if (santraPlayerName == team1) {

			santraPlayer.GetComponent<Footballer> ().zRot = 0;
			ball.transform.parent = santraPlayer.transform;
			Destroy (santraPlayer.transform.FindChild ("Ball").GetComponent<Rigidbody2D> ());
			santraPlayer.transform.FindChild ("Ball").transform.localPosition = new Vector2 (0, 0.1f);
			santraPlayer.GetComponent<Footballer> ().enabled = true;
			santraPlayer.GetComponent<Footballer> ().zRot = 0;
			santraPlayer.GetComponent<FootballerAI> ().enabled = false;
		} else if (santraPlayerName == team2) {
			santraPlayer.GetComponent<FootballerAI> ().angle = 0;
			ball.transform.parent = santraPlayer.transform;
			Destroy (santraPlayer.transform.FindChild ("Ball").GetComponent<Rigidbody2D> ());
			santraPlayer.transform.FindChild ("Ball").transform.localPosition = new Vector2 (0, 0.1f);

			santraPlayer.GetComponent<FootballerAI> ().SantraStart();
		}

		// Clears goal so ResetPhysic and the audio rule treat play as normal again, and re-enables
		// both goal colliders, which are switched off outside this class.
		goal = false;
		goalScreen.transform.GetChild (1).GetComponent<Text> ().enabled = false;
		goalScreen.transform.GetChild (2).GetComponent<Text> ().enabled = false;
		goalScreen.SetActive (false);
		GameObject.Find("Team1Goal").GetComponent<BoxCollider2D>().enabled = true;
		GameObject.Find("Team2Goal").GetComponent<BoxCollider2D>().enabled = true;
	}

	/// <summary>
	/// Team1 goes on layer 10 with both player-controlled and AI components, the AI side enabled
	/// except on the first outfielder. Team2 goes on layer 11 with AI components only. Outfielder i
	/// gets its spawn, santra, attack and defend positions from index i of the TeamPos arrays.
	/// </summary>
	void SpawnFootballers(){

		GameObject t1Goalkeeper = Instantiate (Resources.Load (team1 + "Goalkeeper"), TeamPos.pGoalkeeper, Quaternion.identity) as GameObject;
		t1Goalkeeper.tag = "Team1";
		t1Goalkeeper.layer = 10;
		t1Goalkeeper.AddComponent<Goalkeeper> ();
		t1Goalkeeper.AddComponent<GoalkeeperAI> ();
		t1Goalkeeper.GetComponent<Goalkeeper> ().enabled = false;
		t1Goalkeeper.GetComponent<GoalkeeperAI> ().enabled = true;
		t1Goalkeeper.AddComponent<AudioSource> ();
		while (t1FootballerSize < 10) {

			GameObject t1Footballer = Instantiate (Resources.Load (team1 + "Footballer", typeof(GameObject)), TeamPos.pSantra [t1FootballerSize], Quaternion.identity) as GameObject;
			t1Footballer.tag = "Team1";
			t1Footballer.layer = 10;
			t1Footballer.AddComponent<Footballer> ();
			t1Footballer.AddComponent<FootballerAI> ();
			t1Footballer.AddComponent<AudioSource> ();

			// The first Team1 outfielder becomes team1 + "Santra", keeps Footballer enabled and
			// receives the ball. It then loses the Rigidbody2D of its first child, which is moved
			// to (0.1, 0).
			if (t1FootballerSize == 0) {
				t1Footballer.name = team1 + "Santra";
				t1Footballer.GetComponent<FootballerAI> ().santraPos =  TeamPos.pSantra [t1FootballerSize];
				t1Footballer.GetComponent<FootballerAI> ().santraDefendPos =  TeamPos.pSantraDefend[t1FootballerSize];
				t1Footballer.GetComponent<FootballerAI> ().attackPos = TeamPos.pFootballerAttackPos [t1FootballerSize];
				t1Footballer.GetComponent<FootballerAI> ().defendPos = TeamPos.pFootballerDefendPos [t1FootballerSize];
				t1Footballer.GetComponent<FootballerAI>().enabled = false;
				ball.transform.parent = t1Footballer.transform;
				ball.transform.localPosition = new Vector2 (0, 0.05f);
				Destroy (t1Footballer.transform.GetChild (0).GetComponent<Rigidbody2D> ());
				t1Footballer.transform.GetChild (0).transform.localPosition = new Vector2 (0.1f, 0);
			} else {
				t1Footballer.GetComponent<Footballer> ().enabled = false;
				t1Footballer.GetComponent<FootballerAI> ().enabled = true;
				t1Footballer.GetComponent<FootballerAI> ().santraPos =  TeamPos.pSantra [t1FootballerSize];
				t1Footballer.GetComponent<FootballerAI> ().santraDefendPos =  TeamPos.pSantraDefend[t1FootballerSize];
				t1Footballer.GetComponent<FootballerAI> ().attackPos = TeamPos.pFootballerAttackPos [t1FootballerSize];
				t1Footballer.GetComponent<FootballerAI> ().defendPos = TeamPos.pFootballerDefendPos [t1FootballerSize];
			}

			t1FootballerSize++;
		}

		GameObject t2Goalkeeper = Instantiate (Resources.Load (team2 + "Goalkeeper"), TeamPos.cGoalkeeper, Quaternion.identity) as GameObject;
		t2Goalkeeper.tag = "Team2";
		t2Goalkeeper.layer = 11;
		t2Goalkeeper.AddComponent<GoalkeeperAI> ();
		t2Goalkeeper.GetComponent<GoalkeeperAI> ().enabled = true;
		t2Goalkeeper.AddComponent<AudioSource> ();
		while (t2FootballerSize < 10) {

			GameObject t2Footballer = (GameObject)Instantiate (Resources.Load (team2 + "Footballer", typeof(GameObject)), TeamPos.cSantraDefend [t2FootballerSize], Quaternion.identity);
			t2Footballer.tag = "Team2";
			t2Footballer.layer = 11;
			t2Footballer.AddComponent<AudioSource> ();
			t2Footballer.AddComponent<FootballerAI> ();
			t2Footballer.GetComponent<FootballerAI> ().santraPos = TeamPos.cSantra [t2FootballerSize];
			t2Footballer.GetComponent<FootballerAI> ().santraDefendPos =  TeamPos.cSantraDefend[t2FootballerSize];
			t2Footballer.GetComponent<FootballerAI> ().attackPos = TeamPos.cFootballerAttackPos [t2FootballerSize];
			t2Footballer.GetComponent<FootballerAI> ().defendPos = TeamPos.cFootballerDefendPos [t2FootballerSize];

			// Only the first Team2 outfielder is renamed; the others keep their "(Clone)" names,
			// which still contain "Footballer".
			if (t2FootballerSize == 0) {
				t2Footballer.name = team2 + "Santra";
			}

			t2FootballerSize++;
		}
	}

	/// <summary>
	/// Prepares the second-half kick-off. The Team1 loop first parents the ball to Team1's Santra,
	/// but the Team2 loop runs afterwards and reparents it to Team2's Santra, which then calls
	/// SantraStart. Team1 players go to santraDefendPos and Team2 players to santraPos.
	/// </summary>
	void ResetFootballers(){
		ResetPhysic ();
		GameObject[] team1s = GameObject.FindGameObjectsWithTag ("Team1");
		foreach(GameObject sn in team1s){
			// Any Team1 object whose name has neither "Goalkeeper" nor "Santra" falls to the last
			// branch and must carry both Footballer and FootballerAI.
			if (sn.name.Contains ("Goalkeeper")) {
				if (sn.GetComponent<Goalkeeper> ().enabled) {
					sn.GetComponent<Goalkeeper> ().enabled = false;
				}
				sn.GetComponent<GoalkeeperAI> ().enabled = true;
				sn.transform.position = sn.GetComponent<GoalkeeperAI> ().startPos;
			} else if (sn.name.Contains ("Santra")) {
				if (sn.GetComponent<Footballer> ().enabled) {
					sn.GetComponent<Footballer> ().enabled = false;
				}
				sn.GetComponent<FootballerAI> ().enabled = true;
				sn.transform.position = sn.GetComponent<FootballerAI> ().santraDefendPos;
				ball.transform.parent = sn.transform;
				ball.transform.localPosition = new Vector2 (0, 0.05f);
				sn.GetComponent<FootballerAI> ().enabled = false;
				sn.GetComponent<Footballer> ().enabled = true;
			} else {
				if (sn.GetComponent<Footballer> ().enabled) {
					sn.GetComponent<Footballer> ().enabled = false;
				}
				sn.GetComponent<FootballerAI> ().enabled = true;
				sn.transform.position = sn.GetComponent<FootballerAI> ().santraDefendPos;
			}
		}

		GameObject[] team2s = GameObject.FindGameObjectsWithTag ("Team2");
		foreach(GameObject sn in team2s){
			if (sn.name.Contains ("Goalkeeper")) {
				sn.GetComponent<GoalkeeperAI> ().enabled = true;
				sn.transform.position = sn.GetComponent<GoalkeeperAI> ().startPos;
			} else if (sn.name.Contains ("Santra")) {
				sn.GetComponent<FootballerAI> ().enabled = true;
				sn.transform.position = sn.GetComponent<FootballerAI> ().santraPos;
				ball.transform.parent = sn.transform;
				ball.transform.localPosition = new Vector2 (0, 0.05f);
				sn.GetComponent<FootballerAI> ().SantraStart();
			} else {
				sn.GetComponent<FootballerAI> ().enabled = true;
				sn.transform.position = sn.GetComponent<FootballerAI> ().santraPos;
			}
		}
	}

    /// <summary>
    /// Abandoning the match clears the running tournament's flag. timeScale is global, so it is
    /// restored before loading the Menu, or the Menu would open still frozen.
    /// </summary>
    public void YesBtn(){
        if(PlayerPrefs.GetInt("WC") == 1 && PlayerPrefs.GetInt("gameMod") == 0)
        {
            PlayerPrefs.SetInt("WC", 0);
            PlayerPrefs.Save();
        }
        else if(PlayerPrefs.GetInt("CL") == 1 && PlayerPrefs.GetInt("gameMod") == 1)
        {
            PlayerPrefs.SetInt("CL", 0);
            PlayerPrefs.Save();
        }

        Time.timeScale = 1;
        SceneManager.LoadScene("Menu");
    }

    /// <summary>
    /// Closes the exit dialog and resumes time, which also lets paused coroutine waits continue.
    /// </summary>
    public void NoBtn()
    {
        Time.timeScale = 1;
        exitDialog.SetActive(false);
    }
}
