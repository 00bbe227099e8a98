/*
 * A fresh start writes TunnelSaveData to its prefs file and opens on the title screen with its
 * prompt.
 */
using Xunit;

public class StartTests {
	[Fact]
	public void StartCreatesSaveDataAndShowsTheTitleScreen() {
		string prefs = Play.Start();
		Assert.Equal("PRESS UP KEY TO BEGIN", Play.Text("pressStart"));
		Assert.Contains("TunnelSaveData", System.IO.File.ReadAllText(prefs));
		Assert.Equal(GameStates.TitleScreen, GameController.inst.gameState);
	}
}
