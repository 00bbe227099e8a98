/*
 * Checks the in-game controls: the pause button, the letter hotkeys and multi-touch. Pausing
 * freezes time, audio, distance and game time, and m mutes and unmutes. Other keys invert
 * steering, hide debug labels, toggle full screen and the pixel filter, show the path line, delete
 * the save and quit. Four simultaneous touches reload the scene.
 */
using UnityEngine;
using Xunit;

public class PauseAndHotkeyTests {
	[Fact]
	public void ThePauseButtonPausesAndPResumes() {
		Play.Start(mode: "Survival 1");
		PauseController pause = MainController.inst.pauseController;
		// The click lands on the pause button. While paused, a left press must change neither
		// distance nor gameTime, and p first resumes and then pauses again.
		Play.Do("click 1216 662\nwait 0.5");
		Assert.True(pause.paused);
		Assert.True(AudioListener.pause);
		Assert.Equal(0f, Time.timeScale);
		float distance = Player.inst.distance, time = GameModeController.inst.currentGameMode.gameModeStats.gameTime;
		Play.Do("press left\nwait 1");
		Assert.Equal(distance, Player.inst.distance);
		Assert.Equal(time, GameModeController.inst.currentGameMode.gameModeStats.gameTime);
		Play.Do("press p\nwait 0.5");
		Assert.False(pause.paused);
		Assert.False(AudioListener.pause);
		Assert.Equal(1f, Time.timeScale);
		Assert.True(Player.inst.distance > distance);
		Play.Do("press p\nwait 0.5");
		Assert.True(pause.paused);
	}

	[Fact]
	public void ASoundPlayedAfterUnmutingIsHeardAndAControllerSetMutedStartsSilent() {
		Play.Start();
		AudioClip clip = AudioClip.Create("beep", 4410, 1, 44100, false);
		// A sound started while muted comes back muted. After unmuting, playing the same clip
		// returns the same AudioSource, now unmuted.
		Play.Do("press m");
		AudioSource source = AudioController.inst.PlaySound(clip);
		Assert.True(source.mute);
		Play.Do("press m\nwait 0.2");
		Assert.Same(source, AudioController.inst.PlaySound(clip));
		Assert.False(source.mute);
		GameObject prefab = new GameObject("Audio");
		// A controller created from a prefab with muted already set must silence the listener as
		// it is created.
		EngineLoop.MakePrefab(prefab);
		prefab.AddComponent<AudioController>().muted = true;
		Object.Instantiate(prefab);
		Assert.Equal(0f, AudioListener.volume);
	}

	[Fact]
	public void TheHotkeysMuteInvertShowDebugGoFullScreenGameBoyAndPathLine() {
		Play.Start(mode: "Survival 1");
		Play.Do("press m");
		Assert.Equal(0f, AudioListener.volume);
		Play.Do("press m");
		Assert.Equal(1f, AudioListener.volume);
		// With controls inverted, a left press reaches side 2. An uninverted left press reaches
		// side 1 in SurvivalTests.
		Play.Do("press i\npress left\nwait 1");
		Assert.Equal(2f, Player.inst.currentSideIndex);
		// Debug labels are present during play, and d hides them.
		Assert.NotEmpty(EngineLoop.Labels);
		Play.Do("press d");
		Assert.Empty(EngineLoop.Labels);
		bool fullScreen = Screen.fullScreen;
		Play.Do("press f");
		Assert.NotEqual(fullScreen, Screen.fullScreen);
		SimplePixelizer pixelizer = Play.Find<SimplePixelizer>();
		Assert.False(pixelizer.enabled);
		Play.Do("press g");
		Assert.True(pixelizer.enabled);
		Assert.True(Play.Find<ColorCorrectionCurves>().enabled);
		Play.Do("press l\nwait 0.1");
		Assert.True(Player.inst.pathLine.enabled);
		// After l, the path line is enabled and its second point is no longer at the origin.
		Assert.NotEqual(Vector3.zero, Player.inst.pathLine.GetComponent<LineRenderer>().positions[1]);
	}

	[Fact]
	public void DeletingTheSaveStartsNewSaveDataAndEscapeQuits() {
		Play.Start();
		string id = PlayerPrefController.inst.saveData.id;
		// Backspace and delete each replace the save data with a new id. Backspace also leaves no
		// TunnelSaveData key in PlayerPrefs.
		Play.Do("press backspace");
		Assert.NotEqual(id, PlayerPrefController.inst.saveData.id);
		Assert.False(PlayerPrefs.HasKey("TunnelSaveData"));
		id = PlayerPrefController.inst.saveData.id;
		Play.Do("press delete");
		Assert.NotEqual(id, PlayerPrefController.inst.saveData.id);
		Play.Do("press escape");
		// Escape only sets EngineLoop's quit request.
		Assert.True(EngineLoop.QuitRequested);
	}

	[Fact]
	public void FourTouchesReloadTheScene() {
		Play.Start(mode: "Survival 1");
		MainController before = MainController.inst;
		// Four touch points in one command reload the scene. MainController.inst becomes a new
		// object, and the old one compares as false because it was destroyed.
		Play.Do("touch 100 100 200 200 300 300 400 400");
		Assert.NotSame(before, MainController.inst);
		Assert.False(before);
		Play.Do("wait 0.1");
		Assert.Equal(GameStates.Playing, GameController.inst.gameState);
	}
}
