using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the program as the start does, in the Menu, and types its commands.
/// </summary>
public abstract class GameTest {

	protected readonly StringWriter output = new StringWriter();

	protected GameTest() {
		Console.SetOut(output);
		Program.Begin();
	}

	protected static void Run(params string[] lines) {
		foreach(string line in lines) {
			Program.Run(line);
		}
	}

	protected static T Find<T>(string path) where T : Component {
		return GameObject.Find(path).GetComponent<T>();
	}

	protected static Vector3 Position(string path) {
		return GameObject.Find(path).transform.position;
	}

	protected static string SpriteName(string path) {
		return Find<SpriteRenderer>(path).sprite.name;
	}

	protected int Count(string text) {
		return output.ToString().Split(text).Length - 1;
	}

	/// <summary>
	/// Opens the setup by mode, clicks the given buttons once it has slid in, and starts the match; the
	/// ball has been placed by Ball.Start.
	/// </summary>
	protected static GameController StartMatch(string mode, params string[] buttons) {
		Run("click " + mode, "frames 40");
		foreach(string button in buttons) {
			Run("click " + button);
		}
		Run("click Start", "frames 2");
		return Find<GameController>("GameController");
	}
}
