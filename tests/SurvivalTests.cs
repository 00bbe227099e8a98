/*
 * Plays survival modes to game over and checks the rules of a run. Standing still dies at the
 * first closed gate, turning off the closed side passes it, and turning away clears the danger
 * effect. The best time is kept until beaten and shows up on the panel, in the prefs file, in the
 * stat log and on mode select. Play's default scoreboard address has no server, so each upload is
 * logged as an error.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class SurvivalTests {
	static GameMode Mode { get { return GameModeController.inst.currentGameMode; } }

	[Fact]
	public void ARunThatNeverTurnsDiesAtTheClosedGateAndShowsTheGameOverPanel() {
		string prefs = Play.Start(mode: "Survival 1");
		// With no input the run ends between 1 and 1.5 s with no gate passed. Its score is shown
		// and also saved as the first high score.
		Play.Until(GameStates.GameOver);
		Assert.Equal(0, GateController.inst.gatesPassed);
		// The panel title is one of the insults, upper-cased.
		Assert.Contains(Play.Text("title"), InsultGenerator.xRatedInsults.Select(i => i.ToUpper()));
		float score = Mode.gameModeStats.gameScore;
		Assert.InRange(score, 1f, 1.5f);
		Assert.Equal(score.ToTime(2), Play.Text("score"));
		Assert.Equal(score.ToTime(2), Play.Text("highScore"));
		GameModeData saved = PlayerPrefController.inst.saveData.survivalMode1Stats;
		Assert.Equal(1, saved.timesPlayed);
		Assert.Equal(score, saved.highScore);
		// The score is formatted with invariant culture so its decimal point matches the JSON
		// text.
		Assert.Contains("\"highScore\":" + score.ToString(System.Globalization.CultureInfo.InvariantCulture), File.ReadAllText(prefs));
		Assert.Contains("Stat submitted: Survival1Time = 1", EngineLoop.Log);
		Assert.Contains(EngineLoop.Log, l => l.StartsWith("There was an error posting the high score"));
	}

	[Fact]
	public void TurningOffTheClosedSidePassesTheGateAndShapesChangeAfterTheirGates() {
		Play.Start(mode: "Survival 1");
		Gate gate = GateController.inst.currentGate;
		float radius = ShapeController.inst.GetPipeRadiusAtDist(gate.distance);
		// Every vertex of the gate mesh lies between half the pipe radius and the full radius at
		// the gate's distance, within 0.01.
		Assert.All(gate.GetComponent<MeshFilter>().sharedMesh.vertices, v => Assert.InRange(new Vector2(v.x, v.y).magnitude, radius * 0.5f - 0.01f, radius + 0.01f));
		// This lets two more gates pass in the current shape, so the triangle must last through
		// them before the loop sees it become a square, within 600 frames.
		ShapeController.inst.gatesPerShape = ShapeController.inst.gatesInShape + 2;
		// Left moves to side 1, off the closed side, and the run survives past the gate.
		Play.Do("press left\nwait 1.6");
		Assert.Equal(1f, Player.inst.currentSideIndex);
		Assert.Equal(GameStates.Playing, GameController.inst.gameState);
		Assert.True(GateController.inst.gatesPassed >= 1);
		for (int i = 0; i < 600 && ShapeController.inst.currentShape == Shapes.Triangle && GameController.inst.gameState == GameStates.Playing; i++) Program.Frames(1);
		Assert.Equal(Shapes.Square, ShapeController.inst.currentShape);
	}

	[Fact]
	public void TurningAwayFromTheClosedSideNearTheGateClearsTheDanger() {
		Play.Start(mode: "Survival 1");
		// After 0.8 s the approaching gate raises danger. Holding left for 0.45 s turns away while
		// the gate is still under 20 units off, and both danger and the gate's sound drop to 0.
		Play.Do("wait 0.8");
		Assert.True(GUIController.inst.dangerEffects.danger > 0f);
		Play.Do("hold left 0.45");
		Assert.True(GateController.inst.currentGate.distanceFromPlayer < 20f);
		Assert.Equal(0f, GUIController.inst.dangerEffects.danger);
		Assert.Equal(0f, GateController.inst.currentGate.GetComponent<AudioSource>().volume);
	}

	[Fact]
	public void EnterTriesAgainAndBackGoesToModeSelectWithTheNewTopScore() {
		Play.Start();
		Play.Do("press up\nwait 2.2\npress up");
		Play.Until(GameStates.GameOver);
		string best = Mode.gameModeStats.highScore.ToTime(2);
		// Up pressed right at game over is ignored. After 0.6 s it starts a second run, which
		// makes timesPlayed 2.
		Play.Do("press up");
		Assert.Equal(GameStates.GameOver, GameController.inst.gameState);
		Play.Do("wait 0.6\npress up");
		Assert.Equal(GameStates.Playing, GameController.inst.gameState);
		Assert.Equal(2, Mode.gameModeStats.timesPlayed);
		Assert.True(ShapeController.inst.radiusCurve.length > 1);
		Play.Until(GameStates.GameOver);
		// Down from game over goes to mode select, where the mode just played is highlighted with
		// its new top score.
		Play.Do("press down\nwait 2.2");
		TitleScreenMode title = (TitleScreenMode)GameModeController.inst.titleScreen;
		Assert.Same(title, Mode);
		Assert.Equal("Survival 1", title.currentGameMode.name);
		Assert.Equal("TOP SCORE: " + best, Play.Text("highScore"));
	}

	[Theory]
	[InlineData("Survival 2", "Survival2Time")]
	[InlineData("Survival 3", "Survival3Time")]
	[InlineData("Minimal", "MinimalTime")]
	public void EachSurvivalModePlaysToGameOverAndKeepsItsStats(string mode, string stat) {
		Play.Start(mode: mode);
		Play.Until(GameStates.GameOver);
		// Each mode logs its own stat name and saves its own play count.
		Assert.Contains("Stat submitted: " + stat + " = 1", EngineLoop.Log);
		Assert.Equal(1, PlayerPrefController.inst.saveData.GetGameModeDataByGameModeName(mode).timesPlayed);
	}

	[Fact]
	public void TheBestIsKeptUntilARunBeatsIt() {
		Play.Start(mode: "Survival 1");
		// A turn left lets the first run outlast the gate. The second run starts back on side 0,
		// dies sooner, and leaves the first score as the best.
		Play.Do("press left");
		Play.Until(GameStates.GameOver);
		float longer = Mode.gameModeStats.highScore;
		Play.Do("wait 0.6\npress up\nwait 0.1");
		Assert.Equal(0f, Player.inst.currentSideIndex);
		Play.Until(GameStates.GameOver);
		Assert.True(Mode.gameModeStats.gameScore < longer);
		Assert.Equal(longer, Mode.gameModeStats.highScore);
		Assert.Equal(longer.ToTime(2), Play.Text("highScore"));
	}

	[Fact]
	public void TheGameOverButtonsAndATouchStartAgainOrGoBack() {
		Play.Start(mode: "Survival 1", platform: RuntimePlatform.Android);
		Play.Until(GameStates.GameOver);
		// On Android, a touch in the centre 0.6 s after game over restarts the run.
		Play.Do("wait 0.6\ntouch 640 360");
		Assert.Equal(GameStates.Playing, GameController.inst.gameState);
		Play.Until(GameStates.GameOver);
		Play.Start(mode: "Survival 1");
		Play.Until(GameStates.GameOver);
		// On desktop, a click on one game-over button restarts the run, and the other button goes
		// back to mode select.
		Play.Do("click 928 144");
		Assert.Equal(GameStates.Playing, GameController.inst.gameState);
		Play.Until(GameStates.GameOver);
		Play.Do("click 352 144\nwait 2.2");
		Assert.Same(GameModeController.inst.titleScreen, Mode);
		Assert.Equal(TitleScreenStates.ModeSelectScreen, ((TitleScreenMode)Mode).titleScreenState);
	}
}
