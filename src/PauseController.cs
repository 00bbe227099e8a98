/*
 * Pauses and resumes the game with the P key. It pauses audio, tweens time scale to 0 or 1 over
 * 0.1 and shows this game object only while paused, and the main controller reads paused to skip
 * the game update.
 */
using UnityEngine;

public class PauseController : MonoBehaviour {

	public bool paused;

	public float savedBlur;

	public void Awake() {
	}

	public void StartPauseController () {
		SetPaused(false);
	}

	public void UpdatePauseController () {
		if (Input.GetKeyDown ("p")) {
			TogglePaused ();
		}
	}
	
	public void TogglePaused () {
		SetPaused (!paused);
	}


	public void SetPaused (bool _paused) {
		paused = _paused;
		AudioListener.pause = paused;
		if (paused) {
			TimeController.inst.TweenTimeScale(0f, 0.1f);
			gameObject.SetActive(true);
		}
		else {
			TimeController.inst.TweenTimeScale(1f, 0.1f);
			gameObject.SetActive(false);
		}
	}
}
