// Runs the game as the program does: the host's scene, its commands and its screen.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Play {
	/// <summary>Starts the game on a prefs file of its own (a new one unless given) and runs its first frame.</summary>
	public static string Start(string prefs = null, string mode = null, string scoreboard = null, RuntimePlatform platform = RuntimePlatform.LinuxPlayer) {
		prefs = prefs ?? Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".txt");
		EngineLoop.Out = TextWriter.Null;
		EngineLoop.Log.Clear();
		Scene.Load(new Settings { prefs = prefs, mode = mode, scoreboard = scoreboard ?? "http://127.0.0.1:1/", platform = platform });
		Program.Frames(1);
		return prefs;
	}

	/// <summary>Runs commands in the host's language, one a line.</summary>
	public static void Do(string commands) {
		foreach (string line in commands.Split('\n', StringSplitOptions.RemoveEmptyEntries)) Assert.True(Program.Run(line.Trim().Split(' ')), line);
	}

	/// <summary>The visible text of a named element, or null when it is not on screen.</summary>
	public static string Text(string name) {
		return ScreenText.Texts().Where(t => t.StartsWith(name + ": ")).Select(t => t.Substring(name.Length + 2)).FirstOrDefault();
	}

	/// <summary>Runs frames until the game is in a state, at most some seconds.</summary>
	public static void Until(GameStates state, float seconds = 10f) {
		for (int i = 0; i < seconds * 60 && GameController.inst.gameState != state; i++) Program.Frames(1);
		Assert.Equal(state, GameController.inst.gameState);
	}

	public static T Find<T>() where T : Component {
		return UnityEngine.Object.FindObjectsOfType<T>().First();
	}
}
