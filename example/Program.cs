/*
 * Turns lines of standard input into simulated play. Main may set the screen size, calls Start,
 * then passes each line to Run until Run returns false or input ends. Run checks the command's
 * word count against the arguments table, feeds the engine input such as presses, keys, messages
 * or scene loads, and advances it with Engine.Frame. The look command prints the scene, the last
 * frame's GUI draws and a tree of active objects.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

/// <summary>
/// The start: does the engine's part. Builds the scenes, starts at Title and runs the commands read
/// from standard input, one a line, until quit or the game's own Application.Quit.
/// </summary>
public static class Program {
	/// <summary>
	/// Least number of words after the command. "tap 5" has too few and prints "tap: 2 arguments
	/// needed", while extra words are ignored.
	/// </summary>
	static readonly Dictionary<string, int> arguments = new Dictionary<string, int> {
		{ "tap", 2 }, { "drag", 4 }, { "key", 1 }, { "wait", 1 }, { "enter", 2 }, { "hit", 2 }, { "send", 3 }, { "scene", 1 }, { "look", 0 }, { "quit", 0 }
	};
	static readonly string[] scenes = { "Title", "CoinPush", "IO" };

	// dotnet run --project example [-- WIDTHxHEIGHT]
	public static void Main(string[] args) {
		if (args.Length > 0) {
			string[] size = args[0].Split('x');
			Screen.width = int.Parse(size[0]);
			Screen.height = int.Parse(size[1]);
		}
		Engine.dataFolder = "userdata";
		Start();
		string line;
		while (!Engine.quit && (line = Console.ReadLine()) != null)
			if (!Run(line, Console.Out))
				break;
	}

	/// <summary>
	/// Registers the scenes and loads Title (its objects start at the next frame).
	/// </summary>
	public static void Start() {
		Scenes.Register();
		Application.LoadLevel("Title");
		// LoadLevel only queues Title. This Frame's end builds and awakes it, and Start waits for
		// the next Frame.
		Engine.Frame();
	}

	/// <summary>
	/// Runs one command line; false once the program should end (quit, or Application.Quit).
	/// </summary>
	public static bool Run(string line, TextWriter output) {
		string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		// send splits into at most four parts, so "send Box Say a b" passes the message argument
		// "a b".
		if (w.Length > 0 && w[0] == "send")
			w = line.Split(' ', 4, StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0)
			return !Engine.quit;
		if (!arguments.TryGetValue(w[0], out int count)) {
			output.WriteLine("unknown command: " + w[0]);
			return !Engine.quit;
		}
		if (w.Length <= count) {
			output.WriteLine(w[0] + ": " + count + " arguments needed");
			return !Engine.quit;
		}
		// Commands count y from the top and the engine from the bottom, so on an 800-pixel screen
		// y 100 becomes 700.
		int h = Screen.height;
		switch (w[0]) {
		case "tap":
			// Press and release fall in separate frames because Frame clears the press flag at its
			// end, so scripts see the press first and then the release.
			Engine.Press(number(w[1]), h - number(w[2]));
			Engine.Frame();
			Engine.Release();
			Engine.Frame();
			break;
		case "drag":
			float x1 = number(w[1]), y1 = number(w[2]), x2 = number(w[3]), y2 = number(w[4]);
			Engine.Press(x1, h - y1);
			Engine.Frame();
			// Ten equal steps, a frame each: from x 0 to x 100 the pointer visits 10, 20 and so on
			// up to 100.
			for (int i = 1; i <= 10; i++) {
				Engine.Move(x1 + (x2 - x1) * i / 10, h - (y1 + (y2 - y1) * i / 10));
				Engine.Frame();
			}
			Engine.Release();
			Engine.Frame();
			break;
		case "key":
			if (!Enum.TryParse(w[1], true, out KeyCode key)) {
				output.WriteLine("no key " + w[1]);
				break;
			}
			Engine.Key(key);
			Engine.Frame();
			break;
		case "wait":
			// Seconds times 30 frames a second, rounded: 1.5 gives 45 frames and 0.01 gives none,
			// and a quit ends the wait early.
			for (int i = (int)Math.Round(number(w[1]) * 30); i > 0 && !Engine.quit; i--)
				Engine.Frame();
			break;
		case "enter":
		case "hit":
			GameObject other = find(w[1], output), target = find(w[2], output);
			if (other == null || target == null)
				break;
			if (w[0] == "enter")
				Engine.Trigger(target, other);
			else
				Engine.Collide(target, other);
			Engine.Frame();
			break;
		case "send":
			GameObject receiver = find(w[1], output);
			if (receiver == null)
				break;
			receiver.SendMessage(w[2], w[3]);
			Engine.Frame();
			break;
		case "scene":
			if (!scenes.Contains(w[1])) {
				output.WriteLine("no scene " + w[1]);
				break;
			}
			Application.LoadLevel(w[1]);
			Engine.Frame();
			break;
		case "look":
			output.WriteLine("scene " + Application.loadedLevelName);
			foreach (string d in Engine.drawn)
				output.WriteLine("gui " + d);
			tree(Engine.objects.Where(g => g.transform.parent == null), "", output);
			break;
		case "quit":
			return false;
		}
		return !Engine.quit;
	}

	static float number(string s) {
		return float.Parse(s, CultureInfo.InvariantCulture);
	}

	static GameObject find(string name, TextWriter output) {
		GameObject go = GameObject.Find(name);
		if (go == null)
			output.WriteLine("no active object " + name);
		return go;
	}

	// Active objects only, same-named siblings on one line, children two spaces in.
	static void tree(IEnumerable<GameObject> objects, string indent, TextWriter output) {
		foreach (IGrouping<string, GameObject> group in objects.Where(g => g.active).GroupBy(g => g.name)) {
			string line = indent + group.Key + (group.Count() > 1 ? " ×" + group.Count() : "");
			// For each Number object, the main texture's x offset times ten, rounded: 0.3 prints
			// 3, and several in one group are joined by commas.
			string digits = string.Join(",", group.Where(g => g.GetComponent<Number>() != null)
				.Select(g => (int)Math.Round(g.GetComponent<MeshRenderer>().material.GetTextureOffset("_MainTex").x * 10)));
			if (digits != "")
				line += " = " + digits;
			foreach (GameObject g in group)
				if (g.GetComponent<GUIText>() != null)
					line += " \"" + g.GetComponent<GUIText>().text + "\"";
			output.WriteLine(line);
			// Children of the whole group are gathered together, so same-named children of
			// different parents share one line.
			tree(group.SelectMany(g => Enumerable.Range(0, g.transform.childCount).Select(i => g.transform.GetChild(i).gameObject)), indent + "  ", output);
		}
	}
}
