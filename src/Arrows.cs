/*
 * Turns player input into a horizontal direction that GetPositionX returns as a Vector2. Each
 * instance covers one half of the screen, chosen by isLeftSide. On mobile, a held touch in the
 * strip along the bottom of that half gives -1 left of the half's centre and 1 right of it.
 * Elsewhere a keyboard axis is read instead, and on Windows a held left mouse button in the same
 * strip overrides it. OnGUI draws the arrow texture over that strip, on mobile only.
 */
using UnityEngine;

public class Arrows : MonoBehaviour {

	public Texture arrowTexture;
	public bool isLeftSide;
	public bool isLeftKeyboard;

	private float horizontal;
	private float imgWidth;
	private float imgHeight;

	void Start () {
		// Screen.width / 2 is integer division, and the strip is a quarter as high as it is wide;
		// an 800 px wide screen gives a 400 by 100 strip.
		imgWidth = Screen.width / 2;
		imgHeight = imgWidth / 4f;
	}

	void Update () {
		// Reset every frame, so the value is zero when nothing is pressed.
		horizontal = 0;

		float minX;
		float maxX;
		if(isLeftSide) {
			minX = 0f;
			maxX = imgWidth;
		} else {
			minX = imgWidth;
			maxX = Screen.width;
		}

		float middleX = imgWidth / 2 + minX;
		if(Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer) {
			foreach(Touch t in Input.touches) {
				if(t.phase == TouchPhase.Stationary || t.phase == TouchPhase.Moved) {
					// The left half only checks x < maxX and the right half only x > minX, since
					// the other bound is the screen edge.
					if ((t.position.y < imgHeight) && ((isLeftSide && t.position.x < maxX) || (!isLeftSide && t.position.x > minX))) {
						if (t.position.x < middleX) {
							horizontal = -1f;
						} else {
							horizontal = 1f;
						}
					}
				}
			}
		} else {
			if(isLeftKeyboard) {
				horizontal = Input.GetAxis("Horizontal2");
			} else {
				horizontal = Input.GetAxis("Horizontal1");
			}
		}

		if(Application.platform == RuntimePlatform.WindowsPlayer) {
			if(Input.GetMouseButton(0)) {
				if ((Input.mousePosition.y < imgHeight) && ((isLeftSide && Input.mousePosition.x < maxX) || (!isLeftSide && Input.mousePosition.x > minX))) {
					if (Input.mousePosition.x < middleX) {
						horizontal = -1f;
					} else {
						horizontal = 1f;
					}
				}
			}
		}
	}

	void OnGUI() {
		if(Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer) {
			if(isLeftSide) {
				GUI.DrawTexture(new Rect(0, Screen.height - imgHeight, imgWidth, imgHeight), arrowTexture);
			} else {
				GUI.DrawTexture(new Rect(Screen.width / 2, Screen.height - imgHeight, imgWidth, imgHeight), arrowTexture);
			}
		}
	}

	public Vector2 GetPositionX() {
		return new Vector2(horizontal, 0f);
	}
}
