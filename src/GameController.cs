using UnityEngine;

/// <summary>
/// Sets the match up from the settings that the menu saved and keeps the score; Ball, Player and the
/// in-game buttons read it and call it.
/// </summary>
public class GameController : MonoBehaviour {

	public Player[] playerScripts = new Player[2];
	public Transform[] playerTransform = new Transform[2];
	public Transform ballTransform;
	public Ball ballScript;
	public Plane[] planes;
	public int AISkill;
	public int matchLength;
	public int[] score = new int[2];
	public PointIncrement[] pointIncrementScripts = new PointIncrement[2];
	public bool isEndOfGame;
	public bool isPaused;
	public AdsGameObject adsGameObject;

	// Awake, so that Player.Start and Ball.Update find everything set.
	void Awake () {
		ballTransform = GameObject.Find("Ball").transform;
		ballScript = ballTransform.GetComponent<Ball>();
		planes = GeometryUtility.CalculateFrustumPlanes(Camera.main);
		AISkill = PlayerPrefs.GetInt("AISkill");
		matchLength = PlayerPrefs.GetInt("matchLength");

		for(int i = 0; i < 2; i++) {
			playerTransform[i] = GameObject.Find("Player" + (i + 1)).transform;
			playerScripts[i] = playerTransform[i].GetComponent<Player>();
			pointIncrementScripts[i] = GameObject.Find("Score" + (i + 1)).GetComponent<PointIncrement>();

			// Player1 plays left and Player2 right; in one-player mode the side opposite the
			// preferred one is the computer's.
			Player player = playerScripts[i];
			player.isAI = PlayerPrefs.GetInt("Players") == 1 && PlayerPrefs.GetInt("PreferredPlayer") != i;
			player.controlMethod = (ControlMethod)PlayerPrefs.GetInt("ControlMethodPlr" + (i + 1));
			player.useButtonWithSlider = PlayerPrefs.GetInt("useButtonWithSlider" + (i + 1)) == 1;
			player.selectedColor = PlayerPrefs.GetInt("Player" + (i + 1) + "Color");

			// Only a human's chosen controls read input and draw.
			bool isArrows = !player.isAI && player.controlMethod == ControlMethod.Arrows;
			bool isSlider = !player.isAI && player.controlMethod == ControlMethod.Slider;
			playerTransform[i].GetComponent<Arrows>().enabled = isArrows;
			playerTransform[i].GetComponent<Slider>().enabled = isSlider;
			playerTransform[i].GetComponent<MobileButton>().enabled = isArrows || (isSlider && player.useButtonWithSlider);
		}
		SetScoreText();

		// The ad requested here is shown at the end of the match.
		adsGameObject = GameObject.Find("AdsGameObject").GetComponent<AdsGameObject>();
		adsGameObject.RequestInterstital();
	}

	public void SetScoreText() {
		for(int i = 0; i < 2; i++) {
			pointIncrementScripts[i].GetComponent<TextMesh>().text = score[i].ToString();
		}
	}

	public void ResetTouchCounts() {
		for(int i = 0; i < 2; i++) {
			playerScripts[i].touchCount = 0;
		}
	}

	/// <summary>
	/// Loads the match again, which reads the same saved settings.
	/// </summary>
	public void RestartGame() {
		Time.timeScale = 1;
		Application.LoadLevel("Match");
	}
}
