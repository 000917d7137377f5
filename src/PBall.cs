/*
 * Runs the ball in a penalty shootout and records each kick's result. A footballer calls Shoot
 * once per frame while its kick animation is on its final frame, which steps the ball toward a
 * target post position. Update reacts to the shootStart, goal and catchBall flags on the PManager
 * attached to the main camera. Touching the goalkeeper or entering the "Goal" trigger settles the
 * kick: it stops every shooter, updates the PManager counters, adds an "X" or "O" marker under
 * that team's UI row, calls CheckGoal and starts SpawnNext.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PBall : MonoBehaviour
{
    /// <summary>
    /// Cached in Start, so Shoot, ResetBall and Update need Start to have run first.
    /// </summary>
    private Rigidbody2D rig2D;
    Vector2[] shootPos;
    /// <summary>
    /// Tag of the shooter that last called Shoot ("Team1" or "Team2"). It decides which counters
    /// and marker row a result goes to and the order of arguments in SpawnNext. Any other value
    /// records nothing and spawns no next kick.
    /// </summary>
    private string owner;
    /// <summary>
    /// Replaced in Start by a scene lookup, so a value set in the Inspector is overwritten.
    /// </summary>
    public GameObject t1TextParent;
    public GameObject t2TextParent;
    public Font textFont;
    private GameObject penaltyBg;
    private GameObject joystickObj;

    /// <summary>
    /// Looks up the marker rows, penalty background and joystick by exact scene name. A missing
    /// object leaves null here and fails later, when a result is recorded or the joystick is reset.
    /// </summary>
    void Start()
    {
        rig2D = GetComponent<Rigidbody2D>();
        shootPos = new Vector2[3];
        shootPos[0] = new Vector2(-3.94f, 0.35f);
        shootPos[1] = new Vector2(0, 0.35f);
        shootPos[2] = new Vector2(3.94f, 0.35f);
        t1TextParent = GameObject.Find("Team1");
        t2TextParent = GameObject.Find("Team2");
        penaltyBg = GameObject.Find("penaltyBg0");
        joystickObj = GameObject.Find("Joystick");
    }

    private void Update()
    {
        // Lerp with t = 0.25 closes a quarter of the gap each frame, so the scale eases from 10
        // toward 7 while the kick is in flight.
        if (Camera.main.GetComponent<PManager>().shootStart)
        {
            transform.localScale = Vector2.Lerp(transform.localScale, new Vector2(7f, 7f), 0.25f);
        }
        // After a goal the ball keeps its x and drifts to y = -0.5 at 1.4 units per second.
        if (Camera.main.GetComponent<PManager>().goal)
        {
            rig2D.position = Vector2.MoveTowards(transform.position, new Vector2(transform.position.x, -0.5f), 1.4f * Time.deltaTime);
        }
        // After a save the ball keeps its x and is pulled up to y = 6 at 15 units per second.
        if (Camera.main.GetComponent<PManager>().catchBall)
        {
            rig2D.position = Vector2.MoveTowards(transform.position, new Vector2(transform.position.x, 6f), 15f * Time.deltaTime);
        }
    }

    /// <summary>
    /// Moves only one step of at most 15 * deltaTime toward pos per call, so it depends on being
    /// called every frame; PFootballer.ShootBall does this while shoot is true. At 60 fps each step
    /// is 0.25 units.
    /// </summary>
    public void Shoot(Vector2 pos, string getOwnerTag)
    {
        owner = getOwnerTag;
        rig2D.position = Vector2.MoveTowards(transform.position, pos, 15f * Time.deltaTime);
    }

    /// <summary>
    /// Puts the ball back at its starting scale of 10 and position (0, -2.8) and clears its motion,
    /// so the next kick starts from rest.
    /// </summary>
    public void ResetBall()
    {
        transform.localScale = new Vector2(10f, 10f);
        transform.position = new Vector2(0, -2.8f);
        rig2D.velocity = Vector2.zero;
        rig2D.angularDrag = 0;
        rig2D.angularVelocity = 0;
    }

    void OnCollisionEnter2D(Collision2D col2D)
    {
        // Matched by substring, so any object whose name contains "Goalkeeper" counts as a save.
        if (col2D.gameObject.name.Contains("Goalkeeper"))
        {
            // The catchBall flag makes the save run once, even if the ball touches the keeper
            // again.
            if (!Camera.main.GetComponent<PManager>().catchBall)
            {
                // Turning off the goal trigger keeps a ball that has already been saved from also
                // scoring in OnTriggerEnter2D.
                GameObject.Find("Goal").GetComponent<BoxCollider2D>().enabled = false;
                col2D.gameObject.GetComponent<Rigidbody2D>().isKinematic = true;
                // With its collider gone and its body kinematic, the keeper stops colliding with
                // the ball, which Update then pulls upward.
                Destroy(col2D.gameObject.GetComponent<PolygonCollider2D>());

                var allObjects = FindObjectsOfType<GameObject>();
                foreach (GameObject go in allObjects)
                {
                    if (go.name.Contains("Footballer"))
                    {
                        // Clearing shoot on every footballer stops PFootballer.Update from calling
                        // ShootBall, so Shoot stops pushing the ball toward the goal.
                        go.GetComponent<PFootballer>().shoot = false;
                    }
                }
                Camera.main.GetComponent<PManager>().catchBall = true;
                if (owner == "Team1")
                {
                    Camera.main.GetComponent<PManager>().penaltyCountt1 += 1;
                    GameObject x = new GameObject();
                    x.transform.localScale = new Vector3(1, 1, 1);
                    // Saves are named "0" and goals "1"; the marker's visible text is "X" or "O".
                    x.name = "0";
                    x.AddComponent<Text>();
                    x.GetComponent<Text>().alignment = TextAnchor.MiddleCenter;
                    x.GetComponent<Text>().text = "X";
                    x.GetComponent<Text>().fontSize = 18;
                    x.GetComponent<Text>().font = textFont;
                    x.GetComponent<Text>().color = new Color32(255, 255, 255, 255);
                    // Setting transform.parent keeps the world scale, so the local scale is set
                    // back to 1 after parenting.
                    x.transform.parent = t1TextParent.transform;
                    x.GetComponent<RectTransform>().sizeDelta = new Vector2(30, 30);
                    x.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
                    // Places markers 30 units apart, starting at 90. For n > 1, (n*90)/n + n*30 -
                    // 30 works out to 60 + 30n: n = 2 gives 120 and n = 3 gives 150. The n = 1
                    // branch gives 90, which the same formula would also give.
                    if (Camera.main.GetComponent<PManager>().penaltyCountt1 == 1)
                    {
                        x.GetComponent<RectTransform>().anchoredPosition = new Vector2(Camera.main.GetComponent<PManager>().penaltyCountt1 * 90, 0);
                    }
                    else
                    {
                        x.GetComponent<RectTransform>().anchoredPosition = new Vector2((Camera.main.GetComponent<PManager>().penaltyCountt1 * 90) / Camera.main.GetComponent<PManager>().penaltyCountt1 + Camera.main.GetComponent<PManager>().penaltyCountt1 * 30 - 30, 0);
                    }
                }
                else if (owner == "Team2")
                {
                    // Same save record as for Team1, but it updates penaltyCountt2 and the Team2
                    // row.
                    Camera.main.GetComponent<PManager>().penaltyCountt2 += 1;
                    GameObject x = new GameObject();
                    x.transform.localScale = new Vector3(1, 1, 1);
                    x.name = "0";
                    x.AddComponent<Text>();
                    x.GetComponent<Text>().alignment = TextAnchor.MiddleCenter;
                    x.GetComponent<Text>().text = "X";
                    x.GetComponent<Text>().fontSize = 18;
                    x.GetComponent<Text>().font = textFont;
                    x.GetComponent<Text>().color = new Color32(255, 255, 255, 255);
                    x.transform.parent = t2TextParent.transform;
                    x.GetComponent<RectTransform>().sizeDelta = new Vector2(30, 30);
                    x.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
                    if (Camera.main.GetComponent<PManager>().penaltyCountt2 == 1)
                    {
                        x.GetComponent<RectTransform>().anchoredPosition = new Vector2(Camera.main.GetComponent<PManager>().penaltyCountt2 * 90, 0);
                    }
                    else
                    {
                        x.GetComponent<RectTransform>().anchoredPosition = new Vector2((Camera.main.GetComponent<PManager>().penaltyCountt2 * 90) / Camera.main.GetComponent<PManager>().penaltyCountt2 + Camera.main.GetComponent<PManager>().penaltyCountt2 * 30 - 30, 0);
                    }
                }
                // The counters are updated before CheckGoal, so it sees this kick counted.
                Camera.main.GetComponent<PManager>().CheckGoal();
                StartCoroutine(SpawnNext());
            }
        }
        joystickObj.GetComponent<RectTransform>().sizeDelta = Vector2.zero;
        joystickObj.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
    }

    void OnTriggerEnter2D(Collider2D trig2D)
    {

        // The exact name "Goal" is required; Start finds the same object by that name when it
        // disables its collider on a save.
        if (trig2D.gameObject.name == "Goal")
        {
            // The goal flag makes scoring run once per kick and also starts the settling motion in
            // Update.
            if (!Camera.main.GetComponent<PManager>().goal)
            {
                var allObjects = FindObjectsOfType<GameObject>();
                foreach (GameObject go in allObjects)
                {
                    if (go.name.Contains("Footballer"))
                    {
                        go.GetComponent<PFootballer>().shoot = false;
                    }
                }
                Camera.main.GetComponent<PManager>().goal = true;
                if (owner == "Team1")
                {
                    Camera.main.GetComponent<PManager>().penaltyCountt1 += 1;
                    // A goal raises both the kick count and the team's goal total. A save raises
                    // only the kick count.
                    Camera.main.GetComponent<PManager>().t1Goal += 1;
                    GameObject x = new GameObject();
                    x.transform.localScale = new Vector3(1, 1, 1);
                    x.name = "1";
                    x.AddComponent<Text>();
                    x.GetComponent<Text>().alignment = TextAnchor.MiddleCenter;
                    x.GetComponent<Text>().text = "O";
                    x.GetComponent<Text>().fontSize = 18;
                    x.GetComponent<Text>().font = textFont;
                    x.GetComponent<Text>().color = new Color32(255, 255, 255, 255);
                    x.transform.parent = t1TextParent.transform;
                    x.GetComponent<RectTransform>().sizeDelta = new Vector2(30, 30);
                    x.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
                    if (Camera.main.GetComponent<PManager>().penaltyCountt1 == 1)
                    {
                        x.GetComponent<RectTransform>().anchoredPosition = new Vector2(Camera.main.GetComponent<PManager>().penaltyCountt1 * 90, 0);
                    }
                    else
                    {
                        x.GetComponent<RectTransform>().anchoredPosition = new Vector2((Camera.main.GetComponent<PManager>().penaltyCountt1 * 90) / Camera.main.GetComponent<PManager>().penaltyCountt1 + Camera.main.GetComponent<PManager>().penaltyCountt1 * 30 - 30, 0);
                    }
                }
                else if (owner == "Team2")
                {
                    Camera.main.GetComponent<PManager>().penaltyCountt2 += 1;
                    Camera.main.GetComponent<PManager>().t2Goal += 1;
                    GameObject x = new GameObject();
                    x.transform.localScale = new Vector3(1, 1, 1);
                    x.name = "1";
                    x.AddComponent<Text>();
                    x.GetComponent<Text>().alignment = TextAnchor.MiddleCenter;
                    x.GetComponent<Text>().text = "O";
                    x.GetComponent<Text>().fontSize = 18;
                    x.GetComponent<Text>().font = textFont;
                    x.GetComponent<Text>().color = new Color32(255, 255, 255, 255);
                    x.transform.parent = t2TextParent.transform;
                    x.GetComponent<RectTransform>().sizeDelta = new Vector2(30, 30);
                    x.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
                    if (Camera.main.GetComponent<PManager>().penaltyCountt2 == 1)
                    {
                        x.GetComponent<RectTransform>().anchoredPosition = new Vector2(Camera.main.GetComponent<PManager>().penaltyCountt2 * 90, 0);
                    }
                    else
                    {
                        x.GetComponent<RectTransform>().anchoredPosition = new Vector2((Camera.main.GetComponent<PManager>().penaltyCountt2 * 90) / Camera.main.GetComponent<PManager>().penaltyCountt2 + Camera.main.GetComponent<PManager>().penaltyCountt2 * 30 - 30, 0);
                    }
                }
                // Only a goal flips whichTeam between 0 and 1; the save path leaves it as it is.
                if (Camera.main.GetComponent<PManager>().whichTeam == 0)
                {
                    Camera.main.GetComponent<PManager>().whichTeam = 1;
                }
                else
                {
                    Camera.main.GetComponent<PManager>().whichTeam = 0;
                }
                // Plays the "PenaltyGoal" state on the penaltyBg0 Animator.
                penaltyBg.GetComponent<Animator>().Play("PenaltyGoal");
                Camera.main.GetComponent<PManager>().CheckGoal();
                StartCoroutine(SpawnNext());
            }
        }
        // Runs on every trigger contact, goal or not, and shrinks the joystick rect to zero size
        // at the anchor origin.
        joystickObj.GetComponent<RectTransform>().sizeDelta = Vector2.zero;
        joystickObj.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
    }

    /// <summary>
    /// Waits 2 seconds so the result can play out, then spawns the next kick. A Team1 kick passes
    /// team2Name first and a Team2 kick passes team1Name first. This runs on the ball, so it stops
    /// if the ball is destroyed first.
    /// </summary>
    IEnumerator SpawnNext()
    {
        yield return new WaitForSeconds(2f);
        if (owner == "Team1")
        {
            Camera.main.GetComponent<PManager>().SpawnPlayers(Camera.main.GetComponent<PManager>().team2Name, Camera.main.GetComponent<PManager>().team1Name);
        }
        else if (owner == "Team2")
        {
            Camera.main.GetComponent<PManager>().SpawnPlayers(Camera.main.GetComponent<PManager>().team1Name, Camera.main.GetComponent<PManager>().team2Name);
        }
    }
}
