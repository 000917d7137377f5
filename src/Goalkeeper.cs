/*
 * Drives a player-controlled goalkeeper in a two-dimensional football match. Joystick input sets
 * an eight-way velocity and facing, the body is held to a box near its own goal, and the ball is
 * caught, carried and kicked. Update runs each frame: unless the OnePlayerManager reports a
 * stoppage, it moves the keeper and probes for diving catches, then binds the B button to Shoot,
 * applies velocity and facing, picks an animation and counts down the hold timer.
 * OnCollisionEnter2D starts a catch by parenting the ball to the keeper. Shoot releases the ball,
 * and ShootFinish then disables this component, whose OnDisable hands the keeper back to
 * GoalkeeperAI.
 */
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;
using UnityEngine.UI;
using System.Collections;

public class Goalkeeper : MonoBehaviour
{
	/// <summary>
	/// Facing in degrees about z. Move, the dive probes and the catch coroutines only set it, and
	/// Update writes it to the transform each frame.
	/// </summary>
	public float zRot;
	public float axis;
	public float axis2;
	bool movePlayer;
	/// <summary>
	/// Velocity wanted for this frame. Move and Shoot change it, and Update copies it onto the
	/// Rigidbody2D, so a body velocity set elsewhere lasts only until the next Update.
	/// </summary>
	public Vector2 velocity;
	public bool shoot;
	public bool catchBall;
	public bool longCatch;
	public bool move;
	Animator animator;
	/// <summary>
	/// Held ball, or null. Update sets it again each frame from whether a child named Ball exists,
	/// so it follows parenting.
	/// </summary>
	public GameObject ball;
	public GameObject findBall;
	public GameObject selectedPObj;
	public GameObject ballParent;
	public GameObject joystickObj;
	public Vector2 startPos;
	public AudioClip shootSound;
	AudioSource audioS;
	Button aButton;
	Button bButton;
	OnePlayerManager opManager;
	/// <summary>
	/// Seconds left before a held ball is kicked automatically. It is reset to 5 whenever no ball
	/// is held.
	/// </summary>
	public float time;

	// Use this for initialization
	void Start ()
	{
		time = 5f;
		opManager = Camera.main.GetComponent<OnePlayerManager> ();
		velocity = GetComponent<Rigidbody2D> ().velocity;
		shoot = false;
		catchBall = false;
		longCatch = false;
		move = false;
		animator = GetComponent<Animator> ();
		startPos = transform.position;

		// The child lookup runs only when the inspector already set ball. Otherwise ball stays
		// null until Update finds a Ball child.
		if (ball != null) {
			ball = transform.FindChild ("Ball").gameObject;
		}

		// A keeper in the upper half faces down the field (180). The lower keeper takes the stored
		// zRot preference, which reads as 0 when nothing is stored.
		if (transform.position.y > 0) {
			zRot = 180f;
		} else {
			zRot = PlayerPrefs.GetFloat ("zRot");
			transform.rotation = Quaternion.Euler (0, 0, zRot);
		}

		audioS = GetComponent<AudioSource> ();
		shootSound = Resources.Load<AudioClip> ("Shoot");

		aButton = GameObject.Find ("AButton").GetComponent<Button> ();
		bButton = GameObject.Find ("BButton").GetComponent<Button> ();
		joystickObj = GameObject.Find ("Joystick");
		// Only the A button is cleared here; Update rebinds the B button to Shoot.
		aButton.onClick.RemoveAllListeners ();
	}

	void OnEnable ()
	{
		// The Selected marker shows while the player controls this keeper, and OnDisable hides it
		// again.
		selectedPObj = transform.FindChild ("Selected").gameObject;
		selectedPObj.SetActive (true);
	}

	void OnDisable ()
	{
		catchBall = false;
		longCatch = false;
		selectedPObj.SetActive (false);
		// Turning this script off hands the keeper to GoalkeeperAI, and ShootFinish relies on that
		// after every kick.
		GetComponent<GoalkeeperAI> ().enabled = true;
	}

	// Update is called once per frame
	void Update ()
	{
		Footballer[] footballers = FindObjectsOfType<Footballer> ();
		foreach (Footballer f in footballers) {
			if (f.enabled) {
				 f.enabled = true;
			}
		}

		if (!opManager.goal && !opManager.throwBall && !opManager.timeUp && !opManager.halfTime) {
			Move ();

			if (!longCatch) {
				CheckLongCatch ();
			}
		} else {
			// While play is stopped for a goal, throw-in, time-up or half-time, the body is
			// halted, and so is the velocity field that is applied further down this frame.
			velocity = Vector2.zero;
			GetComponent<Rigidbody2D> ().velocity = Vector2.zero; 
			GetComponent<Rigidbody2D> ().angularVelocity = 0;
			GetComponent<Rigidbody2D> ().angularDrag = 0;
		}

		// Clamping runs during stoppages too, so a keeper pushed out of its box is put back.
		LimitMove ();

		// B is bound only while a ball is held and no catch is playing. Here ball still holds the
		// previous frame's value, because it is refreshed below.
		if (!opManager.goal || (!opManager.throwBall && opManager.outBall && !opManager.timeUp && !opManager.halfTime)) {
			if (!catchBall && !longCatch && (ball != null)) {
				bButton.onClick.RemoveAllListeners ();
				bButton.onClick.AddListener (() => {
					Shoot ();
				});
			}
		}

		// This replaces the velocity that physics produced this frame with the velocity field.
		GetComponent<Rigidbody2D> ().velocity = velocity;
		transform.rotation = Quaternion.Euler (0, 0, zRot);

		// Holding the ball sends every Team1 Footballer or Santra object to its attack position
		// and every Team2 one to defend, whichever team this keeper is on.
		if (transform.FindChild ("Ball") != null) {
			ball = transform.FindChild ("Ball").gameObject;
			GameObject[] team1s = GameObject.FindGameObjectsWithTag ("Team1");
			foreach (GameObject t in team1s) {
				if (t.name.Contains ("Footballer") || t.name.Contains ("Santra")) {
					t.GetComponent<FootballerAI> ().MoveSelectedPosition ("attack");
				}
			}

			GameObject[] team2s = GameObject.FindGameObjectsWithTag ("Team2");
			foreach (GameObject t in team2s) {
				if (t.name.Contains ("Footballer") || t.name.Contains ("Santra")) {
					t.GetComponent<FootballerAI> ().MoveSelectedPosition ("defend");
				}
			}
		} else {
			ball = null;
		}

		// Branches are tested in order and the first match wins. For example, a keeper that holds
		// the ball and is moving, with no catch and no kick, fails the first four and plays
		// GHoldRun.
		if (ball != null && !catchBall && !longCatch && !move && !shoot) {
			// While GCatchLong is the current state, GHold is not forced, so this branch does not
			// cut the dive animation short.
			if (!animator.GetCurrentAnimatorStateInfo (0).IsName ("GCatchLong")) {
				animator.Play ("GHold");
			}
		} else if (ball == null && !catchBall && !longCatch && move && !shoot) {
			animator.Play ("GRun");
		} else if (ball != null && catchBall && !longCatch) {
			animator.Play ("GCatch");
		} else if (ball != null && !catchBall && longCatch) {
			if (!animator.GetCurrentAnimatorStateInfo (0).IsName ("GCatchLong")) {
				animator.Play ("GCatchLong");
			}
		} else if (ball != null && move) {
			animator.Play ("GHoldRun");
			ball.transform.localPosition = new Vector2 (0, 0.05f);
		} else if (shoot) {
			animator.Play ("GShoot");
		} else {
			animator.Play ("GIdle");
		}

		// Goals and half-time stop the body again, even though the velocity was applied above.
		if (opManager.goal || opManager.halfTime) {
			GetComponent<Rigidbody2D> ().velocity = Vector2.zero;
			GetComponent<Rigidbody2D> ().angularVelocity = 0;
			GetComponent<Rigidbody2D> ().angularDrag = 0;
		}

		// During a dive the ball is pinned to the centre of the keeper's box collider in world
		// space. Otherwise it sits at local (0, 0.05), in front of the keeper, and turns with
		// zRot.
		if (longCatch && ball != null) {
			ball.transform.position = GetComponent<BoxCollider2D> ().bounds.center;
		} else if (ball != null) {
			ball.transform.localPosition = new Vector2 (0, 0.05f);
		}

		// Example: the keeper picks up the ball with time at 5, and each frame subtracts the frame
		// time. About 5 seconds later time drops below 0 and Shoot runs. That unparents the ball,
		// so the next frame resets time to 5.
		if (ball != null) {
			if (time >= 0) {
				time -= Time.deltaTime;
			} else {
				Shoot ();
			}
		} else {
			time = 5;
		}
	}

	/// <summary>
	/// Casts short lines beside the keeper and starts a dive toward the first line that touches a
	/// collider named Ball. Team1 checks the up-right and up-left diagonals from 0.6 to 0.8 units
	/// out and horizontal lines from 0.4 to 1.6 units out on each side. Team2 checks only the two
	/// downward diagonals. The else-if chain stops at the first line that hits any collider, so a
	/// non-ball collider on an earlier line means the later lines are not tested that frame.
	/// </summary>
	void CheckLongCatch ()
	{
		if (transform.tag == ("Team1")) {
			Debug.DrawLine (new Vector2 (transform.position.x + 0.6f, transform.position.y + 0.6f), new Vector2 (transform.position.x + 0.8f, transform.position.y + 0.8f));
			RaycastHit2D hitup = Physics2D.Linecast (new Vector2 (transform.position.x + 0.6f, transform.position.y + 0.6f), new Vector2 (transform.position.x + 0.8f, transform.position.y + 0.8f));

			Debug.DrawLine (new Vector2 (transform.position.x - 0.6f, transform.position.y + 0.6f), new Vector2 (transform.position.x - 0.8f, transform.position.y + 0.8f));
			RaycastHit2D hitup2 = Physics2D.Linecast (new Vector2 (transform.position.x - 0.6f, transform.position.y + 0.6f), new Vector2 (transform.position.x - 0.8f, transform.position.y + 0.8f));

			Debug.DrawLine (new Vector2 (transform.position.x + 0.4f, transform.position.y), new Vector2 (transform.position.x + 1.6f, transform.position.y));
			RaycastHit2D hitright = Physics2D.Linecast (new Vector2 (transform.position.x + 0.4f, transform.position.y), new Vector2 (transform.position.x + 1.6f, transform.position.y));

			Debug.DrawLine (new Vector2 (transform.position.x - 0.4f, transform.position.y), new Vector2 (transform.position.x - 1.6f, transform.position.y));
			RaycastHit2D hitleft = Physics2D.Linecast (new Vector2 (transform.position.x - 0.4f, transform.position.y), new Vector2 (transform.position.x - 1.6f, transform.position.y));

			if (!GetComponent<GoalkeeperAI> ().longCatch || !longCatch) {
				if (hitup.collider != null) {
					if (hitup.collider.name == ("Ball")) {
						// Each dive sets longCatch, snaps the facing toward the probe's side and
						// starts LongCatchBall. A ball contact during the dive starts another
						// LongCatchBall from OnCollisionEnter2D.
						longCatch = true;
						zRot = 0;
						transform.rotation = Quaternion.Euler (0, 0, 0);

						StartCoroutine (LongCatchBall ());
						GetComponent<Animator> ().Play ("GCatchLong");
					}
				} else if (hitup2.collider != null) {
					if (hitup2.collider.name == ("Ball")) {
						longCatch = true;
						zRot = 90;
						transform.rotation = Quaternion.Euler (0, 0, 90);

						StartCoroutine (LongCatchBall ());
						GetComponent<Animator> ().Play ("GCatchLong");
					}
				} else if (hitright.collider != null) {
					if (hitright.collider.name == ("Ball")) {
						longCatch = true;
						zRot = 315;
						transform.rotation = Quaternion.Euler (0, 0, 315);

						StartCoroutine (LongCatchBall ());
						GetComponent<Animator> ().Play ("GCatchLong");
					}
				} else if (hitleft.collider != null) {
					if (hitleft.collider.name == ("Ball")) {
						longCatch = true;
						zRot = 135;
						transform.rotation = Quaternion.Euler (0, 0, 135);

						StartCoroutine (LongCatchBall ());
						GetComponent<Animator> ().Play ("GCatchLong");
					}
				}
			}
		} else if (transform.tag == ("Team2")) {
			Debug.DrawLine (new Vector2 (transform.position.x + 0.6f, transform.position.y - 0.6f), new Vector2 (transform.position.x + 0.8f, transform.position.y - 0.8f));
			RaycastHit2D hitdown = Physics2D.Linecast (new Vector2 (transform.position.x + 0.6f, transform.position.y - 0.6f), new Vector2 (transform.position.x + 0.8f, transform.position.y - 0.8f));

			Debug.DrawLine (new Vector2 (transform.position.x - 0.6f, transform.position.y - 0.6f), new Vector2 (transform.position.x - 0.8f, transform.position.y - 0.8f));
			RaycastHit2D hitdown2 = Physics2D.Linecast (new Vector2 (transform.position.x - 0.6f, transform.position.y - 0.6f), new Vector2 (transform.position.x - 0.8f, transform.position.y - 0.8f));

			if (hitdown.collider != null) {
				if (hitdown.collider.name == ("Ball")) {
					longCatch = true;
					zRot = 270;
					transform.rotation = Quaternion.Euler (0, 0, 270);

					StartCoroutine (LongCatchBall ());
					GetComponent<Animator> ().Play ("GCatchLong");
				}
			} else if (hitdown2.collider != null) {
				if (hitdown2.collider.name == ("Ball")) {
					longCatch = true;
					zRot = 180;
					transform.rotation = Quaternion.Euler (0, 0, 180);

					StartCoroutine (LongCatchBall ());
					GetComponent<Animator> ().Play ("GCatchLong");
				}
			}
		}
	}

	/// <summary>
	/// Maps the stick to eight directions. Atan2 of vertical over horizontal gives an angle in
	/// radians from -π to π, and each range picks a velocity of 2 per axis and a facing. Straight
	/// up gives about 1.57, so velocity (0, 2) and zRot 0. Straight left gives about 3.14, which is
	/// above 2.61, so velocity (-2, 0) and zRot 90. Diagonals move at about 2.83. An angle in a gap
	/// between ranges, such as 0.945, matches no branch and keeps the previous velocity, facing and
	/// move.
	/// </summary>
	void Move ()
	{
		if (joystickObj.GetComponent<Joystick> ().delta != Vector3.zero) {
			// While kicking or catching, stick input is ignored and the velocity field keeps its
			// last value.
			if (!shoot && !catchBall && !longCatch) {
				axis = CrossPlatformInputManager.GetAxis ("Horizontal");
				axis2 = CrossPlatformInputManager.GetAxis ("Vertical");

				float rot_z = Mathf.Atan2 (axis2, axis);

				if (rot_z <= 1.9f && rot_z >= 0.95f) {
					move = true;

					velocity.x = 0;
					velocity.y = 2;

					zRot = 0;
				} else if (rot_z <= 0.94f && rot_z >= 0.4f) {
					move = true;

					velocity.x = 2;
					velocity.y = 2;

					zRot = -45;
				} else if (rot_z <= 0.39f && rot_z >= -0.3f) {
					move = true;

					velocity.x = 2;
					velocity.y = 0;

					zRot = -90;
				} else if (rot_z <= -0.31f && rot_z >= -0.8f) {
					move = true;

					velocity.x = 2;
					velocity.y = -2;

					zRot = 225;
				} else if (rot_z <= -0.81f && rot_z >= -2f) {
					move = true;

					velocity.x = 0;
					velocity.y = -2;

					zRot = 180;
				} else if (rot_z <= -2.1f && rot_z >= -2.6f) {
					move = true;

					velocity.x = -2;
					velocity.y = -2;

					zRot = -225;
				} else if (rot_z <= -2.61f || rot_z > 2.61f) {
					move = true;

					velocity.x = -2;
					velocity.y = 0;

					zRot = 90;
				} else if (rot_z <= 2.61f && rot_z >= 1.89f) {
					move = true;

					velocity.x = -2;
					velocity.y = 2;

					zRot = 45;
				}
			}
		} else {
			// Releasing the stick stops the keeper and clears move, even during a catch.
			move = false;
			velocity.x = 0;
			velocity.y = 0;
		}
	}

	/// <summary>
	/// Keeps the keeper inside its box: x from -3.79 to 3.79, and y from 15.4 to 16.94 in the upper
	/// half or from -16.8 to -15.4 in the lower half. For example, a body at (5, 17) in the upper
	/// half is moved to (3.79, 16.94).
	/// </summary>
	void LimitMove ()
	{
		if (transform.position.y > 0) {
			GetComponent<Rigidbody2D> ().position = new Vector2 (
				Mathf.Clamp (GetComponent<Rigidbody2D> ().position.x, -3.79f, 3.79f),
				Mathf.Clamp (GetComponent<Rigidbody2D> ().position.y, 15.4f, 16.94f)
			);
		} else {
			GetComponent<Rigidbody2D> ().position = new Vector2 (
				Mathf.Clamp (GetComponent<Rigidbody2D> ().position.x, -3.79f, 3.79f),
				Mathf.Clamp (GetComponent<Rigidbody2D> ().position.y, -16.8f, -15.4f)
			);
		}
	}

	public void Shoot ()
	{
		if (ball != null) {
			shoot = true;
			// OnCollisionEnter2D destroys the ball's Rigidbody2D on a catch, so the kick gives the
			// ball a new body with no gravity and a drag of 0.5.
			ball.AddComponent<Rigidbody2D> ();
			ball.GetComponent<Rigidbody2D> ().freezeRotation = true;
			ball.GetComponent<Rigidbody2D> ().gravityScale = 0;
			ball.GetComponent<Rigidbody2D> ().drag = 0.5f;
			ball.GetComponent<Ball> ().enabled = true;
			// The keeper's collider stays off until ShootFinish, so the departing ball cannot
			// reach OnCollisionEnter2D and be caught again at once.
			GetComponent<BoxCollider2D> ().enabled = false;

			Physics2D.IgnoreLayerCollision (8, 9, true);
			// When the ball is at local (0, 0.05), this offset points along the keeper's facing,
			// so the kick goes forward.
			Vector2 direction = ball.transform.position - transform.position;
			ball.GetComponent<Animator> ().Play ("BallLongShoot");
			ball.GetComponent<Ball> ().LongShoot (direction);
			ball.transform.parent = null;
			velocity.x = 0;
			velocity.y = 0;
			audioS.PlayOneShot (shootSound);

			if (opManager.outBall) {
				opManager.outBall = false;
			}
				
			// With B cleared, a second press does nothing until Update binds it again for a newly
			// held ball.
			bButton.onClick.RemoveAllListeners ();
			StartCoroutine (ShootFinish ());
		}
	}

	/// <summary>
	/// Half a second after the kick, restores the collider and the collisions between layers 8 and
	/// 9, then disables this component; OnDisable then passes the keeper to GoalkeeperAI.
	/// </summary>
	IEnumerator ShootFinish ()
	{
		yield return new WaitForSeconds (0.5f);
		shoot = false;
		GetComponent<BoxCollider2D> ().enabled = true;
		Physics2D.IgnoreLayerCollision (8, 9, false);
		GetComponent<Goalkeeper> ().enabled = false;
	}

	/// <summary>
	/// Collision messages also reach disabled MonoBehaviours. The enabled checks below therefore
	/// switch the outfield players and GoalkeeperAI only while the player controls this keeper; the
	/// catch itself happens either way.
	/// </summary>
	void OnCollisionEnter2D (Collision2D col2D)
	{
		foreach (ContactPoint2D hitPos in col2D.contacts) {
			if (hitPos.collider.name == ("Ball")) {
				GetComponent<Rigidbody2D> ().velocity = Vector2.zero; 
				GetComponent<Rigidbody2D> ().angularVelocity = 0;
				hitPos.collider.GetComponent<Animator> ().Play ("BallIdle");
				hitPos.collider.transform.parent = null;

				if (hitPos.collider.GetComponent<Rigidbody2D> () != null) {
					hitPos.collider.GetComponent<Rigidbody2D> ().velocity = Vector2.zero; 
					hitPos.collider.GetComponent<Rigidbody2D> ().angularVelocity = 0;
				}
					
				Destroy (hitPos.collider.gameObject.GetComponent<Rigidbody2D> ());
				hitPos.collider.transform.parent = gameObject.transform;
				// From the next frame, Update keeps the ball at local (0, 0.05), or at the
				// collider centre during a dive.
				hitPos.collider.transform.localPosition = new Vector2 (0, 0.03f);

				// A contact during a dive keeps longCatch and does not also start the plain catch.
				if (!longCatch) {
					catchBall = true;
				}

				GameObject[] footballer = GameObject.FindGameObjectsWithTag ("Team1");

				if (GetComponent<Goalkeeper> ().enabled) {
					// Every Team1 object that has a Footballer switches to FootballerAI, whatever
					// team this keeper is on.
					foreach (GameObject f in footballer) {
						if (f.GetComponent<Footballer> () != null) {
							f.GetComponent<FootballerAI> ().enabled = true;
							f.GetComponent<Footballer> ().enabled = false;
						}
					}
				}

				if (GetComponent<Goalkeeper> ().enabled) {
					GetComponent<GoalkeeperAI> ().enabled = false;
				}

				if (catchBall) {
					StartCoroutine (CatchBall ());
				}

				if (longCatch) {
					StartCoroutine (LongCatchBall ());
				}
			}
		}
	}

	/// <summary>
	/// Scores a goal when the keeper carries the ball into a goal trigger. Entering its own team's
	/// goal raises the other team's count, and entering the other goal raises its own team's count.
	/// For example, a Team2 keeper entering Team1Goal raises team2GoalSize in the first half or
	/// team2SecondGoalSize in the second. santraPlayerName is set to the team whose count did not
	/// rise. whichHalf values other than 0 and 1 score nothing.
	/// </summary>
	void OnTriggerEnter2D (Collider2D trig2D)
	{
		if (trig2D.gameObject.name == "Team1Goal" || trig2D.gameObject.name == "Team2Goal") {
			if (ball != null) {
				if (opManager.whichHalf == 0) {
					if (!opManager.goal) {
						if (transform.tag == "Team1" && trig2D.gameObject.name == transform.tag + "Goal") {
							opManager.team2GoalSize++;
							opManager.santraPlayerName = opManager.team1;
						} else if (transform.tag == "Team1" && trig2D.gameObject.name != transform.tag + "Goal") {
							opManager.team1GoalSize++;
							opManager.santraPlayerName = opManager.team2;
						} else if (transform.tag == "Team2" && trig2D.gameObject.name == transform.tag + "Goal") {
							opManager.team1GoalSize++;
							opManager.santraPlayerName = opManager.team2;
						} else if (transform.tag == "Team2" && trig2D.gameObject.name != transform.tag + "Goal") {
							opManager.team2GoalSize++;
							opManager.santraPlayerName = opManager.team1;
						}

						// Disabling the goal trigger and setting goal stop this entry from scoring
						// twice. The !goal check blocks further scoring while goal stays set.
						trig2D.GetComponent<BoxCollider2D> ().enabled = false;
						if(ball.GetComponent<Rigidbody2D>()!=null) 
						{
							ball.GetComponent<Rigidbody2D> ().drag = 10f;
						}
						opManager.goal = true;
						opManager.Goal ();
						ball.GetComponent<Animator> ().Play ("BallIdle");
					}
				} else if (opManager.whichHalf == 1) {
					if (!opManager.goal) {
						if (transform.tag == "Team1" && trig2D.gameObject.name == transform.tag + "Goal") {
							opManager.team2SecondGoalSize++;
							opManager.santraPlayerName = opManager.team1;
						} else if (transform.tag == "Team1" && trig2D.gameObject.name != transform.tag + "Goal") {
							opManager.team1SecondGoalSize++;
							opManager.santraPlayerName = opManager.team2;
						} else if (transform.tag == "Team2" && trig2D.gameObject.name == transform.tag + "Goal") {
							opManager.team1SecondGoalSize++;
							opManager.santraPlayerName = opManager.team2;
						} else if (transform.tag == "Team2" && trig2D.gameObject.name != transform.tag + "Goal") {
							opManager.team2SecondGoalSize++;
							opManager.santraPlayerName = opManager.team1;
						}

						trig2D.GetComponent<BoxCollider2D> ().enabled = false;
						if(ball.GetComponent<Rigidbody2D>()!=null) 
						{
							ball.GetComponent<Rigidbody2D> ().drag = 10f;
						}
						opManager.goal = true;
						opManager.Goal ();
						ball.GetComponent<Animator> ().Play ("BallIdle");
					}
				}
			}
		}
	}

	/// <summary>
	/// Both catch coroutines release the catch state after 1.3 seconds and face the keeper forward
	/// again, down the field in the upper half and up it in the lower.
	/// </summary>
	IEnumerator CatchBall ()
	{
		yield return new WaitForSeconds (1.3f);
		// Clearing catchBall lets Move take stick input and lets Update bind B again. The next
		// Update writes the new zRot to the transform.
		catchBall = false;
		zRot = transform.position.y > 0 ? 180 : 0;

		if (ball != null) {
			animator.Play ("GHold");
		}
	}

	IEnumerator LongCatchBall ()
	{
		yield return new WaitForSeconds (1.3f);
		// With longCatch cleared, Update runs CheckLongCatch again, so another dive can start.
		longCatch = false;
		zRot = transform.position.y > 0 ? 180 : 0;

		if (ball != null) {
			animator.Play ("GHold");
		}
	}
}
