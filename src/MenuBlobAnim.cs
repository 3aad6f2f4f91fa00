using UnityEngine;

/// <summary>
/// The blob shown in the match setup; it holds the colour choice that "Start" saves.
/// </summary>
public class MenuBlobAnim : MonoBehaviour {

	public int selectedColor;

	void Start () {
		GetComponent<SpriteRenderer>().color = Player.GetColor(selectedColor);
	}

	/// <summary>
	/// Steps through the Player.MAXCOLORS colours, wrapping round at both ends.
	/// </summary>
	public void ChangeColor(bool isNext) {
		if(isNext) {
			selectedColor = (selectedColor + 1) % Player.MAXCOLORS;
		} else {
			selectedColor = (selectedColor + Player.MAXCOLORS - 1) % Player.MAXCOLORS;
		}
		GetComponent<SpriteRenderer>().color = Player.GetColor(selectedColor);
	}
}
