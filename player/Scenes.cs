// Builds the game's scenes in code, as Unity would load them from its scene files, which are not in this
// repository: the objects, names, tags, components and field values of ../shared/SCENES.md. Art is blank.
using UnityEngine;

public static class Scenes {
	/// <summary>
	/// Must run before Engine.Load, because each entry is the builder that Load calls after
	/// emptying the scene. The font is stored under its name so Resources.Load can find it.
	/// </summary>
	public static void Register() {
		Engine.resources["Star_Jedi_Rounded"] = new Font { name = "Star_Jedi_Rounded" };
		Engine.scenes["Menu"] = menu;
		// A movie scene is one object whose renderer's material holds a MovieTexture lasting the
		// given game seconds, plus the script added to it.
		Engine.scenes["Reunion"] = () => movie("Briefing", 5).AddComponent<PlayMovie>();
		Engine.scenes["Defeat"] = () => movie("DefeatMovie", 3).AddComponent<DefeatMovie>();
		Engine.scenes["Win"] = () => movie("WinMovie", 3).AddComponent<WinMovie>();
		Engine.scenes["Main"] = main;
		Engine.scenes["Shoot"] = shoot;
	}

	private static void menu() {
		GameObject sound = make("MenuSound");
		sound.AddComponent<AudioSource>();
		// clips fills the AudioClip fields of MenuEffects, so a sound it plays is reported under
		// that field's name.
		clips(sound.AddComponent<MenuEffects>());
		MenuBehaviour menu = make("Menu").AddComponent<MenuBehaviour>();
		menu.controlText = make("Controls");
		menu.controlText.AddComponent<TextBehaviour>();
		menu.instructionText = make("Instructions");
		menu.instructionText.AddComponent<TextBehaviour>();
		menu.soundEffects = sound;
	}

	private static GameObject movie(string name, float seconds) {
		GameObject screen = make(name);
		screen.AddComponent<Renderer>().material.mainTexture = new MovieTexture { name = name, duration = seconds };
		return screen;
	}

	private static void main() {
		// One top-level SoundEffects object, shared by both cannons and the ship.
		GameObject soundEffects = sounds(null);
		make("Crosshair").AddComponent<CrosshairBehaviour>().crosshairTexture = new Texture2D(32, 32) { name = "crosshair" };

		GameObject ship = make("Ship", null, 3.5f, 2, 20, "Ship");
		// Half a turn about x points the ship's forward along world -z and its up along -y, so
		// every local offset under it flips in y and z.
		ship.transform.rotation = Quaternion.Euler(180, 0, 0);
		box(ship, 2, 1, 3);
		// The Rigidbody makes the ship the body of its own box and of the explosion boxes under
		// it, so Engine's trigger test never pairs those boxes with each other, only with boxes of
		// other bodies or of none.
		ship.AddComponent<Rigidbody>();
		ship.AddComponent<Animation>();
		ShipBehaviour shipBehaviour = ship.AddComponent<ShipBehaviour>();
		foreach (string name in new[] { "CenterExplosion", "DestroyExplosion", "DestroySmoke" })
			make(name, ship).AddComponent<ParticleSystem>();
		// FrontExplosion is 5 deep, not 1, so that a fast ship (up to 300 a second) cannot pass a front wall between frames.
		foreach ((string name, float x, float z, float depth) in new[] { ("LeftExplosion", -2f, 0f, 1f), ("RightExplosion", 2f, 0f, 1f), ("FrontExplosion", 0f, -2.5f, 5f) }) {
			// With the flip, FrontExplosion's local z of -2.5 lands at world z 22.5 for the ship
			// at 20, and LeftExplosion lands at world x 1.5.
			GameObject explosion = make(name, ship, x, 0, z, name);
			explosion.AddComponent<ParticleSystem>();
			box(explosion, 1, 1, depth);
		}
		make("Base", ship).AddComponent<Renderer>();
		foreach (string wings in new[] { "RightWingGroup/WingGroup/Motor CannonPart1 CannonPart2 Wing",
				"RightWingGroup/WingGroup001/Motor001 CannonPart003 CannonPart004 Wing001",
				"LeftWingGroup/WingGroup002/Motor002 CannonPart005 CannonPart006 Wing002",
				"LeftWingGroup/WingGroup003/Motor003 CannonPart007 CannonPart008 Wing003" }) {
			string[] path = wings.Split('/');
			// path[0] is found under the ship, or made the first time, so both Right lines share
			// one RightWingGroup and both Left lines share one LeftWingGroup.
			GameObject group = make(path[1], ship.transform.FindChild(path[0])?.gameObject ?? make(path[0], ship));
			foreach (string part in path[2].Split(' '))
				make(part, group).AddComponent<Renderer>();
		}
		// Local (0, -3, 10) becomes world (3.5, 5, 10) under the flipped ship at (3.5, 2, 20).
		GameObject mainCamera = make("MainCamera", ship, 0, -3, 10);
		GameObject firstPersonCamera = make("FirstPersonCamera", ship, 0, 0, -1);
		foreach (GameObject camera in new[] { mainCamera, firstPersonCamera }) {
			camera.AddComponent<Camera>();
			camera.AddComponent<CamBehaviour>();
		}
		GameObject laser = Engine.Prefab(laserPrefab("Laser"));
		foreach ((string name, float x) in new[] { ("LeftCannon", -2f), ("RightCannon", 2f) }) {
			CannonBehaviour cannon = make(name, ship, x, 0, -1).AddComponent<CannonBehaviour>();
			cannon.laser = laser;
			cannon.mainCamera = mainCamera.GetComponent<Camera>();
			cannon.soundEffects = soundEffects;
			cannon.ship = ship;
			cannon.shoot = x < 0;
		}

		WorldBehaviour world = make("World").AddComponent<WorldBehaviour>();
		shipBehaviour.world = world.gameObject;
		shipBehaviour.soundEffects = soundEffects;
		GameObject[] pieces = new GameObject[3];
		for (int i = 0; i < 3; i++) {
			pieces[i] = straightPiece();
			pieces[i].name = "Piece" + i;
			// Under the flip, each piece's walls run from its own z back 200, so pieces at 200,
			// 400 and 600 cover world z 0 to 600, with the ship at 20 inside the first.
			pieces[i].transform.position = new Vector3(0, 0, 200 * (i + 1));
			pieces[i].GetComponent<PieceBehaviour>().ship = ship;
			pieces[i].transform.FindChild("EnterDetector").GetComponent<EnterDetectorBehaviour>().world = world.gameObject;
		}
		world.firstPiece = pieces[0];
		world.secondPiece = pieces[1];
		world.thirdPiece = pieces[2];
		world.ship = ship;
		world.firstPersonCamera = firstPersonCamera;
		// A fourth straight piece, built only to become the prefab: straightPiece adds it to the
		// scene and Prefab takes it out again.
		world.straightPiecePrefab = Engine.Prefab(straightPiece());
		world.rightPiecePrefab = Engine.Prefab(piece("RightPiece", new[] { -4.5f, -100, 1, 200, 96, -200.5f, 200, 1 }, -1, new[] { 396, -103.5f, 196, -103.5f }, -90));
		world.leftPiecePrefab = Engine.Prefab(piece("LeftPiece", new[] { 11.5f, -100, 1, 200, -89, -200.5f, 200, 1 }, -1, new[] { -389, -96.5f, -189, -96.5f }, 90));
		world.cubePrefab = obstacle("Cube", 3, 3, 3, "DestroyExplosion", "Smoke");
		world.columnPrefab = obstacle("Column", 1.5f, 1.5f, 14, "DestroyExplosion", "Smoke");
		world.bridgePrefab = obstacle("Bridge", 15, 1.5f, 1.5f, "DestroyExplosion", "LeftSmoke", "RightSmoke", "CenterSmoke");
		GameObject turret = make("Turret");
		turret.AddComponent<TurretCannonBehaviour>();
		sounds(turret);
		world.turretPrefab = Engine.Prefab(turret);
		world.greenLaser = Engine.Prefab(laserPrefab("GreenLaser"));
	}

	private static GameObject straightPiece() =>
		piece("StraightPiece", new[] { -4.5f, 100, 1, 200, 11.5f, 100, 1, 200 }, 199, new[] { 0, -200f, 0, 0 }, 0);

	// A piece of trench: walls given as centre x, z and size x, z (14 high, centre y -2), where its
	// EnterDetector stands, and its outs (StraightOut x, z; RightOut and LeftOut x, z) with their turn.
	private static GameObject piece(string tag, float[] walls, float detectorZ, float[] outs, float turn) {
		GameObject piece = make(tag, null, 0, 0, 0, tag);
		piece.transform.rotation = Quaternion.Euler(180, 0, 0);
		piece.AddComponent<PieceBehaviour>();
		// Four floats make one wall. For the straight piece, i = 0 gives a 1 by 14 by 200 box
		// centred at local (-4.5, -2, 100), which the flip puts at world z 100 for Piece0.
		for (int i = 0; i < walls.Length; i += 4)
			box(piece, walls[i + 2], 14, walls[i + 3]).center = new Vector3(walls[i], -2, walls[i + 1]);
		// A local z of 199 sets Piece0's detector at world z 1, at the end of its walls away from
		// its origin.
		GameObject detector = make("EnterDetector", piece, 3.5f, -2, detectorZ);
		box(detector, 15, 14, 1);
		detector.AddComponent<EnterDetectorBehaviour>();
		// RightOut and LeftOut both read outs[2] and outs[3], and all three outs take the same
		// turn about y.
		foreach ((string name, int at) in new[] { ("StraightOut", 0), ("RightOut", 2), ("LeftOut", 2) })
			make(name, piece, outs[at], 0, outs[at + 1]).transform.localRotation = Quaternion.Euler(0, turn, 0);
		return piece;
	}

	private static GameObject obstacle(string tag, float x, float y, float z, params string[] children) {
		GameObject obstacle = make(tag, null, 0, 0, 0, tag);
		box(obstacle, x, y, z);
		obstacle.AddComponent<Renderer>();
		obstacle.AddComponent<ObstacleBehaviour>();
		sounds(obstacle);
		foreach (string child in children)
			make(child, obstacle).AddComponent<ParticleSystem>();
		return Engine.Prefab(obstacle);
	}

	private static GameObject laserPrefab(string tag) {
		GameObject laser = make(tag, null, 0, 0, 0, tag);
		box(laser, 0.3f, 0.3f, 2);
		// The laser's own Rigidbody lets its box trigger against the ship's boxes and the walls,
		// which belong to other bodies or to none.
		laser.AddComponent<Rigidbody>();
		laser.AddComponent<LaserBehaviour>();
		return laser;
	}

	private static void shoot() {
		GameObject crosshair = make("Crosshair");
		crosshair.AddComponent<CenterCrosshair>().crosshairTexture = new Texture2D(32, 32) { name = "crosshair" };
		GameObject fireball = make("Fireball");
		box(fireball, 1, 1, 1);
		fireball.AddComponent<Rigidbody>();
		fireball.AddComponent<FireballBehaviour>();
		GameObject ship = make("ShootShip", null, 3.75f, 2.5f, 0, "Ship");
		ship.transform.rotation = Quaternion.Euler(180, 0, 0);
		box(ship, 2, 1, 3);
		ShootShipBehaviour shootShip = ship.AddComponent<ShootShipBehaviour>();
		shootShip.soundEffects = ship.AddComponent<AudioSource>();
		shootShip.soundEffects.clip = new AudioClip { name = "music" };
		shootShip.crosshair = crosshair;
		shootShip.fireball = Engine.Prefab(fireball);
		movie("ForceMovie", 3).AddComponent<ForceMovie>().ship = ship;
		box(make("Target", null, 3.75f, 2.5f, 250, "Target"), 3, 3, 3);
	}

	private static GameObject make(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0, string tag = "Untagged") {
		// The new GameObject adds itself to Engine.objects, so everything made here is in the
		// current scene until Prefab removes it.
		GameObject made = new GameObject(name) { tag = tag };
		// The parent is set before the position, so x, y and z are local to the parent; setting
		// the parent afterwards would keep the world position instead.
		made.transform.parent = parent?.transform;
		made.transform.localPosition = new Vector3(x, y, z);
		made.transform.localRotation = Quaternion.identity;
		return made;
	}

	private static BoxCollider box(GameObject owner, float x, float y, float z) {
		BoxCollider box = owner.AddComponent<BoxCollider>();
		// Only size is set; center stays zero unless the caller moves it, as piece does for its
		// walls.
		box.size = new Vector3(x, y, z);
		return box;
	}

	// An AudioSource and SoundEffects, with a clip for each of its sounds.
	private static GameObject sounds(GameObject parent) {
		GameObject sound = make("SoundEffects", parent);
		sound.AddComponent<AudioSource>();
		clips(sound.AddComponent<SoundEffects>());
		return sound;
	}

	// Gives each AudioClip field a blank clip named like the field.
	private static void clips(MonoBehaviour effects) {
		// GetFields lists only public fields, and only those typed exactly AudioClip are filled,
		// so a field named laser gets a clip named laser.
		foreach (var field in effects.GetType().GetFields())
			if (field.FieldType == typeof(AudioClip))
				field.SetValue(effects, new AudioClip { name = field.Name });
	}
}
