using UnityEngine;

/// <summary>
/// The jump control: on mobile a touch button in the player's half, above the arrows strip and the
/// slider; elsewhere the player's vertical keyboard axis.
/// </summary>
public class MobileButton : MonoBehaviour {

	public Texture buttonTexture;
	public bool isLeftSide;
	public bool isLeftKeyboard;

	public bool isClicked;

	// In screen pixels from the bottom left, as touches come.
	private Rect buttonRect;

	void Start () {
		// A square an eighth of the screen wide, centred in its half, starting at half the screen
		// height, above the slider's 320 pixels at 1280 by 720.
		float size = Screen.width / 8;
		float x = Screen.width / 4 - size / 2;
		if(!isLeftSide) {
			x += Screen.width / 2;
		}
		buttonRect = new Rect(x, Screen.height / 2, size, size);
	}

	void Update () {
		// Cleared every frame, so it holds only while the button or key is held.
		isClicked = false;
		if(Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer) {
			foreach(Touch t in Input.touches) {
				if((t.phase == TouchPhase.Stationary || t.phase == TouchPhase.Moved) && buttonRect.Contains(t.position)) {
					isClicked = true;
				}
			}
		} else {
			if(isLeftKeyboard) {
				isClicked = Input.GetAxis("Vertical2") > 0;
			} else {
				isClicked = Input.GetAxis("Vertical1") > 0;
			}
		}
	}

	void OnGUI() {
		if(Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer) {
			// GUI rectangles count y from the top.
			GUI.DrawTexture(new Rect(buttonRect.x, Screen.height - buttonRect.y - buttonRect.height, buttonRect.width, buttonRect.height), buttonTexture);
		}
	}
}
