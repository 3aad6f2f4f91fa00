/*
 * Reads touches, or the left mouse button in the Windows editor, inside one half of the lower
 * screen and draws a slider panel with a line at the touch height. Each frame Update recomputes
 * isClicked, isJumping and the touched world point. GetPositionX turns these into a direction
 * toward that point and a jump flag for the player.
 */
using UnityEngine;

public class Slider : MonoBehaviour {

	public Texture sliderTexture;
	public Texture sliderLine;
	public bool isLeftSide;

	bool isClicked;
	bool isJumping;
	Vector2 _position = Vector2.zero;
	
	float imgWidth;
	float imgHeight;

	float lineHeight;
	float screenYClick;
	void Start () {

		imgWidth = Screen.width / 2;
		imgHeight = imgWidth / 2;

		lineHeight = imgWidth / 64;
	}
	void Update () {

		// Flags are cleared every frame, so without a current touch or click GetPositionX returns
		// zero.
		isClicked = false;
		isJumping = false;
		float minScreenPosX;
		float maxScreenPosX;
		
		if (isLeftSide) {
			minScreenPosX = 0;
			maxScreenPosX = imgWidth;
		}
		else {
			minScreenPosX = imgWidth;
			maxScreenPosX = Screen.width;
		}
		
		
		// Only stationary or moving touches in the lower half of the screen count, and only on
		// this slider's half. With several such touches the last one sets the point, while
		// isJumping stays set if any of them was high enough.
		if((Application.platform == RuntimePlatform.IPhonePlayer ||
		    Application.platform == RuntimePlatform.Android) && Input.touches.Length > 0){
			foreach(Touch touch in Input.touches){
				if(touch.phase == TouchPhase.Stationary || touch.phase == TouchPhase.Moved){
					if(touch.position.y < Screen.height / 2){
						if((isLeftSide && touch.position.x < maxScreenPosX) ||
						   (!isLeftSide && touch.position.x > minScreenPosX)){
							
							screenYClick = touch.position.y;
							// screenYClick is clamped so the drawn line stays inside the lower
							// half of the panel; with a 250 px panel its top limit is 125 − 7.8 =
							// 117.2.
							if(screenYClick < 0){
								screenYClick = 0;
							}
							if(screenYClick > imgHeight / 2 - lineHeight){
								screenYClick = imgHeight / 2 - lineHeight;
							}
							
							// The touch is converted to world space and the raycast's hit point is
							// stored as the target for GetPositionX.
							RaycastHit2D hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(touch.position), Vector2.zero);
							
							_position = hit.point;
							isClicked = true;
							// Above half the panel height, 125 px in the example, the touch counts
							// as a jump.
							if(touch.position.y > imgHeight / 2){
								isJumping = true;
							}
						}
					}
				}
			}
		}
		
		else if(Application.platform == RuntimePlatform.WindowsEditor && Input.GetMouseButton(0)){
			if(Input.mousePosition.y < Screen.height / 2){
				if((isLeftSide && Input.mousePosition.x < maxScreenPosX) ||
				   (!isLeftSide && Input.mousePosition.x > minScreenPosX)){
					
					screenYClick = Input.mousePosition.y;
					if(screenYClick < 0){
						screenYClick = 0;
					}
					if(screenYClick > imgHeight / 2 - lineHeight){
						screenYClick = imgHeight / 2 - lineHeight;
					}
					
					RaycastHit2D hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero);
					
					_position = hit.point;
					isClicked = true;
					if(Input.mousePosition.y > imgHeight / 2){
						isJumping = true;
					}
				}
			}
		}
	}
	/// <summary>
	/// GUI y runs down from the top while input y runs up from the bottom, so the line is drawn at
	/// Screen.height − lineHeight − screenYClick.
	/// </summary>
	void OnGUI(){
		if (isLeftSide) {
			GUI.DrawTexture (new Rect (0, Screen.height - imgHeight, imgWidth, imgHeight), sliderTexture);
			if (isClicked) {
				GUI.DrawTexture (new Rect (0, Screen.height - lineHeight - screenYClick, imgWidth, lineHeight), sliderLine);
			}
		}
		else {
			GUI.DrawTexture (new Rect (Screen.width/2, Screen.height - imgHeight, imgWidth, imgHeight), sliderTexture);
			if (isClicked) {
				GUI.DrawTexture (new Rect (Screen.width/2, Screen.height - lineHeight - screenYClick, imgWidth, lineHeight), sliderLine);
			}
		}
	}
	/// <summary>
	/// Returns x = −1 or 1 toward the touched point, or 0 within 0.1 of it, and y = 1 for a jump.
	/// Example: player at 2.0, target 1.5 → (−1, y).
	/// </summary>
	public Vector2 GetPositionX(Vector2 playerPos){
		//and determine jump: 
		if (!isClicked)
			return new Vector2 (0, 0);
		
		float returnX = 0;
		float returnY = 0;
		
		if (isJumping) {
			returnY = 1;
		}
		
		if (playerPos.x > _position.x + 0.1f) {
			returnX = -1;				
		}
		if (playerPos.x < _position.x - 0.1f) {
			returnX = 1;				
		}
		
		return new Vector2(returnX, returnY);
	}
}
