/*
 * While active, rewrites the game-time label every frame through ToTime(2); SetActive toggles only
 * that label.
 */
using UnityEngine;

public class SurvivalModeGUI : GameModeProperties {
	public GUITextObject gameTime;

	public override void Start() {
		base.Start();
	}
	
	public override void Update() {
		if(!active) {
			return;
		}

		gameTime.SetText(MainController.inst.gameController.gameModeController.currentGameMode.gameModeStats.gameTime.ToTime(2));

		base.Update();
	}

	public override void SetActive(bool state) {
		gameTime.SetActive(state);

		base.SetActive(state);
	}
}
