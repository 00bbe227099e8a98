/*
 * Controls a game-over screen split into title, scores, extras and bottom rows. Activating it
 * shows the background, title, scores and buttons and sets blur to 1. Deactivating hides all of
 * that plus the extras and sets blur to 0. The extras row becomes visible only through
 * UnlockGameMode, which writes the unlock text and shows both icons. Button presses are hooked up
 * in Start.
 */
using UnityEngine;

public class GameOverUnlockGUI : GUIModeProperties {
	public GameObject background;

	public GUIImageObject titleBackground;
	public GUIMeshObject title;

	public ScreenSpacePosition scoresRow;
	public GUIImageObject scoresBackground;
	public GUITextObject highScoreText;
	public GUITextObject highScore;
	public GUITextObject scoreText;
	public GUITextObject score;

	public ScreenSpacePosition extrasRow;
	public GUIImageObject extraBackground;
	public GUITextObject extraText;
	public GUITextObject modeUnlockText;
	public GUIImageObject survival2UnlockIcon;
	public GUIImageObject survival3UnlockIcon;

	public ScreenSpacePosition bottomRow;
	public GUIImageObject bottomBackground;
	public GUITextObject modeMenuText;
	public GUIButtonObject modeMenuButton;
	public GUITextObject statsText;
	public GUIButtonObject statsButton;
	public GUITextObject tryAgainText;
	public GUIButtonObject tryAgainButton;

	public override void Start() {
		base.Start();

		modeMenuButton.OnButtonDown += OnModeMenuDown;
		statsButton.OnButtonDown += OnStatsDown;
		tryAgainButton.OnButtonDown += OnTryAgainDown;
	}
	
	/// <summary>
	/// The base update is skipped whenever the screen is inactive.
	/// </summary>
	public override void Update() {
		if(!active) {
			return;
		}

		base.Update();
	}

	public override void SetActive(bool state) {
		background.SetActive(state);

		titleBackground.SetActive(state);
		title.SetActive(state);

		scoresBackground.SetActive(state);
		highScoreText.SetActive(state);
		highScore.SetActive(state);
		scoreText.SetActive(state);
		score.SetActive(state);
		
		// The extras elements are only switched off here, never on, so a fresh activation starts
		// with them hidden.
		if(!state) {
			extraBackground.SetActive(state);

			extraText.SetActive(state);
			modeUnlockText.SetActive(state);
			survival2UnlockIcon.SetActive(state);
			survival3UnlockIcon.SetActive(state);
		}

		bottomBackground.SetActive(state);
		modeMenuText.SetActive(state);
		modeMenuButton.SetActive(state);
		statsText.SetActive(state);
		statsButton.SetActive(state);
		tryAgainText.SetActive(state);
		tryAgainButton.SetActive(state);

		// Blur follows the state: 1 while shown, 0 when hidden.
		CameraController.inst.blurController.SetBlurIntensity(state ? 1 : 0);

		// The base call comes after every element has been toggled.
		base.SetActive(state);
	}

	public void ShowExtraText() {
	}

	/// <summary>
	/// Turns on the extras background and unlock text and hides the plain extra text. The label
	/// reads "UNLOCKED " followed by the name. Both icons are shown regardless of which mode name
	/// arrives.
	/// </summary>
	public void UnlockGameMode(string gameModeName) {
		extraBackground.SetActive(true);

		extraText.SetActive(false);
		modeUnlockText.SetActive(true);
		modeUnlockText.SetText("UNLOCKED " + gameModeName);
		survival2UnlockIcon.SetActive(true);
		survival3UnlockIcon.SetActive(true);
	}

	/// <summary>
	/// Sends the player to mode select on the mode they just finished.
	/// </summary>
	public void OnModeMenuDown() {
		GameController.inst.gameModeController.SetModeSelect(GameController.inst.gameModeController.currentGameMode);
	}

	public void OnStatsDown() {

	}

	/// <summary>
	/// Restarts play through GameController.
	/// </summary>
	public void OnTryAgainDown() {
		GameController.inst.StartGame();
	}
}
