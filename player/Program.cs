// The player: does Unity's part of loading and playing the game's scenes, from commands on standard input.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

// The game loads the scene named by the first argument, or Menu when there is none.
Scenes.Register();
Engine.Load(args.Length > 0 ? args[0] : "Menu");
string shownGui = null;
// One frame runs before the first command, so every script has had Start, Update and OnGUI, and
// the menu's buttons are in GUI.drawn for a first click to find.
Engine.Frame();
report();
string line;
while (!Engine.quit && (line = Console.ReadLine()) != null) {
	// Splitting only at the first space keeps a click label whole, spaces and all, so "click Start
	// Game" looks up "Start Game"; values splits the rest again for axis and mouse.
	string[] words = line.Trim().Split(' ', 2);
	string[] values = words.Length > 1 ? words[1].Split(' ') : new string[0];
	int frames = 1;
	switch (words[0]) {
		// When the last frame drew no button with this label, no frame runs and no report follows;
		// otherwise GUI.Click has stored the click for the next frame's extra OnGUI pass.
		case "click" when !GUI.Click(words[1]):
			Console.WriteLine("no button " + words[1]);
			continue;
		case "click":
			break;
		case "press":
			Input.Press(words[1]);
			break;
		case "release":
			Input.Release(words[1]);
			break;
		case "axis":
			Input.SetAxis(values[0], number(values[1]));
			break;
		case "mouse":
			Input.mousePosition = new Vector3(number(values[0]), number(values[1]), 0);
			break;
		case "wait":
			// "wait 0" runs no frame but still reports.
			frames = int.Parse(words[1]);
			break;
		default:
			Console.WriteLine("commands: click LABEL, press NAME, release NAME, axis NAME VALUE, mouse X Y, wait N");
			continue;
	}
	for (int i = 0; i < frames && !Engine.quit; i++)
		Engine.Frame();
	report();
}

static float number(string text) => float.Parse(text, CultureInfo.InvariantCulture);

// Prints the scenes loaded, the sounds played and, when it changed, what the last frame drew.
void report() {
	foreach (string scene in Engine.loaded)
		Console.WriteLine("scene " + scene);
	foreach (var sound in Engine.sounds.GroupBy(s => s))
		Console.WriteLine("sound " + sound.Key + (sound.Count() > 1 ? " x" + sound.Count() : ""));
	Engine.loaded.Clear();
	Engine.sounds.Clear();
	string gui = string.Join("\n", GUI.drawn);
	if (gui != shownGui)
		Console.WriteLine(gui == "" ? "(nothing drawn)" : gui);
	shownGui = gui;
	if (Engine.quit)
		Console.WriteLine("quit");
}
