/*
 * Handles clicks on the menu's sprite buttons, choosing the action by the clicked object's name.
 * Settings live on the shared MenuHandler: control methods, slider-button flags, preferred side,
 * match length and AI skill. Each handler edits them and updates the matching selection sprite,
 * showing or hiding panels by moving their local position on screen or to 999. Most actions also
 * call ShowInterstital. The Start button writes every setting to PlayerPrefs and loads the Match
 * scene, so the settings must be final before that click.
 */
using UnityEngine;

public class ButtonHandler : MonoBehaviour {

	private MenuHandler menuHandler;

	// Use this for initialization
	void Start () {
		menuHandler = GameObject.Find("MenuHandler").GetComponent<MenuHandler>();
	}

	void OnMouseDown() {
		// Every click is ignored while the menu is animating, so settings cannot change
		// mid-transition.
		if(menuHandler.isAnimating) { return; }

		string _gameObjectName = transform.gameObject.name;

		// One-player setup refreshes both control labels but shows only the preferred side's
		// player panel, parking the other at 999. The AI star panel takes the opposite side.
		if(_gameObjectName == "Button1Plr") {
			SetControlMethodText(menuHandler.controlMethods[0], menuHandler.useButtonWithSlider[0], GameObject.Find("Player1").transform);
			SetControlMethodText(menuHandler.controlMethods[1], menuHandler.useButtonWithSlider[1], GameObject.Find("Player2").transform);
			if(menuHandler.preferredPlayer == PreferredSide.Left) {
				GameObject.Find("selectedPreferredSide").GetComponent<SpriteRenderer>().sprite = menuHandler.preferredSideSprites[0];
				GameObject.Find("Player1").transform.localPosition = new Vector3(-3.1f, 2.2f, 0f);
				GameObject.Find("Player2").transform.localPosition = new Vector3(999f, 999f, 999f);
				GameObject.Find("starsStuff").transform.localPosition = new Vector3(3.1f, 1f, 0f);
			} else {
				GameObject.Find("selectedPreferredSide").GetComponent<SpriteRenderer>().sprite = menuHandler.preferredSideSprites[1];
				GameObject.Find("Player1").transform.localPosition = new Vector3(999f, 999f, 999f);
				GameObject.Find("Player2").transform.localPosition = new Vector3(3.1f, 2.2f, 0f);
				GameObject.Find("starsStuff").transform.localPosition = new Vector3(-3.1f, 1f, 0f);
			}
			GameObject.Find("preferredSideStuff").transform.localPosition = new Vector3(0f, 0f, 0f);
			SetAISkillStars();
			// The match length maps to a sprite index: 5 to 0, 10 to 1, 15 to 2. Any other value
			// leaves the current sprite shown.
			if(menuHandler.matchLength == 5) {
				GameObject.Find("selectedMatchLength").GetComponent<SpriteRenderer>().sprite = menuHandler.pointsSprites[0];
			}
			if(menuHandler.matchLength == 10) {
				GameObject.Find("selectedMatchLength").GetComponent<SpriteRenderer>().sprite = menuHandler.pointsSprites[1];
			}
			if(menuHandler.matchLength == 15) {
				GameObject.Find("selectedMatchLength").GetComponent<SpriteRenderer>().sprite = menuHandler.pointsSprites[2];
			}

			// The player count is saved now; the other settings are saved only by Start.
			PlayerPrefs.SetInt("Players", 1);
			menuHandler.ShowMenu(MenuID.MenuMatchPreparation);
			menuHandler.adsGameObject.ShowInterstital();
		}
		// Two-player setup shows both player panels and parks the preferred-side and AI star
		// panels at 999, since neither applies.
		if(_gameObjectName == "Button2Plr") {
			SetControlMethodText(menuHandler.controlMethods[0], menuHandler.useButtonWithSlider[0], GameObject.Find("Player1").transform);
			SetControlMethodText(menuHandler.controlMethods[1], menuHandler.useButtonWithSlider[1], GameObject.Find("Player2").transform);
			GameObject.Find("Player1").transform.localPosition = new Vector3(-3.1f, 2.2f, 0f);
			GameObject.Find("Player2").transform.localPosition = new Vector3(3.1f, 2.2f, 0f);
			GameObject.Find("preferredSideStuff").transform.localPosition = new Vector3(999f, 999f, 999f);
			GameObject.Find("starsStuff").transform.localPosition = new Vector3(999f, 999f, 999f);
			if(menuHandler.matchLength == 5) {
				GameObject.Find("selectedMatchLength").GetComponent<SpriteRenderer>().sprite = menuHandler.pointsSprites[0];
			}
			if(menuHandler.matchLength == 10) {
				GameObject.Find("selectedMatchLength").GetComponent<SpriteRenderer>().sprite = menuHandler.pointsSprites[1];
			}
			if(menuHandler.matchLength == 15) {
				GameObject.Find("selectedMatchLength").GetComponent<SpriteRenderer>().sprite = menuHandler.pointsSprites[2];
			}
			
			PlayerPrefs.SetInt("Players", 2);
			menuHandler.ShowMenu(MenuID.MenuMatchPreparation);
			menuHandler.adsGameObject.ShowInterstital();
		}
		// Both link buttons open a fixed web address with Application.OpenURL.
		if(_gameObjectName == "facebook") {
			Application.OpenURL("https://www.facebook.com/pages/Sample-Game-Page/0000000000000000");
		}
		if(_gameObjectName == "android") {
			Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.samplegame");
		}
		if(_gameObjectName == "iphone") {
		}
		if(_gameObjectName == "ButtonCup") {
			
		}
		if(_gameObjectName == "ButtonLeague") {
			
		}
		if(_gameObjectName == "ArrowDecColor") {
			// ChangeColor on the sibling blob moves the colour selection; the value is read back
			// from selectedColor when Start is clicked.
			transform.parent.FindChild("blob").GetComponent<MenuBlobAnim>().ChangeColor(false); //decrement color
			menuHandler.adsGameObject.ShowInterstital();
		}
		if(_gameObjectName == "ArrowIncColor") {
			transform.parent.FindChild("blob").GetComponent<MenuBlobAnim>().ChangeColor(true); //increment color
			menuHandler.adsGameObject.ShowInterstital();
		}
		if(_gameObjectName == "ArrowDecControl") {
			// The player index comes from the parent's name: Player1 is index 0 and any other
			// parent is index 1. The label is redrawn right after the change.
			if(transform.parent.name == "Player1") {
				ChangeControlMethod(ref menuHandler.controlMethods[0], ref menuHandler.useButtonWithSlider[0], false); //decrement
				SetControlMethodText(menuHandler.controlMethods[0], menuHandler.useButtonWithSlider[0], transform.parent);
			} else {
				ChangeControlMethod(ref menuHandler.controlMethods[1], ref menuHandler.useButtonWithSlider[1], false); //decrement
				SetControlMethodText(menuHandler.controlMethods[1], menuHandler.useButtonWithSlider[1], transform.parent);
			}
			menuHandler.adsGameObject.ShowInterstital();
		}
		if(_gameObjectName == "ArrowIncControl") {
			if(transform.parent.name == "Player1") {
				ChangeControlMethod(ref menuHandler.controlMethods[0], ref menuHandler.useButtonWithSlider[0], true); //increment
				SetControlMethodText(menuHandler.controlMethods[0], menuHandler.useButtonWithSlider[0], transform.parent);
			} else {
				ChangeControlMethod(ref menuHandler.controlMethods[1], ref menuHandler.useButtonWithSlider[1], true); //increment
				SetControlMethodText(menuHandler.controlMethods[1], menuHandler.useButtonWithSlider[1], transform.parent);
			}
			menuHandler.adsGameObject.ShowInterstital();
		}
		if(_gameObjectName == "ArrowDecPreferredSide") {
			// Only acts when the side really changes; there is no wrap-around. The panel moves
			// mirror the ones done when entering one-player setup.
			if(menuHandler.preferredPlayer == PreferredSide.Right) {
				menuHandler.preferredPlayer = PreferredSide.Left;
				GameObject.Find("selectedPreferredSide").GetComponent<SpriteRenderer>().sprite = menuHandler.preferredSideSprites[0];
				GameObject.Find("Player1").transform.localPosition = new Vector3(-3.1f, 2.2f, 0f);
				GameObject.Find("Player2").transform.localPosition = new Vector3(999f, 999f, 999f);
				GameObject.Find("starsStuff").transform.localPosition = new Vector3(3.1f, 1f, 0f);
			}
			menuHandler.adsGameObject.ShowInterstital();
		}
		if(_gameObjectName == "ArrowIncPreferredSide") {
			if(menuHandler.preferredPlayer == PreferredSide.Left) {
				menuHandler.preferredPlayer = PreferredSide.Right;
				GameObject.Find("selectedPreferredSide").GetComponent<SpriteRenderer>().sprite = menuHandler.preferredSideSprites[1];
				GameObject.Find("Player2").transform.localPosition = new Vector3(3.1f, 2.2f, 0f);
				GameObject.Find("Player1").transform.localPosition = new Vector3(999f, 999f, 999f);
				GameObject.Find("starsStuff").transform.localPosition = new Vector3(-3.1f, 1f, 0f);
			}
			menuHandler.adsGameObject.ShowInterstital();
		}
		if(_gameObjectName == "ArrowDecMatchLength") {
			// The two checks must stay in this order so a click moves one step: 15 becomes 10 and
			// 10 becomes 5. Swapped, a click on 15 would drop straight to 5. The value 5 is the
			// lower limit.
			if(menuHandler.matchLength == 10) {
				menuHandler.matchLength = 5;
				GameObject.Find("selectedMatchLength").GetComponent<SpriteRenderer>().sprite = menuHandler.pointsSprites[0];

			}
			if(menuHandler.matchLength == 15) {
				menuHandler.matchLength = 10;
				GameObject.Find("selectedMatchLength").GetComponent<SpriteRenderer>().sprite = menuHandler.pointsSprites[1];
			}
			menuHandler.adsGameObject.ShowInterstital();
		}
		if(_gameObjectName == "ArrowIncMatchLength") {
			// Same ordering rule going up: 10 is checked before 5, so 5 only reaches 10 in one
			// click. The value 15 is the upper limit.
			if(menuHandler.matchLength == 10) {
				menuHandler.matchLength = 15;
				GameObject.Find("selectedMatchLength").GetComponent<SpriteRenderer>().sprite = menuHandler.pointsSprites[2];
			}
			if(menuHandler.matchLength == 5) {
				menuHandler.matchLength = 10;
				GameObject.Find("selectedMatchLength").GetComponent<SpriteRenderer>().sprite = menuHandler.pointsSprites[1];
			}
			menuHandler.adsGameObject.ShowInterstital();
		}
		if(_gameObjectName == "ArrowDecAI") {
			// Clamped to 0..2 because the value indexes starsSprites.
			menuHandler.AISkill--;
			if(menuHandler.AISkill < 0) {
				menuHandler.AISkill = 0;
			}
			SetAISkillStars();
			menuHandler.adsGameObject.ShowInterstital();
		}
		if(_gameObjectName == "ArrowIncAI") {
			menuHandler.AISkill++;
			if(menuHandler.AISkill > 2) {
				menuHandler.AISkill = 2;
			}
			SetAISkillStars();
			menuHandler.adsGameObject.ShowInterstital();
		}
		if(_gameObjectName == "Back") {
			menuHandler.ShowMenu(MenuID.MenuMain);
			menuHandler.adsGameObject.ShowInterstital();
		}
		if(_gameObjectName == "Start") {
			// Enums are saved as their integer values and the slider flags as 1 or 0. The Player1
			// and Player2 panels must still exist, as their blobs hold the chosen colours.
			PlayerPrefs.SetInt("PreferredPlayer", (int)menuHandler.preferredPlayer);
			PlayerPrefs.SetInt("matchLength", menuHandler.matchLength);
			PlayerPrefs.SetInt("AISkill", menuHandler.AISkill);
			PlayerPrefs.SetInt("ControlMethodPlr1", (int)menuHandler.controlMethods[0]);
			PlayerPrefs.SetInt("ControlMethodPlr2", (int)menuHandler.controlMethods[1]);
			if(menuHandler.useButtonWithSlider[0]) {
				PlayerPrefs.SetInt("useButtonWithSlider1", 1);
			} else {
				PlayerPrefs.SetInt("useButtonWithSlider1", 0);
			}
			if(menuHandler.useButtonWithSlider[1]) {
				PlayerPrefs.SetInt("useButtonWithSlider2", 1);
			} else {
				PlayerPrefs.SetInt("useButtonWithSlider2", 0);
			}
			PlayerPrefs.SetInt("Player1Color", GameObject.Find("Player1").transform.FindChild("blob").GetComponent<MenuBlobAnim>().selectedColor);
			PlayerPrefs.SetInt("Player2Color", GameObject.Find("Player2").transform.FindChild("blob").GetComponent<MenuBlobAnim>().selectedColor);
			Application.LoadLevel("Match");
		}
	}

	private void SetAISkillStars() {
		// starsSprites needs an entry for every skill level, 0 to 2.
		GameObject.Find("AIStars").GetComponent<SpriteRenderer>().sprite = menuHandler.starsSprites[menuHandler.AISkill];
	}

	private void SetControlMethodText(ControlMethod currentControlMethod, bool useButtonWithSlider, Transform _parent) {
		// Three sprites cover the three states: Arrows is 0, Slider without button is 1, Slider
		// with button is 2.
		if(currentControlMethod == ControlMethod.Arrows) {
			_parent.FindChild("selectedControl").GetComponent<SpriteRenderer>().sprite = menuHandler.controlMethodSprites[0];
		}
		if(currentControlMethod == ControlMethod.Slider && !useButtonWithSlider) {
			_parent.FindChild("selectedControl").GetComponent<SpriteRenderer>().sprite = menuHandler.controlMethodSprites[1];
		}
		if(currentControlMethod == ControlMethod.Slider && useButtonWithSlider) {
			_parent.FindChild("selectedControl").GetComponent<SpriteRenderer>().sprite = menuHandler.controlMethodSprites[2];
		}
	}

	/// <summary>
	/// Cycles through three states with early returns so only one step happens. Forward goes
	/// Arrows, Slider, Slider with button, then back to Arrows; backward runs the reverse. A value
	/// matching no case is left unchanged.
	/// </summary>
	private void ChangeControlMethod(ref ControlMethod currentControlMethod, ref bool useButtonWithSlider, bool isNext) {
		if(currentControlMethod == ControlMethod.Arrows && isNext) {
			currentControlMethod = ControlMethod.Slider;
			useButtonWithSlider = false;
			return;
		}
		if(currentControlMethod == ControlMethod.Slider && !useButtonWithSlider && isNext) {
			currentControlMethod = ControlMethod.Slider;
			useButtonWithSlider = true;
			return;
		}
		if(currentControlMethod == ControlMethod.Slider && useButtonWithSlider && isNext) {
			currentControlMethod = ControlMethod.Arrows;
			useButtonWithSlider = false;
			return;
		}

		if(currentControlMethod == ControlMethod.Arrows && !isNext) {
			currentControlMethod = ControlMethod.Slider;
			useButtonWithSlider = true;
			return;
		}
		if(currentControlMethod == ControlMethod.Slider && !useButtonWithSlider && !isNext) {
			currentControlMethod = ControlMethod.Arrows;
			useButtonWithSlider = false;
			return;
		}
		if(currentControlMethod == ControlMethod.Slider && useButtonWithSlider && !isNext) {
			currentControlMethod = ControlMethod.Slider;
			useButtonWithSlider = false;
			return;
		}
	}
}
