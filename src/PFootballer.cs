/*
 * Drives both the shooter and the goalkeeper of a penalty, choosing its role by whether its name
 * contains "Footballer" or "Goalkeeper". Both roles share a team sprite sheet loaded from
 * Resources. A Team1 object takes its direction from the on-screen joystick, and a Team2 object
 * picks one at random. A shooter steps through four kick frames on a 0.1-second timer and then
 * pushes PBall toward one of three positions every frame. The keeper dives once
 * PManager.shootStart is set, and its shoot flag keeps the dive from repeating.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;
using System.Collections;

public class PFootballer : MonoBehaviour
{
    public GameObject joystickObj;
    public Sprite[] shootSprites;
    public Sprite[] catchSprites;
    /// <summary>
    /// Seconds left on the current kick frame; it is reset to 0.1 each time shootAnimCount
    /// advances.
    /// </summary>
    public float timer;
    public float axis;
    /// <summary>
    /// For a shooter this means the kick is under way; PBall clears it once a result is recorded.
    /// For a keeper it means it has already dived.
    /// </summary>
    public bool shoot;
    /// <summary>
    /// Kick frame from 0 to 3. It only goes up, and ShootBall releases the ball at 3.
    /// </summary>
    public int shootAnimCount;
    /// <summary>
    /// 0 aims at x = -3.9, 1 at the centre and 2 at x = 3.9.
    /// </summary>
    public int randomShoot;
    /// <summary>
    /// 0 dives "Right", 1 stays "Mid" and 2 dives "Left".
    /// </summary>
    public int randomCatch;
    public string whoAmI;
    /// <summary>
    /// Empty until CatchBall sets it; Update reads it every frame to drive the dive.
    /// </summary>
    public string catchSide;
    /// <summary>
    /// Index 0 is the first point of the dive and index 1 is where it ends; CatchBall fills both
    /// before catchSide is set.
    /// </summary>
    private Vector2[] leftCatch = new Vector2[2];
    private Vector2[] rightCatch = new Vector2[2];
    private Rigidbody2D rig2D;
    public Button aButton;
    public AudioClip shootSound;

    /// <summary>
    /// Needs the PManager team names to be set, because they choose the Resources folder; sprite
    /// indices 0 to 7 must exist in that sheet.
    /// </summary>
    void Start()
    {
        rig2D = GetComponent<Rigidbody2D>();
        shootSound = Resources.Load<AudioClip>("Shoot");
        if (gameObject.name.Contains("Footballer"))
        {
            GetComponent<AudioSource>().playOnAwake = false;
        }
        catchSide = string.Empty;
        timer = 0.1f;
        shoot = false;
        shootAnimCount = 0;
        randomShoot = 1;
        randomCatch = 1;
        if (transform.tag == "Team1")
        {
            whoAmI = Camera.main.GetComponent<PManager>().team1Name;
        }
        else if (transform.tag == "Team2")
        {
            whoAmI = Camera.main.GetComponent<PManager>().team2Name;
        }
        shootSprites = Resources.LoadAll<Sprite>("Teams/" + whoAmI + "/" + whoAmI + "P");
        // Loads the same sheet as shootSprites, so the two arrays hold the same sprites and either
        // one can be used with the same index.
        catchSprites = Resources.LoadAll<Sprite>("Teams/" + whoAmI + "/" + whoAmI + "P");
        joystickObj = GameObject.Find("Joystick");
        aButton = GameObject.Find("AButton").GetComponent<Button>();
        // Each instance adds its own listener to the shared "AButton".
        aButton.onClick.AddListener(() =>
        {
            ShootP();
        });
        if (transform.name.Contains("Footballer"))
        {
            if (transform.tag == "Team2")
            {
                // A Team2 shooter kicks on its own after a delay and picks a random target;
                // Range(0, 3) on ints returns 0, 1 or 2.
                StartCoroutine(ShootAI());
            }
            if (transform.tag == "Team2")
            {
                randomShoot = UnityEngine.Random.Range(0, 3);
            }
            // Called once here so the shooter starts on frame 0 at (-1, -3).
            ShootBall();
        }
        else if (transform.name.Contains("Goalkeeper"))
        {
            GetComponent<SpriteRenderer>().sprite = catchSprites[4];
        }
        if (gameObject.name.Contains("Footballer"))
        {
            Destroy(GetComponent<PolygonCollider2D>());
        }
    }

    private void Update()
    {
        // The joystick x is read every frame; it only counts while delta is non-zero, and
        // ShootBall and CatchBall set delta back to zero.
        axis = joystickObj.GetComponent<Joystick>().delta.x;
        if (transform.name.Contains("Footballer"))
        {
            if (transform.tag == "Team1")
            {
                if (joystickObj.GetComponent<Joystick>().delta != Vector3.zero)
                {
                    // Pushing right (axis above 0.5) gives randomShoot 0, which aims at x = -3.9.
                    // Pushing left gives 2, which aims at 3.9. Anything between gives the centre.
                    if (axis > 0.5f && axis <= 1f)
                    {
                        randomShoot = 0;
                    }
                    else if (axis >= -1f && axis < -0.5f)
                    {
                        randomShoot = 2;
                    }
                    else
                    {
                        randomShoot = 1;
                    }
                }
                if (shoot)
                {
                    ShootBall();
                }
            }
            else
            {
                if (shoot)
                {
                    ShootBall();
                }
            }
        }
        else if (transform.name.Contains("Goalkeeper"))
        {
            if (transform.tag == "Team2")
            {
                if (Camera.main.GetComponent<PManager>().shootStart && !shoot)
                {
                    CatchBall();
                }
            }
            else
            {
                if (joystickObj.GetComponent<Joystick>().delta != Vector3.zero)
                {
                    // Mirrors the shooter mapping: pushing right gives randomCatch 2, the "Left"
                    // dive that ends at x = -3.94.
                    if (axis > 0.5f && axis <= 1f)
                    {
                        randomCatch = 2;
                    }
                    else if (axis >= -1f && axis < -0.5f)
                    {
                        randomCatch = 0;
                    }
                    else
                    {
                        randomCatch = 1;
                    }
                }
                // The !shoot check makes CatchBall run once, because CatchBall sets shoot to true.
                if (Camera.main.GetComponent<PManager>().shootStart && !shoot)
                {
                    CatchBall();
                }
            }
        }
        if (shoot)
        {
            // Advances one frame every 0.1 s, capped at 3. The check on the timer comes before it
            // is decremented, so each step takes at least one frame after the timer reaches zero.
            if (timer <= 0f && shootAnimCount < 3)
            {
                shootAnimCount++;
                timer = 0.1f;
            }
            else if (shootAnimCount < 3)
            {
                timer -= Time.deltaTime;
            }
        }
        if (catchSide == "Left")
        {
            GetComponent<SpriteRenderer>().sprite = catchSprites[6];
            // Moves at 15 units per second toward the first dive point. In the frame the keeper
            // reaches it, both MoveTowards calls run and the second one sets the final position.
            rig2D.position = Vector2.MoveTowards(transform.position, leftCatch[0], 15f * Time.deltaTime);
            if (transform.position.x <= leftCatch[0].x)
            {
                GetComponent<SpriteRenderer>().sprite = catchSprites[7];
                rig2D.position = Vector2.MoveTowards(transform.position, leftCatch[1], 15f * Time.deltaTime);
            }
        }
        else if (catchSide == "Mid")
        {
            GetComponent<SpriteRenderer>().sprite = catchSprites[5];
        }
        else if (catchSide == "Right")
        {
            GetComponent<SpriteRenderer>().sprite = catchSprites[6];
            rig2D.position = Vector2.MoveTowards(transform.position, rightCatch[0], 15f * Time.deltaTime);
            if (transform.position.x >= rightCatch[0].x)
            {
                GetComponent<SpriteRenderer>().sprite = catchSprites[7];
                rig2D.position = Vector2.MoveTowards(transform.position, rightCatch[1], 15f * Time.deltaTime);
            }
        }
    }

    /// <summary>
    /// Only a Team1 footballer starts a kick from the button. Any other object that gets the click
    /// removes every listener from the button, including those added by other instances.
    /// </summary>
    public void ShootP()
    {
        if (transform.tag == "Team1")
        {
            if (transform.name.Contains("Footballer"))
            {
                shoot = true;
                GetComponent<AudioSource>().PlayOneShot(shootSound);
                if (GetComponent<AudioSource>().isPlaying)
                {
                    // The AudioSource is destroyed one second after the clip starts, so a later
                    // PlayOneShot on this object would find no source.
                    Destroy(GetComponent<AudioSource>(), 1f);
                }
            }
        }
        else
        {
            aButton.onClick.RemoveAllListeners();
        }
    }

    /// <summary>
    /// Waits 3 seconds after Start, then starts the Team2 kick.
    /// </summary>
    IEnumerator ShootAI()
    {
        yield return new WaitForSeconds(3f);
        shoot = true;
        GetComponent<AudioSource>().PlayOneShot(shootSound);
        if (GetComponent<AudioSource>().isPlaying)
        {
            Destroy(GetComponent<AudioSource>(), 1f);
        }
    }

    /// <summary>
    /// Shows the sprite and x position for the current frame. At frame 3 it sets shootStart and
    /// calls PBall.Shoot, which moves the ball by one step per call.
    /// </summary>
    void ShootBall()
    {
        switch (shootAnimCount)
        {
            case 0:
                GetComponent<SpriteRenderer>().sprite = shootSprites[0];
                transform.position = new Vector2(-1f, -3f);
                break;
            case 1:
                GetComponent<SpriteRenderer>().sprite = shootSprites[1];
                transform.position = new Vector2(-.7f, -3f);
                break;
            case 2:
                GetComponent<SpriteRenderer>().sprite = shootSprites[2];
                transform.position = new Vector2(-0.3f, -3f);
                break;
            case 3:
                GetComponent<SpriteRenderer>().sprite = shootSprites[3];
                transform.position = new Vector2(-0.1f, -3f);
                Camera.main.GetComponent<PManager>().shootStart = true;
                // The ball is found by the exact name "Ball".
                GameObject b = GameObject.Find("Ball");
                switch (randomShoot)
                {
                    case 0:
                        b.GetComponent<PBall>().Shoot(new Vector2(-3.9f, 0.35f), transform.tag);
                        break;
                    case 1:
                        b.GetComponent<PBall>().Shoot(new Vector2(0, 0.35f), transform.tag);
                        break;
                    case 2:
                        b.GetComponent<PBall>().Shoot(new Vector2(3.9f, 0.35f), transform.tag);
                        break;
                }
                break;
        }
        joystickObj.GetComponent<Joystick>().delta = Vector3.zero;
    }

    /// <summary>
    /// Sets shoot before anything else so Update does not call this method again.
    /// </summary>
    void CatchBall()
    {
        shoot = true;
        if (transform.tag == "Team2")
        {
            randomCatch = UnityEngine.Random.Range(0, 3);
        }
        switch (randomCatch)
        {
            case 0:
                // shootSprites and catchSprites hold the same sheet, so index 6 here is the same
                // dive sprite that Update uses.
                GetComponent<SpriteRenderer>().sprite = shootSprites[6];
                rightCatch[0] = new Vector2(1.9f, .8f);
                rightCatch[1] = new Vector2(3.94f, -.8f);
                catchSide = "Right";
                break;
            case 1:
                catchSide = "Mid";
                GetComponent<SpriteRenderer>().sprite = catchSprites[5];
                // The collider is rebuilt so its shape follows the new sprite.
                Destroy(GetComponent<PolygonCollider2D>());
                gameObject.AddComponent<PolygonCollider2D>();
                break;
            case 2:
                // Flips the x scale so the same dive sprite faces the other way.
                transform.localScale = new Vector2(-transform.localScale.x, transform.localScale.y);
                GetComponent<SpriteRenderer>().sprite = shootSprites[6];
                leftCatch[0] = new Vector2(-1.9f, .8f);
                leftCatch[1] = new Vector2(-3.94f, -.8f);
                catchSide = "Left";
                break;
        }
        joystickObj.GetComponent<Joystick>().delta = Vector3.zero;
        // Runs for every case, so each dive ends with a new PolygonCollider2D built from the
        // sprite shown at that moment.
        Destroy(GetComponent<PolygonCollider2D>());
        gameObject.AddComponent<PolygonCollider2D>();
    }


}
