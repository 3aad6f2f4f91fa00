/*
 * Runs the ball. It caps its speed, plays kick and whistle sounds, counts consecutive player
 * touches per side through GameController, and awards a point when the ball hits the ground or one
 * side touches it more than three times. After a point the ball ignores both players for at least
 * a second. RespawnBall then places it still and weightless on the scoring side once that side's
 * player is low enough. Shortly after each player or border hit it predicts where the ball will
 * land, blurred by GameController.AISkill, and stores the result in the public trajectoryPoint and
 * isBouncingFromBackWall.
 */
using UnityEngine;

public class Ball : MonoBehaviour {

	public AudioClip whis;
	public AudioClip kick;

	private float maxSpeed = 12f;
	private Transform ballShadow;
	private Transform arrow;
	public bool isRespawning;
	public float respawnTime;
	public float respawnX;
	private float nextTouchTime;
	private float ballRadius;
	private Plane[] planes;
	private GameController gameController;
	public Vector2 trajectoryPoint;
	private bool calculateTrajectory;
	private float calculateTrajectoryTime;

	public bool isBouncingFromBackWall;

	// Use this for initialization
	void Start () {
		// The ball passes through the MiddleBorder collider.
		Physics2D.IgnoreCollision(GetComponent<CircleCollider2D>(), GameObject.Find("MiddleBorder").GetComponent<BoxCollider2D>());

		gameController = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameController>();
		ballShadow = transform.FindChild("BallShadow");
		arrow = transform.FindChild("Arrow");
		ballRadius = GetComponent<CircleCollider2D>().radius;
		// The starting side is picked at random, with equal odds.
		if(Random.Range(0, 2) == 0) {
			transform.position = new Vector2(3.35f, 0.2f);
		} else {
			transform.position = new Vector2(-3.35f, 0.2f);
		}

		// Computed once from the main camera; LateUpdate uses planes[2].distance as the height
		// above which the off-screen arrow appears.
		planes = GeometryUtility.CalculateFrustumPlanes(Camera.main);
	}
	
	// Update is called once per frame
	void Update () {
		// Once the match has ended the ball is never respawned.
		if(isRespawning && !gameController.isEndOfGame) {
			RespawnBall();
		}
		PushBallOutFromBorder();

		// Runs 0.1 s after a hit, and only while the ball moves, so the velocity used is the one
		// after the bounce.
		if(calculateTrajectory && Time.time > calculateTrajectoryTime) {
			if(rigidbody2D.velocity.magnitude > 0) {
				CalculateTrajectory();
			}
		}

		// When the ball crosses x = 0, the touch count of the side it left is cleared, so only
		// consecutive touches count.
		if(transform.position.x < 0) {
			gameController.playerScripts[1].touchCount = 0;
		}
		if(transform.position.x > 0) {
			gameController.playerScripts[0].touchCount = 0;
		}
	}

	/// <summary>
	/// Steps forward one 1/60 s frame at a time until the predicted centre passes a side wall
	/// (planes[0].distance minus the radius) or drops below the floor at -3.55 plus the radius. A
	/// wall reached while still above y = 0 marks a back-wall bounce.
	/// </summary>
	private void CalculateTrajectory() {
		calculateTrajectory = false;
		trajectoryPoint = Vector2.zero;
		bool isCalculating = true;
		int step = 0;
		isBouncingFromBackWall = false;
		while(isCalculating) {
			trajectoryPoint = GetTrajectoryPoint(transform.position, rigidbody2D.velocity, step);
			step++;
			if(trajectoryPoint.x < -gameController.planes[0].distance + ballRadius) {
				if(trajectoryPoint.y > 0f) { isBouncingFromBackWall = true; }
				isCalculating = false;
			}
			if(trajectoryPoint.x > gameController.planes[0].distance - ballRadius) {
				if(trajectoryPoint.y > 0f) { isBouncingFromBackWall = true; }
				isCalculating = false;
			}
			if(trajectoryPoint.y < -3.55f + ballRadius) {
				isCalculating = false;
			}
		}
		// Skill 0 always shifts the point by up to 5 units either way, skill 1 does so 20% of the
		// time, and any other value keeps it exact.
		if(gameController.AISkill == 0) {
			trajectoryPoint += new Vector2(Random.Range(-5f, 5f), 0f);
		}
		if(gameController.AISkill == 1) {
			if(Random.Range(0, 100) < 20) {
				trajectoryPoint += new Vector2(Random.Range(-5f, 5f), 0f);
			}
		}
	}

	/// <summary>
	/// Closed form of n steps where velocity gains gravity before position moves: p + n·v·t +
	/// n(n+1)/2·g·t². For n = 2 this gives p + 2vt + 3gt², the same as stepping twice.
	/// </summary>
	private Vector2 GetTrajectoryPoint(Vector2 startingPosition, Vector2 startingVelocity, float n) {
		float t = 1f/60; //60 fps
		Vector2 velocityVector = t * startingVelocity;
		Vector2 gravityVector = t * t * Physics2D.gravity * rigidbody2D.gravityScale;
		return startingPosition + n * velocityVector + 0.5f * (n * n + n) * gravityVector;
	}

	void LateUpdate() {
		// The shadow follows the ball's x and sits near y = -3.3, rising a tenth as fast as the
		// ball; a ball at y = 2 puts it at -3.1. Its rotation is reset because the ball spins.
		ballShadow.position = new Vector3(transform.position.x, -3.3f + transform.position.y / 10, 0f);
		ballShadow.rotation = Quaternion.Euler(Vector3.zero);
		// The arrow is pinned at that height under the ball, upright, while the ball is above it.
		if(transform.position.y > planes[2].distance + ballRadius) {
			arrow.GetComponent<SpriteRenderer>().enabled = true;
			arrow.position = new Vector3(transform.position.x, planes[2].distance, 0f);
			arrow.rotation = Quaternion.Euler(Vector3.zero);
		} else {
			arrow.GetComponent<SpriteRenderer>().enabled = false;
		}
	}

	// FixedUpdate is called once per physics frame
	void FixedUpdate () {
		// Clamps speed to 12 and keeps the direction.
		if (rigidbody2D.velocity.magnitude > maxSpeed)
			rigidbody2D.velocity = rigidbody2D.velocity.normalized * maxSpeed;
	}

	void OnCollisionEnter2D (Collision2D col){
		// Ground contact scores a point, but not while a point is already pending.
		if(col.collider.tag == "Ground" && !isRespawning) {
			DoWhistle();
		}
		if(col.collider.tag == "Player") {
			// Gravity is 0 after a respawn, so the ball hangs until a player first touches it.
			rigidbody2D.gravityScale = 1.5f;
			// Contacts within 0.2 s count as one touch. The touching player's x decides the side,
			// and a fourth touch in a row gives the point away.
			if (Time.time > nextTouchTime) {
				audio.PlayOneShot(kick);
				nextTouchTime = Time.time + 0.2f;
				if(col.transform.position.x < 0) {
					gameController.playerScripts[0].touchCount++;
					gameController.playerScripts[1].touchCount = 0;
					if(gameController.playerScripts[0].touchCount > 3) {
						DoWhistle();
					}
				} else {
					gameController.playerScripts[1].touchCount++;
					gameController.playerScripts[0].touchCount = 0;
					if(gameController.playerScripts[1].touchCount > 3) {
						DoWhistle();
					}
				}
			}
			if(!isRespawning) {
				calculateTrajectory = true;
				calculateTrajectoryTime = Time.time + 0.1f;
			}
		}
		// Border or net hits also schedule a new prediction, since the path changed.
		if(col.collider.tag == "BorderOrNet" && !isRespawning) {
			calculateTrajectory = true;
			calculateTrajectoryTime = Time.time + 0.1f;
		}
	}

	/// <summary>
	/// The point goes to the side opposite the ball's x, and the ball respawns on the scorer's side
	/// one second later. The match ends only when a score equals matchLength exactly. The
	/// end-of-match panel is moved to the origin.
	/// </summary>
	private void DoWhistle() {
		audio.PlayOneShot(whis);
		respawnTime = Time.time + 1f;
		isRespawning = true;
		if (transform.position.x < 0f) {
			respawnX = 3.35f;
			gameController.score[1]++;
			gameController.pointIncrementScripts[1].StartAnimating();
		} else {
			respawnX = -3.35f;
			gameController.score[0]++;
			gameController.pointIncrementScripts[0].StartAnimating();
		}
		gameController.SetScoreText();
		if(gameController.score[0] == gameController.matchLength || gameController.score[1] == gameController.matchLength) {
			gameController.adsGameObject.ShowInterstital();
			gameController.isEndOfGame = true;
			GameObject.Find("Buttons").transform.position = new Vector2(0f, 0f);
		}
		
		// Collisions with both players' circle and box colliders are switched off until
		// RespawnBall restores them.
		for (int i = 0; i < 2; i++) {
			Physics2D.IgnoreCollision(GetComponent<CircleCollider2D>(), gameController.playerTransform[i].GetComponent<CircleCollider2D>(), true);
			Physics2D.IgnoreCollision(GetComponent<CircleCollider2D>(), gameController.playerTransform[i].GetComponent<BoxCollider2D>(), true);
		}
	}

	private void RespawnBall() {
		// Waits for the delay, then for the receiving player's y to be at or below -2.5.
		if(respawnTime > Time.time) {
			return;
		}
		if(respawnX > 0f && gameController.playerTransform[1].position.y > -2.5f) {
			return;
		}
		if(respawnX < 0f && gameController.playerTransform[0].position.y > -2.5f) {
			return;
		}
		gameController.ResetTouchCounts();
		isRespawning = false;
		rigidbody2D.gravityScale = 0f;
		transform.position = new Vector2(respawnX, 0.2f);
		rigidbody2D.velocity = Vector2.zero;
		rigidbody2D.angularVelocity = 0;

		for (int i = 0; i < 2; i++) {
			Physics2D.IgnoreCollision(GetComponent<CircleCollider2D>(), gameController.playerTransform[i].GetComponent<CircleCollider2D>(), false);
			Physics2D.IgnoreCollision(GetComponent<CircleCollider2D>(), gameController.playerTransform[i].GetComponent<BoxCollider2D>(), false);
		}

		for(int t = 0; t < 2; t++) {
			// Both players get a 3 s AIwaitUntilPass deadline.
			gameController.playerScripts[t].AIwaitUntilPass = Time.time + 3f;
		}
	}

	private void PushBallOutFromBorder () {
		// A ball moving straight up or down within 0.05 of a side wall gets a small inward
		// impulse, so it does not slide along the wall forever.
		if (rigidbody2D.velocity.normalized == Vector2.up || rigidbody2D.velocity.normalized == -Vector2.up) {
			if(transform.position.x < -gameController.planes[0].distance + ballRadius + 0.05f) {
				rigidbody2D.AddForce(new Vector2(0.01f, 0f), ForceMode2D.Impulse);
			}
			if(transform.position.x > gameController.planes[0].distance - ballRadius - 0.05f) {
				rigidbody2D.AddForce(new Vector2(-0.01f, 0f), ForceMode2D.Impulse);
			}
		}
		// Hard clamp: x is kept within ±planes[0].distance.
		if(transform.position.x < -gameController.planes[0].distance) {
			transform.position = new Vector3(-gameController.planes[0].distance, transform.position.y, transform.position.z);
		}
		if(transform.position.x > gameController.planes[0].distance) {
			transform.position = new Vector3(gameController.planes[0].distance, transform.position.y, transform.position.z);
		}
	}
}
