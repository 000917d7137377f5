/*
 * Runs the ball in a 2D football match, driven by flags on the OnePlayerManager found on the main
 * camera. A player carries the ball by being its parent, and each frame the ball copies that
 * holder's tag. While play runs, a 1.3 second timer picks the nearest player of the side without
 * the ball: SelectPlayer switches a Team1 object to its Footballer or Goalkeeper component, and
 * SelectCPlayer calls FootballerAI.CatchBall on the nearest Team2 footballer. CheckPosition spots
 * the ball leaving the field and hands the restart to the manager. OnTriggerEnter2D scores goals
 * using the last holder's tag, and the kick methods push the Rigidbody2D.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class Ball : MonoBehaviour
{
    /// <summary>
    /// Rebuilt on each SelectPlayer call from every object whose name starts with opManager.team1,
    /// then sorted by distance to the ball, nearest first.
    /// </summary>
    public List<GameObject> team1Players;
    public List<GameObject> team2Players;
    /// <summary>
    /// The last pick of SelectPlayer; the next call first turns its Footballer or Goalkeeper
    /// component off, then chooses again.
    /// </summary>
    public GameObject closestPlayer;
    /// <summary>
    /// The last pick of SelectCPlayer; nothing here resets it before the next pick.
    /// </summary>
    public GameObject closestCPlayer;

    /// <summary>
    /// Entries are removed by CheckObj and counted per team by WhichTagSize, and Update keeps the
    /// list sorted by tag name.
    /// </summary>
    public List<GameObject> followers;

    OnePlayerManager opManager;

    /// <summary>
    /// Seconds until the next nearest-player selection; it is set back to 1.3 after each selection
    /// and on every frame that play is halted.
    /// </summary>
    public float timer;
    public float mag;
    public string ownerTag;
    /// <summary>
    /// Set by LongShoot; while it is set and the ball is fast, the ball's collider stays off. It is
    /// cleared when the ball slows down or a player takes it.
    /// </summary>
    public bool longShoot;

    private float yPos;
    /// <summary>
    /// A snapshot of the Team2-tagged objects taken once in Start; objects tagged later are not in
    /// it.
    /// </summary>
    private GameObject[] t2FP;
    private RaycastHit2D hit;
    // Start is called before the first frame update
    void Start()
    {
        // The lists are created here because Update reads followers.Count from the first frame.
        team1Players = new List<GameObject>();
        team2Players = new List<GameObject>();
        followers = new List<GameObject>();

        timer = 1.3f;

        t2FP = GameObject.FindGameObjectsWithTag("Team2");
        // OnePlayerManager must be on the main camera, since Update and CheckPosition read and
        // write its flags every frame.
        opManager = Camera.main.GetComponent<OnePlayerManager>();
    }

    // Update is called once per frame
    void Update()
    {
        // Selection runs only when no goal, out, goal-kick, throw-in, half-time or time-up state
        // is active; otherwise the else branch keeps the timer full, so the countdown restarts
        // from 1.3 after a stoppage.
        if(!opManager.goal && !opManager.showOut && !opManager.showGout && !opManager.showThrowIn && !opManager.timeUp && !opManager.halfTime)
        {
            if(this.transform.parent != null)
            {
                // With Team1 on the ball, the nearest Team2 player reacts every 1.3 seconds. When
                // the holder's name contains "Goalkeeper" the timer is frozen and no one is
                // chosen.
                if(this.transform.parent.tag == "Team1" && opManager.gameStart)
                {
                        if(!this.transform.parent.name.Contains("Goalkeeper"))
                        {
                            if (timer > 0)
                            {
                                timer -= Time.deltaTime;
                            }
                            else
                            {
                                SelectCPlayer();
                                timer = 1.3f;
                            }
                        }
                        // Copying the holder's tag lets CheckPosition and OnTriggerEnter2D know
                        // who touched the ball last after it is released. A held ball also ends
                        // any long shot.
                        this.transform.tag = this.transform.parent.tag;
                        ownerTag = this.transform.parent.tag;
                        longShoot = false;
                }
                else if(this.transform.parent.tag == "Team2" && opManager.gameStart)
                {
                        if (!this.transform.parent.name.Contains("Goalkeeper"))
                        {
                            if (timer > 0)
                            {
                                timer -= Time.deltaTime;
                            }
                            else
                            {
                                SelectPlayer();
                                timer = 1.3f;
                            }
                        }
                        else
                        {
                            // While the Team2 goalkeeper holds the ball, every Footballer
                            // component in the scene is switched off each frame. FixedUpdate turns
                            // one back on only for a Team1 holder.
                            Footballer[] t1footballers = FindObjectsOfType<Footballer>();
                            foreach(Footballer t1Fb in t1footballers)
                            {
                                if(t1Fb.enabled == true)
                                {
                                    t1Fb.enabled = false;
                                }
                            }
                        }

                        this.transform.tag = this.transform.parent.tag;
                        ownerTag = this.transform.parent.tag;
                        longShoot = false;
                }
            }
            else
            {
                // With a loose ball both sides pick their nearest player every 1.3 seconds; at 60
                // frames per second that is about 78 frames of Time.deltaTime (about 0.0167 each).
                if(timer > 0)
                {
                    timer -= Time.deltaTime;
                }
                else
                {
                    SelectPlayer();
                    SelectCPlayer();
                    timer = 1.3f;
                }
                // Only ownerTag is cleared; transform.tag keeps the last holder's tag for goal and
                // restart decisions.
                ownerTag = string.Empty;
            }
        }
        else
        {
            timer = 1.3f;
        }

        // Skipped while a goal, throw or out is already being handled, so that a ball lying
        // outside the lines does not start CheckPosition again every frame.
        if (!opManager.goal && !opManager.throwBall && !opManager.outBall)
        {
            CheckPosition();
            if (this.transform.parent != null)
            {
                // While the ball is carried, collisions between its CircleCollider2D and the
                // BoxCollider2D of each Team2 object are ignored, skipping names containing "Goal"
                // or "Ball". When the ball is loose they are turned back on, so each remaining
                // object needs a BoxCollider2D.
                foreach (GameObject tFP in t2FP)
                {
                    if (!tFP.name.Contains("Goal") && !tFP.name.Contains("Ball"))
                    {
                        Physics2D.IgnoreCollision(this.GetComponent<CircleCollider2D>(), tFP.GetComponent<BoxCollider2D>(), true);
                    }
                }
            }
            else
            {
                foreach (GameObject tFP in t2FP)
                {
                    if (!tFP.name.Contains("Goal") && !tFP.name.Contains("Ball"))
                    {
                        Physics2D.IgnoreCollision(this.GetComponent<CircleCollider2D>(), tFP.GetComponent<BoxCollider2D>(), false);
                    }
                }
            }
        }

        // The Rigidbody2D may be missing (ResetBall adds one when it is absent), so it is checked
        // first. For example, a velocity of (3, 1) has magnitude about 3.16, so the collider stays
        // off; once the speed drops to 3 or below, the collider returns and the flag clears.
        if(longShoot && this.GetComponent<Rigidbody2D>() != null)
        {
            if(this.GetComponent<Rigidbody2D>().velocity.magnitude > 3)
            {
                this.GetComponent<CircleCollider2D>().enabled = false;
            }
            else
            {
                this.GetComponent<CircleCollider2D>().enabled = true;
                longShoot = false;
            }
        }

        if(followers.Count > 0)
        {
            // OrderBy is stable and builds a new list, so followers with equal tags keep their
            // order.
            followers = followers.OrderBy(x => x.tag).ToList();
        }
    }

    /// <summary>
    /// Removing an object that is not in the list does nothing.
    /// </summary>
    public void CheckObj(GameObject otherObj)
    {
        if (followers.Contains(otherObj))
        {
            followers.Remove(otherObj);
        }
    }

    /// <summary>
    /// Counts the followers whose current tag matches, by walking the active scene objects with
    /// that tag, so an object listed twice counts once. Any tag other than Team1 or Team2 gives 0.
    /// </summary>
    public int WhichTagSize(string tag)
    {
        int size = 0;
        if(tag == "Team1")
        {
            GameObject[] t1fb = GameObject.FindGameObjectsWithTag("Team1");
            foreach(GameObject t1Fb in t1fb)
            {
                if(followers.Contains(t1Fb))
                {
                    size++;
                }
            }
        }
        else if(tag == "Team2")
        {
            GameObject[] t2fb = GameObject.FindGameObjectsWithTag("Team2");
            foreach (GameObject t2Fb in t2fb)
            {
                if (followers.Contains(t2Fb))
                {
                    size++;
                }
            }
        }

        return size;
    }

    /// <summary>
    /// Takes the ball off its holder, untags it and returns it to the centre at (0, 0).
    /// </summary>
    public void ResetBall()
    {
        transform.parent = null;
        this.transform.tag = "Untagged";
        this.transform.position = new Vector2(0, 0);
        this.transform.rotation = Quaternion.Euler(0, 0, 0);

        // Only a newly added body gets zero gravity, zero velocity and zero angular drag; an
        // existing body keeps its current velocity.
        if(this.GetComponent<Rigidbody2D>() == null)
        {
            this.gameObject.AddComponent<Rigidbody2D>();
            this.GetComponent<Rigidbody2D>().gravityScale = 0;
            this.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
            this.GetComponent<Rigidbody2D>().angularDrag = 0;
        }
        
        this.GetComponent<Animator>().Play("BallIdle");
    }

    /// <summary>
    /// An x beyond ±12 counts as a throw-in, and a y beyond ±17.5 goes to SetCornerFootballers. The
    /// x test comes first, so the ball at (12.3, 18) is handled as a throw-in on the "Up" side.
    /// </summary>
    void CheckPosition()
    {
        if (this.transform.position.x <= -12 || this.transform.position.x >= 12)
        {
            this.GetComponent<Animator>().Play("BallIdle");
            string whichSide;
            string curTag = this.transform.tag;

            // Setting throwBall makes Update skip this check on the next frames; the corner branch
            // below does not set these two flags here.
            opManager.showThrowIn = true;
            opManager.throwBall = true;

            if (this.transform.position.y >= 0)
            {
                whichSide = "Up";
            }
            else
            {
                whichSide = "Down";
            }

            List<GameObject> team1 = new List<GameObject>();
            List<GameObject> team2 = new List<GameObject>();

            // Both team lists are built by name prefix from every active GameObject, then the
            // goalkeepers are removed.
            GameObject[] total = FindObjectsOfType(typeof(GameObject)) as GameObject[];

            foreach (GameObject gm in total)
            {
                if (gm.transform.name.StartsWith(opManager.team1))
                {
                    team1.Add(gm);
                }
            }

            // The Team1 keeper's name comes from the PlayerPrefs key matching gameMod 0 or 1; for
            // any other mode it stays in the list. SingleOrDefault throws if two objects match.
            if (PlayerPrefs.GetInt("gameMod") == 0)
            {
                GameObject t1Keeper = team1.Where(t1goalkeeper => t1goalkeeper.name == PlayerPrefs.GetString("WCteam1") + "Goalkeeper").SingleOrDefault();
                if (t1Keeper != null)
                {
                    team1.Remove(t1Keeper);
                }
            }
            else if (PlayerPrefs.GetInt("gameMod") == 1)
            {
                GameObject t1Keeper = team1.Where(t1goalkeeper => t1goalkeeper.name == PlayerPrefs.GetString("CLteam1") + "Goalkeeper").SingleOrDefault();
                if (t1Keeper != null)
                {
                    team1.Remove(t1Keeper);
                }
            }

            foreach (GameObject gm in total)
            {
                if (gm.transform.name.StartsWith(opManager.team2))
                {
                    team2.Add(gm);
                }
            }

            GameObject t2Keeper = team2.Where(t2goalkeeper => t2goalkeeper.name == PlayerPrefs.GetString("team2") + "Goalkeeper").SingleOrDefault();
            if (t2Keeper != null)
            {
                team2.Remove(t2Keeper);
            }

            // Passes the side, the last holder's tag, both outfield lists and the ball's position
            // so the manager can place players for the throw-in.
            opManager.SetThrowFootballers(whichSide, curTag, team1, team2, transform.position);
            opManager.HideFootballers();
        }
        else if(this.transform.position.y <= -17.5f || this.transform.position.y >= 17.5f)
        {
            this.GetComponent<Animator>().Play("BallIdle");
            string whichSide;
            string curTag = this.transform.tag;

            if (this.transform.position.y >= 0)
            {
                whichSide = "Up";
            }
            else
            {
                whichSide = "Down";
            }

            List<GameObject> team1 = new List<GameObject>();
            List<GameObject> team2 = new List<GameObject>();

            GameObject[] total = FindObjectsOfType(typeof(GameObject)) as GameObject[];

            foreach (GameObject gm in total)
            {
                if (gm.transform.name.StartsWith(opManager.team1))
                {
                    team1.Add(gm);
                }
            }

            if (PlayerPrefs.GetInt("gameMod") == 0)
            {
                GameObject t1Keeper = team1.Where(t1goalkeeper => t1goalkeeper.name == PlayerPrefs.GetString("WCteam1") + "Goalkeeper").SingleOrDefault();
                if (t1Keeper != null)
                {
                    team1.Remove(t1Keeper);
                }
            }
            else if (PlayerPrefs.GetInt("gameMod") == 1)
            {
                GameObject t1Keeper = team1.Where(t1goalkeeper => t1goalkeeper.name == PlayerPrefs.GetString("CLteam1") + "Goalkeeper").SingleOrDefault();
                if (t1Keeper != null)
                {
                    team1.Remove(t1Keeper);
                }
            }

            foreach (GameObject gm in total)
            {
                if (gm.transform.name.StartsWith(opManager.team2))
                {
                    team2.Add(gm);
                }
            }

            GameObject t2Keeper = team2.Where(t2goalkeeper => t2goalkeeper.name == PlayerPrefs.GetString("team2") + "Goalkeeper").SingleOrDefault();
            if (t2Keeper != null)
            {
                team2.Remove(t2Keeper);
            }

            opManager.SetCornerFootballers(whichSide, curTag, team1, team2, transform.position);
            opManager.HideFootballers();
        }
    }

    /// <summary>
    /// On every physics step while a Team1 player holds the ball, that holder's Footballer or
    /// Goalkeeper component is switched back on, undoing the disabling done by Update or
    /// SelectPlayer.
    /// </summary>
    private void FixedUpdate()
    {
        if(this.transform.parent != null && this.transform.parent.tag == "Team1")
        {
            if(this.transform.parent.name.Contains("Footballer"))
            {
                this.transform.parent.GetComponent<Footballer>().enabled = true;
            }
            else if(this.transform.parent.name.Contains("Goalkeeper"))
            {
                this.transform.parent.GetComponent<Goalkeeper>().enabled = true;
            }
        }
    }

    /// <summary>
    /// Picks the active object named with the Team1 prefix that is nearest the ball; for example,
    /// at distances 2.5, 1.1 and 4 the 1.1 one wins. team1Players[0] throws if no object matches.
    /// </summary>
    void SelectPlayer()
    {
        team1Players.Clear();

        if (closestPlayer != null)
        {
            if(closestPlayer.name.Contains("Footballer") || closestPlayer.name.Contains("Santra"))
            {
                closestPlayer.GetComponent<Footballer>().enabled = false;
            }
            else if(closestPlayer.name.Contains("Goalkeeper"))
            {
                closestPlayer.GetComponent<Goalkeeper>().enabled = false;
            }
        }

        GameObject[] total = FindObjectsOfType(typeof(GameObject)) as GameObject[];
        
        foreach(GameObject gm in total)
        {
            if (gm.transform.name.StartsWith(opManager.team1))
            {
                team1Players.Add(gm);
            }
        }

        team1Players = team1Players.OrderBy(x => Vector2.Distance(this.transform.position, x.transform.position)).ToList();

        closestPlayer = team1Players[0];
        // Names containing "Footballer" or "Santra" switch from FootballerAI to Footballer. A
        // goalkeeper switches only when its GoalkeeperAI is in neither catchBall nor longCatch.
        if (closestPlayer.name.Contains("Footballer") || closestPlayer.name.Contains("Santra"))
        {
            closestPlayer.GetComponent<Footballer>().enabled = true;
            closestPlayer.GetComponent<FootballerAI>().enabled = false;
        }
        else if(closestPlayer.name.Contains("Goalkeeper"))
        {
            if(closestPlayer.GetComponent<GoalkeeperAI>().catchBall == false && closestPlayer.GetComponent<GoalkeeperAI>().longCatch == false)
            {
                closestPlayer.GetComponent<GoalkeeperAI>().enabled = false;
                closestPlayer.GetComponent<Goalkeeper>().enabled = true;
            }
        }
    }

    /// <summary>
    /// Same nearest search for the Team2 prefix, but only a footballer is told to chase the ball; a
    /// nearest goalkeeper gets no call.
    /// </summary>
    void SelectCPlayer()
    {
        team2Players.Clear();

        GameObject[] total = FindObjectsOfType(typeof(GameObject)) as GameObject[];

        foreach (GameObject gm in total)
        {
            if (gm.transform.name.StartsWith(opManager.team2))
            {
                team2Players.Add(gm);
            }
        }
        
        team2Players = team2Players.OrderBy(x => Vector2.Distance(this.transform.position, x.transform.position)).ToList();

        closestCPlayer = team2Players[0];
        if (closestCPlayer.name.Contains("Footballer"))
        {
            closestCPlayer.GetComponent<FootballerAI>().CatchBall(0);
        }
    }

    /// <summary>
    /// Each kick normalizes the direction, so only its heading counts. Force is 420 here, 320 for
    /// ShootPas, 400 for LongShoot, 80 for FallShoot, 200 for ThrowShoot and 500 for CornerShoot,
    /// all applied at the ball's own centre. A zero direction normalizes to zero and adds no force.
    /// </summary>
    public void Shoot(Vector2 direction)
    {
        this.GetComponent<Animator>().Play("BallShootPas");
        this.GetComponent<Rigidbody2D>().AddForceAtPosition(direction.normalized * 420.0f, this.transform.position);
    }

    public void ShootPas(Vector2 direction)
    {
        this.GetComponent<Animator>().Play("BallShoot");
        this.GetComponent<Rigidbody2D>().AddForceAtPosition(direction.normalized * 320.0f, this.transform.position);
    }

    public void LongShoot(Vector2 direction)
    {
        this.GetComponent<Animator>().Play("BallLongShoot");
        this.GetComponent<Rigidbody2D>().AddForceAtPosition(direction.normalized * 400.0f, this.transform.position);
        // Turns on the long-shot handling in Update, which keeps the collider off while the speed
        // stays above 3.
        longShoot = true;
    }

    public void FallShoot(Vector2 direction)
    {
        this.GetComponent<Animator>().Play("BallIdle");
        this.GetComponent<Rigidbody2D>().AddForceAtPosition(direction.normalized * 80.0f, this.transform.position);
    }

    public void ThrowShoot(Vector2 direction)
    {
        this.GetComponent<Animator>().Play("BallIdle");
        this.GetComponent<Rigidbody2D>().AddForceAtPosition(direction.normalized * 200, this.transform.position);
    }

    public void CornerShoot(Vector2 direction)
    {
        this.GetComponent<Animator>().Play("BallLongShoot");
        this.GetComponent<Rigidbody2D>().AddForceAtPosition(direction.normalized * 500, this.transform.position);
    }

    /// <summary>
    /// Only the objects named "Team1Goal" and "Team2Goal" count. The goal == false test stops a
    /// second count before the manager clears it, and the goal's collider is switched off as well.
    /// </summary>
    void OnTriggerEnter2D(Collider2D trig2D)
    {
        if (trig2D.gameObject.name == "Team1Goal" || trig2D.gameObject.name == "Team2Goal")
        {
            // Birinci bölüm golü
            if (opManager.whichHalf == 0 && opManager.goal == false)
            {
                // The ball's tag is the last holder. Entering your own side's goal credits the
                // other side, and entering the other goal credits the holder. The team that
                // concedes gets santraPlayerName. For example, a ball tagged Team2 entering
                // Team1Goal adds one to team2GoalSize and sets santraPlayerName to team1.
                if (this.transform.tag == "Team1" && trig2D.gameObject.name == this.transform.tag + "Goal")
                {
                    opManager.team2GoalSize += 1;
                    opManager.santraPlayerName = opManager.team1;
                }
                else if (this.transform.tag == "Team1" && trig2D.gameObject.name != this.transform.tag + "Goal")
                {
                    opManager.team1GoalSize += 1;
                    opManager.santraPlayerName = opManager.team2;
                }
                else if (this.transform.tag == "Team2" && trig2D.gameObject.name == this.transform.tag + "Goal")
                {
                    opManager.team1GoalSize += 1;
                    opManager.santraPlayerName = opManager.team2;
                }
                else if (this.transform.tag == "Team2" && trig2D.gameObject.name != this.transform.tag + "Goal")
                {
                    opManager.team2GoalSize += 1;
                    opManager.santraPlayerName = opManager.team1;
                }

                // An untagged ball matches none of the branches above, so no score changes, yet
                // the goal state and the collider change still happen.
                trig2D.GetComponent<BoxCollider2D>().enabled = false;
                opManager.goal = true;

                opManager.Goal();

                if (this.GetComponent<Rigidbody2D>() != null)
                {
                    // A drag of 10 slows the ball quickly inside the net.
                    this.GetComponent<Rigidbody2D>().drag = 10;
                }
                this.GetComponent<Animator>().Play("BallIdle");
            }
            // İkinci bölüm golü
            else if (opManager.whichHalf == 1 && opManager.goal == false)
            {
                // Same rules as the first half, but the counts go to the second-half tallies.
                if (this.transform.tag == "Team1" && trig2D.gameObject.name == this.transform.tag + "Goal")
                {
                    opManager.team2SecondGoalSize += 1;
                    opManager.santraPlayerName = opManager.team1;
                }
                else if (this.transform.tag == "Team1" && trig2D.gameObject.name != this.transform.tag + "Goal")
                {
                    opManager.team1SecondGoalSize += 1;
                    opManager.santraPlayerName = opManager.team2;
                }
                else if (this.transform.tag == "Team2" && trig2D.gameObject.name == this.transform.tag + "Goal")
                {
                    opManager.team1SecondGoalSize += 1;
                    opManager.santraPlayerName = opManager.team2;
                }
                else if (this.transform.tag == "Team2" && trig2D.gameObject.name != this.transform.tag + "Goal")
                {
                    opManager.team2SecondGoalSize += 1;
                    opManager.santraPlayerName = opManager.team1;
                }

                opManager.goal = true;
                trig2D.GetComponent<BoxCollider2D>().enabled = false;

                if (this.GetComponent<Rigidbody2D>() != null)
                {
                    this.GetComponent<Rigidbody2D>().drag = 10;
                }
                opManager.Goal();

                this.GetComponent<Animator>().Play("BallIdle");
            }
            
        }
    }
}
