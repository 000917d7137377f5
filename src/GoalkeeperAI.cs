using UnityEngine;
using System.Collections;

/// <summary>
/// The computer's control of a goalkeeper. It runs on both keepers; on team 1's keeper it takes
/// turns with Goalkeeper, the human's control, and hands the keeper over whenever Goalkeeper is
/// switched on. The keeper follows the ball's x along its goal line, dives for a ball that comes
/// close, catches a ball that touches it and, after a short hold, kicks it long upfield.
/// </summary>
public class GoalkeeperAI : MonoBehaviour
{
	public Vector2 startPos;
	public bool catchBall;
	public bool longCatch;
	bool shoot;
	bool move;
	float zRot;
	float facing;
	float time;
	float holdTime = 2f;
	float speed = 2f;
	Vector2 velocity;
	GameObject childBall;
	Rigidbody2D rig2D;
	Animator animator;
	AudioSource audioS;
	AudioClip shootSound;
	OnePlayerManager opManager;

	/// <summary>
	/// Runs on every re-enable, since control switches back and forth with Goalkeeper. The
	/// "Selected" marker belongs to the human's control, so it is hidden whenever the AI takes over.
	/// </summary>
	void OnEnable ()
	{
		opManager = Camera.main.GetComponent<OnePlayerManager> ();
		rig2D = GetComponent<Rigidbody2D> ();
		transform.FindChild ("Selected").gameObject.SetActive (false);
	}

	/// <summary>
	/// Handing the keeper over ends any catch, dive or kick in progress, so Ball.SelectPlayer is
	/// not blocked and the keeper's collider is not left switched off.
	/// </summary>
	void OnDisable ()
	{
		StopAllCoroutines ();
		catchBall = false;
		longCatch = false;
		zRot = facing;

		if (shoot) {
			shoot = false;
			GetComponent<BoxCollider2D> ().enabled = true;
			Physics2D.IgnoreLayerCollision (8, 9, false);
		}
	}

	// Use this for initialization
	void Start ()
	{
		animator = GetComponent<Animator> ();
		audioS = GetComponent<AudioSource> ();
		shootSound = Resources.Load<AudioClip> ("Shoot");
		startPos = transform.position;
		time = holdTime;

		// Team 1 defends the lower goal and faces up the field (0); team 2 defends the upper goal
		// and faces down it (180).
		if (transform.tag == "Team1") {
			facing = 0f;
		} else {
			facing = 180f;
		}

		zRot = facing;
		transform.rotation = Quaternion.Euler (0, 0, zRot);
	}

	// Update is called once per frame
	void Update ()
	{
		// The human has taken the keeper (Ball.FixedUpdate switches Goalkeeper on while team 1's
		// keeper holds the ball). Goalkeeper.OnDisable switches this component back on.
		if (GetComponent<Goalkeeper> () != null && GetComponent<Goalkeeper> ().enabled) {
			enabled = false;
			return;
		}

		// Possession is a child named "Ball", as for the other players.
		if (transform.FindChild ("Ball") != null) {
			childBall = transform.FindChild ("Ball").gameObject;
		} else {
			childBall = null;
		}

		if (!opManager.goal && !opManager.throwBall && !opManager.timeUp && !opManager.halfTime) {
			if (childBall == null) {
				time = holdTime;

				if (!catchBall && !longCatch && !shoot) {
					Move ();
					CheckLongCatch ();
				} else {
					Stop ();
				}
			} else {
				Stop ();

				// The hold countdown starts once the catch or dive has finished. When it runs
				// out the ball is kicked upfield.
				if (!catchBall && !longCatch && !shoot) {
					if (time > 0) {
						time -= Time.deltaTime;
					} else {
						Shoot ();
					}
				}
			}
		} else {
			// While play is stopped for a goal, throw-in, time-up or half-time, the body is halted.
			Stop ();
		}

		rig2D.velocity = velocity;
		rig2D.angularVelocity = 0;
		LimitMove ();
		transform.rotation = Quaternion.Euler (0, 0, zRot);

		// During a dive the ball sits at the collider centre in world space. Otherwise it is
		// pinned just in front of the keeper in local space.
		if (longCatch && childBall != null) {
			childBall.transform.position = GetComponent<BoxCollider2D> ().bounds.center;
		} else if (childBall != null) {
			childBall.transform.localPosition = new Vector2 (0, 0.05f);
		}

		// The branch order sets animation priority. One-shot states are not restarted while they
		// are playing.
		if (shoot) {
			if (!animator.GetCurrentAnimatorStateInfo (0).IsName ("GShoot")) {
				animator.Play ("GShoot");
			}
		} else if (longCatch) {
			if (!animator.GetCurrentAnimatorStateInfo (0).IsName ("GCatchLong")) {
				animator.Play ("GCatchLong");
			}
		} else if (catchBall && childBall != null) {
			if (!animator.GetCurrentAnimatorStateInfo (0).IsName ("GCatch")) {
				animator.Play ("GCatch");
			}
		} else if (childBall != null) {
			animator.Play ("GHold");
		} else if (move) {
			animator.Play ("GRun");
		} else {
			animator.Play ("GIdle");
		}
	}

	void Stop ()
	{
		move = false;
		velocity.x = 0;
		velocity.y = 0;
	}

	/// <summary>
	/// Steps along the goal line toward the ball's x and back onto the line in y, at no more than
	/// the keeper's speed of 2 per axis, facing the field. The step shrinks near the target, so the
	/// keeper settles there instead of running past it.
	/// </summary>
	void Move ()
	{
		float targetX = Mathf.Clamp (opManager.ball.transform.position.x, -3.79f, 3.79f);

		velocity.x = Mathf.Clamp ((targetX - rig2D.position.x) * 8f, -speed, speed);
		velocity.y = Mathf.Clamp ((startPos.y - rig2D.position.y) * 8f, -speed, speed);
		zRot = facing;

		move = (velocity.x > 0.1f || velocity.x < -0.1f || velocity.y > 0.1f || velocity.y < -0.1f);
	}

	/// <summary>
	/// The same goal area as Goalkeeper.LimitMove: x within ±3.79, y 15.4 to 16.94 above the centre
	/// line and -16.8 to -15.4 below it.
	/// </summary>
	void LimitMove ()
	{
		if (transform.position.y > 0) {
			rig2D.position = new Vector2 (
				Mathf.Clamp (rig2D.position.x, -3.79f, 3.79f),
				Mathf.Clamp (rig2D.position.y, 15.4f, 16.94f)
			);
		} else {
			rig2D.position = new Vector2 (
				Mathf.Clamp (rig2D.position.x, -3.79f, 3.79f),
				Mathf.Clamp (rig2D.position.y, -16.8f, -15.4f)
			);
		}
	}

	/// <summary>
	/// Dive detection with the lines Goalkeeper.CheckLongCatch uses: two short diagonals toward the
	/// field and one line to each side, all starting outside the keeper's own box. The first line
	/// that starts on the ball starts a dive. The dive animation reaches forward and to the right,
	/// so the keeper is turned 45 degrees to the left of the ball's direction (up-right gives 0,
	/// up-left 90, down-right 270, down-left 180, right 315, left 135).
	/// </summary>
	void CheckLongCatch ()
	{
		float x = transform.position.x;
		float y = transform.position.y;

		if (transform.tag == "Team1") {
			if (LongCatchLine (new Vector2 (x + 0.6f, y + 0.6f), new Vector2 (x + 0.8f, y + 0.8f), 0f)) {
				return;
			}

			if (LongCatchLine (new Vector2 (x - 0.6f, y + 0.6f), new Vector2 (x - 0.8f, y + 0.8f), 90f)) {
				return;
			}
		} else {
			if (LongCatchLine (new Vector2 (x + 0.6f, y - 0.6f), new Vector2 (x + 0.8f, y - 0.8f), 270f)) {
				return;
			}

			if (LongCatchLine (new Vector2 (x - 0.6f, y - 0.6f), new Vector2 (x - 0.8f, y - 0.8f), 180f)) {
				return;
			}
		}

		if (LongCatchLine (new Vector2 (x + 0.4f, y), new Vector2 (x + 1.6f, y), 315f)) {
			return;
		}

		LongCatchLine (new Vector2 (x - 0.4f, y), new Vector2 (x - 1.6f, y), 135f);
	}

	/// <summary>
	/// Starts a dive when the line hits the ball, unless a teammate is carrying it.
	/// </summary>
	bool LongCatchLine (Vector2 start, Vector2 end, float diveRot)
	{
		RaycastHit2D hit = Physics2D.Linecast (start, end);

		if (hit.collider != null && hit.collider.name == ("Ball")) {
			if (hit.collider.transform.parent != null && hit.collider.transform.parent.tag == transform.tag) {
				return false;
			}

			longCatch = true;
			zRot = diveRot;
			transform.rotation = Quaternion.Euler (0, 0, zRot);
			Stop ();

			StartCoroutine (EndCatch ());
			animator.Play ("GCatchLong");
			return true;
		}

		return false;
	}

	/// <summary>
	/// Kicks the held ball long upfield, as Goalkeeper.Shoot does. The keeper is first turned to
	/// face the field and the ball put just in front of it, so the line from keeper to ball points
	/// upfield (+y for team 1, -y for team 2). The keeper's box collider is off for half a second
	/// so the ball is not caught straight back. The kick also ends a goal kick.
	/// </summary>
	void Shoot ()
	{
		if (childBall != null && !shoot) {
			shoot = true;
			zRot = facing;
			transform.rotation = Quaternion.Euler (0, 0, zRot);
			childBall.transform.localPosition = new Vector2 (0, 0.05f);

			if (childBall.GetComponent<Rigidbody2D> () == null) {
				childBall.AddComponent<Rigidbody2D> ();
			}
			childBall.GetComponent<Rigidbody2D> ().freezeRotation = true;
			childBall.GetComponent<Rigidbody2D> ().gravityScale = 0;
			childBall.GetComponent<Rigidbody2D> ().drag = 0.5f;
			childBall.GetComponent<Ball> ().enabled = true;
			GetComponent<BoxCollider2D> ().enabled = false;

			Physics2D.IgnoreLayerCollision (8, 9, true);
			Vector2 direction = childBall.transform.position - transform.position;
			childBall.GetComponent<Ball> ().LongShoot (direction);
			// The ball is detached only after LongShoot has read its world position through the
			// direction vector.
			childBall.transform.parent = null;
			childBall = null;
			Stop ();
			audioS.PlayOneShot (shootSound);
			animator.Play ("GShoot");

			if (opManager.outBall) {
				opManager.outBall = false;
			}

			StartCoroutine (ShootFinish ());
		}
	}

	IEnumerator ShootFinish ()
	{
		yield return new WaitForSeconds (0.5f);
		shoot = false;
		GetComponent<BoxCollider2D> ().enabled = true;
		Physics2D.IgnoreLayerCollision (8, 9, false);
	}

	/// <summary>
	/// Catching, as in Goalkeeper: the ball's own Rigidbody2D is removed and the ball is parented
	/// to the keeper, so it moves with him until Shoot adds a new body. A touch during a dive
	/// counts as the dive's catch. Collision messages also reach a disabled component, so nothing
	/// is done while the human has the keeper.
	/// </summary>
	void OnCollisionEnter2D (Collision2D col2D)
	{
		if (!enabled) {
			return;
		}

		foreach (ContactPoint2D hitPos in col2D.contacts) {
			if (hitPos.collider.name == ("Ball")) {
				rig2D.velocity = Vector2.zero;
				rig2D.angularVelocity = 0;
				hitPos.collider.GetComponent<Animator> ().Play ("BallIdle");
				hitPos.collider.transform.parent = null;

				if (hitPos.collider.GetComponent<Rigidbody2D> () != null) {
					hitPos.collider.GetComponent<Rigidbody2D> ().velocity = Vector2.zero;
					hitPos.collider.GetComponent<Rigidbody2D> ().angularVelocity = 0;
					Destroy (hitPos.collider.gameObject.GetComponent<Rigidbody2D> ());
				}

				hitPos.collider.transform.parent = gameObject.transform;
				hitPos.collider.transform.localPosition = new Vector2 (0, 0.03f);
				time = holdTime;

				if (!longCatch) {
					catchBall = true;
					StartCoroutine (EndCatch ());
				}

				break;
			}
		}
	}

	/// <summary>
	/// A goal is scored only while this keeper holds the ball inside a goal trigger, counted as
	/// Goalkeeper.OnTriggerEnter2D counts it. Entering its own team's goal credits the opponent;
	/// entering the other goal credits its own team. whichHalf picks the first-half or second-half
	/// counters.
	/// </summary>
	void OnTriggerEnter2D (Collider2D trig2D)
	{
		Transform heldBall = transform.FindChild ("Ball");
		if (!enabled || opManager.goal || heldBall == null) {
			return;
		}

		if (trig2D.gameObject.name == "Team1Goal" || trig2D.gameObject.name == "Team2Goal") {
			bool team1Scores = (transform.tag == "Team1") != (trig2D.gameObject.name == transform.tag + "Goal");

			if (opManager.whichHalf == 0 && team1Scores) {
				opManager.team1GoalSize++;
			} else if (opManager.whichHalf == 0) {
				opManager.team2GoalSize++;
			} else if (opManager.whichHalf == 1 && team1Scores) {
				opManager.team1SecondGoalSize++;
			} else if (opManager.whichHalf == 1) {
				opManager.team2SecondGoalSize++;
			} else {
				return;
			}

			// The side that conceded kicks off. The goal trigger is turned off so the same goal
			// cannot be counted again before the manager resets play.
			opManager.santraPlayerName = team1Scores ? opManager.team2 : opManager.team1;
			trig2D.GetComponent<BoxCollider2D> ().enabled = false;
			if (heldBall.GetComponent<Rigidbody2D> () != null) {
				heldBall.GetComponent<Rigidbody2D> ().drag = 10f;
			}
			opManager.goal = true;
			opManager.Goal ();
			heldBall.GetComponent<Animator> ().Play ("BallIdle");
		}
	}

	/// <summary>
	/// A catch or a dive ends after 1.3 seconds (the two never overlap), and the keeper faces up the
	/// field again.
	/// </summary>
	IEnumerator EndCatch ()
	{
		yield return new WaitForSeconds (1.3f);
		catchBall = false;
		longCatch = false;
		zRot = facing;

		if (transform.FindChild ("Ball") != null) {
			animator.Play ("GHold");
		}
	}
}
