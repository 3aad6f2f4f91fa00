// The two scenes as Unity's scene files would hold them: the objects, tags, components and inspector
// values that the scripts look up by name and tag. Placeholder sprites, textures and clips carry names.
using System.Linq;
using UnityEngine;

public static class Scenes {

	/// <summary>
	/// Must run before Host.Start, which looks up the scene builder by name in this dictionary.
	/// </summary>
	public static void Register() {
		Host.scenes["Menu"] = Menu;
		Host.scenes["Match"] = Match;
	}

	static void Menu() {
		MainCamera();
		MenuHandler menuHandler = Obj("MenuHandler", null, 0, 0).AddComponent<MenuHandler>();
		// Sprites makes one placeholder per name, in the order given.
		menuHandler.preferredSideSprites = Sprites("sideLeft", "sideRight");
		menuHandler.pointsSprites = Sprites("points5", "points10", "points15");
		menuHandler.starsSprites = Sprites("stars1", "stars2", "stars3");
		menuHandler.controlMethodSprites = Sprites("controlArrows", "controlSlider", "controlSliderButton");
		// MenuHandler.Start and GameController.Awake find this object by its name.
		Obj("AdsGameObject", null, 0, 0).AddComponent<AdsGameObject>();

		GameObject menuMain = Obj("MenuMain", null, 0, 0);
		string[] mainButtons = { "Button1Plr", "Button2Plr", "ButtonCup", "ButtonLeague", "facebook", "android", "iphone" };
		// The first four buttons stack at x 0 with y 2.5, 1, -0.5 and -2; the last three sit on y
		// -3.5 at x = i*2 - 10, so facebook is at -2, android at 0 and iphone at 2.
		for(int i = 0; i < mainButtons.Length; i++) {
			Button(mainButtons[i], menuMain, i < 4 ? 0 : i * 2 - 10, i < 4 ? 2.5f - i * 1.5f : -3.5f);
		}

		// Off view to the right until MenuHandler slides it in; the buttons place its panels.
		GameObject preparation = Obj("MenuMatchPreparation", null, 20, 0);
		for(int i = 1; i <= 2; i++) {
			GameObject player = Obj("Player" + i, preparation, 999, 999);
			// Player1's blob starts at colour 0 and Player2's at colour 2; the value is set before
			// Start, which tints the sprite with it.
			Obj("blob", player, 0, 0, "menuBlob").AddComponent<MenuBlobAnim>().selectedColor = i == 1 ? 0 : 2;
			Obj("selectedControl", player, 0, -1.2f, "controlArrows");
			Button("ArrowDecColor", player, -1.2f, 0);
			Button("ArrowIncColor", player, 1.2f, 0);
			Button("ArrowDecControl", player, -1.2f, -1.2f);
			Button("ArrowIncControl", player, 1.2f, -1.2f);
		}
		GameObject preferredSide = Obj("preferredSideStuff", preparation, 999, 999);
		Obj("selectedPreferredSide", preferredSide, 0, -1f, "sideLeft");
		Button("ArrowDecPreferredSide", preferredSide, -1.2f, -1f);
		Button("ArrowIncPreferredSide", preferredSide, 1.2f, -1f);
		GameObject stars = Obj("starsStuff", preparation, 999, 999);
		Obj("AIStars", stars, 0, 0, "stars2");
		Button("ArrowDecAI", stars, -1.2f, 0);
		Button("ArrowIncAI", stars, 1.2f, 0);
		// Starts on points5, which agrees with MenuHandler's default matchLength of 5.
		Obj("selectedMatchLength", preparation, 0, -2.5f, "points5");
		Button("ArrowDecMatchLength", preparation, -1.2f, -2.5f);
		Button("ArrowIncMatchLength", preparation, 1.2f, -2.5f);
		Button("Back", preparation, -6, -4);
		Button("Start", preparation, 6, -4);
	}

	static void Match() {
		MainCamera();
		GameObject gameController = Obj("GameController", null, 0, 0);
		// GameController.Awake finds Ball, Player1, Player2, Score1 and Score2 by name and the
		// camera by tag; Load sends Awake only after this builder returns, so the order of
		// creation here does not matter.
		gameController.tag = "GameController";
		gameController.AddComponent<GameController>();

		// Ball.Start puts the ball on a random side; gravity is off until a player first touches it.
		GameObject ball = Obj("Ball", null, 0, 0, "ball");
		Body(ball, 0.1f, 0);
		ball.AddComponent<CircleCollider2D>().radius = 0.5f;
		// GetComponent returns the collider added on the line before, the only one on the ball.
		ball.GetComponent<CircleCollider2D>().sharedMaterial = new PhysicsMaterial2D { bounciness = 0.8f };
		ball.AddComponent<AudioSource>();
		Ball ballScript = ball.AddComponent<Ball>();
		ballScript.whis = new AudioClip { name = "whistle" };
		ballScript.kick = new AudioClip { name = "kick" };
		Obj("BallShadow", ball, 0, 0, "ballShadow");
		Obj("Arrow", ball, 0, 0, "arrow");

		// Each player starts where the computer serves from, 4 from the net, resting on the ground.
		for(int i = 0; i < 2; i++) {
			bool isLeft = i == 0;
			GameObject player = Obj("Player" + (i + 1), null, isLeft ? -4 : 4, -2.75f);
			player.tag = "Player";
			// Mass 12.6 with gravity scale 3, against the ball's 0.1 and 0.
			Body(player, 12.6f, 3);
			player.AddComponent<CircleCollider2D>().radius = 0.8f;
			player.AddComponent<BoxCollider2D>().size = new Vector2(1.28f, 0.8f);
			player.AddComponent<Player>();
			// isLeftKeyboard follows the side, and MobileButton reads Vertical2 when it is set, so
			// the left player's jump axis is Vertical2 and the right player's is Vertical1.
			Arrows arrows = player.AddComponent<Arrows>();
			arrows.isLeftSide = isLeft;
			arrows.isLeftKeyboard = isLeft;
			arrows.arrowTexture = new Texture { name = "arrows" };
			Slider slider = player.AddComponent<Slider>();
			slider.isLeftSide = isLeft;
			slider.sliderTexture = new Texture { name = "slider" };
			slider.sliderLine = new Texture { name = "sliderLine" };
			MobileButton mobileButton = player.AddComponent<MobileButton>();
			mobileButton.isLeftSide = isLeft;
			mobileButton.isLeftKeyboard = isLeft;
			mobileButton.buttonTexture = new Texture { name = "jumpButton" };
			Obj("blob", player, 0, 0, "blob1");
		}

		// The ground's top is at -3.55; the side walls stand just outside the camera's view, 8.89 from
		// the centre at 1280 by 720.
		Box("Ground", "Ground", 0, -4.05f, 40, 1, "ground");
		// A centre of -2.55 and a height of 2 span -3.55 to -1.55, so the net stands on the
		// ground's top.
		Box("Net", "BorderOrNet", 0, -2.55f, 0.2f, 2, "net");
		Box("WallLeft", "BorderOrNet", -9.39f, 0, 1, 40, null);
		Box("WallRight", "BorderOrNet", 9.39f, 0, 1, 40, null);
		Box("MiddleBorder", "Untagged", 0, 0, 0.2f, 40, null);
		Box("Background", "Untagged", 0, 0, 40, 20, "background").isTrigger = true;

		for(int i = 1; i <= 2; i++) {
			// Score1 sits left of centre at x -2 and Score2 right at 2; GameController.Awake
			// writes 0 into both texts.
			GameObject score = Obj("Score" + i, null, i == 1 ? -2 : 2, 3.5f);
			score.AddComponent<TextMesh>();
			score.AddComponent<PointIncrement>();
		}
		Obj("pause", null, 0, 4.3f, "pause").AddComponent<ButtonHandlerIngame>();
		// Parked at 999, 999, out of view; quit and restart sit 1 to either side of wherever it is
		// moved.
		GameObject buttons = Obj("Buttons", null, 999, 999);
		Obj("quit", buttons, -1, 0, "quit").AddComponent<ButtonHandlerIngame>();
		Obj("restart", buttons, 1, 0, "restart").AddComponent<ButtonHandlerIngame>();
	}

	/// <summary>
	/// The parent is set before localPosition, so x and y are relative to it; without a sprite name
	/// no renderer is added, and Program.Show then prints the object only if it has text.
	/// </summary>
	static GameObject Obj(string name, GameObject parent, float x, float y, string sprite = null) {
		GameObject o = new GameObject(name);
		if(parent != null) {
			o.transform.parent = parent.transform;
		}
		o.transform.localPosition = new Vector3(x, y, 0);
		if(sprite != null) {
			o.AddComponent<SpriteRenderer>().sprite = new Sprite { name = sprite };
		}
		return o;
	}

	/// <summary>
	/// The sprite shares the button's name, and the "click" command finds the object by that name
	/// and sends OnMouseDown to its ButtonHandler.
	/// </summary>
	static void Button(string name, GameObject parent, float x, float y) {
		Obj(name, parent, x, y, name).AddComponent<ButtonHandler>();
	}

	static Sprite[] Sprites(params string[] names) {
		return names.Select(n => new Sprite { name = n }).ToArray();
	}

	static void MainCamera() {
		GameObject camera = Obj("Main Camera", null, 0, 0);
		// Tagged MainCamera so that Camera.main finds it; size 5 shows y from -5 to 5.
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>().orthographicSize = 5;
	}

	static void Body(GameObject o, float mass, float gravityScale) {
		Rigidbody2D body = o.AddComponent<Rigidbody2D>();
		body.mass = mass;
		body.gravityScale = gravityScale;
	}

	/// <summary>
	/// Returns the collider so that a caller can mark it a trigger.
	/// </summary>
	static BoxCollider2D Box(string name, string tag, float x, float y, float width, float height, string sprite) {
		GameObject o = Obj(name, null, x, y, sprite);
		o.tag = tag;
		BoxCollider2D box = o.AddComponent<BoxCollider2D>();
		box.size = new Vector2(width, height);
		return box;
	}
}
