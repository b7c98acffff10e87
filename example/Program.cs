/*
 * Reads commands until standard input ends, splitting each line on spaces into a verb and an
 * optional argument, which is checked up front as a number, a key name and a button name. A verb
 * whose argument fails its check falls to the default branch, which prints an error and skips the
 * status line.
 */
using System;
using System.Globalization;
using UnityEngine;

// The start: builds the scene ("tilt" stores ControlIndex 1 first), then plays it from commands read
// one a line, printing a status line after each (see README.md).
var scene = Scene.Build (args.Length > 0 && args[0] == "tilt");
string line;
while ((line = Console.ReadLine ()) != null) {
	string[] words = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
	if (words.Length == 0)
		continue;
	string arg = words.Length > 1 ? words[1] : "";
	bool isNumber = float.TryParse (arg, NumberStyles.Float, CultureInfo.InvariantCulture, out float number);
	// Enum.TryParse also accepts digit strings such as "3" as key values; the int check rejects
	// them, so only names such as Space pass.
	bool isKey = Enum.TryParse (arg, out KeyCode key) && !int.TryParse (arg, out _);
	bool isButton = scene.buttons.ContainsKey (arg);
	switch (words[0]) {
	case "press" when isButton:
		scene.Press (arg);
		break;
	case "hold" when isButton:
		scene.Hold (arg);
		break;
	case "release" when isButton:
		scene.Release (arg);
		break;
	case "key" when isKey:
		scene.Key (key);
		break;
	case "tilt" when isNumber:
		scene.Tilt (number);
		break;
	case "swipe" when arg == "up" || arg == "down":
		// The amount becomes the mouse's y position in Scene.Swipe, so "up" ends the drag at y =
		// 500.
		scene.Swipe (arg == "up" ? 500 : -500);
		break;
	case "touch" when arg == "coin" || arg == "combo" || arg == "powerup" || arg == "checkpoint":
		scene.Touch (arg);
		break;
	case "hit":
		scene.Hit ();
		break;
	case "wait" when isNumber:
		scene.Run (number);
		break;
	default:
		Console.WriteLine ("unknown or incomplete command: " + line);
		continue;
	}
	Console.WriteLine (scene.Status ());
}
