// The start: loads the game's scene, runs its frames at 60 per simulated second, reads one command a
// line from standard input and prints the log and what the screen shows after each command.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;

public static class Program {
	/// <summary>
	/// Reads option pairs, loads the scene, runs one frame and prints the first screen, then runs
	/// commands from standard input until quit is requested or input ends. Returns 2 on an unknown
	/// option and 0 otherwise.
	/// </summary>
	public static int Main(string[] args) {
		Settings settings = new Settings();
		// Options come in pairs, and the loop needs a value after each name, so a trailing name
		// without a value is skipped: "--seed 3 --gif" sets the seed to 3 and ignores "--gif".
		for (int i = 0; i + 1 < args.Length; i += 2) {
			switch (args[i]) {
				case "--prefs": settings.prefs = args[i + 1]; break;
				case "--scoreboard": settings.scoreboard = args[i + 1]; break;
				case "--seed": settings.seed = int.Parse(args[i + 1]); break;
				case "--mode": settings.mode = args[i + 1]; break;
				// Any value other than "on", such as "yes", leaves GIF capture off.
				case "--gif": settings.gif = args[i + 1] == "on"; break;
				case "--platform": settings.platform = Enum.Parse<RuntimePlatform>(args[i + 1]); break;
				default: Console.Error.WriteLine("unknown option " + args[i]); return 2;
			}
		}
		Scene.Load(settings);
		ScreenText screen = new ScreenText();
		// One frame runs before the first print, so the screen shows the scene after a frame
		// rather than before any has run.
		Frames(1);
		screen.Print(Console.Out);
		string line;
		// Game code can request quit too, so the flag is checked before each read, not only after
		// a quit command.
		while (!EngineLoop.QuitRequested && (line = Console.ReadLine()) != null) {
			string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0) continue;
			// A command that is not understood prints the usage line and nothing else: no frames
			// run and the screen is not printed.
			if (!Run(words)) {
				Console.WriteLine("? commands: press KEY | hold KEY SECONDS | wait SECONDS | click X Y | touch X Y [X Y ...] | quit");
				continue;
			}
			screen.Print(Console.Out);
		}
		// On end of input, Quit is called only if no quit has been requested yet, so it is never
		// called twice.
		if (!EngineLoop.QuitRequested) EngineLoop.Quit();
		return 0;
	}

	static float Number(string word) {
		return float.Parse(word, CultureInfo.InvariantCulture);
	}

	public static void Frames(int count) {
		// Stops early once quit is requested, so no frames run after quitting.
		for (int i = 0; i < count && !EngineLoop.QuitRequested; i++) EngineLoop.Frame();
	}

	public static void Seconds(float seconds) {
		// Seconds become whole frames, rounded, with at least one. With a FrameTime of 1/60, "wait
		// 0.5" runs 30 frames and "wait 0" still runs 1.
		Frames(Mathf.Max(1, Mathf.RoundToInt(seconds / EngineLoop.FrameTime)));
	}

	/// <summary>Runs one command; false when it is not understood.</summary>
	public static bool Run(string[] words) {
		// Each command matches only with its exact word count; any other count falls through to
		// false.
		switch (words[0]) {
			case "press" when words.Length == 2:
				// Key down and key up land in separate frames, so frame-based pressed and released
				// checks each see their change.
				EngineLoop.Key(words[1], true);
				Frames(1);
				EngineLoop.Key(words[1], false);
				Frames(1);
				return true;
			case "hold" when words.Length == 3:
				EngineLoop.Key(words[1], true);
				Seconds(Number(words[2]));
				EngineLoop.Key(words[1], false);
				Frames(1);
				return true;
			case "wait" when words.Length == 2:
				Seconds(Number(words[1]));
				return true;
			case "click" when words.Length == 3:
				// The mouse is up, then down, then up at the same point over three frames, so the
				// press and the release each get their own frame.
				EngineLoop.Mouse(Number(words[1]), Number(words[2]), false);
				Frames(1);
				EngineLoop.Mouse(Number(words[1]), Number(words[2]), true);
				Frames(1);
				EngineLoop.Mouse(Number(words[1]), Number(words[2]), false);
				Frames(1);
				return true;
			// The word count must be odd: the command word plus one or more X Y pairs, e.g. "touch
			// 10 20 30 40" gives two touches.
			case "touch" when words.Length >= 3 && words.Length % 2 == 1:
				List<Vector2> touches = new List<Vector2>();
				for (int i = 1; i < words.Length; i += 2) touches.Add(new Vector2(Number(words[i]), Number(words[i + 1])));
				EngineLoop.Touches(touches.ToArray());
				Frames(1);
				// With no arguments, every touch is lifted for the next frame.
				EngineLoop.Touches();
				Frames(1);
				return true;
			case "quit" when words.Length == 1:
				EngineLoop.Quit();
				return true;
		}
		return false;
	}
}

/// <summary>What the screen shows: every visible text (active, alpha at least 0.5) with its object's name, and the GUI labels.</summary>
public class ScreenText {
	/// <summary>
	/// The texts and the number-stripped labels from the last print, compared on each call to skip
	/// output that has not changed.
	/// </summary>
	string last = "", lastLabels = "";

	public static List<string> Texts() {
		List<string> texts = new List<string>();
		foreach (TextMesh text in UnityEngine.Object.FindObjectsOfType<TextMesh>()) {
			// Texts below half alpha or with no characters are left out.
			if (text.color.a >= 0.5f && text.text.Length > 0) texts.Add(text.name + ": " + text.text);
		}
		return texts;
	}

	/// <summary>Prints the texts when they changed, and the labels when more than their numbers changed.</summary>
	public void Print(System.IO.TextWriter output) {
		string now = string.Join("\n", Texts().Select(t => "  " + t));
		string labels = string.Join("\n", EngineLoop.Labels.Select(l => "  [" + l + "]"));
		// Digits, minus signs and dots are removed before comparing. A label going from "[score
		// 12]" to "[score 13]" causes no print, but when any other character changes, the labels
		// print with their current numbers.
		string labelWords = Regex.Replace(labels, "[-0-9.]", "");
		if (now == last && labelWords == lastLabels) return;
		last = now;
		lastLabels = labelWords;
		output.WriteLine("--- screen");
		// The label lines follow the texts only when there is at least one label.
		output.WriteLine(now + (labels.Length > 0 ? "\n" + labels : ""));
	}
}
