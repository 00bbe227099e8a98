/*
 * Drives the title screen and mode select through Play's command strings and checks the visible
 * text, the highlighted mode, the camera's background color and pose, and the handover into a
 * started mode. Every test begins with Play.Start on a new prefs file, so no top score is recorded
 * yet. The wait after each press gives the transition time to finish before the next assertion
 * reads the state.
 */
using UnityEngine;
using Xunit;

public class MenuTests {
	/// <summary>
	/// Cast so the tests can read titleScreenState and currentGameMode, which they need from the
	/// title screen.
	/// </summary>
	static TitleScreenMode Title { get { return (TitleScreenMode)GameModeController.inst.titleScreen; } }

	[Fact]
	public void ModeSelectBrowsesModesAndGoesBackToTheTitle() {
		Play.Start();
		Play.Do("press up\nwait 2.2");
		Assert.Equal(TitleScreenStates.ModeSelectScreen, Title.titleScreenState);
		Assert.Equal("Survival", Play.Text("name"));
		Assert.Equal("TOP SCORE: --:--", Play.Text("highScore"));
		Assert.Equal(new Color32(67, 1, 71, 255), (Color32)CameraController.inst.camera.backgroundColor);
		// Five presses right move from Survival to Marathon, with 0.5 s after each so the
		// selection settles before the next press.
		Play.Do("press right\nwait 0.5\npress right\nwait 0.5\npress right\nwait 0.5\npress right\nwait 0.5\npress right\nwait 0.5");
		Assert.Equal("Marathon", Title.currentGameMode.name);
		Assert.Equal("Marathon", Play.Text("name"));
		Assert.Equal(new Color32(0, 14, 80, 255), (Color32)CameraController.inst.camera.backgroundColor);
		// One step left from Marathon lands on Credits, which shows no name element but a credits
		// entry. The longer wait covers that transition.
		Play.Do("press left\nwait 2.5");
		Assert.Equal("Credits", Title.currentGameMode.name);
		Assert.Null(Play.Text("name"));
		Assert.Equal("tom", Play.Text("tom"));
		// Step off Credits, then press down to leave mode select for the title screen.
		Play.Do("press left\nwait 2.5\npress down\nwait 2.2");
		Assert.Equal(TitleScreenStates.TitleScreen, Title.titleScreenState);
		Assert.Equal("PRESS UP KEY TO BEGIN", Play.Text("pressStart"));
	}

	[Fact]
	public void ALockedModeShowsLockedAndDoesNotStart() {
		Play.Start();
		// One step left from the first highlighted mode reaches Visualizer.
		Play.Do("press up\nwait 2.2\npress left\nwait 0.5");
		Assert.Equal("Visualizer", Title.currentGameMode.name);
		Assert.Equal("LOCKED", Play.Text("name"));
		// Five seconds is more than a start takes (about two seconds in the last test), so still
		// being in mode select shows that the locked mode was refused.
		Play.Do("press up\nwait 5");
		Assert.Same(Title, GameModeController.inst.currentGameMode);
		Assert.Equal(TitleScreenStates.ModeSelectScreen, Title.titleScreenState);
	}

	[Fact]
	public void ModeSelectTurnsByTheSidePressedAndStartsByAPressOnTheShape() {
		Play.Start();
		// A click in the centre opens mode select like the up key. A click at the left edge turns
		// one mode left, and a click at the right edge turns one mode right.
		Play.Do("click 640 360\nwait 2.2\nclick 20 360\nwait 0.5");
		Assert.Equal("Visualizer", Title.currentGameMode.name);
		Play.Do("click 1260 360\nwait 0.5\nclick 1260 360\nwait 0.5");
		Assert.Equal("Survival 2", Title.currentGameMode.name);
		Assert.Equal(TitleScreenStates.ModeSelectScreen, Title.titleScreenState);
		// Only a press on the shape in the centre starts the highlighted mode.
		Play.Do("click 640 360\nwait 2");
		Assert.Equal("Survival 2", GameModeController.inst.currentGameMode.name);
	}

	[Fact]
	public void ModeSelectReturnsToTheTitleAfterFifteenSecondsWithoutInput() {
		Play.Start();
		// Still in mode select after 14 s, back at the title 1.5 s later, so the timeout falls
		// between those two points.
		Play.Do("press up\nwait 14");
		Assert.Equal(TitleScreenStates.ModeSelectScreen, Title.titleScreenState);
		Play.Do("wait 1.5");
		Assert.Equal(TitleScreenStates.TitleScreen, Title.titleScreenState);
	}

	[Fact]
	public void StartingAModeAcceleratesIntoItAndCountsItsTime() {
		Play.Start();
		Camera camera = CameraController.inst.camera;
		// Before mode select the camera sits 100 units back with a field of view under 30. Opening
		// mode select moves it to z 0 and widens the view to 95.
		Assert.Equal(-100f, camera.transform.position.z, 3);
		float pulledBack = camera.fieldOfView;
		Play.Do("press up\nwait 2.2");
		Assert.Equal(0f, camera.transform.position.z, 3);
		Assert.Equal(95f, camera.fieldOfView, 2);
		Assert.True(pulledBack < 30f);
		// One second after the second up press the title is still EnteringGameMode while the
		// player already moves. One more second finishes the entry and starts the clock.
		Play.Do("press up\nwait 1");
		Assert.Equal(TitleScreenStates.EnteringGameMode, Title.titleScreenState);
		Assert.True(Player.inst.speed > 0f);
		Play.Do("wait 1");
		Assert.Equal("Survival 1", GameModeController.inst.currentGameMode.name);
		Assert.Equal(GameStates.Playing, GameController.inst.gameState);
		Assert.NotNull(Play.Text("gameTime"));
		Assert.NotEqual("00:00", Play.Text("gameTime"));
		Assert.InRange(Vector3.Distance(Player.inst.cameraPos, camera.transform.position), 0f, 1f);
	}
}
