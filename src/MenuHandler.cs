using UnityEngine;

/// <summary>
/// Holds the match settings that the menu buttons change, and slides the menu screens: the one shown
/// comes in from the right while the one before goes out to the left.
/// </summary>
public class MenuHandler : MonoBehaviour {

	public bool isAnimating;
	public ControlMethod[] controlMethods = { ControlMethod.Arrows, ControlMethod.Arrows };
	public bool[] useButtonWithSlider = new bool[2];
	public PreferredSide preferredPlayer = PreferredSide.Left;
	public int matchLength = 5;
	public int AISkill = 1;

	public Sprite[] preferredSideSprites;
	public Sprite[] pointsSprites;
	public Sprite[] starsSprites;
	public Sprite[] controlMethodSprites;

	public AdsGameObject adsGameObject;

	private Transform shownMenu;
	private Transform hiddenMenu;
	private float slideDistance = 20f;
	private float slideSpeed = 40f;

	void Start () {
		// The ads object is kept across scene loads, so it may come from an earlier visit.
		adsGameObject = GameObject.Find("AdsGameObject").GetComponent<AdsGameObject>();
		adsGameObject.RequestInterstital();
		shownMenu = GameObject.Find(MenuID.MenuMain.ToString()).transform;
	}

	void Update () {
		if(!isAnimating) { return; }

		float x = shownMenu.position.x - slideSpeed * Time.deltaTime;
		if(x <= 0) {
			x = 0;
			isAnimating = false;
		}
		shownMenu.position = new Vector3(x, 0f, 0f);
		hiddenMenu.position = new Vector3(x - slideDistance, 0f, 0f);
	}

	public void ShowMenu(MenuID id) {
		hiddenMenu = shownMenu;
		shownMenu = GameObject.Find(id.ToString()).transform;
		shownMenu.position = new Vector3(slideDistance, 0f, 0f);
		isAnimating = true;
	}
}
