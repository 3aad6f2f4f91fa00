/*
 * Plays matches by typing console commands through GameTest and checks the game's state after set
 * numbers of frames: the settings carried over from the menu, each control method, the computer
 * player, scoring, the touch limit, the ball's markers, the end of a match, and pause, quit and
 * restart. xunit makes a new instance for each test, so the GameTest constructor calls
 * Program.Begin before it. The assembly turns off parallel runs because the tests share static
 * state such as Host.objects, Time and PlayerPrefs. score[i] holds player i's points, and a ball
 * landing on one side scores for the other.
 */
using UnityEngine;
using Xunit;

public class MatchTests : GameTest {

	static Transform Ball { get { return GameObject.Find("Ball").transform; } }

	// Places the resting ball, or drops it with gravity on.
	static void PlaceBall(float x, float y, bool isFalling) {
		Ball.position = new Vector3(x, y, 0);
		Ball.GetComponent<Rigidbody2D>().gravityScale = isFalling ? 1.5f : 0f;
	}

	[Fact]
	public void TheMatchStartsFromTheSavedSettings() {
		// One click of each arrow: the human moves to the right, so Player1 becomes the computer.
		// Skill goes from 1 to 2, length from 5 to 10, and Player2's colour from index 2 to 3.
		// Player2's control steps back from Arrows and wraps to the slider with the button, the
		// same settings MenuTests saves in StartSavesEverySettingAndLoadsTheMatch.
		GameController game = StartMatch("Button1Plr", "ArrowIncPreferredSide", "ArrowIncAI", "ArrowIncMatchLength", "Player2/ArrowIncColor", "Player2/ArrowDecControl");

		Assert.True(game.playerScripts[0].isAI);
		Assert.False(game.playerScripts[1].isAI);
		Assert.Equal(ControlMethod.Slider, game.playerScripts[1].controlMethod);
		Assert.True(game.playerScripts[1].useButtonWithSlider);
		// Colour index 3 shows as magenta; Player1 keeps index 0, red.
		Assert.Equal(new Color(1, 0, 1), Find<SpriteRenderer>("Player2/blob").color);
		Assert.Equal(Color.red, Find<SpriteRenderer>("Player1/blob").color);
		Assert.Equal(10, game.matchLength);
		Assert.Equal(2, game.AISkill);
		Assert.Equal("0", Find<TextMesh>("Score1").text);
		// Only the human's chosen controls are on.
		Assert.False(Find<Arrows>("Player1").enabled || Find<Slider>("Player1").enabled || Find<MobileButton>("Player1").enabled);
		Assert.False(Find<Arrows>("Player2").enabled);
		Assert.True(Find<Slider>("Player2").enabled && Find<MobileButton>("Player2").enabled);
	}

	[Fact]
	public void ArrowsMoveWithTheKeyboardAxisAndTheButtonJumps() {
		StartMatch("Button2Plr");
		// The axis named Horizontal2 drives Player1, not Player2: Player1 leaves its start of x
		// -4, while Player2 stays at 4.
		Run("axis Horizontal2 1", "frames 10", "axis Horizontal2 0");
		Assert.True(Position("Player1").x > -3);
		Assert.Equal(4f, Position("Player2").x);

		// The numbering is crossed the other way too: Vertical1 lifts Player2 above -2 while
		// Player1 stays low.
		Run("axis Vertical1 1", "frames 10");
		Assert.True(Position("Player2").y > -2);
		Assert.True(Position("Player1").y < -2.7f);
	}

	[Fact]
	public void ArrowsReadTheTouchStripOnMobileAndTheMouseOnWindows() {
		StartMatch("Button2Plr");
		// Screen x 1200 of 1280 is near the right edge, so on Windows the mouse takes Player2 past
		// 4.5 while Player1 stays at -4.
		Run("mouse 1200 50", "frames 10", "mouse up");
		Assert.True(Position("Player2").x > 4.5f);
		Assert.Equal(-4f, Position("Player1").x);

		// Touch x 100 sends Player1 to the left. The drawn strip covers x 0 to 640 and y 560 to
		// 720, the left half of the bottom 160 rows of a 1280 by 720 screen.
		Run("platform Android", "touch 100 50", "frames 10", "touch up", "frames 1");
		Assert.True(Position("Player1").x < -4.5f);
		Assert.Contains("(x:0, y:560, width:640, height:160) arrows", Host.draws);
	}

	[Fact]
	public void TheSliderMovesTowardsTheTouchAndItsUpperBandJumps() {
		StartMatch("Button1Plr", "Player1/ArrowIncControl");
		// Screen x 496 is world x -2 at 1280 by 720.
		Run("platform Android", "touch 496 100", "frames 40");
		Assert.InRange(Position("Player1").x, -2.3f, -1.7f);
		Assert.True(Position("Player1").y < -2.7f);

		// Same x but y 300 instead of 100 is in the band that jumps, so Player1 rises above -2.
		Run("touch 496 300", "frames 10");
		Assert.True(Position("Player1").y > -2);

		// In the editor the mouse stands in for the finger; screen x 300 is world x -4.72.
		Run("touch up", "platform WindowsEditor", "mouse 300 100", "frames 60");
		Assert.InRange(Position("Player1").x, -5f, -4.4f);
	}

	[Fact]
	public void WithTheButtonTheSliderBandDoesNotJumpButTheButtonDoes() {
		// Decreasing from Arrows wraps to the slider with its button, in which the upper band no
		// longer jumps.
		StartMatch("Button1Plr", "Player1/ArrowDecControl");
		Run("platform Android", "touch 496 300", "frames 10");
		Assert.True(Position("Player1").y < -2.7f);

		// A touch at 320, 440 acts as the jump button and lifts Player1 where the band touch did
		// not.
		Run("touch up", "touch 320 440", "frames 10");
		Assert.True(Position("Player1").y > -2);
	}

	[Fact]
	public void TheComputerWaitsThenServesAcrossTheNet() {
		GameController game = StartMatch("Button1Plr", "ArrowIncAI");
		// With the default left side, the computer plays Player2; 3.35, 0.2 is its serving spot,
		// with the ball held still.
		PlaceBall(3.35f, 0.2f, false);
		Run("frames 150");
		// The ball has not moved at all, so the computer has waited for at least 150 frames.
		Assert.Equal(new Vector3(3.35f, 0.2f, 0), Ball.position);

		Run("frames 200");
		Assert.Equal(1, game.score[1]);
	}

	[Fact]
	public void TheComputerRunsToTheLandingPointAndReturnsTheServe() {
		GameController game = StartMatch("Button1Plr", "ArrowIncAI");
		PlaceBall(-3.35f, 0.2f, false);
		// Vertical2 jumps Player1, who serves from its spot at -3.35, 0.2; the axis is released
		// after 20 frames.
		Run("axis Vertical2 1", "frames 20", "axis Vertical2 0");
		bool wasOnComputerSide = false;
		// Stops once the ball has crossed to x above 0 and come back below 0, or after 200 frames;
		// a point scored on the way fails the last assert.
		for(int i = 0; i < 200 && !(wasOnComputerSide && Ball.position.x < 0); i++) {
			Run("frames 1");
			wasOnComputerSide |= Ball.position.x > 0;
		}

		Assert.True(wasOnComputerSide);
		Assert.True(Ball.position.x < 0);
		Assert.Equal(0, game.score[0] + game.score[1]);
	}

	[Fact]
	public void LandingScoresForTheOtherSideAndTheWinnerServesAfterASecond() {
		GameController game = StartMatch("Button2Plr");
		PlaceBall(2, 0, true);
		Run("frames 40");
		Assert.Equal(1, game.score[0]);
		Assert.Equal("1", Find<TextMesh>("Score1").text);
		// The score label is still scaled up from its pop.
		Assert.True(GameObject.Find("Score1").transform.localScale.x > 1.05f);
		Assert.NotEqual(new Vector3(-3.35f, 0.2f, 0), Ball.position);

		// 60 frames is one second; the ball waits at Player1's serving spot with gravity off,
		// because Player1 won the point.
		Run("frames 60");
		Assert.Equal(new Vector3(-3.35f, 0.2f, 0), Ball.position);
		Assert.Equal(0f, Ball.GetComponent<Rigidbody2D>().gravityScale);
	}

	[Fact]
	public void AFourthTouchInARowLosesTheRally() {
		GameController game = StartMatch("Button2Plr");
		// Player1 keeps jumping under the ball, which bounces straight up off it each time.
		PlaceBall(-4, 0, true);
		Run("axis Vertical2 1");
		// Runs until Player2 scores or 400 frames pass.
		for(int i = 0; i < 400 && game.score[1] == 0; i++) {
			Run("frames 1");
		}

		Assert.Equal(1, game.score[1]);
		Assert.Equal(4, game.playerScripts[0].touchCount);
		Assert.Equal(0, game.score[0]);
	}

	[Fact]
	public void TheShadowFollowsTheBallAndTheArrowShowsItAboveTheView() {
		StartMatch("Button2Plr");
		// y 7 is above the view, whose top edge is y 5 at 1280 by 720.
		PlaceBall(-2, 7, false);
		Run("frames 1");

		Assert.Equal(-2f, Position("Ball/BallShadow").x);
		Assert.Equal(-2.6f, Position("Ball/BallShadow").y, 3);
		Assert.True(Find<SpriteRenderer>("Ball/Arrow").enabled);
		// The arrow keeps the ball's x but sits at the top edge.
		Assert.Equal(new Vector3(-2, 5, 0), Position("Ball/Arrow"));

		PlaceBall(-2, 2, false);
		Run("frames 1");
		Assert.False(Find<SpriteRenderer>("Ball/Arrow").enabled);
	}

	[Fact]
	public void TheMatchEndsAtItsLengthWithButtonsAnAdAndNoMoreServes() {
		GameController game = StartMatch("Button2Plr");
		// With the default length of 5, one more point ends the match.
		game.score[0] = 4;
		PlaceBall(2, 0, true);
		Run("frames 40");

		Assert.True(game.isEndOfGame);
		// Panels show at the origin and are parked at x 999 when hidden, as at 418.
		Assert.Equal(Vector3.zero, Position("Buttons"));
		// Count covers all output since Program.Begin, so it includes the menu's showing as well
		// as the one at the end.
		Assert.Equal(2, Count("interstitial shown"));
		Run("frames 300");
		// No serve follows, so the ball is left low instead of being held at a serving spot.
		Assert.True(Ball.position.y < -2.5f);
	}

	[Fact]
	public void PauseFreezesTheMatchAndResumesIt() {
		GameController game = StartMatch("Button2Plr");
		PlaceBall(2, 0, true);
		// The frame after the click lets the pause take hold before time and position are read.
		Run("frames 5", "click pause", "frames 1");
		float time = Time.time;
		Vector3 ball = Ball.position;
		Run("frames 30");

		Assert.True(game.isPaused);
		Assert.Equal(time, Time.time);
		Assert.Equal(ball, Ball.position);
		Assert.Equal(Vector3.zero, Position("Buttons"));

		Run("click pause", "frames 5");
		Assert.False(game.isPaused);
		Assert.True(Ball.position.y < ball.y);
		Assert.Equal(999f, Position("Buttons").x);
	}

	[Fact]
	public void QuitReturnsToTheMenuUnpaused() {
		StartMatch("Button2Plr");
		Run("click pause", "click quit", "frames 1");

		Assert.Equal("Menu", Host.level);
		Assert.Equal(1f, Time.timeScale);
		// Going back to the menu leaves exactly one ads object, not a second copy.
		Assert.Single(Host.objects, o => o.name == "AdsGameObject");
		Run("frames 1", "click Button1Plr");
		Assert.Equal(1, PlayerPrefs.GetInt("Players"));
	}

	[Fact]
	public void RestartPlaysTheMatchAgainWithTheSameSettings() {
		GameController game = StartMatch("Button1Plr", "ArrowIncPreferredSide", "Player2/ArrowIncColor");
		PlaceBall(2, 0, true);
		// The drop at x 2 gives Player1 a point first, so a restart must reset it.
		Run("frames 40", "click pause", "click restart", "frames 2");
		GameController again = Find<GameController>("GameController");

		Assert.Equal(1, game.score[0]);
		Assert.NotSame(game, again);
		Assert.Equal(0, again.score[0] + again.score[1]);
		Assert.Equal(1f, Time.timeScale);
		// The right side is still preferred, so Player1 is again the computer.
		Assert.True(again.playerScripts[0].isAI);
		Assert.Equal(new Color(1, 0, 1), Find<SpriteRenderer>("Player2/blob").color);
	}
}
