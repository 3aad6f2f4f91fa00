/*
 * Handles clicks on in-match buttons by object name. Pause toggles Time.timeScale between 1 and 0
 * and moves the Buttons panel on or off screen. Quit restores the time scale before loading Menu,
 * and restart defers to GameController.
 */
using UnityEngine;

public class ButtonHandlerIngame : MonoBehaviour {

	private GameController gameController;
	
	void Start () {
		gameController = GameObject.Find("GameController").GetComponent<GameController>();
	}
	
	void OnMouseDown() {
		string _gameObjectName = transform.gameObject.name;
		
		// Pause does nothing once the match has ended.
		if(_gameObjectName == "pause" && !gameController.isEndOfGame) {
			if (gameController.isPaused) {
				gameController.isPaused = false;
				Time.timeScale = 1;
				GameObject.Find("Buttons").transform.position = new Vector2(999f, 999f);
			}
			else {
				gameController.isPaused = true;
				Time.timeScale = 0;
				GameObject.Find("Buttons").transform.position = new Vector2(0, 0);
			}
		}
		if(_gameObjectName == "quit") {
			Time.timeScale = 1;
			Application.LoadLevel("Menu");
		}
		if(_gameObjectName == "restart") {
			gameController.RestartGame();
		}
	}
}
