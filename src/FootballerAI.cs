/*
 * Drives a computer-controlled footballer in a 2D match. Each frame it chooses between chasing the
 * ball, moving to an attack or defend spot, passing, shooting or sliding, based on which team
 * holds the ball and where that is on the y axis. Possession means the Ball object is parented
 * under a player. Releasing it means adding a Rigidbody2D, calling a Ball launch method and
 * clearing the parent. Timed states (shoot, slide, fall, block, turn, follow) are set by a method
 * and cleared by a coroutine, and Update skips decisions while fall, block or the
 * OnePlayerManager's goal, throw-in, out-ball, half-time or time-up flags are set. A Team1 player
 * hands itself to Footballer control whenever it holds the ball.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public class FootballerAI : MonoBehaviour {
    /// <summary>
    /// Cached in OnEnable. Update writes the velocity field into it every frame.
    /// </summary>
    Rigidbody2D rig2D;
    public GameObject ball;
    public GameObject enemyGoal;
    public GameObject childBall;

    public GameObject rayStartPos;

    /// <summary>
    /// Team2 outfield players (names without Ball or Goalkeeper), rebuilt and sorted by distance
    /// from this player each time a pass is rolled.
    /// </summary>
    List<GameObject> t2L;
    /// <summary>
    /// Kickoff spots used by MoveStartPosition: santraPos for players whose name contains the given
    /// string, santraDefendPos for the rest.
    /// </summary>
    public Vector3 santraPos, santraDefendPos;
    public Vector3 attackPos;
    public Vector3 defendPos;
    /// <summary>
    /// Copied into the rigidbody at the start of every Update, so forces added in an earlier frame
    /// don't carry over. Within this class only Slide sets it non-zero, and StopSlide, FallAI and
    /// FallBlockAI zero it.
    /// </summary>
    public Vector2 velocity;
    /// <summary>
    /// angle is the last facing in degrees as Atan2 returns it (-180..180, often rounded to 45°
    /// steps). oldAngle saves it across slides and blocks. dist is the distance to the ball
    /// carrier, refreshed only while the ball has a parent. time adds up seconds spent close to
    /// that carrier.
    /// </summary>
    public float dist, angle, oldAngle, time;
    public float distanceGoal;
    /// <summary>
    /// Seconds left before the next pass roll; set back to 0.7 after every roll.
    /// </summary>
    public float timerPass;
    public float speed;
    
    Animator animator;

    /// <summary>
    /// follow, shoot, turn, slide, fall and block each mark a timed action and are cleared by their
    /// coroutine; haveBall mirrors whether a Ball child exists.
    /// </summary>
    public bool follow,haveBall, shoot, turn, fall, slide,block;
    /// <summary>
    /// Layer name for CheckShoot's linecasts, chosen in Start from the team tag.
    /// </summary>
    public string enemyLayer;
    public string throwSide;
    public AudioClip throwSound,slideSound,shootSound;
    AudioSource audioS;
    /// <summary>
    /// Result of the forward linecast made each Update; Attack reads it to decide whether to shoot.
    /// </summary>
    RaycastHit2D hit2D;
    OnePlayerManager opManager;
    /// <summary>
    /// Runs before Start, so rig2D is ready when Start resets its velocity. The Selected child is
    /// hidden each time the component is enabled.
    /// </summary>
    void OnEnable()
    {
        opManager = Camera.main.GetComponent<OnePlayerManager>();
        rig2D = GetComponent<Rigidbody2D>();
        transform.FindChild("Selected").gameObject.SetActive(false);
    }
    // Use this for initialization
    void Start () {
        // Found by name; every later distance and direction check reads this object.
        ball = GameObject.Find("Ball");
        rig2D.velocity = new Vector2(0, 0);
        velocity = rig2D.velocity;
        
        animator = GetComponent<Animator>();

        // The tag decides the opponent goal, the layer scanned by CheckShoot and the speed: Team1
        // uses a fixed 110, Team2 takes it from GetSpeed. The facing set here is replaced below by
        // the ball-facing rotation.
        if(transform.tag=="Team1")
        {
            enemyGoal = GameObject.Find("Team2Goal");
            enemyLayer = "Team2";
            transform.rotation = Quaternion.Euler(0f, 0f, 0f);
            speed = 110f;
        }
        else if(transform.tag=="Team2")
        {
            enemyGoal = GameObject.Find("Team1Goal");
            enemyLayer = "Team1";
            transform.rotation = Quaternion.Euler(0f, 0f, 180f);
            GetSpeed();
        }
        time = 0;
        // Clips are loaded by name from a Resources folder and played with PlayOneShot, so
        // overlapping sounds don't cut each other off.
        throwSound = Resources.Load<AudioClip>("Throw");
        slideSound = Resources.Load<AudioClip>("Slide");
        shootSound = Resources.Load<AudioClip>("Shoot");
        audioS = GetComponent<AudioSource>();
        audioS.playOnAwake = false;
        timerPass = 0.7f;

        // Faces the ball in 45° steps. For a ball offset of (3, 1), Atan2 gives about 18.4°, and
        // 18.4/45 rounds to 0, so angle is 0 and the rotation is -90°, turning local up to +x. The
        // 90 is subtracted because the player is pushed along its local up axis, which points at
        // +90° when unrotated.
        Vector3 diff = ball.transform.position - transform.position;
        angle = (Mathf.Atan2(diff.y, diff.x) * Mathf.Rad2Deg);
        angle = Mathf.Round(angle / 45f) * 45f;
        transform.rotation = Quaternion.AngleAxis(angle - 90, Vector3.forward);

        // A player that already holds the ball before kickoff is put on a fixed kickoff spot and
        // turned to 225°.
        if(transform.FindChild("Ball")!=null && !opManager.gameStart)
        {
            transform.position = new Vector2(-0.326f, 0.31f);
            transform.rotation = Quaternion.Euler(0f, 0f, 225f);
        }
        // Makes sure a RayStart child sits 0.2 units ahead along local up; the forward linecast in
        // Update starts there.
        if(transform.FindChild("RayStart")==null)
        {
            rayStartPos = new GameObject("RayStart");
            rayStartPos.transform.localScale = new Vector2(1, 1);
            rayStartPos.transform.parent = gameObject.transform;
            rayStartPos.transform.localPosition = new Vector2(0f, 0.2f);
        }
        else
        {
            rayStartPos = transform.Find("RayStart").gameObject;
        }
        
    }
    /// <summary>
    /// Team2 speed grows with the match number of the current mode. With gameMod 0 and
    /// WCmatchNumber 5 it is 120 + 14 = 134; with gameMod 1 and CLmatchNumber 5 it is 120 + 12 =
    /// 132. Missing keys read as 0, giving 120, and any other gameMod leaves speed unchanged.
    /// </summary>
    void GetSpeed()
    {
        if (PlayerPrefs.GetInt("gameMod") == 0)
        {
            speed =  120f + (PlayerPrefs.GetInt("WCmatchNumber") * 2.8f);
        }
        else if (PlayerPrefs.GetInt("gameMod") == 1)
        {
            speed = 120f + (PlayerPrefs.GetInt("CLmatchNumber") * 2.4f);
        }
    }

	// Update is called once per frame
	void Update () {
        // Starting from the stored velocity each frame means only forces added later in this frame
        // act on top of it.
        rig2D.velocity = velocity;

        // The linecast runs from RayStart toward a point derived from 6 units ahead along local
        // up, and its hit is kept for Attack.
        Vector2 rayPos = transform.position + (transform.up * 6f);

        Vector2 rayFinishPos = Quaternion.AngleAxis(15, transform.up) * rayPos;

       
        Debug.DrawLine(rayStartPos.transform.position,rayFinishPos);
        hit2D = Physics2D.Linecast(rayStartPos.transform.position, rayFinishPos);

        // Possession is detected by a child named Ball. The held ball animates only in live play
        // with no block or shot under way, and its rotation follows angle with the same -90°
        // offset as the player.
        if (transform.FindChild("Ball") != null)
        {
           

            childBall = transform.FindChild("Ball").gameObject;
            childBall.transform.rotation = Quaternion.AngleAxis(angle - 90, Vector3.forward);
            haveBall = true;
            if (!opManager.throwBall && !block && !opManager.outBall && !opManager.goal && !opManager.timeUp && !shoot && !opManager.halfTime && opManager.gameStart)
            {
                childBall.GetComponent<Animator>().Play("BallMove");
            }
            else
            {
                childBall.GetComponent<Animator>().Play("BallIdle");

            }
            ball.GetComponent<Ball>().CheckObj(gameObject);
        }

        else
        {
            childBall = null;
            haveBall = false;
        }

        // A Team1 player holding the ball switches to the Footballer component and disables this
        // one; the rest of this Update still runs this frame.
        if (transform.tag == "Team1" && transform.FindChild("Ball") != null)
        {
            GetComponent<Footballer>().enabled = true;
            GetComponent<FootballerAI>().enabled = false;
        }

        // ballDist measures to the ball itself. dist changes only while someone carries the ball
        // and then measures to that carrier; otherwise it keeps its last value.
        float ballDist = Vector2.Distance(transform.position, ball.transform.position);
        if(ball.transform.parent!=null)
        {
            dist = Vector2.Distance(transform.position, ball.transform.parent.transform.position);
        }
        // Decisions happen only in live play while this player is neither down nor blocking.
        // Otherwise the else branch freezes the body and picks a standing pose.
        if (!opManager.goal && !fall && !block && !opManager.throwBall && !opManager.outBall && !opManager.timeUp && !opManager.halfTime)
        {

            // Pass logic for a Team2 carrier. The 0.7 s countdown runs only while at least 7.1
            // units from the target goal, so inside that distance a roll happens every frame.
            if(childBall!=null && transform.tag=="Team2")
            {
                distanceGoal = Vector2.Distance(transform.position, enemyGoal.transform.position);
                
                
                if (timerPass > 0 && distanceGoal>=7.1f)
                {
                    timerPass -= Time.deltaTime;
                }
                else
                {
                   
                    // Integer Random.Range excludes the upper bound, so pass is 0, 1 or 2. A 1
                    // tries a short pass, a 2 a long pass, and a 0 passes nothing but still resets
                    // the timer.
                    int pass = Random.Range(0, 3);
                    if (pass == 1)
                    {
                        GameObject[] gos = GameObject.FindGameObjectsWithTag("Team2");
                        t2L = new List<GameObject>();
                        foreach (GameObject go in gos)
                        {
                            if (!go.name.Contains("Ball") && !go.name.Contains("Goalkeeper"))
                            {
                                t2L.Add(go.gameObject);
                            }
                        }
                        // The carrier sorts first at distance 0, so index 1 is the nearest
                        // teammate. Below y 0 the pass goes to that teammate only if it is at or
                        // below the carrier's y; otherwise nobody gets the ball.
                        if (transform.position.y<0)
                        {
                            t2L = t2L.OrderBy(x => Vector2.Distance(transform.position, x.transform.position)).ToList();
                            if (t2L[1].transform.position.y <= transform.position.y)
                            {
                                Vector3 diff = t2L[1].transform.position - transform.position;
                                ShootPass(diff);
                            }
                        }
                        
                        else
                        {
                            t2L = t2L.OrderBy(x => Vector2.Distance(transform.position, x.transform.position)).ToList();
                            // At or above y 0 the target is the nearest or second-nearest teammate
                            // at random, since Random.Range(1, 3) yields 1 or 2.
                            Vector3 diff = t2L[Random.Range(1, 3)].transform.position - transform.position;
                            ShootPass(diff);
                        }
                    }
                    else if (pass == 2)
                    {
                        GameObject[] gos = GameObject.FindGameObjectsWithTag("Team2");
                         t2L = new List<GameObject>();
                        foreach (GameObject go in gos)
                        {
                            if (!go.name.Contains("Ball") && !go.name.Contains("Goalkeeper"))
                            {
                                t2L.Add(go.gameObject);
                            }
                        }
                        // The long pass goes to the closest teammate at least 7 units away and not
                        // above the carrier. The distance test also drops the carrier itself, and
                        // if nobody qualifies no pass is made.
                        t2L = t2L.OrderBy(x => Vector2.Distance(transform.position, x.transform.position)).ToList();

                        foreach(GameObject go in t2L)
                        {
                            // This local hides the field of the same name; the field is untouched
                            // here.
                            float dist = Vector2.Distance(transform.position, go.transform.position);
                            if(dist>=7f)
                            {
                                if(transform.position.y>=go.transform.position.y)
                                {
                                    Vector3 diff = go.transform.position - transform.position;
                                    ShootLong(diff);
                                    break;
                                }
                            }
                        }
                    }
                    timerPass = 0.7f;
                }
                

            }
               


            // Positional play runs only after kickoff and not mid-slide. The branches key on the
            // carrier's team and its y against 2.5, or, for a loose ball, on the ball's y against
            // 0. Within 4.4 units the player calls CatchBall; farther away it takes its attack or
            // defend spot.
            if (opManager.gameStart && !slide )
            {

                if (transform.tag == "Team1")
                {
                    if (ball.transform.parent != null)
                    {
                        // Team1 holds the ball: defend when the carrier is at y ≤ -2.5, attack
                        // otherwise, and attack when the goalkeeper holds it.
                        if (ball.transform.parent.tag == "Team1")
                        {
                            if (!ball.transform.parent.name.Contains("Goalkeeper"))
                            {
                                if (ball.transform.parent.transform.position.y <= -2.5f)
                                {
                                    Defend();
                                }
                                else
                                {
                                    Attack();
                                }
                            }
                            else
                            {
                                Attack();
                            }

                        }
                        else if (ball.transform.parent.tag == "Team2")
                        {
                            // Team2 holds the ball: chase with CatchBall(1) within 4.4 units.
                            // Farther away, call CheckObj and defend while the carrier is below y
                            // 2.5, attack at or above it. Defend when the opposing goalkeeper
                            // holds it.
                            if (!ball.transform.parent.name.Contains("Goalkeeper"))
                            {
                                if (ball.transform.parent.transform.position.y < 2.5f)
                                {
                                    if (ballDist < 4.4f)
                                    {
                                        CatchBall(1);
                                    }
                                    else
                                    {
                                        ball.GetComponent<Ball>().CheckObj(gameObject);
                                        Defend();
                                    }
                                }
                                else
                                {
                                    if (ballDist < 4.4f)
                                    {
                                        CatchBall(1);
                                    }
                                    else
                                    {
                                        ball.GetComponent<Ball>().CheckObj(gameObject);
                                        Attack();
                                    }
                                }
                            }
                            else
                            {
                                Defend();
                            }
                        }
                    }

                    else
                    {

                        // Loose ball for Team1: within 4.4 units chase with CatchBall(0). Farther
                        // away, defend when the ball is below y 0 and attack at or above it.
                        if (ball.transform.position.y <= -2.5f || ball.transform.position.y < 0)
                        {
                            if (ballDist < 4.4f)
                            {
                                CatchBall(0);
                            }
                            else
                            {
                                ball.GetComponent<Ball>().CheckObj(gameObject);
                                Defend();
                            }


                        }
                        else if (ball.transform.position.y >= 0)
                        {
                            if (ballDist < 4.4f)
                            {
                                CatchBall(0);
                            }
                            else
                            {
                                ball.GetComponent<Ball>().CheckObj(gameObject);
                                Attack();
                            }
                        }
                    }

                }

                else if (transform.tag == "Team2")
                {

                    if (ball.transform.parent != null)
                    {
                        if (ball.transform.parent.tag == "Team2")
                        {
                            if (!ball.transform.parent.name.Contains("Goalkeeper"))
                            {

                                // A Team2 carrier at y ≥ 2.5 attacks while its teammates drop back
                                // to defend. Below 2.5, or when the goalkeeper holds it, every
                                // Team2 player attacks.
                                if (ball.transform.parent.transform.position.y >= 2.5f)
                                {
                                    if (childBall != null)
                                    {
                                        Attack();
                                    }
                                    else
                                    {
                                        Defend();
                                    }
                                }
                                else
                                {
                                    Attack();
                                }
                            }
                            else
                            {
                                Attack();
                            }

                        }
                        else if (ball.transform.parent.tag == "Team1")
                        {
                            if (!ball.transform.parent.name.Contains("Goalkeeper"))
                            {
                                // Team1 holds the ball: chase with CatchBall(1) within 4.4 units.
                                // Farther away, attack while the carrier is below y 2.5 and defend
                                // at or above it; defend when a Team1 goalkeeper holds it.
                                if (ball.transform.parent.transform.position.y < 2.5f)
                                {
                                    if (ballDist < 4.4f)
                                    {
                                        CatchBall(1);
                                    }
                                    else
                                    {
                                        ball.GetComponent<Ball>().CheckObj(gameObject);
                                        Attack();
                                    }
                                }
                                else
                                {
                                    if (ballDist < 4.4f)
                                    {
                                        CatchBall(1);
                                    }
                                    else
                                    {
                                        ball.GetComponent<Ball>().CheckObj(gameObject);
                                        Defend();
                                    }
                                }
                            }
                            else
                            {
                                Defend();
                            }
                        }
                    }


                    else
                    {

                        
                        // Loose ball for Team2: within 4.4 units chase with CatchBall(0). Farther
                        // away, defend when the ball is above y 0 and attack at or below it.
                        if (ball.transform.position.y >= 2.5f || ball.transform.position.y > 0)
                        {
                            if (ballDist < 4.4f)
                            {
                                CatchBall(0);
                            }
                            else
                            {
                                ball.GetComponent<Ball>().CheckObj(gameObject);
                                Defend();
                            }
                        }
                        else if (ball.transform.position.y <= 0)
                        {
                            if (ballDist < 4.4f)
                            {
                                CatchBall(0);
                            }
                            else
                            {
                                ball.GetComponent<Ball>().CheckObj(gameObject);
                                Attack();
                            }


                        }
                    }

                }


            }

        }

        else
        {
            // Outside live play, or while down or blocking, all motion stops. The throw-in taker
            // holding the ball gets the FThrow pose and the other listed cases get FSantra. A
            // player who is down or blocking keeps its current animation unless a throw-in or
            // out-ball is active.
            rig2D.velocity = Vector2.zero;
            rig2D.angularVelocity = 0f;
            if (!fall && !block && !block && !opManager.throwBall && !opManager.outBall)
            {
                animator.Play("FSantra");
                
            }
            else if (opManager.throwBall )
            {
                if (childBall == null)
                {
                    animator.Play("FSantra");
                }
                else if (childBall != null)
                {
                    animator.Play("FThrow");
                }
            }
            else if(opManager.outBall)
            {
                animator.Play("FSantra");
            }
        }
        // Collision masks and the sideways check run every frame, whether or not decisions ran.
        CheckCollision();
        CheckShoot();
        // During a slide or block the facing is pinned to oldAngle, overriding any rotation set
        // earlier this frame. Angular velocity and drag are then zeroed so contacts never spin the
        // body.
        if (slide || block)
        {

            transform.rotation = Quaternion.AngleAxis(oldAngle - 90, Vector3.forward);
        }
        rig2D.angularVelocity = 0f;
        rig2D.angularDrag = 0f;
    }

    /// <summary>
    /// Long pass. The shoot flag blocks a second launch until ShootFinish clears it one second
    /// later. The ball first gets a Rigidbody2D with rotation frozen and gravity off, so nothing
    /// pulls it along world -y. Ball.LongShoot then launches it, and unparenting it ends
    /// possession, which Update notices next frame.
    /// </summary>
    void ShootLong(Vector3 diff)
    {
        if (transform.FindChild("Ball") != null && !shoot)
        {
            angle = (Mathf.Atan2(diff.y, diff.x) * Mathf.Rad2Deg);


            transform.rotation = Quaternion.AngleAxis(angle - 90, Vector3.forward);
            shoot = true;
            if (childBall.GetComponent<Rigidbody2D>() == null)
            {
                childBall.AddComponent<Rigidbody2D>();
                childBall.GetComponent<Rigidbody2D>().freezeRotation = true;
            }
            childBall.GetComponent<Rigidbody2D>().gravityScale = 0f;
            childBall.GetComponent<Rigidbody2D>().drag = 0.5f;
            childBall.GetComponent<Ball>().enabled = true;
            animator.Play("FShoot");
            childBall.GetComponent<Ball>().LongShoot(diff);
            childBall.transform.parent = null;
            audioS.PlayOneShot(shootSound);
            StartCoroutine(ShootFinish());
        }
    }
    /// <summary>
    /// Short pass with the same launch sequence as ShootLong, through Ball.ShootPas.
    /// </summary>
    void ShootPass(Vector3 diff)
    {
        if (transform.FindChild("Ball") != null && !shoot)
        {
            angle = (Mathf.Atan2(diff.y, diff.x) * Mathf.Rad2Deg);


            transform.rotation = Quaternion.AngleAxis(angle - 90, Vector3.forward);
            shoot = true;
            childBall.AddComponent<Rigidbody2D>();
            childBall.GetComponent<Rigidbody2D>().freezeRotation = true;
            childBall.GetComponent<Rigidbody2D>().gravityScale = 0f;
            childBall.GetComponent<Rigidbody2D>().drag = 0.5f;
            childBall.GetComponent<Ball>().enabled = true;
            animator.Play("FShoot");
            childBall.GetComponent<Ball>().ShootPas(diff);
            childBall.transform.parent = null;
            audioS.PlayOneShot(shootSound);
            StartCoroutine(ShootFinish());
        }
    }
    /// <summary>
    /// Steps 2 units per second toward defendPos or attackPos, and any other string does nothing.
    /// The step scales with Time.deltaTime, so steady motion needs a call every frame.
    /// </summary>
    public void MoveSelectedPosition(string pos)
    {
        if(pos=="defend")
        {
            transform.position = Vector2.MoveTowards(transform.position, defendPos, 2 * Time.deltaTime);
        }
        else if(pos=="attack")
            transform.position = Vector2.MoveTowards(transform.position, attackPos, 2 * Time.deltaTime);
    }
    public void ThrowBall()
    {
        StartCoroutine(ThrowBallDelay());
    }
    /// <summary>
    /// Throw-in. After 2 s the body collider is switched off while the held ball gets a rigidbody
    /// and is launched with ThrowShoot along its offset from the player. throwBall clears 0.4 s
    /// later, and the collider returns after another 1.3 s, 3.7 s after the call in all.
    /// </summary>
    IEnumerator ThrowBallDelay()
    {
        yield return new WaitForSeconds(2f);
        GetComponent<BoxCollider2D>().enabled = false;
        if (childBall != null)
        {
            childBall.AddComponent<Rigidbody2D>();
            childBall.GetComponent<Rigidbody2D>().freezeRotation = true;
            childBall.GetComponent<Rigidbody2D>().gravityScale = 0f;
            childBall.GetComponent<Rigidbody2D>().drag = 0.5f;
            childBall.GetComponent<Ball>().enabled = true;
            Vector2 diff = childBall.transform.position - transform.position;
            childBall.GetComponent<Ball>().ThrowShoot(diff);
            childBall.transform.parent = null;
        }
        audioS.PlayOneShot(throwSound);
        animator.Play("FThrowFinish");
        yield return new WaitForSeconds(0.4f);
        opManager.throwBall = false;
        yield return new WaitForSeconds(1.3f);
        GetComponent<BoxCollider2D>().enabled = true;
    }
    public void CornerBall()
    {
        StartCoroutine(CornerBallDelay());
    }
    /// <summary>
    /// Corner kick with the same timing as ThrowBallDelay. It launches with CornerShoot and clears
    /// outBall instead of throwBall.
    /// </summary>
    IEnumerator CornerBallDelay()
    {
        yield return new WaitForSeconds(2f);
        GetComponent<BoxCollider2D>().enabled = false;
        if (childBall != null)
        {
            childBall.AddComponent<Rigidbody2D>();
            childBall.GetComponent<Rigidbody2D>().freezeRotation = true;
            childBall.GetComponent<Rigidbody2D>().gravityScale = 0f;
            childBall.GetComponent<Rigidbody2D>().drag = 0.5f;
            childBall.GetComponent<Ball>().enabled = true;
            Vector2 diff = childBall.transform.position - transform.position;
            childBall.GetComponent<Ball>().CornerShoot(diff);
            childBall.transform.parent = null;
        }
        audioS.PlayOneShot(shootSound);
        animator.Play("FShoot");
        yield return new WaitForSeconds(0.4f);
        opManager.outBall = false;
        yield return new WaitForSeconds(1.3f);
        GetComponent<BoxCollider2D>().enabled = true;
    }
    /// <summary>
    /// Rebuilds cross-team collision masks every frame. Team1 ignores Team2 AI players unless
    /// sliding; Team2 ignores Team1 AI players unless it carries the ball or is sliding. Objects
    /// without FootballerAI are left as they are.
    /// </summary>
    void CheckCollision()
    {
        if(transform.tag=="Team1")
        {
            GameObject[] gos = GameObject.FindGameObjectsWithTag("Team2");
            if (!slide)
            {
                foreach (GameObject go in gos)
                {
                    
                    if (go.GetComponent<FootballerAI>() != null)
                    {
                        Physics2D.IgnoreCollision(GetComponent<BoxCollider2D>(), go.GetComponent<BoxCollider2D>(), true);
                    }
                }
            }

            else
            {
                foreach (GameObject go in gos)
                {
                    if (go.GetComponent<FootballerAI>() != null)
                    {
                        Physics2D.IgnoreCollision(GetComponent<BoxCollider2D>(), go.GetComponent<BoxCollider2D>(), false);
                    }
                }
            }
        }


        if (transform.tag == "Team2")
        {
            GameObject[] gos = GameObject.FindGameObjectsWithTag("Team1");
            if (childBall == null && !slide)
            {
                foreach (GameObject go in gos)
                {
                    if (go.GetComponent<FootballerAI>() != null)
                    {
                        Physics2D.IgnoreCollision(GetComponent<BoxCollider2D>(), go.GetComponent<BoxCollider2D>(), true);
                    }
                }
            }

            else
            {
                foreach (GameObject go in gos)
                {
                    if (go.GetComponent<FootballerAI>() != null)
                    {
                        Physics2D.IgnoreCollision(GetComponent<BoxCollider2D>(), go.GetComponent<BoxCollider2D>(), false);
                    }
                }
            }
        }
    }
    /// <summary>
    /// Knocks this player down. Decisions stop while fall is set, a held ball is released through
    /// FallShoot, and the body turns into a trigger so others pass through it. Fall undoes both 1.8
    /// s later (0.8 s down, then 1 s standing).
    /// </summary>
    public void FallAI()
    {
        fall = true;
        rig2D.velocity = Vector2.zero;
        animator.Play("FFall");

        if (childBall != null)
        {
            childBall.AddComponent<Rigidbody2D>();
            childBall.GetComponent<Rigidbody2D>().freezeRotation = true;
            childBall.GetComponent<Rigidbody2D>().gravityScale = 0f;
            childBall.GetComponent<Rigidbody2D>().drag = 0.5f;
            childBall.GetComponent<Ball>().enabled = true;
            Vector2 diff = childBall.transform.position - transform.position;
            childBall.GetComponent<Ball>().FallShoot(diff);
            childBall.transform.parent = null;
        }
        
        velocity.x = 0;
        velocity.y = 0;
        StartCoroutine(Fall());
        GetComponent<BoxCollider2D>().isTrigger = true;
       
    }
    /// <summary>
    /// Block pause. The body stops and turns kinematic, and a held ball's collider becomes a
    /// trigger. oldAngle keeps the facing, which Update re-applies each frame until FallBlock
    /// clears block 0.7 s later.
    /// </summary>
    public void FallBlockAI()
    {
        oldAngle = angle;
        block = true;
        rig2D.velocity = Vector2.zero;
        rig2D.angularVelocity = 0f;
        rig2D.isKinematic = true;
        animator.Play("FBlock");
        if (childBall != null)
        {
            childBall.GetComponent<CircleCollider2D>().isTrigger = true;

        }
        velocity.x = 0;
        velocity.y = 0;
        StartCoroutine(FallBlock());
    }
    IEnumerator Fall()
    {
        yield return new WaitForSeconds(0.8f);
        animator.Play("FSantra");
        yield return new WaitForSeconds(1 );
        fall = false;
        GetComponent<BoxCollider2D>().isTrigger = false;
        
    }
    /// <summary>
    /// Undoes FallBlockAI through the ball field found in Start; angle is restored before block
    /// drops.
    /// </summary>
    IEnumerator FallBlock()
    {
        yield return new WaitForSeconds(0.7f);
        ball.GetComponent<CircleCollider2D>().isTrigger = false;
        rig2D.isKinematic = false;
        angle = oldAngle;
        animator.Play("FSantra");
        block = false;

    }
    /// <summary>
    /// Starts play 1 s after the call by setting gameStart on the manager.
    /// </summary>
    public void SantraStart()
    {
        StartCoroutine(StartSantra());
    }
    IEnumerator StartSantra()
    {
        yield return new WaitForSeconds(1);
        opManager.gameStart = true;
       
    }
    /// <summary>
    /// Kickoff placement. Players whose name contains statu go to santraPos and the others to
    /// santraDefendPos. Each then faces 180° in the y ≥ 0 half and 0° below it.
    /// </summary>
    public void MoveStartPosition(string statu)
    {
        if(transform.name.Contains(statu))
        {
            transform.position = santraPos;
            if (transform.position.y >= 0)
            {
                transform.rotation = Quaternion.Euler(0f, 0f, 180f);
            }
            else
            {
                transform.rotation = Quaternion.Euler(0f, 0f, 0f);
            }
        }
        else
        {
            transform.position = santraDefendPos;
            if (transform.position.y >= 0)
            {
                transform.rotation = Quaternion.Euler(0f, 0f, 180f);
            }
            else
            {
                transform.rotation = Quaternion.Euler(0f, 0f, 0f);
            }
        }
    }
    /// <summary>
    /// While carrying and not already turning, two linecasts probe about 1.84 units (1.3 on each
    /// axis) down-left and down-right, hitting only the enemy layer. A hit down-left starts
    /// Turn(135) and a hit down-right starts Turn(45), which points to z -45°. If both hit in one
    /// frame, both coroutines run and the rotation applied last stays.
    /// </summary>
    void CheckShoot()
    {
        
        if (!turn && childBall!=null )
        {

            if(Physics2D.Linecast(transform.position, new Vector2(transform.position.x - 1.3f, transform.position.y - 1.3f), 1 << LayerMask.NameToLayer(enemyLayer)))
            {
                Debug.DrawLine(transform.position, new Vector2(transform.position.x-1.3f, transform.position.y-1.3f));
                turn = true;
                StartCoroutine(Turn(135f));

            }
            if (Physics2D.Linecast(transform.position, new Vector2(transform.position.x + 1.3f, transform.position.y - 1.3f), 1 << LayerMask.NameToLayer(enemyLayer)))
            {
                Debug.DrawLine(transform.position, new Vector2(transform.position.x + 1.3f, transform.position.y - 1.3f));
                turn = true;
                StartCoroutine(Turn(45f));

            }

        }
    }
    /// <summary>
    /// Turning after 0.5 s and unlocking 1 s later means at most one turn every 1.5 s. A turnAngle
    /// of 135 gives a z rotation of 45°.
    /// </summary>
    IEnumerator Turn(float turnAngle)
    {
        yield return new WaitForSeconds(0.5f);
        transform.rotation = Quaternion.AngleAxis(turnAngle - 90, Vector3.forward);
        yield return new WaitForSeconds(1f);
        turn = false;

    }
    /// <summary>
    /// statu 0 is a loose ball. The player joins the ball's followers only while that list holds at
    /// most 4 entries and WhichTagSize for its tag is at most 1. Only followers chase: they face
    /// the ball and receive a forward force.
    /// </summary>
    public void CatchBall(int statu)
    {
        if (statu==0 && !shoot && !opManager.goal && !slide)
        {
            if(ball.GetComponent<Ball>().followers.Count<=4)
            {
                if (ball.GetComponent<Ball>().WhichTagSize(transform.tag) <= 1 && !ball.GetComponent<Ball>().followers.Contains(gameObject))
                {
                    ball.GetComponent<Ball>().followers.Add(gameObject);
                }

                if (ball.GetComponent<Ball>().followers.Contains(gameObject))
                {
                    animator.Play("FRun");
                    Vector3 diff = ball.transform.position - transform.position;
                    angle = (Mathf.Atan2(diff.y, diff.x) * Mathf.Rad2Deg);
                    angle = Mathf.Round(angle / 45f) * 45f;
                    transform.rotation = Quaternion.AngleAxis(angle - 45, Vector3.forward);
                    // The y component, speed, pushes along local up; the x component is the
                    // rotation quaternion's z value, which stays within -1..1.
                    rig2D.AddRelativeForce(new Vector2(transform.rotation.z, speed), ForceMode2D.Force);
                }
            }

        }
        else if (statu == 1 && !opManager.goal)
        {
            // statu 1 chases the opposing carrier with a forward force each frame and a re-aim
            // through Follow. Within 2 units of the carrier time adds up, and each time it reaches
            // 1 s there is a 50% chance of Slide before the count restarts. At 60 fps that is one
            // roll per 60 close frames; leaving the range resets the count.
            if(!slide)
                rig2D.AddRelativeForce(new Vector2(transform.rotation.z, speed), ForceMode2D.Force);
            if (!follow && !slide)
            {
                animator.Play("FRun");
                StartCoroutine(Follow());
            }
            if (dist < 2 && !slide )
            {
                time += Time.deltaTime;
                if (time >= 1)
                {
                    int ran = Random.Range(0, 2);
                    
                    if (ran == 0)
                    {
                        Slide();
                    }
                    time = 0;
                }
            }
            else
            {
                time = 0;
            }
        }


        
    }
    /// <summary>
    /// Tackle. The saved 45°-step facing picks a fixed velocity of 4 units per axis, e.g. 45 gives
    /// (4, 4) and -90 gives (0, -4). Both -180 and 180 map to (-4, 0), since Atan2 can return
    /// either. An angle off the 45° grid matches no case, so velocity keeps its value. Update
    /// applies it each frame until StopSlide zeroes it.
    /// </summary>
    void Slide()
    {
        oldAngle = angle;

       
        slide = true;
        switch ((int)(oldAngle))
        {
            case -90:
                velocity = new Vector2(0, -4);
                break;
            case -45:
                velocity = new Vector2(4, -4);
                break;
            case 0:
                velocity = new Vector2(4, 0);
                break;
            case -135:
                velocity = new Vector2(-4, -4);
                break;
            case -180:
            case 180:
                velocity = new Vector2(-4, 0);
                break;
            case 135:
                velocity = new Vector2(-4, 4);
                break;
            case 90:
                velocity = new Vector2(0, 4);
                break;
            case 45:
                velocity = new Vector2(4, 4);
                break;
        }
        animator.Play("FSlide");



        // A sliding Team2 player turns every Team1 outfield player into a trigger, so contact
        // reaches OnTriggerEnter2D instead of pushing. The slider also ignores the ball while
        // sliding.
        GameObject[] allObjects = FindObjectsOfType(typeof(GameObject)) as GameObject[];
        
        if (transform.tag=="Team2")
        {
            for (int i = 0; i < allObjects.Length; i++)
            {
                if (allObjects[i].tag == "Team1" && !allObjects[i].name.Contains("Goalkeeper") && !allObjects[i].name.Contains("Ball"))
                    allObjects[i].GetComponent<BoxCollider2D>().isTrigger = true;
            }
        }
            
        Physics2D.IgnoreCollision(GetComponent<BoxCollider2D>(), ball.GetComponent<CircleCollider2D>(), true);
        audioS.PlayOneShot(slideSound);
        StartCoroutine(StopSlide());

       
    }
    /// <summary>
    /// angle is restored at once. After 0.5 s the slide ends and the ball can hit this player
    /// again. Team1 outfield players that are not down get solid colliders back.
    /// </summary>
    IEnumerator StopSlide()
    {
        angle = oldAngle;
        yield return new WaitForSeconds(0.5f);
        velocity = new Vector2(0, 0);
        slide = false;
        Physics2D.IgnoreCollision(GetComponent<BoxCollider2D>(), ball.GetComponent<CircleCollider2D>(),false);
        GameObject[] allObjects = FindObjectsOfType(typeof(GameObject)) as GameObject[];
        if (transform.tag == "Team2")
        {
            for (int i = 0; i < allObjects.Length; i++)
            {
                if (allObjects[i].tag == "Team1" && !allObjects[i].name.Contains("Goalkeeper") && !allObjects[i].name.Contains("Ball") && !allObjects[i].GetComponent<FootballerAI>().fall)
                    allObjects[i].GetComponent<BoxCollider2D>().isTrigger = false;

            }
        }



    }
    /// <summary>
    /// The follow flag keeps CatchBall(1) from stacking these. After 0.3 s the player faces the
    /// ball in 45° steps, which gives Slide an angle it has a case for.
    /// </summary>
    IEnumerator Follow()
    {
        follow = true;
        yield return new WaitForSeconds(0.3f);
        Vector3 diff = ball.transform.position - transform.position;
        angle = (Mathf.Atan2(diff.y, diff.x) * Mathf.Rad2Deg);
        angle = Mathf.Round(angle / 45f) * 45f;
        transform.rotation = Quaternion.AngleAxis(angle - 90, Vector3.forward);
        follow = false;
    }
    /// <summary>
    /// Unity's Vector3 == is approximate, so a player already at defendPos faces the ball and
    /// idles. Otherwise it runs toward defendPos at 2 units per second, facing it. Nothing happens
    /// after a goal.
    /// </summary>
    void Defend()
    {
        if (!opManager.goal) { 
            if(transform.position==defendPos)
            {
                animator.Play("FSantra");
                Vector3 diff = ball.transform.position - transform.position;
                angle = (Mathf.Atan2(diff.y, diff.x) * Mathf.Rad2Deg);
                transform.rotation = Quaternion.AngleAxis(angle - 90, Vector3.forward);
                transform.position = Vector2.MoveTowards(transform.position, defendPos, 2 * Time.deltaTime);
            }
            else
            {
                animator.Play("FRun");
                Vector3 diff = defendPos - transform.position;
                angle = (Mathf.Atan2(diff.y, diff.x) * Mathf.Rad2Deg);


                transform.rotation = Quaternion.AngleAxis(angle - 90, Vector3.forward);

                transform.position = Vector2.MoveTowards(transform.position, defendPos, 2 * Time.deltaTime);
            }
        }
        

    }

    /// <summary>
    /// Carrier: if the forward ray hits Team1Goal or a collider whose name contains the manager's
    /// team1 followed by Goalkeeper, shoot at the hit point. Then face the enemy goal unless a Turn
    /// is pending, and push forward unless shooting. Without the ball the player walks to attackPos
    /// at 2 units per second, facing it.
    /// </summary>
    void Attack()
    {
        animator.Play("FRun");
        if (transform.FindChild("Ball") != null)
        {
            if(hit2D.collider!=null)
            {
                if (hit2D.collider.name == "Team1Goal" || hit2D.collider.name.Contains(Camera.main.GetComponent<OnePlayerManager>().team1 + "Goalkeeper"))
                {

                    
                    if (!shoot )
                    {
                        ShootGoal(hit2D.point);

                    }
                }
            }

           
            

            if(!turn)
            {
                LookGoal();
            }
            if (!shoot)
            { 
                rig2D.AddRelativeForce(new Vector2(transform.rotation.z, speed), ForceMode2D.Force);
            }
        }
        
       
        else if(!shoot)
        {
            Vector3 diff = attackPos - transform.position;

            angle = (Mathf.Atan2(diff.y, diff.x) * Mathf.Rad2Deg);


            transform.rotation = Quaternion.AngleAxis(angle - 90, Vector3.forward);
            transform.position = Vector2.MoveTowards(transform.position, attackPos, 2 * Time.deltaTime);
        }
        
      


    }


    /// <summary>
    /// Points local up at the enemy goal's position with the same -90° offset.
    /// </summary>
    void LookGoal()
    {
        Vector3 diff = enemyGoal.transform.position - transform.position;

        angle = (Mathf.Atan2(diff.y, diff.x) * Mathf.Rad2Deg);


        transform.rotation = Quaternion.AngleAxis(angle - 90, Vector3.forward);
    }
    /// <summary>
    /// Shot at goal using the same launch sequence as the passes, with Ball.Shoot aimed at the
    /// point the ray hit.
    /// </summary>
    void ShootGoal(Vector2 hitPoint)
    {
        if (transform.FindChild("Ball") != null)
        {
            shoot = true;
            childBall.AddComponent<Rigidbody2D>();
            childBall.GetComponent<Rigidbody2D>().freezeRotation = true;
            childBall.GetComponent<Rigidbody2D>().gravityScale = 0f;
            childBall.GetComponent<Rigidbody2D>().drag = 0.5f;
            childBall.GetComponent<Ball>().enabled = true;
            childBall.GetComponent<Ball>().Shoot(hitPoint);
            childBall.transform.parent= null;
            audioS.PlayOneShot(shootSound);
            animator.Play("FShoot");
            StartCoroutine(ShootFinish() );
        }


    }
    
    /// <summary>
    /// One second after a kick the player stands again and may pass or shoot anew.
    /// </summary>
    IEnumerator ShootFinish()
    {
        yield return new WaitForSeconds(1);
        animator.Play("FSantra");
        shoot = false;
    }
    /// <summary>
    /// A contact with the Ball object takes possession. The ball's rigidbody is destroyed and the
    /// ball is re-parented here at local (0, 0.1). Team1 uses (0, 0.03) during a throw-in or
    /// out-ball restart, and Team2 uses it during a throw-in.
    /// </summary>
    void OnCollisionEnter2D(Collision2D col2D)
    {
        foreach (ContactPoint2D c2D in col2D.contacts)
        {
            if (c2D.collider.name == "Ball")
            {
                c2D.collider.GetComponent<Animator>().Play("BallIdle");
                transform.rotation = (Quaternion.Euler(0, 0, angle));

                // A Team1 player switches to Footballer control as soon as it catches the ball.
                if (transform.tag == "Team1")
                {
                    c2D.collider.transform.parent = null;
                    if (c2D.collider.GetComponent<Rigidbody2D>() != null)
                    {
                        c2D.collider.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
                        c2D.collider.GetComponent<Rigidbody2D>().angularVelocity = 0f;
                    }
                    Destroy(c2D.collider.gameObject.GetComponent<Rigidbody2D>());
                    c2D.collider.transform.parent = gameObject.transform;
                    if (!opManager.throwBall && !opManager.outBall)
                    {
                        c2D.collider.transform.localPosition = new Vector2(0, 0.1f);
                    }
                    else
                    {
                        c2D.collider.transform.localPosition = new Vector2(0, 0.03f);
                    }
                    c2D.collider.transform.rotation = Quaternion.Euler(0, 0, transform.rotation.z);

                    GetComponent<Footballer>().enabled = true;
                    GetComponent<FootballerAI>().enabled = false;
                    transform.rotation = (Quaternion.Euler(0, 0, angle));
                }
                else if (transform.tag == "Team2")
                {
                    // A Team2 player taking the ball from a Footballer-controlled holder calls
                    // Fall on that holder.
                    if (c2D.collider.transform.parent != null)
                        if (c2D.collider.transform.parent.GetComponent<Footballer>() != null)
                            c2D.collider.transform.parent.GetComponent<Footballer>().Fall();

                    c2D.collider.transform.parent = null;
                    Destroy(c2D.collider.gameObject.GetComponent<Rigidbody2D>());
                    c2D.collider.transform.parent = gameObject.transform;
                    if (!opManager.throwBall)
                    {
                        c2D.collider.transform.localPosition = new Vector2(0, 0.1f);
                    }
                    else
                    {
                        c2D.collider.transform.localPosition = new Vector2(0, 0.03f);
                    }
                    c2D.collider.transform.rotation = Quaternion.Euler(0, 0, transform.rotation.z);
                }

                // Colliders on the player and the caught ball are switched on now and again after
                // 0.6 s by DisableCol.
                GetComponent<BoxCollider2D>().enabled = true;
                transform.FindChild("Ball").GetComponent<CircleCollider2D>().enabled = true;
                StartCoroutine(DisableCol());
            }
            // Every contact point, ball or not, stops the body.
            rig2D.velocity = Vector2.zero;
            rig2D.angularVelocity = 0f;
        }
        // Sliding into an object named Footballer or Santra whose name contains the manager's
        // team2 and whose AI is enabled knocks that player down with FallAI.
        if (col2D.collider.name.Contains("Footballer") || col2D.collider.name.Contains("Santra"))
        {

            if(col2D.collider.name.Contains(opManager.team2))
            {
                if (col2D.collider.GetComponent<FootballerAI>().enabled)
                {
                    if (slide)
                    {
                        col2D.collider.GetComponent<FootballerAI>().FallAI();

                    }

                }
            }
            
           

        }
    }
    /// <summary>
    /// Re-enables the player's collider and, if the ball is still a child, its collider 0.6 s after
    /// a catch.
    /// </summary>
    IEnumerator DisableCol()
    {
        yield return new WaitForSeconds(0.6f);
        GetComponent<BoxCollider2D>().enabled = true;
        if (transform.FindChild("Ball") != null)
        {
            transform.FindChild("Ball").GetComponent<CircleCollider2D>().enabled = true;
        }
    }

    /// <summary>
    /// Reached through the trigger colliders Slide sets on Team1 players. While sliding, hitting an
    /// enabled Footballer from team1 whose ball member tests true rolls 50/50 between calling
    /// FallBlockAI and Fall on it.
    /// </summary>
    void OnTriggerEnter2D(Collider2D trig2D)
    {
        if(slide)
        {
            if (trig2D.gameObject.GetComponent<Footballer>().enabled)
            {
                if (trig2D.name.Contains(opManager.team1))
                {
                    if (slide)
                    {
                        if (trig2D.gameObject.GetComponent<Footballer>().ball)
                        {
                            int ran = Random.Range(0, 2);
                            if (ran == 0)
                            {
                                trig2D.gameObject.GetComponent<Footballer>().FallBlockAI();
                            }
                            else
                            {
                                trig2D.gameObject.GetComponent<Footballer>().Fall();
                            }
                        }
                    }

                }
            }
        }
        

    }
}
