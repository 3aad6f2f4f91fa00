// The start: does the host's part. It loads the Menu scene, then reads typed commands that stand for
// the keyboard, mouse and touch screen, runs frames and prints the screen.
using System;
using System.Globalization;
using UnityEngine;

public static class Program {

	public static void Main() {
		Begin();
		string line;
		// Reads until input ends; a failing command, such as one missing a word or holding a
		// number that will not parse, prints its message and the loop reads on.
		while((line = Console.ReadLine()) != null) {
			try {
				Run(line);
			} catch(Exception e) {
				Console.WriteLine("error: " + e.Message);
			}
		}
	}

	public static void Begin() {
		Scenes.Register();
		Host.Start("Menu");
	}

	public static void Run(string line) {
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if(words.Length == 0) { return; }
		switch(words[0]) {
			case "click":
				GameObject target = GameObject.Find(words[1]);
				if(target) {
					target.SendMessage("OnMouseDown");
				} else {
					Console.WriteLine("no object " + words[1]);
				}
				break;
			case "axis":
				Host.axes[words[1]] = Number(words[2]);
				break;
			case "mouse":
				// Anything but "up" holds the mouse at the given pixel, as in "mouse 640 360";
				// "mouse up" releases it and leaves the last position in place.
				Host.isMouseHeld = words[1] != "up";
				if(Host.isMouseHeld) { Host.mousePosition = new Vector3(Number(words[1]), Number(words[2]), 0); }
				break;
			case "touch":
				// The first "touch x y" begins a touch and the next ones move it; "touch up"
				// removes it.
				if(words[1] == "up") {
					Host.touches = new Touch[0];
				} else {
					Host.Touch(Number(words[1]), Number(words[2]));
				}
				break;
			case "platform":
				// The name must match the enum exactly, for instance Android or IPhonePlayer.
				Host.platform = Enum.Parse<RuntimePlatform>(words[1]);
				break;
			case "frames":
				// Each frame advances the clock by Physics2D.step times Time.timeScale, so frames
				// run while the game is paused pass no time.
				Host.Frames(int.Parse(words[1]));
				break;
			case "show":
				Show();
				break;
			default:
				Console.WriteLine("unknown command: " + words[0] + " (click, axis, mouse, touch, platform, frames, show)");
				break;
		}
	}

	static float Number(string word) {
		return float.Parse(word, CultureInfo.InvariantCulture);
	}

	// The level, what each drawing object shows, the GUI draws of the last frame, and the score.
	static void Show() {
		Console.WriteLine("level " + Host.level);
		foreach(GameObject o in Host.objects) {
			SpriteRenderer renderer = o.GetComponent<SpriteRenderer>();
			TextMesh text = o.GetComponent<TextMesh>();
			// Only enabled renderers print; one without a sprite shows "-".
			if(renderer && renderer.enabled) {
				Console.WriteLine("{0} {1} {2} {3}", Host.Path(o), o.transform.position, renderer.sprite ? renderer.sprite.name : "-", renderer.color);
			}
			if(text) {
				Console.WriteLine("{0} {1} text {2}", Host.Path(o), o.transform.position, text.text);
			}
		}
		foreach(string draw in Host.draws) {
			Console.WriteLine("gui " + draw);
		}
		// Found only in the Match scene, so the menu prints no score.
		GameObject controller = GameObject.FindGameObjectWithTag("GameController");
		if(controller) {
			int[] score = controller.GetComponent<GameController>().score;
			Console.WriteLine("score {0}:{1}", score[0], score[1]);
		}
	}
}
