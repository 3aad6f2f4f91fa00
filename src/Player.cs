/*
 * Moves one character each frame, driven either by a simple AI or by human input from Arrows,
 * Slider and MobileButton components on the same object. Both paths reduce to a horizontal
 * direction plus an optional jump, applied as impulses to the Rigidbody2D. Horizontal speed is
 * then capped and zeroed when there is no input. The shared flag isGrounded is cleared by every
 * jump and set again only by a collision with a Ground-tagged collider, so each landing allows one
 * jump. currentSpeed, set by whichever control path ran, picks the sprite animation at the end of
 * Update.
 */
using UnityEngine;

public class Player : MonoBehaviour { 

	Arrows arrows;
	Slider slider;
	MobileButton mobileButton;
	GameController gameController;

	float currentSpeed;
	bool isGrounded;

	public int touchCount = 0;

	public bool isAI;
	public ControlMethod controlMethod;
	public bool useButtonWithSlider;

	public float AIwaitUntilPass;
	float jumpForce = 202;
	float speed = 100;
	float maxSpeed = 7.8f;

	Sprite[] sprites;
	SpriteRenderer spriteRenderer;
	float nextFrameTime;
	int currentFrame = 1;

	public const int MAXCOLORS = 8;
	public int selectedColor; 

	/// <summary>
	/// Start caches the input components and the GameController found by tag, which Update relies
	/// on. It also sets AIwaitUntilPass to three seconds after start, delaying the AI's first jump
	/// at a resting ball.
	/// </summary>
	void Start(){
		sprites = Resources.LoadAll<Sprite>("blob");
		spriteRenderer = transform.FindChild ("blob").GetComponent<SpriteRenderer> ();
		spriteRenderer.color = GetColor (selectedColor);
		AIwaitUntilPass = Time.time + 3;
		arrows = GetComponent<Arrows>();
		slider = GetComponent<Slider> ();
		mobileButton = GetComponent<MobileButton>();
		gameController = GameObject.FindGameObjectWithTag ("GameController").GetComponent<GameController>();
	}
	void Update () {
		if(isAI){
			HandleAI ();
		}
		else { 
			HandleControls();
		}

		// Sprite 0 shows in the air and sprite 1 when standing still. While moving, every 0.05 s
		// currentFrame steps 2, 3, 4, 1, with 4 drawn as sprite 2, so the run cycle shows sprites
		// 2, 3, 2, 1.
		if (!isGrounded) {
			spriteRenderer.sprite = sprites [0];
		} else {
			if(currentSpeed == 0){
				spriteRenderer.sprite = sprites[1];
			}
			if(Time.time > nextFrameTime && currentSpeed > 0){
				nextFrameTime = Time.time + 0.05f;
				currentFrame ++;
				if(currentFrame == 5){
					currentFrame = 1;
				}
				int spriteNum = currentFrame;
				if(currentFrame == 4){
					spriteNum = 2;
				}
				spriteRenderer.sprite = sprites[spriteNum];
			}
		}
	}
	void HandleControls(){
		// The button jumps in Arrows mode, or in Slider mode when useButtonWithSlider is set;
		// otherwise the slider's own jump zone below is used.
		if (controlMethod == ControlMethod.Arrows || (controlMethod == ControlMethod.Slider && useButtonWithSlider)) {
			if (mobileButton.isClicked && isGrounded) {
				isGrounded = false;
				GetComponent<Rigidbody2D> ().AddForce (Vector2.up * jumpForce, ForceMode2D.Impulse);
			}
		}
		Vector2 velocity;
		if(controlMethod == ControlMethod.Arrows){
			velocity = arrows.GetPositionX ();
		}
		else { 
			velocity = slider.GetPositionX (transform.position);

			// Without the button, the slider signals a jump by returning y = 1, which happens when
			// the touch is in the upper half of the slider.
			if(velocity.y > 0 && isGrounded && !useButtonWithSlider){
				isGrounded = false;
				GetComponent<Rigidbody2D> ().AddForce (Vector2.up * jumpForce, ForceMode2D.Impulse);
			}
		}
		
		// Any nonzero input becomes an impulse of input times 100, which RestrictMaxSpeed then
		// caps at 7.8. With zero input the horizontal velocity is set to 0, so the player stops at
		// once while falling or rising normally.
		if (Mathf.Abs (velocity.x) > 0) {
			GetComponent<Rigidbody2D> ().AddForce (new Vector2 (velocity.x * speed, 0), ForceMode2D.Impulse);
		}
		RestrictMaxSpeed ();
		if(velocity.x == 0){
			GetComponent<Rigidbody2D> ().velocity = new Vector2 (0,GetComponent<Rigidbody2D> ().velocity.y);
		}

		// currentSpeed is read only by the animation step in Update.
		currentSpeed = Mathf.Abs (velocity.x);
	}
	/// <summary>
	/// Each step may overwrite horizontal, so later steps win: WaitForPass and DoOwnPass set a home
	/// position, trajectory tracking overrides it, and the airborne rule overrides that.
	/// </summary>
	void HandleAI(){
		float horizontal = 0;

		WaitForPass (ref horizontal);
		DoOwnPass (ref horizontal);

		Vector2 ballSpeed = gameController.ballTransform.GetComponent<Rigidbody2D> ().velocity;
		if (ballSpeed.magnitude > 0) {
			//set direction:
			
			if(isGrounded && IsBallOwnPlayerSide() && !gameController.ballScript.isBouncingFromBackWall){
				// A 0.1 dead zone around trajectoryPoint.x: at x = 2.0 with the point at 2.05,
				// neither branch fires and the earlier value stays.
				if(transform.position.x > gameController.ballScript.trajectoryPoint.x + 0.1f){
					horizontal = -1;
				}
				if(transform.position.x < gameController.ballScript.trajectoryPoint.x - 0.1f){
					horizontal = 1;
				}
			}
			
			//jump logic
			if (gameController.ballTransform.position.y < 3 && isGrounded && IsBallOwnPlayerSide()){
				// The AI jumps when the ball is below y = 3 on its side and falling faster than 1
				// unit per second.
				if(gameController.ballTransform.GetComponent<Rigidbody2D>().velocity.y < -1 && !gameController.ballScript.isRespawning){
					isGrounded = false;
					GetComponent<Rigidbody2D> ().AddForce (Vector2.up * jumpForce, ForceMode2D.Impulse);
				}
			}
			
			if (!isGrounded) {
				//set direction:
				if(gameController.ballTransform.GetComponent<Rigidbody2D>().velocity.y < 0){
					// In the air with the ball falling, a player at x > 0 keeps between ball.x +
					// 0.5 and ball.x + 1, away from x = 0. With the ball at 1.5, a player at 3.0
					// (> 2.5) moves left and one at 1.8 (< 2.0) moves right. The x < 0 case
					// mirrors this.
					if(transform.position.x > 0){
						if(transform.position.x > gameController.ballTransform.position.x + 1){
							horizontal = -1;
						}
						if(transform.position.x < gameController.ballTransform.position.x + 0.5f){
							horizontal = 1;
						}
					}
					if(transform.position.x < 0){
						if(transform.position.x < gameController.ballTransform.position.x - 1){
							horizontal = 1;
						}
						if(transform.position.x > gameController.ballTransform.position.x - 0.5f){
							horizontal = -1;
						}
					}
				}
			}
		}
		MoveAI (horizontal);

		currentSpeed = Mathf.Abs(horizontal);
	}
	/// <summary>
	/// Side is the sign of x. A player or ball exactly at x = 0 is on neither side, so this returns
	/// false.
	/// </summary>
	bool IsBallOwnPlayerSide(){
		if (transform.position.x < 0) {
			if(gameController.ballTransform.position.x < 0){
				return true;
			}
		}
		if (transform.position.x > 0) {
			if(gameController.ballTransform.position.x > 0){
				return true;
			}
		}
		return false;
	}
	/// <summary>
	/// While the ball is on the other side, the player is pushed into the band 3.5 to 4.5 from x =
	/// 0 on its own side; inside the band horizontal is left unchanged.
	/// </summary>
	void WaitForPass(ref float horizontal){
		if (transform.position.x < 0) {
			if(gameController.ballTransform.position.x > 0){
				if(transform.position.x > -3.5f){ 
					horizontal = -1;
				}
				if(transform.position.x < -4.5f){
					horizontal = 1;
				}
			}
		}
		if (transform.position.x > 0) {
			if(gameController.ballTransform.position.x < 0){
				if(transform.position.x > 4.5f){ 
					horizontal = -1;
				}
				if(transform.position.x < 3.5f){
					horizontal = 1;
				}
			}	
		}
	}
	/// <summary>
	/// Acts only while the ball is at rest. It steers to within 0.1 of x = ±4 on the ball's side,
	/// and once AIwaitUntilPass has passed and the player is grounded, it jumps.
	/// </summary>
	void DoOwnPass(ref float horizontal){
		if (gameController.ballTransform.GetComponent<Rigidbody2D> ().velocity.magnitude > 0) {
			return;
		}
		bool foundPassSituation = false;
		if (transform.position.x < 0) {
			if(gameController.ballTransform.position.x < 0){
				if(transform.position.x > -3.9f){ 
					horizontal = -1;
				}
				if(transform.position.x < -4.1f){
					horizontal = 1;
				}
				foundPassSituation = true;
			}
		}
		if (transform.position.x > 0) {
			if(gameController.ballTransform.position.x > 0){
				if(transform.position.x > 4.1f){ 
					horizontal = -1;
				}
				if(transform.position.x < 3.9f){
					horizontal = 1;
				}
				foundPassSituation = true;
			}
		}	
		if (!foundPassSituation) {
			return;	
		}
		if (Time.time > AIwaitUntilPass && isGrounded) {
			isGrounded = false;
			GetComponent<Rigidbody2D> ().AddForce (Vector2.up * jumpForce, ForceMode2D.Impulse);
		}
	}
	/// <summary>
	/// Same impulse, cap and stop rules as manual movement.
	/// </summary>
	void MoveAI(float horizontal){
		if (Mathf.Abs (horizontal) > 0) {
			GetComponent<Rigidbody2D> ().AddForce (new Vector2 (horizontal * speed, 0), ForceMode2D.Impulse);
		}
		RestrictMaxSpeed ();
		if(horizontal == 0){
			GetComponent<Rigidbody2D> ().velocity = new Vector2 (0,GetComponent<Rigidbody2D> ().velocity.y);
		}
	}
	/// <summary>
	/// Clamps only the x component and keeps its sign and the y velocity, e.g. vx = -12 becomes
	/// -7.8.
	/// </summary>
	void RestrictMaxSpeed(){
		if (Mathf.Abs (GetComponent<Rigidbody2D> ().velocity.x) > maxSpeed) {
			if(GetComponent<Rigidbody2D> ().velocity.x > 0){
				GetComponent<Rigidbody2D> ().velocity = new Vector2 (maxSpeed,GetComponent<Rigidbody2D> ().velocity.y);
			}
			else {
				GetComponent<Rigidbody2D> ().velocity = new Vector2 (-maxSpeed,GetComponent<Rigidbody2D> ().velocity.y);
			}
		}
	}
	/// <summary>
	/// Only a Ground-tagged collider restores isGrounded; touching anything else in the air does
	/// not re-enable jumping.
	/// </summary>
	void OnCollisionEnter2D(Collision2D collision) {
		if (collision.collider.tag == "Ground") {
			isGrounded = true;

		}
	}
	/// <summary>
	/// Ids 0 to 6 give fixed colors; every other id, including 7 and negatives, gives yellow.
	/// </summary>
	public static Color GetColor(int id){
		if (id == 0) {
			return Color.red;		
		}
		if (id == 1) {
			return Color.green;		
		}
		if (id == 2) {
			return Color.blue;		
		}
		if (id == 3) {
			return new Color(1,0,1);		
		}
		if (id == 4) {
			return new Color(0,1,1);		
		}
		if (id == 5) {
			return new Color(1,0.5f,0);		
		}
		if (id == 6) {
			return new Color(1,1,1);		
		}
		return Color.yellow;
	}
}	
