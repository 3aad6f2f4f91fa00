/*
 * Drives the menu by clicks and frames, then checks which panels have slid where, which sprite
 * shows each choice, the values MenuHandler holds and what Start writes to PlayerPrefs. A shown
 * panel sits at x 0 or at a set local position, and a hidden one at x 999. Most clicks are
 * followed by 40 frames so the slide has ended, since a click during a slide is ignored. The
 * defaults seen here are the left side, skill 1, length 5, Arrows control and colours 0 and 2.
 */
using UnityEngine;
using Xunit;

public class MenuTests : GameTest {

	MenuHandler Menu { get { return Find<MenuHandler>("MenuHandler"); } }

	[Fact]
	public void OnePlayerOpensTheChosenSideWithTheComputerOpposite() {
		Run("click Button1Plr", "frames 40");

		Assert.Equal(0f, Position("MenuMatchPreparation").x);
		// Player1's panel is shown, Player2's is hidden, and the computer's stars take Player2's
		// place on the right.
		Assert.Equal(new Vector3(-3.1f, 2.2f, 0f), GameObject.Find("Player1").transform.localPosition);
		Assert.Equal(999f, GameObject.Find("Player2").transform.localPosition.x);
		Assert.Equal(new Vector3(3.1f, 1f, 0f), GameObject.Find("starsStuff").transform.localPosition);
		Assert.Equal(Vector3.zero, GameObject.Find("preferredSideStuff").transform.localPosition);
		Assert.Equal("sideLeft", SpriteName("selectedPreferredSide"));
		// Sprite names follow the values: skill 1 shows stars2, and length 5 shows points5.
		Assert.Equal("stars2", SpriteName("AIStars"));
		Assert.Equal("points5", SpriteName("selectedMatchLength"));
		Assert.Equal("controlArrows", SpriteName("Player1/selectedControl"));
		Assert.Equal(1, PlayerPrefs.GetInt("Players"));
	}

	[Fact]
	public void TwoPlayersOpenBothPanelsWithoutSidePickerOrStars() {
		Run("click Button2Plr", "frames 40");

		Assert.Equal(new Vector3(-3.1f, 2.2f, 0f), GameObject.Find("Player1").transform.localPosition);
		Assert.Equal(new Vector3(3.1f, 2.2f, 0f), GameObject.Find("Player2").transform.localPosition);
		// The side picker and the stars are only for a game against the computer.
		Assert.Equal(999f, GameObject.Find("preferredSideStuff").transform.localPosition.x);
		Assert.Equal(999f, GameObject.Find("starsStuff").transform.localPosition.x);
		Assert.Equal(2, PlayerPrefs.GetInt("Players"));
	}

	[Fact]
	public void BackSlidesTheMainMenuInAndClicksWaitForTheSlide() {
		// ArrowIncAI is clicked during the slide back, so the skill stays at 1. After 10 frames
		// the slide is still running, and it ends within 40.
		Run("click Button1Plr", "frames 40", "click Back", "click ArrowIncAI", "frames 10");
		Assert.True(Menu.isAnimating);
		Run("frames 30");

		Assert.False(Menu.isAnimating);
		Assert.Equal(0f, Position("MenuMain").x);
		Assert.True(Position("MenuMatchPreparation").x < -9);
		Assert.Equal(1, Menu.AISkill);
	}

	[Fact]
	public void ColourArrowsStepThroughAllColoursAndWrap() {
		MenuBlobAnim blob = Find<MenuBlobAnim>("Player1/blob");
		// Decreasing from colour 0 wraps to the last index, yellow.
		Run("click Button2Plr", "frames 40", "click Player1/ArrowDecColor");

		Assert.Equal(Player.MAXCOLORS - 1, blob.selectedColor);
		Assert.Equal(Color.yellow, Find<SpriteRenderer>("Player1/blob").color);
		// Two increases wrap through 0 to 1, green, while Player2 keeps its own index 2.
		Run("click Player1/ArrowIncColor", "click Player1/ArrowIncColor");
		Assert.Equal(1, blob.selectedColor);
		Assert.Equal(Color.green, Find<SpriteRenderer>("Player1/blob").color);
		Assert.Equal(2, Find<MenuBlobAnim>("Player2/blob").selectedColor);
	}

	[Fact]
	public void ControlArrowsCycleArrowsSliderAndSliderWithButton() {
		Run("click Button2Plr", "frames 40", "click Player2/ArrowIncControl");
		Assert.Equal(ControlMethod.Slider, Menu.controlMethods[1]);
		Assert.False(Menu.useButtonWithSlider[1]);
		Assert.Equal("controlSlider", SpriteName("Player2/selectedControl"));

		Run("click Player2/ArrowIncControl");
		Assert.True(Menu.useButtonWithSlider[1]);
		Assert.Equal("controlSliderButton", SpriteName("Player2/selectedControl"));

		// One more increase wraps to Arrows and a decrease comes back, so the cycle wraps both
		// ways.
		Run("click Player2/ArrowIncControl", "click Player2/ArrowDecControl");
		Assert.Equal("controlSliderButton", SpriteName("Player2/selectedControl"));
		Assert.Equal(ControlMethod.Arrows, Menu.controlMethods[0]);
	}

	[Fact]
	public void PreferredSideArrowsSwapTheHumanAndComputerPanels() {
		Run("click Button1Plr", "frames 40", "click ArrowIncPreferredSide");

		Assert.Equal(PreferredSide.Right, Menu.preferredPlayer);
		Assert.Equal("sideRight", SpriteName("selectedPreferredSide"));
		// On the right side the human uses Player2's panel, and the stars move to the left.
		Assert.Equal(999f, GameObject.Find("Player1").transform.localPosition.x);
		Assert.Equal(3.1f, GameObject.Find("Player2").transform.localPosition.x);
		Assert.Equal(-3.1f, GameObject.Find("starsStuff").transform.localPosition.x);

		Run("click ArrowDecPreferredSide");
		Assert.Equal(PreferredSide.Left, Menu.preferredPlayer);
		Assert.Equal(-3.1f, GameObject.Find("Player1").transform.localPosition.x);
	}

	[Fact]
	public void MatchLengthStepsByFiveBetweenFiveAndFifteen() {
		// The third increase is held at 15.
		Run("click Button1Plr", "frames 40", "click ArrowIncMatchLength", "click ArrowIncMatchLength", "click ArrowIncMatchLength");
		Assert.Equal(15, Menu.matchLength);
		Assert.Equal("points15", SpriteName("selectedMatchLength"));

		Run("click ArrowDecMatchLength");
		Assert.Equal(10, Menu.matchLength);
		Assert.Equal("points10", SpriteName("selectedMatchLength"));
	}

	[Fact]
	public void SkillArrowsStayWithinZeroToTwo() {
		// The second increase is held at 2, and three decreases stop at 0.
		Run("click Button1Plr", "frames 40", "click ArrowIncAI", "click ArrowIncAI");
		Assert.Equal(2, Menu.AISkill);
		Assert.Equal("stars3", SpriteName("AIStars"));

		Run("click ArrowDecAI", "click ArrowDecAI", "click ArrowDecAI");
		Assert.Equal(0, Menu.AISkill);
		Assert.Equal("stars1", SpriteName("AIStars"));
	}

	[Fact]
	public void StartSavesEverySettingAndLoadsTheMatch() {
		Run("click Button1Plr", "frames 40", "click ArrowIncPreferredSide", "click ArrowIncAI", "click ArrowIncMatchLength",
			"click Player2/ArrowIncColor", "click Player2/ArrowDecControl", "click Start", "frames 1");

		Assert.Equal("Match", Host.level);
		// The saved keys number players 1 and 2, while the arrays index them 0 and 1. Right is
		// saved as 1.
		Assert.Equal(1, PlayerPrefs.GetInt("PreferredPlayer"));
		Assert.Equal(2, PlayerPrefs.GetInt("AISkill"));
		Assert.Equal(10, PlayerPrefs.GetInt("matchLength"));
		Assert.Equal((int)ControlMethod.Slider, PlayerPrefs.GetInt("ControlMethodPlr2"));
		Assert.Equal(1, PlayerPrefs.GetInt("useButtonWithSlider2"));
		Assert.Equal(0, PlayerPrefs.GetInt("useButtonWithSlider1"));
		Assert.Equal(0, PlayerPrefs.GetInt("Player1Color"));
		Assert.Equal(3, PlayerPrefs.GetInt("Player2Color"));
	}

	[Fact]
	public void FacebookAndAndroidOpenTheirPagesAndTheEmptyButtonsDoNothing() {
		// Only Facebook and Android print an OpenURL; the other buttons leave the main menu in
		// place and the level unchanged.
		Run("frames 1", "click facebook", "click android", "click iphone", "click ButtonCup", "click ButtonLeague", "frames 40");

		Assert.Equal(2, Count("OpenURL https://"));
		Assert.Contains("OpenURL https://www.facebook.com/", output.ToString());
		Assert.Contains("OpenURL https://play.google.com/", output.ToString());
		Assert.Equal(0f, Position("MenuMain").x);
		Assert.Equal("Menu", Host.level);
	}

	[Fact]
	public void AnInterstitialShowsOnceAfterEachRequest() {
		// Several panel changes show only one interstitial.
		Run("click Button1Plr", "frames 40", "click ArrowIncAI", "click Back", "frames 40", "click Button2Plr");
		Assert.Equal(1, Count("interstitial shown"));

		// The match requests the next one, for its end.
		Run("frames 40", "click Start", "frames 2");
		Assert.Equal(1, Count("interstitial shown"));
		Assert.True(AdMobAndroid.isInterstitalReady());
	}
}
