/*
 * Plays the special modes from a direct start and checks their rules. The tutorial freezes at
 * gates, Marathon has a distance goal with the lowest time as its record, and Speed keeps the gate
 * kind it is given. The Visualizer has no gates, and its audio analyser reads a known tone.
 * Several tests change a mode's distance field after the start so that each run ends within
 * Play.Until's frame budget.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class ModesTests {
	static GameMode Mode { get { return GameModeController.inst.currentGameMode; } }

	/// <summary>
	/// Advances single frames until the game sets timeScale to 0, giving up after 1200 frames, then
	/// asserts that the freeze happened.
	/// </summary>
	static void UntilTimeStops() {
		for (int i = 0; i < 1200 && Time.timeScale > 0f; i++) Program.Frames(1);
		Assert.Equal(0f, Time.timeScale);
	}

	[Fact]
	public void TheTutorialWaitsForEnterThenForATurnAtEachGateAndAHitEndsIt() {
		Play.Start(mode: "Tutorial");
		// The tutorial holds the player at speed 0 until up is pressed.
		Play.Do("wait 1");
		Assert.Equal(0f, Player.inst.speed);
		Play.Do("press up\nwait 1");
		Assert.True(Player.inst.speed > 0f);
		// The first freeze comes once two gates exist. The game still counts as Playing while
		// frozen, and a turn right resumes at timeScale 1.
		UntilTimeStops();
		Assert.Equal(2, GateController.inst.totalSpawnedGates);
		Play.Do("wait 1");
		Assert.Equal(GameStates.Playing, GameController.inst.gameState);
		Play.Do("press right\nwait 0.5");
		Assert.Equal(1f, Time.timeScale);
		Play.Until(GameStates.GameOver);
		// After game over, 0.6 s must pass before up restarts. The second run is steered right
		// after 5 s and is given 20 s to end.
		Play.Do("wait 0.6\npress up");
		Assert.Equal(GameStates.Playing, GameController.inst.gameState);
		Play.Do("press up\nwait 5\npress right");
		Play.Until(GameStates.GameOver, 20f);
		Play.Do("wait 0.6\npress down\nwait 2.2");
		Assert.Equal("PRESS UP KEY TO BEGIN", Play.Text("pressStart"));
	}

	[Fact]
	public void OnAHandheldATouchEndsTheTutorialsFirstGatePause() {
		Play.Start(mode: "Tutorial", platform: RuntimePlatform.Android);
		Play.Do("press up");
		UntilTimeStops();
		// On Android, a touch at the given point ends the freeze instead of a key press.
		Play.Do("touch 300 360\nwait 0.5");
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void MarathonIsWonByReachingTheDistanceAndTheLowestTimeIsTheBest() {
		Play.Start(mode: "Marathon");
		MarathonMode marathon = (MarathonMode)Mode;
		// A 30-unit goal ends the run in under a second. That time becomes highScore and is shown
		// as gameTime with two decimals.
		marathon.marathonModeDistance = 30f;
		Play.Until(GameStates.GameOver);
		Assert.True(marathon.gameModeStats.gameCompleted);
		float first = marathon.gameModeStats.highScore;
		Assert.InRange(first, 0.8f, 1f);
		Assert.Equal(first.ToTime(2), Play.Text("gameTime"));
		// A 40-unit goal gives a slower time, which must not replace the record. A 20-unit goal
		// gives a faster one, which does.
		marathon.marathonModeDistance = 40f;
		Play.Do("wait 0.6\npress up");
		Play.Until(GameStates.GameOver);
		Assert.Equal(first, marathon.gameModeStats.highScore);
		marathon.marathonModeDistance = 20f;
		Play.Do("wait 0.6\npress up");
		Play.Until(GameStates.GameOver);
		Assert.True(marathon.gameModeStats.highScore < first);
		// With a 1000-unit goal the run ends by a crash before 100 units, so gameCompleted stays
		// false.
		marathon.marathonModeDistance = 1000f;
		Play.Do("wait 0.6\npress up");
		Play.Until(GameStates.GameOver);
		Assert.False(marathon.gameModeStats.gameCompleted);
		Assert.True(marathon.gameModeStats.gameDistance < 100f);
	}

	[Fact]
	public void SpeedPlaysToItsDistanceAndGatesDoNotStopIt() {
		Play.Start(mode: "Speed");
		((SpeedMode)Mode).speedModeDistance = 120f;
		Play.Do("wait 2");
		Assert.Equal(GameStates.Playing, GameController.inst.gameState);
		// By 2 s at least one gate has been passed and the game is still Playing.
		Assert.True(GateController.inst.gatesPassed >= 1);
		Gate[] ahead = UnityEngine.Object.FindObjectsOfType<Gate>();
		// PassActiveGate(0) is called once for each gate found. The kind asked for is the opposite
		// of the first gate found, so the assertion shows that SpawnGate keeps the prefab given
		// and makes the result current.
		foreach (Gate gate in ahead) GateController.inst.PassActiveGate(0);
		Gate asked = ahead[0] is BoostGate ? GateController.inst.enemyGatePrefab : GateController.inst.boostGatePrefab;
		Gate spawned = GateController.inst.SpawnGate(Player.inst.distance + 60f, asked, 0.5f);
		Assert.IsType(asked.GetType(), spawned);
		Assert.Same(spawned, GateController.inst.currentGate);
		Play.Until(GameStates.GameOver);
		// At game over Player.inst.distance is between 0 and 10, although the goal was set to 120.
		Assert.InRange(Player.inst.distance, 0f, 10f);
	}

	[Fact]
	public void TheVisualizerRunsWithoutGatesAndTheAnalyserReadsTheClip() {
		Play.Start(mode: "Visualizer");
		Play.Do("wait 3");
		Assert.True(Player.inst.distance > 5f);
		Assert.Equal(0, GateController.inst.totalSpawnedGates);
		AudioAnalyser silent = TunnelVisuals.inst.audioAnalyser;
		// With no sound playing, the tunnel's analyser reports -160 dB.
		Assert.Equal(-160f, silent.dbValue);
		AudioClip tone = AudioClip.Create("tone", 44100, 1, 44100, false);
		float[] samples = new float[44100];
		// One second of a 440 Hz sine at amplitude 0.5, sampled at 44100 Hz. The RMS of a sine is
		// amplitude/√2 ≈ 0.354, which is inside the 0.34–0.37 range, and the pitch should read
		// near 440.
		for (int i = 0; i < samples.Length; i++) samples[i] = 0.5f * Mathf.Sin(2f * Mathf.PI * 440f * i / 44100f);
		tone.SetData(samples, 0);
		AudioAnalyser analyser = new GameObject("Analyser").AddComponent<AudioAnalyser>();
		analyser.sound = tone;
		Play.Do("wait 0.5");
		Assert.InRange(analyser.pitchValue, 430f, 450f);
		Assert.InRange(analyser.rmsValue, 0.34f, 0.37f);
		Assert.InRange(analyser.dbValue, 10.5f, 11.2f);
	}
}
