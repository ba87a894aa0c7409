/*
 * Tests for the menu and movie scenes. Choosing a mode and then a difficulty stores both settings,
 * clears the last result and starts the game. The controls text scrolls before back returns, exit
 * quits, and a menu loaded with a stored result shows the points or the time. Each movie plays for
 * a set time and then loads its next scene, and escape skips it.
 */
using UnityEngine;
using Xunit;

public class MenuTests {
	[Theory]
	[InlineData("campaign", "easy", 1, 0, "Reunion")]
	[InlineData("survival", "hard", 2, 2, "Main")]
	public void aModeThenADifficultyStartsTheGame(string mode, string difficulty, int gameMode, int gameDifficulty, string scene) {
		Game.Load("Menu");
		// A stored result, which choosing a mode must clear.
		PlayerPrefs.SetInt("Points", 300);
		PlayerPrefs.SetFloat("EndTime", 75);
		Game.Click(mode);
		// Going back and choosing the mode again shows that back returns to the mode buttons; each
		// of the four clicks plays a laser sound.
		Game.Click("back");
		Game.Click(mode);
		Game.Click(difficulty);
		Assert.Equal(gameMode, PlayerPrefs.GetInt("GameMode"));
		Assert.Equal(gameDifficulty, PlayerPrefs.GetInt("GameDifficulty"));
		Assert.Equal(0, PlayerPrefs.GetInt("Points"));
		Assert.Equal(0, PlayerPrefs.GetFloat("EndTime"));
		Assert.Equal(scene, Game.Scene);
		Assert.Equal(new[] { "laser", "laser", "laser", "laser" }, Engine.sounds);
	}

	[Fact]
	public void controlsCrawlAndBackReturnsOnceTheyHaveStopped() {
		Game.Load("Menu");
		Transform text = GameObject.Find("Controls").transform;
		Game.Click("controls");
		Game.Frames(200);
		Assert.Equal(8, text.position.y, 0);
		Assert.False(Game.Shows("back"));
		Game.Frames(60);
		Assert.Equal(10, text.position.y, 0);
		Game.Click("back");
		Assert.Equal(0, text.position.y);
		Assert.True(Game.Shows("campaign"));
		Game.Frames(10);
		Assert.Equal(0, text.position.y);
	}

	[Fact]
	public void exitResetsTheResultAndQuits() {
		Game.Load("Menu");
		PlayerPrefs.SetInt("Points", 300);
		PlayerPrefs.SetFloat("EndTime", 75);
		Game.Click("exit");
		Assert.Equal(new[] { "chewy" }, Engine.sounds);
		Assert.Equal(0, PlayerPrefs.GetInt("Points"));
		Assert.Equal(0, PlayerPrefs.GetFloat("EndTime"));
		Assert.True(Engine.quit);
	}

	[Fact]
	public void aMenuAfterAWinShowsThePointsAndAfterSurvivalTheTime() {
		Game.Load("Menu");
		PlayerPrefs.SetInt("Points", 300);
		// Reloading the menu with points stored shows the win screen instead of the mode buttons.
		Engine.Load("Menu");
		Game.Frames(1);
		Assert.True(Game.Shows("you win!"));
		Assert.True(Game.Shows("Points: 300"));
		Game.Click("main menu");
		Assert.True(Game.Shows("campaign"));

		Engine.Load("Menu");
		PlayerPrefs.SetFloat("EndTime", 75);
		Game.Frames(1);
		// Seventy-five seconds is shown as minutes and seconds, 01:15.
		Assert.True(Game.Shows("Your time: 01:15"));
		Assert.False(Game.Shows("you win!"));
	}

	[Theory]
	[InlineData("Reunion", 5, "Main")]
	[InlineData("Defeat", 3, "Menu")]
	[InlineData("Win", 3, "Menu")]
	public void aMoviePlaysThenTheNextSceneLoadsAndEscapeStopsIt(string movie, int seconds, string next) {
		Game.Load(movie);
		PlayerPrefs.SetFloat("Time", 75);
		Engine.Load(movie);
		// At 50 frames a second this stops five frames before the movie ends, for example 245
		// frames for a 5 second movie; the next ten frames cross the end.
		Game.Frames(seconds * 50 - 5);
		Assert.Equal(movie, Game.Scene);
		// Only Defeat shows the stored time.
		Assert.Equal(movie == "Defeat", Game.Shows("01:15"));
		Game.Frames(10);
		Assert.Equal(next, Game.Scene);

		// The movie is loaded again so that escape can be checked on its own.
		Game.Load(movie);
		Game.Key("Escape");
		Assert.Equal(next, Game.Scene);
	}
}
