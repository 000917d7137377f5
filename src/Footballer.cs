/*
 * Drives the one user-controlled footballer: each frame it pushes a stored velocity and facing
 * angle onto the body, moves from the on-screen joystick, and rewires the A and B buttons to
 * shoot, pass, slide, long shoot, throw-in or corner depending on flags held in the camera's
 * OnePlayerManager. A carried ball is a child object with its Rigidbody2D removed; every kick,
 * throw or fall adds a fresh Rigidbody2D, enables the Ball script, hands it the ball's offset from
 * the player and unparents it. Timed coroutines end each action, and most of them give control
 * back by enabling FootballerAI and disabling this component. OnEnable keeps at most one
 * Footballer enabled at a time.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityStandardAssets.CrossPlatformInput;
using UnityEngine.UI;
public class Footballer : MonoBehaviour
{
	//Variables
	Rigidbody2D rig2D; 
	/// <summary>
	/// zRot is the facing angle in degrees that Update applies every frame; Move, LookThrow,
	/// CornerBall and the out-ball branch only change this value. axis and axis2 hold the last
	/// joystick readings.
	/// </summary>
	public float zRot, axis, axis2;
	bool movePlayer;

	/// <summary>
	/// Target velocity that Update copies onto the Rigidbody2D every frame, so physics changes to
	/// the body's velocity only last until the next Update; Move, Slide, the shoots and Fall write
	/// here instead.
	/// </summary>
	public Vector2 velocity;

	/// <summary>
	/// Action locks: while any of these is true, Move is skipped and the button rewiring in Update
	/// does not run.
	/// </summary>
	public bool shoot, slide, fall, block;

	Animator animator;

	public GameObject ball, findBall, selectedPObj, ballParent, joystickObj;
	public AudioClip throwSound, slideSound, shootSound;
	AudioSource audioS;

	Button aButton, bButton;

	OnePlayerManager opManager;

	void Start()
	{
		this.selectedPObj = this.transform.FindChild("Selected").gameObject;

		this.opManager = Camera.main.GetComponent<OnePlayerManager>(); //Initialize OnePlayerManager Script
				
		this.rig2D = GetComponent<Rigidbody2D>(); //Connect to Rigidbody2D
		this.velocity = rig2D.velocity; //Define Velocity Vector2

		this.shoot = false;
		this.slide = false;
		this.fall = false;
		this.block = false;

		this.animator = GetComponent<Animator>(); //Connect to Animator

		this.findBall = GameObject.Find("Ball");//Find Ball GameObject

		// Players placed in the upper half start facing down (180), the others face up (0).
		if(transform.position.y > 0){ //Rotate player
			this.zRot = 180;
		}else{
			this.zRot = 0;
		}
		this.aButton = GameObject.Find("AButton").GetComponent<Button>();//Connect to AButton <Shoot, Slide>
		this.bButton = GameObject.Find("BButton").GetComponent<Button>();//Connect to BButton <Long Shoot>	

		// Centres the selection marker on the player.
		this.selectedPObj.transform.localPosition = new Vector2(0, 0); //Shared Player Object Position


		this.throwSound = Resources.Load<AudioClip>("Throw");
		this.slideSound = Resources.Load<AudioClip>("Slide");
		this.shootSound = Resources.Load<AudioClip>("Shoot");

		this.audioS = GetComponent<AudioSource>();
		// Clips are only played on demand through PlayOneShot.
		this.audioS.playOnAwake = false;

		this.joystickObj = GameObject.Find("Joystick");


		//Setting Player Position, If the Match will continue
		if(transform.FindChild("Ball") != null && !opManager.gameStart){
			// Applies only to a player who already holds the ball before kickoff and sits exactly
			// at x -0.6; it is turned to 315 degrees and moved next to the ball spot.
			if(transform.position.x == -0.6f){
				this.zRot = 315;
				transform.position = new Vector2(-0.326f, -0.31f);
			}
		}
	}

	void Update()
	{
		// Re-activated every frame so the marker stays on while this controller is enabled;
		// OnDisable hides it.
		this.selectedPObj.SetActive(true); //Shared Player Object Active

		// Reapplies the stored velocity each frame, which is what makes Move's and Slide's writes
		// take effect.
		this.rig2D.velocity = this.velocity; //Define Velocity Vector2

		this.transform.rotation = Quaternion.Euler(0, 0, zRot); //Player Rotatoin
		
		// Tracks whichever object currently carries the ball, whether this player or another one.
		if(GameObject.Find("Ball").transform.parent != null){ //Control Ball, that player is carrying
			this.ballParent = GameObject.Find("Ball").transform.parent.gameObject;
		}
		//If Player Carrying Ball;
		if(this.transform.FindChild("Ball") != null){
			// While the ball is a child of this player, its Rigidbody2D is destroyed so it moves
			// only with its parent; the physics body is added back when the ball leaves.
			Physics2D.IgnoreLayerCollision(9, 10, true); //Ignore enemy and ball that is on player
			this.ball = this.transform.FindChild("Ball").gameObject;
			
			this.ball.transform.rotation = Quaternion.Euler(0, 0, zRot);

			if(this.ball.GetComponent<Rigidbody2D>() != null){
				Destroy(this.ball.GetComponent<Rigidbody2D>());
			}
		}else{
			this.ball = null; //Ball null
			Physics2D.IgnoreLayerCollision(9, 10, false); //To do not ignore enemy and ball
		}


		//Move
		if(!block && !this.shoot && !slide && opManager.gameStart && !opManager.goal && !opManager.throwBall && !fall && !opManager.outBall && !opManager.timeUp && !opManager.halfTime){ 
			Move();
		}else if(!slide){
			rig2D.velocity = Vector2.zero;
			rig2D.angularVelocity = 0;
			rig2D.angularDrag = 0;
			if(ball != null){
				ball.GetComponent<Animator>().Play("BallIdle"); 
			}
		}

		//Swap A Button to Slide or Shoot
		if(!block && !shoot && ball == null && !slide && opManager.gameStart && !opManager.goal && !opManager.throwBall && !fall && !opManager.outBall && !opManager.timeUp && !opManager.halfTime){
			if(!opManager.gameStart && ball != null){
				this.aButton.onClick.RemoveAllListeners();
				this.aButton.onClick.AddListener(()=>{Shoot();});
			}else if(opManager.gameStart && ball != null){
				this.aButton.onClick.RemoveAllListeners();
				this.aButton.onClick.AddListener(()=>{Shoot();});
			}else if(opManager.gameStart && ball == null){
				this.aButton.onClick.RemoveAllListeners();
				this.aButton.onClick.AddListener(()=>{Slide();});
			}
		}

		//Swap A Button to Slide or Shoot
		if(!block && !slide && !opManager.goal && !opManager.throwBall && !fall && !opManager.outBall && !opManager.timeUp && !opManager.halfTime){
			if(!opManager.gameStart && ball != null){
				this.aButton.onClick.RemoveAllListeners();
				this.aButton.onClick.AddListener(()=>{ShootPas();});
			}else if(opManager.gameStart && ball != null){
				this.aButton.onClick.RemoveAllListeners();
				this.aButton.onClick.AddListener(()=>{Shoot();});
				this.bButton.onClick.RemoveAllListeners();
				this.bButton.onClick.AddListener(()=>{LongShoot();});
			}else if(opManager.gameStart && ball == null){
				this.aButton.onClick.RemoveAllListeners();
				this.aButton.onClick.AddListener(()=>{Slide();});
			}
		}

		//Throw Ball
		if(opManager.throwBall){
			this.aButton.onClick.RemoveAllListeners();
			this.bButton.onClick.RemoveAllListeners();
			this.bButton.onClick.AddListener(()=>{ThrowBall();});
			LookThrow();
		}

		// On an out-ball the player faces 255 or -255 depending on side, and B triggers the corner
		// kick.
		if(opManager.outBall){
			if(transform.position.x < 0){
				this.zRot = 255;
			}else{
				this.zRot = -255;
			}

			this.aButton.onClick.RemoveAllListeners();
			this.bButton.onClick.RemoveAllListeners();
			this.bButton.onClick.AddListener(()=>{CornerBall();});
		}
		
		// After a goal the player freezes, drops the ball, clears both buttons and swaps to the AI
		// component; OnDisable then enables the AI a second time and hides the marker.
		if(opManager.goal){
			rig2D.velocity = Vector2.zero;
			rig2D.angularVelocity = 0;
			rig2D.angularVelocity = 0;

			animator.Play("FSantra");

			if(ball != null){
				ball.transform.parent = null;
			}

			this.aButton.onClick.RemoveAllListeners();
			this.bButton.onClick.RemoveAllListeners();

			GetComponent<FootballerAI>().enabled = true;
			GetComponent<Footballer>().enabled = false;
		}
	}
	//Throw Controller Joystick Look
	void LookThrow(){
		this.axis = CrossPlatformInputManager.GetAxis("Horizontal");
		this.axis2 = CrossPlatformInputManager.GetAxis("Vertical");
		// Atan2 returns the joystick angle in radians, from -pi to pi, measured from straight
		// right and counter-clockwise.
		float rot_z = Mathf.Atan2(axis2, axis);

		// Players on the left side (x < 0) can aim up (-45), right (-90) or down (225); a stick
		// angle outside those ranges leaves zRot unchanged. Example: stick straight right gives
		// Atan2(0, 1) = 0, which is inside -0.30 to 0.39, so zRot becomes -90.
		if(transform.position.x < 0){
			if(rot_z <= 1.9f && rot_z >= 0.95f){
				animator.Play("FThrow");
				this.zRot = -45;
			}else if(rot_z <= 0.39f && rot_z >= -0.30f){
				animator.Play("FThrow");
				this.zRot = -90;
			}else if(rot_z <= -0.81f && rot_z >= -2f){
				animator.Play("FThrow");
				this.zRot = 225;
			}
		}else{
				
			// On the right side the aims are 45, 135 and 90, and any unmatched angle also falls
			// back to 90.
			if(rot_z <= 1.9f && rot_z >= 0.95f){
				animator.Play("FThrow");
				this.zRot = 45f;
			}else if(rot_z <= -0.81f && rot_z >= -2f){
				animator.Play("FThrow");

				this.zRot = 135;
			}else if(rot_z <= -2.61f || rot_z > 2.61f){
				animator.Play("FThrow");
				this.zRot = 90f;
			}else{
				this.zRot = 90f;
			}
		}
	}

	public void CornerBall(){
		// At exactly x 0 neither branch runs and the earlier out-ball facing stays.
		if(transform.position.x < 0){
			this.zRot = -105;
		}else if(transform.position.x > 0){
			this.zRot = 105;
		}

		animator.Play("FShoot");
		
		audioS.PlayOneShot(shootSound);

		StartCoroutine(CornerBallDelay());
		
		
	}

	IEnumerator CornerBallDelay() {
		// The player's collider is off while the ball leaves; with it on, OnCollisionEnter2D would
		// catch the ball again and parent it back to this player.
		GetComponent<BoxCollider2D>().enabled = false;

		if(ball != null){
			ball.GetComponent<Animator>().Play("BallLongShoot"); 
			// The ball gets a new frictionless-gravity body with zero starting velocity before
			// Ball.CornerShoot receives the offset from player to ball.
			ball.AddComponent<Rigidbody2D>();
			ball.GetComponent<Rigidbody2D>().freezeRotation = true;
			ball.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
			ball.GetComponent<Rigidbody2D>().gravityScale = 0;
			ball.GetComponent<Rigidbody2D>().drag = 0.5f;
			ball.GetComponent<Ball>().enabled = true;


			Vector2 diff = ball.transform.position - transform.position;
			if(transform.position.x < 0){
				ball.GetComponent<Ball>().CornerShoot(diff);	
			}else{
				ball.GetComponent<Ball>().CornerShoot(diff);
			}

			ball.transform.parent = null;
		}

		yield return new WaitForSeconds(0.4f);

		// After 0.4 seconds the out-ball state is cleared, which lets Update resume normal
		// movement and button wiring.
		opManager.outBall = false;

		this.aButton.onClick.RemoveAllListeners();
		this.bButton.onClick.RemoveAllListeners();


		GetComponent<BoxCollider2D>().enabled = true;
	}

	public void ThrowBall(){

		StartCoroutine(ThrowBallDelay());
	}

	IEnumerator ThrowBallDelay(){
		animator.Play("FThrowFinish");
		audioS.PlayOneShot(throwSound);

		// Same re-capture guard as in CornerBallDelay: the collider stays off for the 0.4 second
		// release window.
		GetComponent<BoxCollider2D>().enabled = false;

		if(ball != null){
			ball.GetComponent<Animator>().Play("BallIdle"); 
			ball.AddComponent<Rigidbody2D>();
			ball.GetComponent<Rigidbody2D>().freezeRotation = true;
			ball.GetComponent<Rigidbody2D>().gravityScale = 0;
			ball.GetComponent<Rigidbody2D>().drag = 0.5f;
			ball.GetComponent<Ball>().enabled = true;

			// The offset from the player to the held ball is passed to Ball.ThrowShoot, so the
			// throw follows the facing chosen by LookThrow.
			Vector2 diff = ball.transform.position - transform.position;

			ball.GetComponent<Ball>().ThrowShoot(diff);	

			ball.transform.parent = null;
		}

		yield return new WaitForSeconds(0.4f);

		opManager.throwBall = false;

		GetComponent<BoxCollider2D>().enabled = true;

		this.aButton.onClick.RemoveAllListeners();
		this.bButton.onClick.RemoveAllListeners();
		// Disabling this component runs OnDisable, which turns FootballerAI on.
		GetComponent<Footballer>().enabled = false;
	}

	void OnEnable(){
		this.selectedPObj = this.transform.FindChild("Selected").gameObject;
		this.selectedPObj.SetActive(true);

		// Turns off every other enabled Footballer so that the joystick and buttons drive only
		// this player.
		Footballer[] allFballers = UnityEngine.Object.FindObjectsOfType<Footballer>();

		foreach(Footballer f in allFballers){
			if(f.enabled && f != GetComponent<Footballer>()){
				f.enabled = false;
			}
		}
	}

	void OnDisable(){
		this.selectedPObj.SetActive(false);
		// Control always passes to the AI when this component is switched off, whichever path
		// disabled it.
		GetComponent<FootballerAI>().enabled = true;
	}
	
	/*Player Movement*/
	void Move(){
		// Input is read only while the joystick reports a non-zero delta; otherwise the player
		// stands idle with zero velocity.
		if(this.joystickObj.GetComponent<Joystick>().delta != Vector3.zero){
			this.axis = CrossPlatformInputManager.GetAxis("Horizontal");
			this.axis2 = CrossPlatformInputManager.GetAxis("Vertical");
			float rot_z = Mathf.Atan2(axis2, axis);
	
			// Eight sectors of the stick angle map to eight directions at speed 2.4 per axis
			// (diagonals are 2.4 on both axes). Example: stick straight up gives Atan2(1, 0) about
			// 1.571, inside 0.95 to 1.9, so velocity is (0, 2.4) and zRot 0. Angles such as -2.05,
			// between -2.0 and -2.1, match no branch, so velocity and zRot keep their last values.
			if(rot_z <= 1.9f && rot_z >= 0.95f){
			animator.Play("FRun");
			if(ball != null){ball.GetComponent<Animator>().Play("BallMove");}
			velocity = new Vector2(0, 2.4f);
			zRot = 0;
	
			}else if(rot_z <= 0.94f && rot_z >= 0.4f){
			animator.Play("FRun");
			if(ball != null){ball.GetComponent<Animator>().Play("BallMove");}
			velocity = new Vector2(2.4f, 2.4f);
			zRot = -45;
		
		
	
		}else if(rot_z <= 0.39f && rot_z >= -0.30f){
			animator.Play("FRun");
			if(ball != null){ball.GetComponent<Animator>().Play("BallMove");}
			velocity = new Vector2(2.4f, 0f);
			zRot = -90;
		

		}else if(rot_z <= -0.31f && rot_z >= -0.8f){
			animator.Play("FRun");
			if(ball != null){ball.GetComponent<Animator>().Play("BallMove");}
			velocity = new Vector2(2.4f, -2.4f);
			zRot = 225;

		}else if(rot_z <= -0.81f && rot_z >= -2f){		
			animator.Play("FRun");
			if(ball != null){ball.GetComponent<Animator>().Play("BallMove");}
			velocity = new Vector2(0, -2.4f);
			zRot = 180;
		

		}else if(rot_z <= -2.1f && rot_z >= -2.6f){
			animator.Play("FRun");
			if(ball != null){ball.GetComponent<Animator>().Play("BallMove");}
			velocity = new Vector2(-2.4f, -2.4f);
			zRot = -225;

		}else if(rot_z <= -2.61f || rot_z > 2.61f){
			animator.Play("FRun");
			if(ball != null){ball.GetComponent<Animator>().Play("BallMove");}
			velocity = new Vector2(-2.4f, 0);
			zRot = 90;
		

		}else if(rot_z <= 2.61f && rot_z >= 1.89f){
			animator.Play("FRun");
			if(ball != null){ball.GetComponent<Animator>().Play("BallMove");}
			velocity = new Vector2(-2.4f, 2.4f);
			zRot = 45;
		}
	}else{

		animator.Play("FSantra");
		if(ball != null){ball.GetComponent<Animator>().Play("BallIdle");}
			velocity = new Vector2(0,0);
		}
	} 
	/*Player Slide*/
	public void Slide(){
		// zRot is truncated to an int so it can match the eight facings Move produces; any other
		// facing (for example 315, 255 or 135) matches no case and velocity keeps its current
		// value while the slide runs.
		int sd = (int)zRot; 

		// The slide flag blocks a second slide until StopSlide clears it half a second later.
		if(!slide){
			slide = true;
			switch (sd)
			{
				// Slide speed is 4 per axis, faster than the 2.4 run speed, in the direction the
				// player faces.
				case 0:
				velocity = new Vector2(0, 4f);
				break;
				case 180:
				velocity = new Vector2(0, -4f);
				break;
				case 90:
				velocity = new Vector2(-4f, 0);
				break;
				case -90:
				velocity = new Vector2(4f, 0);
				break;
				case 45:
				velocity = new Vector2(-4f, 4f);
				break;
				case -45:
				velocity = new Vector2(4f, 4f);
				break;
				case 225:
				velocity = new Vector2(4f, -4f);
				break;
				case -225:
				velocity = new Vector2(-4f, -4f);
				break;
			}

			// Outfield Team2 players (names without "Goalkeeper" or "Ball") become triggers, so
			// the slide passes through them and fires OnTriggerEnter2D, where the tackle is
			// resolved.
			GameObject[] allObjects = (GameObject[]) UnityEngine.Object.FindObjectsOfType(typeof(GameObject));

			for(int i = 0; i < allObjects.Length; i++){
				if(allObjects[i].tag == "Team2" && !allObjects[i].name.Contains("Goalkeeper") && !allObjects[i].name.Contains("Ball")){
					allObjects[i].GetComponent<BoxCollider2D>().isTrigger = true;
				}
			}
			animator.Play("FSlide");

			this.findBall = GameObject.Find("Ball"); //Find Ball;
			// The player also ignores the ball's collider during the slide, so it cannot pick the
			// ball up mid-slide through OnCollisionEnter2D.
			Physics2D.IgnoreCollision(this.GetComponent<BoxCollider2D>(), this.findBall.GetComponent<CircleCollider2D>(), true); //Ignore Player and Ball Collider


			audioS.PlayOneShot(slideSound);
			StartCoroutine(StopSlide());
		}
	}

	//Stop Player Slide
	IEnumerator StopSlide() {
		yield return new WaitForSeconds(0.5f);
		velocity = new Vector2(0, 0f);
		slide = false;

		this.findBall = GameObject.Find("Ball"); //Find Ball GameObject
		Physics2D.IgnoreCollision(this.GetComponent<BoxCollider2D>(), this.findBall.GetComponent<CircleCollider2D>(), false);//Disable Ignoring Player and Ball Collider

		GameObject[] allObjects = (GameObject[]) UnityEngine.Object.FindObjectsOfType(typeof(GameObject)); 

		
		for(int i = 0; i < allObjects.Length; i++){
			// Team2 players still in their fall state keep trigger colliders; the others go back
			// to solid.
			if(allObjects[i].tag == "Team2" && !allObjects[i].name.Contains("Goalkeeper") && !allObjects[i].name.Contains("Ball") && !allObjects[i].GetComponent<FootballerAI>().fall){
				allObjects[i].GetComponent<BoxCollider2D>().isTrigger = false;
			}
		}

	}
	//Shoot 
	public void Shoot(){
		// Shooting needs the ball as a child, no shot already running and a started match.
		if(transform.FindChild("Ball") != null && !shoot && opManager.gameStart){
			this.ball.GetComponent<Animator>().Play("BallShoot"); 
			this.shoot = true; 

			this.ball.AddComponent<Rigidbody2D>();
			this.ball.GetComponent<Rigidbody2D>().freezeRotation = true;
			this.ball.GetComponent<Rigidbody2D>().gravityScale = 0;
			// A normal shot uses drag 0.7, while the pass, long shot, throw, corner and fall
			// releases use 0.5.
			this.ball.GetComponent<Rigidbody2D>().drag = 0.7f;
			this.ball.GetComponent<Ball>().enabled = true;


			this.animator.Play("FShoot");



			Vector2 diff = ball.transform.position - transform.position;
			this.ball.GetComponent<Ball>().Shoot(diff);	

			this.ball.transform.parent = null;

			// Stopping the player avoids running straight into the released ball.
			this.velocity = new Vector2(0, 0);

			audioS.PlayOneShot(shootSound);
				

			StartCoroutine(ShootFinish());
		}
	}

	//Shoot Pas in Start Game
	public void ShootPas(){
		//If game dosen't start, and player carrying ball, start game //Match
		if(!opManager.gameStart && transform.FindChild("Ball") != null){
			// The first press before kickoff only starts the match; it does not kick the ball.
			opManager.gameStart = true;
		}
		//Shoot pas
		else if(transform.FindChild("Ball") != null && !shoot){
			this.ball.GetComponent<Animator>().Play("BallShoot"); 
			this.shoot = true; 

			this.ball.AddComponent<Rigidbody2D>();
			this.ball.GetComponent<Rigidbody2D>().freezeRotation = true;
			this.ball.GetComponent<Rigidbody2D>().gravityScale = 0;
			this.ball.GetComponent<Rigidbody2D>().drag = 0.5f;
			this.ball.GetComponent<Ball>().enabled = true;


			this.animator.Play("FShoot");



			Vector2 diff = ball.transform.position - transform.position;
			this.ball.GetComponent<Ball>().ShootPas(diff);	

			this.ball.transform.parent = null;

			this.velocity = new Vector2(0, 0);

			audioS.PlayOneShot(shootSound);

			StartCoroutine(ShootFinish());
		}
	}
	//After Shoot Go To Idle Mode (Santra) and If Ball is Child of Player Shoot Controller Button Swap To A From B Button 
	IEnumerator ShootFinish() {
		// Half a second after any shot or pass the player goes idle, the shot lock is cleared and
		// control moves to the AI.
		yield return new WaitForSeconds(0.5f);
		this.animator.Play("FSantra");
		this.shoot = false;

		this.aButton.onClick.RemoveAllListeners();

		GetComponent<FootballerAI>().enabled = true;
		GetComponent<Footballer>().enabled = false;

	}	
	//Long Shoot
	public void LongShoot(){
		// Repeats the same state checks as Update's movement gate, since the B listener can still
		// be bound when a state changes between frames.
		if(!slide && !opManager.goal && !opManager.throwBall && !fall && !opManager.outBall && !opManager.timeUp && !opManager.halfTime && opManager.gameStart && transform.FindChild("Ball") != null && !shoot){
			this.shoot = true;

			this.ball.AddComponent<Rigidbody2D>();
			this.ball.GetComponent<Rigidbody2D>().freezeRotation = true;
			this.ball.GetComponent<Rigidbody2D>().gravityScale = 0;
			this.ball.GetComponent<Rigidbody2D>().drag = 0.5f;
			// Velocity and spin of the new body are zeroed before Ball.LongShoot applies the kick.
			this.ball.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
			this.ball.GetComponent<Rigidbody2D>().angularVelocity = 0f;
			this.ball.GetComponent<Ball>().enabled = true;

			this.animator.Play("FShoot");

			Vector2 diff = ball.transform.position - transform.position;
			this.ball.GetComponent<Ball>().LongShoot(diff);	

			this.ball.transform.parent = null;

			this.velocity = new Vector2(0, 0);

			this.audioS.PlayOneShot(shootSound);

			StartCoroutine(LongShootFinish());
		}
	}
	//After Long Shoot Go To Idle Mode (Santra) and If Ball is Child of Player Shoot Controller Button Swap To A From B Button 
	IEnumerator LongShootFinish(){
		yield return new WaitForSeconds(0.5f);
		this.animator.Play("FSantra");
		this.shoot = false;

		aButton.onClick.RemoveAllListeners();

		GetComponent<FootballerAI>().enabled = true;
		GetComponent<Footballer>().enabled = false;

	}

	//Stick to Player
	void OnCollisionEnter2D(Collision2D col2D){
		// Every contact point is checked, so the pick-up code runs once for each contact with the
		// object named "Ball" in a single collision.
		foreach(ContactPoint2D contact in col2D.contacts){ 
			if(contact.collider.name == "Ball"){
				//Set Velocity Identity
				this.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
				this.GetComponent<Rigidbody2D>().angularVelocity = 0;

				contact.collider.GetComponent<Animator>().Play("BallIdle");
				this.transform.rotation = Quaternion.Euler(0, 0, zRot);

				//Fix Last Parent Bug, if current enabled player selected when applying below code;
				if(contact.collider.transform.parent != null && contact.collider.transform.parent.GetComponent<FootballerAI>() != null && contact.collider.transform.parent.tag != "Team1"){
					contact.collider.transform.parent.GetComponent<FootballerAI>().FallAI();
				}

				//Apply code to ball, stick to player
				contact.collider.transform.parent = null;
				if(contact.collider.GetComponent<Rigidbody2D>() != null){
					contact.collider.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
					contact.collider.GetComponent<Rigidbody2D>().angularVelocity = 0;
				}
				// The ball loses its physics body and is attached just in front of this player at
				// local offset (0, 0.05).
				Destroy(contact.collider.gameObject.GetComponent<Rigidbody2D>()); //Destroy Rigidbody2D of ball from ball Object
				contact.collider.transform.parent = this.gameObject.transform; //Apply Ball parent from played player
				contact.collider.transform.localPosition = new Vector2(0, 0.05f); //Set Ball Position	
	
				GameObject[] allPlayers = GameObject.FindGameObjectsWithTag("Team1");

				//If Enabled Player Controller Script When get the ball the other one enabled players disable controller; 
				//Ball stick to closest player's control script enabling
				if(contact.collider.GetComponent<Ball>().closestPlayer != null){
					if(contact.collider.GetComponent<Ball>().closestPlayer.name.Contains("Goalkeeper")){
						contact.collider.GetComponent<Ball>().closestPlayer.GetComponent<Goalkeeper>().enabled = false;
					}else{
						contact.collider.GetComponent<Ball>().closestPlayer.GetComponent<Footballer>().enabled = false;
					}
				}


				contact.collider.GetComponent<Ball>().closestPlayer = null;

				// If this player still has control after that, every other Team1 footballer is
				// switched back to AI.
				if(GetComponent<Footballer>().enabled){
					foreach(GameObject go in allPlayers){
						if(go.GetComponent<Footballer>() != null && go.gameObject != gameObject){
							go.GetComponent<FootballerAI>().enabled = true;
							go.GetComponent<Footballer>().enabled = false;
						}
					}
				}

				// Both colliders are off for 0.6 seconds so the new carrier does not bounce or
				// retrigger the pick-up with the ball it just received.
				GetComponent<BoxCollider2D>().enabled = false;
				if(ball != null){
					ball.GetComponent<CircleCollider2D>().enabled = false;
				}
				
				StartCoroutine(DisableCol());
			}
		}
	}

	IEnumerator DisableCol() {
		yield return new WaitForSeconds(0.6f);
		GetComponent<BoxCollider2D>().enabled = true;
		if(ball != null){
			ball.GetComponent<CircleCollider2D>().enabled = true;
		}
	}

	//Trigger Player actions
	void OnTriggerEnter2D(Collider2D trig2D){
		// During a slide, touching an AI footballer who has the ball is a tackle: Random.Range(0,
		// 2) gives 0 or 1, so each outcome (FallBlockAI or FallAI) has a 50% chance, and a player
		// already blocking is left alone.
		if(slide && trig2D.gameObject.GetComponent<FootballerAI>() != null){
			if(trig2D.gameObject.name.Contains("Footballer") || trig2D.gameObject.name.Contains("Santra")){
				if(trig2D.gameObject.GetComponent<FootballerAI>().haveBall){
					int rnd = Random.Range(0, 2);

					if(rnd == 0){
						if(!trig2D.gameObject.GetComponent<FootballerAI>().block){
							trig2D.gameObject.GetComponent<FootballerAI>().FallBlockAI();
						}
					}else{ 
						if(!trig2D.gameObject.GetComponent<FootballerAI>().block){
							trig2D.gameObject.GetComponent<FootballerAI>().FallAI();
						}
					}
				}
			}
		}		

		// A goal counts only when this player carries the ball into a goal and no goal is already
		// being handled.
		if(trig2D.gameObject.name == "Team1Goal" || trig2D.gameObject.name == "Team2Goal"){
			if(ball != null){
				// whichHalf 0 updates the first-half tallies and 1 the second-half tallies. A
				// player tagged Team1 entering Team1Goal credits team 2, and entering the other
				// goal credits team 1; Team2 mirrors this. santraPlayerName is set to the team
				// that did not score.
				if(opManager.whichHalf == 0 && !opManager.goal){
					if(transform.tag == "Team1" && trig2D.gameObject.name == transform.tag + "Goal"){
						opManager.team2GoalSize += 1;
						opManager.santraPlayerName = opManager.team1;
					}else if(transform.tag == "Team1" && trig2D.gameObject.name != transform.tag + "Goal"){
						opManager.team1GoalSize += 1;
						opManager.santraPlayerName = opManager.team2;
					}else if(transform.tag == "Team2" && trig2D.gameObject.name == transform.tag + "Goal"){
						opManager.team1GoalSize += 1;
						opManager.santraPlayerName = opManager.team2;
					}else if(transform.tag == "Team2" && trig2D.gameObject.name != transform.tag + "Goal"){
						opManager.team2GoalSize += 1;
						opManager.santraPlayerName = opManager.team1;
					}


					// Disabling the goal's collider keeps the same goal from being counted again.
					trig2D.GetComponent<BoxCollider2D>().enabled = false;

					if(ball.GetComponent<Rigidbody2D>() != null){
						// High drag stops a loose ball quickly after the goal.
						ball.GetComponent<Rigidbody2D>().drag = 10f;
					}

					opManager.goal = true;
					opManager.Goal();
					ball.GetComponent<Animator>().Play("BallIdle");
				}else if(opManager.whichHalf == 1 && !opManager.goal){
					if(transform.tag == "Team1" && trig2D.gameObject.name == transform.tag + "Goal"){
						opManager.team2SecondGoalSize += 1;
						opManager.santraPlayerName = opManager.team1;
					}else if(transform.tag == "Team1" && trig2D.gameObject.name != transform.tag + "Goal"){
						opManager.team1SecondGoalSize += 1;
						opManager.santraPlayerName = opManager.team2;
					}else if(transform.tag == "Team2" && trig2D.gameObject.name == transform.tag + "Goal"){
						opManager.team1SecondGoalSize += 1;
						opManager.santraPlayerName = opManager.team2;
					}else if(transform.tag == "Team2" && trig2D.gameObject.name != transform.tag + "Goal"){
						opManager.team2SecondGoalSize += 1;
						opManager.santraPlayerName = opManager.team1;
					}


					trig2D.GetComponent<BoxCollider2D>().enabled = false;

					if(ball.GetComponent<Rigidbody2D>() != null){
						ball.GetComponent<Rigidbody2D>().drag = 10f;
					}

					opManager.goal = true;
					opManager.Goal();
					ball.GetComponent<Animator>().Play("BallIdle");
				}

			}
		}
	}
	
	//Fall In Slide
	public void Fall(){
		this.fall = true;

		this.rig2D.velocity = Vector2.zero;
		this.rig2D.angularVelocity = 0f;

		// The stored velocity is zeroed too; otherwise the next Update would push the old speed
		// back onto the body.
		this.velocity.x = 0f;
		this.velocity.y = 0f;

		this.animator.Play("FFall");

		if(ball != null){
			ball.GetComponent<Animator>().Play("BallIdle");
			ball.AddComponent<Rigidbody2D>();
			ball.GetComponent<Rigidbody2D>().freezeRotation = true;
			ball.GetComponent<Rigidbody2D>().gravityScale = 0;
			ball.GetComponent<Rigidbody2D>().drag = 0.5f;
			ball.GetComponent<Ball>().enabled = true;

			// A fall releases any carried ball through Ball.FallShoot with the offset from player
			// to ball.
			Vector2 diff = ball.transform.position - transform.position;

			ball.GetComponent<Ball>().FallShoot(diff);	

			ball.transform.parent = null;
		}

		// As a trigger, the fallen player no longer blocks others.
		GetComponent<BoxCollider2D>().isTrigger = true;

		StartCoroutine(StopFall());
	}

	IEnumerator StopFall(){
		// The player lies down for 0.8 seconds, stands idle for 1.0 more, and only then clears the
		// fall lock, turns solid again and passes control to the AI.
		yield return new WaitForSeconds(0.8f);

		//Idle
		this.animator.Play("FSantra");

		yield return new WaitForSeconds(1.0f);

		this.fall = false;
		GetComponent<BoxCollider2D>().isTrigger = false;

		this.aButton.onClick.RemoveAllListeners();
		
		GetComponent<FootballerAI>().enabled = true;
		GetComponent<Footballer>().enabled = false;
	}

	//Block
	public void FallBlockAI(){
		this.block = true;
		this.rig2D.velocity = Vector2.zero;
		this.rig2D.angularVelocity = 0f;	
		// Making the body kinematic stops collisions from moving the player during the block
		// animation.
		this.rig2D.isKinematic = true; //Don't collide other objects;
		animator.Play("FBlock");

		if(ball != null) {
			ball.GetComponent<CircleCollider2D>().isTrigger = true; //Don't collide other objets or yourself
		}

		this.velocity.x = 0f;
		this.velocity.y = 0f;

		StartCoroutine(FallBlock());
	}

	IEnumerator FallBlock() {
		yield return new WaitForSeconds(0.7f);

		// After 0.7 seconds the ball collider found through findBall goes back to solid and the
		// player is released.
		findBall.GetComponent<CircleCollider2D>().isTrigger = false;
		rig2D.isKinematic = false;
		animator.Play("FSantra");
		block = false;
	}
}
