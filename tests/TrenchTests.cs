/*
 * Tests for the trench run in the Main scene: steering and the pieces built ahead of the ship,
 * cameras, firing, obstacles and walls, health, turrets, pausing, the clock and how a run ends.
 * The helpers look the ship, its behaviour and the world up again each time they are read, so they
 * follow each fresh load.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class TrenchTests {
	private static GameObject ship => GameObject.Find("Ship");
	private static ShipBehaviour shipBehaviour => Game.Find<ShipBehaviour>("Ship");
	private static WorldBehaviour world => Game.Find<WorldBehaviour>("World");
	/// <summary>
	/// The bar is 5 pixels wide per health point, so a 475-pixel bar reads as 95; when no bar is
	/// drawn, health reads as 0.
	/// </summary>
	private static float health => GUI.drawn.Where(d => d.text == "Health").Select(d => d.rect.width / 5).DefaultIfEmpty(0).First();
	private static int count(string tag) => Engine.objects.Count(o => o.tag == tag);

	// Places a prefab as WorldBehaviour does, telling it the ship.
	private static GameObject place(GameObject prefab, float x, float y, float z) {
		// The 180 degree turn about x matches how the level places pieces, and setShip lets the
		// placed object's collisions report to the ship.
		GameObject instance = (GameObject)Object.Instantiate(prefab, new Vector3(x, y, z), Quaternion.Euler(180, 0, 0));
		instance.SendMessage("setShip", ship);
		return instance;
	}

	[Fact]
	public void theShipFliesOnAndEachPieceItEntersAddsOneAtTheFarEndAndDropsTheOldest() {
		Game.Load("Main", 2, 1);
		Input.SetAxis("Horizontal", 1);
		Input.SetAxis("Vertical", 1);
		Game.Frames(10);
		// Ten frames at full right and full up move the ship to about x 6.5 and y 4 while it flies
		// on to z 37.6.
		Game.Near(new Vector3(6.5f, 4, 37.6f), ship.transform.position);
		Input.SetAxis("Horizontal", 0);
		Game.Frames(40);
		Assert.InRange(ship.transform.position.y, 7, 7.2f);
		Input.SetAxis("Vertical", -1);
		Game.Frames(50);
		Assert.InRange(ship.transform.position.y, -3.2f, -2.8f);
		// At this point only the three starting pieces, named Piece, exist.
		Assert.Equal(3, Engine.objects.Count(o => o.GetComponent<PieceBehaviour>() != null));

		Game.Frames(20);
		// The one piece whose name does not start with Piece is the new one built at the far end.
		GameObject added = Engine.objects.Single(o => o.GetComponent<PieceBehaviour>() != null && !o.name.StartsWith("Piece"));
		bool straight = added.tag == "StraightPiece";
		// A straight piece goes at z 800 and a turning piece at z 600.
		Assert.Equal(straight ? 800 : 600, added.transform.position.z, 2);
		int children = Engine.objects.Count(o => o.transform.parent == added.transform);
		// A turning piece has exactly four children; a straight piece has at least eight.
		Assert.True(straight ? children >= 4 + 4 : children == 4);
		Game.Frames(50);
		Assert.Null(GameObject.Find("Piece0"));
	}

	[Fact]
	public void afterARoomTheShipTakesTheNewDirection() {
		Game.Load("Main");
		// Every new piece is made a right turn, so the loop can wait for one.
		world.straightPiecePrefab = world.leftPiecePrefab = world.rightPiecePrefab;
		GameObject room = null;
		// The loop waits until a turn exists and the ship is 24 beyond its z, for at most 1000
		// frames.
		for (int i = 0; i < 1000 && (room == null || ship.transform.position.z < room.transform.position.z + 24); i++) {
			Game.Frames(1);
			room = Engine.objects.FirstOrDefault(o => o.tag == "RightPiece");
		}
		Input.SetAxis("Horizontal", 1);
		Game.Frames(100);
		Input.SetAxis("Horizontal", 0);
		// The loop waits, for at most 400 frames, until the current piece stops pointing along +x.
		for (int i = 0; i < 400 && world.getCurrentPieceForwardVector().x == 1; i++)
			Game.Frames(1);
		Assert.Equal(new Vector3(0, 0, -1), world.getCurrentPieceForwardVector());
		// The ship must still be flying after the turn, not stopped by the room's walls.
		Assert.False(shipBehaviour.getStopped());
		Game.Near(new Vector3(-1, 0, 0), ship.transform.forward);
	}

	[Fact]
	public void spaceSwitchesCamerasAndTheCannonsAimLowerInFirstPerson() {
		Game.Load("Main");
		Transform cannon = GameObject.Find("LeftCannon").transform;
		// Only the x parts of the rotations are compared, to four places: the cannons tilt 1.5
		// degrees in third person and -7.5 degrees in first person.
		Assert.Equal(Quaternion.Euler(1.5f, 0, 0).x, cannon.localRotation.x, 4);
		Game.Key("space");
		Assert.False(Game.Find<Camera>("MainCamera").enabled);
		Assert.True(Game.Find<Camera>("FirstPersonCamera").enabled);
		Assert.Equal(Quaternion.Euler(-7.5f, 0, 0).x, cannon.localRotation.x, 4);
		Game.Key("space");
		Assert.True(Game.Find<Camera>("MainCamera").enabled);
	}

	[Fact]
	public void fire1FiresTowardsTheMouseAndSixHitsDestroyAnObstacleForPoints() {
		Game.Load("Main", 1);
		Input.mousePosition = new Vector3(100, 200, 0);
		Game.Frames(1);
		// The 32-pixel crosshair is centred on the mouse in x: 100 - 16 = 84.
		Assert.Equal(new Rect(84, 582.72f, 32, 32).ToString(), GUI.drawn.First(d => d.text == "crosshair").rect.ToString());
		Input.mousePosition = new Vector3(512, 409.6f, 0); // straight ahead
		// The bridge sits in the ship's lane, so straight shots hit it.
		GameObject bridge = place(world.bridgePrefab, 3.5f, 2, 220);
		Input.Press("Fire1");
		Game.Frames(13);
		// After 13 frames one laser is in flight, from the cannon at x 1.5.
		Assert.Equal(1.5f, Engine.objects.Single(o => o.tag == "Laser").transform.position.x, 2);
		Game.Frames(66);
		Input.Release("Fire1");
		Game.Frames(60);
		// Holding Fire1 for 79 frames fires six shots; six hits destroy the bridge, which hides
		// it, bursts 500 particles and gives 100 points.
		Assert.Equal(6, Engine.sounds.Count(s => s == "laser"));
		Assert.Contains("smallExplosion", Engine.sounds);
		Assert.False(bridge.GetComponent<Renderer>().enabled);
		Assert.Equal(500, bridge.transform.FindChild("DestroyExplosion").GetComponent<ParticleSystem>().particleCount);
		Assert.Equal(100, shipBehaviour.getPoints());
		Assert.True(Game.Shows("Points: 100"));
	}

	[Fact]
	public void fire2ClosesTheWingsForSpeedAndOpensThem() {
		Game.Load("Main");
		Game.Key("Fire2");
		Assert.True(ship.GetComponent<Animation>().IsPlaying("Close"));
		// Closed wings give speed 110 and open wings 60; each toggle plays xwing, and one more is
		// played at the start, making three.
		Assert.Equal(110, shipBehaviour.getSpeed());
		Game.Key("Fire2");
		Assert.True(ship.GetComponent<Animation>().IsPlaying("Open"));
		Assert.Equal(60, shipBehaviour.getSpeed());
		Assert.Equal(3, Engine.sounds.Count(s => s == "xwing"));
	}

	[Fact]
	public void anObstacleCostsFiveAndTheFrontWallOfARoomDestroysTheShip() {
		Game.Load("Main");
		// The obstacle sits in the ship's lane 40 ahead, and 20 frames bring the ship to it.
		place(world.cubePrefab, 3.5f, 2, 40);
		Game.Frames(20);
		Assert.Equal(95, health);
		// xwing is the sound from the start of the run, so r2 is the only sound from the hit.
		Assert.Equal(new[] { "xwing", "r2" }, Engine.sounds);
		Assert.Equal(50, GameObject.Find("CenterExplosion").GetComponent<ParticleSystem>().particleCount);

		// The room is placed so that its front wall meets the ship within five frames.
		place(world.rightPiecePrefab, 0, 0, ship.transform.position.z - 195);
		Game.Frames(5);
		Assert.True(shipBehaviour.getStopped());
		Assert.Equal(0, health);
		Assert.False(GameObject.Find("Base").GetComponent<Renderer>().enabled);
		Assert.False(GameObject.Find("Wing003").GetComponent<Renderer>().enabled);
		Assert.Contains("explosion", Engine.sounds);
		// The time of death is stored, which is what the Defeat scene shows.
		Assert.Equal(world.getTime(), PlayerPrefs.GetFloat("Time"));
		float z = ship.transform.position.z;
		Game.Frames(10);
		// Once stopped, the ship does not move.
		Assert.Equal(z, ship.transform.position.z);
	}

	[Fact]
	public void aSideWallCostsFiveAndPushesTheShipBackWhileOtherThingsTouchingItPassOver() {
		// The check runs once steering left and once steering right.
		foreach (float side in new[] { -1f, 1f }) {
			Game.Load("Main");
			Input.SetAxis("Horizontal", side);
			float x = ship.transform.position.x;
			// x keeps the position from the frame before the hit, for at most 50 frames.
			for (int i = 0; i < 50 && health == 100; i++) {
				x = ship.transform.position.x;
				Game.Frames(1);
			}
			Assert.Equal(95, health);
			// In the hit frame the ship moves 0.3 towards the wall and is pushed 2 back, so
			// steering right changes x by -1.7.
			Assert.Equal(side * (0.3f - 2), ship.transform.position.x - x, 3);
		}
		Game.Load("Main");
		// A green laser touching the side wall must not cost the ship any health.
		place(world.greenLaser, -4.5f, 2, 100);
		Game.Frames(5);
		Assert.Equal(100, health);
	}

	[Fact]
	public void theHealthBarTurnsYellowAtFiftyAndRedAtTwentyFiveAndEmptyDestroysTheShip() {
		Game.Load("Main");
		Color colour() => GUI.drawn.First(d => d.text == "Health").style.normal.background.GetPixel(0, 0);
		// A laserHit costs 40 and an obstacleCollision 5, so 100 - 40 - 5 = 55.
		ship.SendMessage("laserHit");
		shipBehaviour.obstacleCollision();
		Game.Frames(1);
		Assert.Equal((55, new Color(0, 1, 0, 0.5f)), (health, colour()));
		shipBehaviour.obstacleCollision();
		Game.Frames(1);
		// The colour is read from the bar's first pixel at half alpha: green above 50, yellow at
		// 50 and red by 5.
		Assert.Equal((50, new Color(1, 1, 0, 0.5f)), (health, colour()));
		shipBehaviour.obstacleCollision();
		ship.SendMessage("laserHit");
		Game.Frames(1);
		Assert.Equal((5, new Color(1, 0, 0, 0.5f)), (health, colour()));
		Assert.False(shipBehaviour.getStopped());
		shipBehaviour.obstacleCollision();
		Game.Frames(1);
		// A final 5-point hit empties the bar, which stops the ship and removes the bar.
		Assert.True(shipBehaviour.getStopped());
		Assert.False(Game.Shows("Health"));
	}

	[Fact]
	public void turretsFireGreenLasersAndOneThatHitsTheShipCostsForty() {
		Game.Load("Main");
		GameObject turret = place(world.turretPrefab, 8.9f, 0, 300);
		turret.SendMessage("setLaser", world.greenLaser);
		turret.SendMessage("setLeft", false);
		Game.Frames(50);
		// In 50 frames the turret fires twice, and each shot plays a laser sound.
		Assert.Equal(2, count("GreenLaser"));
		Assert.Equal(2, Engine.sounds.Count(s => s == "laser"));

		// A green laser placed 10 ahead of the ship hits it, so 100 - 40 = 60, and the number of
		// green lasers stays at two.
		place(world.greenLaser, 3.5f, 2, ship.transform.position.z + 10);
		Game.Frames(10);
		Assert.Equal(60, health);
		Assert.Equal(2, count("GreenLaser"));
	}

	[Fact]
	public void escapePausesTheShipWithAMenuAndEscapeGoesOn() {
		Game.Load("Main");
		Game.Key("Escape");
		Assert.True(shipBehaviour.getStopped());
		Assert.True(Game.Shows("main menu") && Game.Shows("exit to desktop"));
		Game.Key("Escape");
		Assert.False(shipBehaviour.getStopped());
		Assert.False(Game.Shows("main menu"));

		// Pausing again brings back the menu buttons.
		Game.Key("Escape");
		Game.Click("main menu");
		Assert.Equal("Menu", Game.Scene);

		Game.Load("Main");
		Game.Key("Escape");
		Game.Click("exit to desktop");
		Assert.Contains("chewy", Engine.sounds);
		Assert.True(Engine.quit);
	}

	[Fact]
	public void thePauseStopsTheShipItsCannonsTheTurretsAndTheClock() {
		Game.Load("Main", 1);
		GameObject turret = place(world.turretPrefab, 8.9f, 0, 300);
		turret.SendMessage("setLaser", world.greenLaser);
		Game.Key("Escape");
		// Sounds made before the pause are cleared, so any sound made during the pause would show.
		Engine.sounds.Clear();
		float z = ship.transform.position.z, time = world.getTime();
		Input.Press("Fire1");
		Game.Frames(100);
		Assert.Empty(Engine.sounds);
		Assert.Equal(0, count("Laser") + count("GreenLaser"));
		Assert.Equal(z, ship.transform.position.z);
		Assert.Equal(time, world.getTime());
		// Three frames at 50 a second is 0.06 s, so the campaign clock still shows 01:59.
		Assert.True(Game.Shows("01:59"));
	}

	[Theory]
	[InlineData(1, "01:58")]
	[InlineData(2, "00:01")]
	public void theClockCountsDownInCampaignAndUpInSurvival(int gameMode, string shown) {
		// Sixty frames is 1.2 s: campaign counts down to 01:58.8, shown as 01:58, and survival
		// counts up to 00:01, dropping the fraction.
		Game.Load("Main", gameMode);
		Game.Frames(60);
		Assert.True(Game.Shows(shown));
	}

	[Fact]
	public void theShipGetsFasterEachTimeTheClockPassesTheSecondsForIncreasing() {
		Game.Load("Main");
		// The speed rises by 10 every 2 seconds: 91 frames is 1.82 s and speed 60, 111 frames is
		// 2.22 s and speed 70, and 211 frames is 4.22 s and speed 80.
		world.secondsForIncreasing = 2;
		Game.Frames(90);
		Assert.Equal(60, shipBehaviour.getSpeed());
		Game.Frames(20);
		Assert.Equal(70, shipBehaviour.getSpeed());
		Game.Frames(100);
		Assert.Equal(80, shipBehaviour.getSpeed());
	}

	[Fact]
	public void inCampaignTheClockAtZeroSavesThePointsAndLoadsTheFinalShot() {
		Game.Load("Main", 1);
		// With a 2 second limit, 96 frames (1.92 s) stays in Main and 106 frames (2.12 s) loads
		// Shoot.
		world.maxSeconds = 2;
		ship.SendMessage("sumPoints", 300);
		Game.Frames(95);
		Assert.Equal("Main", Game.Scene);
		Game.Frames(10);
		Assert.Equal("Shoot", Game.Scene);
		Assert.Equal(300, PlayerPrefs.GetInt("Points"));
	}

	[Theory]
	[InlineData(1, "Defeat", "00:01")]
	[InlineData(2, "Menu", "Your time: 00:01")]
	public void destroyedTheRunEndsTwoSecondsLater(int gameMode, string next, string time) {
		Game.Load("Main", gameMode);
		Game.Frames(59);
		// Three hits of 40 empty the health at 1.2 s, which is shown as 00:01.
		for (int i = 0; i < 3; i++)
			ship.SendMessage("laserHit");
		// Escape on a destroyed ship must leave it stopped.
		Game.Key("Escape");
		Assert.True(shipBehaviour.getStopped());
		// Counting the key's two frames, 95 frames is 1.9 s after the hits, so the scene is still
		// Main; 105 frames is 2.1 s.
		Game.Frames(93);
		Assert.Equal("Main", Game.Scene);
		Game.Frames(10);
		Assert.Equal(next, Game.Scene);
		// The time is shown by Defeat in campaign and by the menu in survival.
		Assert.True(Game.Shows(time));
	}
}
