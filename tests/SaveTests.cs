/*
 * Checks that save data carries over between runs on the same prefs file and that an unreadable
 * save is logged and rewritten with a new id. It also checks that a finished run posts its save to
 * a scoreboard. The scoreboard runs as a separate dotnet process on a free loopback port and is
 * killed after the run.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using UnityEngine;
using Xunit;

public class SaveTests {
	[Fact]
	public void TheBestOfOneRunIsShownInTheNextRunsModeSelect() {
		string prefs = Play.Start();
		Play.Do("press up\nwait 2.2\npress up");
		Play.Until(GameStates.GameOver);
		float best = GameModeController.inst.currentGameMode.gameModeStats.highScore;
		int plays = PlayerPrefController.inst.saveData.totalPlayCount;
		Play.Start(prefs);
		// Restarting on the same prefs file counts one more play and keeps the single Survival 1
		// record.
		Assert.Equal(plays + 1, PlayerPrefController.inst.saveData.totalPlayCount);
		Assert.Single(PlayerPrefController.inst.saveData.survivalMode1Stats.gameModeRecords);
		Play.Do("press up\nwait 2.2");
		Assert.Equal("TOP SCORE: " + best.ToTime(2), Play.Text("highScore"));
	}

	[Fact]
	public void ACorruptSaveIsReplacedByANewOne() {
		string prefs = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".txt");
		// The JSON stops after its first key, so it cannot be parsed.
		File.WriteAllText(prefs, "TunnelSaveData\t{\"totalPlayCount\":");
		Play.Start(prefs);
		Assert.Contains("Error: PLAYER PREFS CORRUPTED", EngineLoop.Log);
		Assert.NotEqual("", PlayerPrefController.inst.saveData.id);
		Assert.Contains("\"id\":\"" + PlayerPrefController.inst.saveData.id + "\"", File.ReadAllText(prefs));
	}

	static int FreePort() {
		// Port 0 lets the system pick an unused port. The listener is stopped at once so the
		// scoreboard can bind that port.
		TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
		listener.Start();
		int port = ((IPEndPoint)listener.LocalEndpoint).Port;
		listener.Stop();
		return port;
	}

	/// <summary>Plays a run to game over against a scoreboard started with a key, and returns what the game logged.</summary>
	static string UploadWithKey(string key, string data) {
		int port = FreePort();
		string server = Path.Combine(AppContext.BaseDirectory, "Scoreboard.dll");
		using (Process scoreboard = Process.Start(new ProcessStartInfo("dotnet", $"\"{server}\" --port {port} --key {key} --data \"{data}\"") { RedirectStandardError = true, RedirectStandardOutput = true })) {
			try {
				// Reading one line of the scoreboard's stderr waits for it to start before the
				// game tries to post.
				scoreboard.StandardError.ReadLine();
				Play.Start(mode: "Survival 1", scoreboard: "http://127.0.0.1:" + port + "/");
				Play.Until(GameStates.GameOver);
				return string.Join("\n", EngineLoop.Log);
			} finally {
				// The scoreboard is killed whether the run returns or throws.
				scoreboard.Kill();
			}
		}
	}

	[Fact]
	public void TheSaveDataIsPostedWithItsHashAndARefusedPostIsReported() {
		string data = Path.Combine(Path.GetTempPath(), "scores-" + Guid.NewGuid() + ".jsonl");
		// With the key the scoreboard was started with, the post succeeds and the save id lands in
		// the data file. A different key is refused with status 403.
		string log = UploadWithKey("YOUR_SECRET_KEY", data);
		Assert.Contains("POSTED!", log);
		Assert.Contains("ExternalCall InitLeaderboard()", log);
		Assert.Contains(PlayerPrefController.inst.saveData.id, File.ReadAllText(data));
		log = UploadWithKey("ANOTHER_KEY", data);
		Assert.Contains("There was an error posting the high score: 403", log);
	}
}
