/*
 * Runs the game-over screen. Showing it flashes the camera lens flare at 5 and tweens it back to
 * 0, puts a fresh title from InsultGenerator and the score labels on screen, and turns blur on;
 * hiding it turns those off again. The extras row is changed only through ShowExtraText or
 * UnlockGameMode. The bottom buttons are wired in Start to reopen mode select or restart the game.
 */
using UnityEngine;

public class GameOverGUI : GUIModeProperties {
	public GameObject background;

	public GUIImageObject titleBackground;
	public GUITextObject title;

	public GUIImageObject scoresBackground;
	public GUITextObject highScoreText;
	public GUITextObject highScore;
	public GUITextObject scoreText;
	public GUITextObject score;

	public GUIImageObject extraBackground;
	public GUITextObject extraText;
	public GUITextObject modeUnlockText;
	public GUIImageObject survival2UnlockIcon;
	public GUIImageObject survival3UnlockIcon;

	public GUIImageObject bottomBackground;
	public GUITextObject modeMenuText;
	public GUIButtonObject modeMenuButton;
	public GUITextObject statsText;
	public GUIButtonObject statsButton;
	public GUITextObject tryAgainText;
	public GUIButtonObject tryAgainButton;

	/// <summary>
	/// Base setup runs first, then each button's OnButtonDown is routed to the matching handler
	/// below.
	/// </summary>
	public override void Start() {
		base.Start();

		modeMenuButton.OnButtonDown += OnModeMenuDown;
		statsButton.OnButtonDown += OnStatsDown;
		tryAgainButton.OnButtonDown += OnTryAgainDown;
	}
	
	/// <summary>
	/// While the screen is inactive, the base per-frame update is skipped.
	/// </summary>
	public override void Update() {
		if(!active) {
			return;
		}

		base.Update();
	}

	public override void SetActive(bool state) {
		if(state) {
			// Only when showing: the flare jumps to 5 and fades to 0 over 0.4, giving a brief
			// flash.
			CameraController.inst.bloomController.SetLensFlareIntensity(5.0f);
			CameraController.inst.bloomController.TweenLensFlareIntensity(0.0f, 0.4f);
		}

		background.SetActive(state);

		title.SetActive(state);
		// A new title is fetched on every call, hiding included.
		title.SetText(InsultGenerator.GetInsult());

		highScoreText.SetActive(state);
		highScore.SetActive(state);

		scoreText.SetActive(state);
		score.SetActive(state);

		CameraController.inst.blurController.SetBlurIntensity(state ? 1 : 0);

		base.SetActive(state);
	}

	public void ShowExtraText() {
		extraBackground.SetActive(true);

		extraText.SetActive(true);
		modeUnlockText.SetActive(false);
		survival2UnlockIcon.SetActive(false);
		survival3UnlockIcon.SetActive(false);
	}

	/// <summary>
	/// Swaps the extra text for the unlock message. Each icon shows only on an exact name match:
	/// "Survival 2" shows survival2UnlockIcon and hides the other icon, and any other name hides
	/// both.
	/// </summary>
	public void UnlockGameMode(string gameModeName) {
		extraBackground.SetActive(true);

		extraText.SetActive(false);
		modeUnlockText.SetActive(true);
		modeUnlockText.SetText("UNLOCKED " + gameModeName);
		survival2UnlockIcon.SetActive(gameModeName == "Survival 2");
		survival3UnlockIcon.SetActive(gameModeName == "Survival 3");
	}

	/// <summary>
	/// Reopens mode select on the mode that was just played.
	/// </summary>
	public void OnModeMenuDown() {
		GameController.inst.gameModeController.SetModeSelect(GameController.inst.gameModeController.currentGameMode);
	}

	public void OnStatsDown() {

	}

	public void OnTryAgainDown() {
		GameController.inst.StartGame();
	}
}
