/*
 * Each frame while active, shows the current mode's score through ToTime(2) and its distance
 * through ToDistance.
 */
using UnityEngine;

public class MarathonModeGUI : GameModeProperties {
	public GUITextObject gameTime;
	public GUITextObject gameDistance;

	public override void Start() {
		base.Start();
	}
	
	public override void Update() {
		if(!active) {
			return;
		}

		// The path is walked from MainController every frame, so the labels follow whichever mode
		// is current.
		gameTime.SetText(MainController.inst.gameController.gameModeController.currentGameMode.gameModeStats.gameScore.ToTime(2));
		gameDistance.SetText(MainController.inst.gameController.gameModeController.currentGameMode.gameModeStats.gameDistance.ToDistance());

		base.Update();
	}

	public override void SetActive(bool state) {
		gameTime.SetActive(state);
		gameDistance.SetActive(state);

		base.SetActive(state);
	}
}
