/*
 * Shows the mode-select panel: name, description, top score, arrows, lock icon and stats controls.
 * ChangeCurrentGameMode fills the text from a mode's title-screen properties, using the locked
 * wording and the lock icon when that mode is locked. ChangeToLockedGameMode shows a generic
 * locked page and fades the stats controls out. SetOpacity and Fade apply one opacity to every
 * element, then hand it to the base class.
 */
using UnityEngine;

public class ModeSelectGUI : GUIModeProperties {
	public GUITextObject name;
	public GUITextObject description;
	public GUITextObject highScore;

	public GUIImageObject leftArrow;
	public GUIImageObject rightArrow;

	public GUIImageObject lockIcon;

	public GUITextObject statsText;
	public GUIButtonObject statsButton;

	public override void Start() {
		base.Start();
	}
	
	public override void Update() {
		if(!active) {
			return;
		}

		base.Update();
	}

	public override void SetActive(bool state) {
		name.SetActive(state);
		description.SetActive(state);
		highScore.SetActive(state);

		leftArrow.SetActive(state);
		rightArrow.SetActive(state);

		lockIcon.SetActive(state);

		// The stats controls are switched off whatever the state, so activating the panel never
		// shows them through this call.
		statsText.SetActive(false);
		statsButton.SetActive(false);

		base.SetActive(state);
	}

	/// <summary>
	/// A locked mode shows its locked name and description with an empty score and tweens the lock
	/// icon in. An unlocked mode shows "TOP SCORE: " plus its formatted high score and tweens the
	/// lock icon out. Either way the stats controls fade to full over 0.1.
	/// </summary>
	public void ChangeCurrentGameMode(GameMode gameMode) {
		if(gameMode.locked) {
			name.SetText(gameMode.titleScreenProps.lockedName);
			description.SetText(gameMode.titleScreenProps.lockedDescription);
			highScore.SetText(string.Empty);
			lockIcon.TweenOpacity(1.0f, 0.1f);
		}
		else {
			name.SetText(gameMode.titleScreenProps.name);
			description.SetText(gameMode.titleScreenProps.description);
			highScore.SetText("TOP SCORE: " + gameMode.GetFormattedHighScore());
			lockIcon.TweenOpacity(0.0f, 0.1f);
		}

		statsText.TweenOpacity(1.0f, 0.1f);
		statsButton.TweenOpacity(1.0f, 0.1f);
	}

	/// <summary>
	/// Sets generic "LOCKED" text, clears the description and score, and fades the lock icon in and
	/// the stats controls out over 0.1.
	/// </summary>
	public void ChangeToLockedGameMode() {
		name.SetText("LOCKED");
		description.SetText(string.Empty);
		highScore.SetText(string.Empty);
		lockIcon.TweenOpacity(1.0f, 0.1f);

		statsText.TweenOpacity(0.0f, 0.1f);
		statsButton.TweenOpacity(0.0f, 0.1f);
	}

	public override void SetOpacity(float opacity) {
		name.SetOpacity(opacity);
		description.SetOpacity(opacity);
		highScore.SetOpacity(opacity);

		leftArrow.SetOpacity(opacity);
		rightArrow.SetOpacity(opacity);

		lockIcon.SetOpacity(opacity);

		statsText.SetOpacity(opacity);
		statsButton.SetOpacity(opacity);

		base.SetOpacity(opacity);
	}

	public override void FadeOut(float fadeTime = 1.0f) {
		base.FadeOut(fadeTime);
	}

	public override void FadeIn(float fadeTime = 1.0f) {
		base.FadeIn(fadeTime);
	}

	/// <summary>
	/// Tweens every element toward the same opacity over fadeTime, then lets the base class apply
	/// its own fade.
	/// </summary>
	public override void Fade(float opacity, float fadeTime = 1.0f) {
		name.TweenOpacity(opacity, fadeTime);
		description.TweenOpacity(opacity, fadeTime);
		highScore.TweenOpacity(opacity, fadeTime);

		leftArrow.TweenOpacity(opacity, fadeTime);
		rightArrow.TweenOpacity(opacity, fadeTime);

		lockIcon.TweenOpacity(opacity, fadeTime);

		statsText.TweenOpacity(opacity, fadeTime);
		statsButton.TweenOpacity(opacity, fadeTime);

		base.Fade(opacity, fadeTime);
	}
}
