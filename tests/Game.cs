/*
 * Test helpers that reset the engine, register the scenes and store the game mode and difficulty
 * before loading a scene. Each load, click and key press then runs frames, so start-up code and
 * reactions have happened before a test asserts anything.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The engine's state is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Plays the scenes as the player builds them.
static class Game {
	public static void Load(string scene, int gameMode = 2, int difficulty = 0) {
		Engine.Reset();
		Scenes.Register();
		// These are set before loading, so the scene already sees the chosen mode and difficulty
		// when it starts.
		PlayerPrefs.SetInt("GameMode", gameMode);
		PlayerPrefs.SetInt("GameDifficulty", difficulty);
		Engine.Load(scene);
		Frames(1);
	}

	public static void Frames(int count) {
		for (int i = 0; i < count; i++)
			Engine.Frame();
	}

	public static void Click(string label) {
		Assert.True(GUI.Click(label), "no button " + label);
		Frames(1);
	}

	public static void Key(string name) {
		// The key is held for one frame and released for one, so scripts see both the press and
		// the release.
		Input.Press(name);
		Frames(1);
		Input.Release(name);
		Frames(1);
	}

	public static void Near(Vector3 expected, Vector3 actual) =>
		Assert.True((expected - actual).magnitude < 0.01f, $"expected {expected}, was {actual}");

	public static string Scene => Engine.loaded.Last();
	public static bool Shows(string text) => GUI.drawn.Any(d => d.text == text);
	public static T Find<T>(string name) where T : Component => GameObject.Find(name).GetComponent<T>();
}
