/*
 * Tests for the final shot. After the opening movie, a crosshair and a countdown appear. A
 * fireball fired in line loads Win and keeps the points, while a shot fired after the ship has
 * moved to the side misses, and the countdown at zero loads Defeat and clears the points.
 */
using UnityEngine;
using Xunit;

public class ShootTests {
	[Fact]
	public void afterTheMovieAFireballInLineWithThePortWinsAndKeepsThePoints() {
		Game.Load("Shoot");
		PlayerPrefs.SetInt("Points", 300);
		Game.Frames(155);
		Assert.True(Game.Shows("crosshair"));
		Assert.True(Game.Shows("shoot now!   5"));
		Game.Key("Fire1");
		Game.Frames(150);
		Assert.Equal("Win", Game.Scene);
		Assert.Equal(300, PlayerPrefs.GetInt("Points"));
	}

	[Fact]
	public void aShotOutOfLineMissesAndTheCountdownAtZeroLoadsDefeatWithNoPoints() {
		Game.Load("Shoot", 1, 2);
		PlayerPrefs.SetInt("Points", 300);
		Input.SetAxis("Horizontal", 1);
		Game.Frames(150);
		Assert.Equal(8.5f, GameObject.Find("ShootShip").transform.position.x);
		Game.Key("Fire1");
		Game.Frames(190);
		Assert.Equal("Shoot", Game.Scene);
		Game.Frames(10);
		Assert.Equal("Defeat", Game.Scene);
		Assert.Equal(0, PlayerPrefs.GetInt("Points"));
	}
}
