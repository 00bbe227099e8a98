/*
 * Drives the game each frame from one place. On wake it becomes the shared instance, marks the
 * device as mobile or desktop and records an analytics event. On start it starts the pause
 * controller and then the game controller. Each frame the pause controller reads its input before
 * the game controller is updated, so a pause toggled this frame already skips that frame's game
 * update; debug keys and multi-touch shortcuts are handled after that.
 */
using UnityEngine;
using Projectspace;

public class MainController : MonoBehaviour {

	public static MainController inst;

	public GameController gameController;
	public DeviceTypes deviceType;
	public PauseController pauseController;

	public string gameVersion = "PreAlpha 0.22";
	public string username = "Anon";

	void Awake() {
		inst = this;

		// Only the two phone platforms count as mobile; every other runtime, including the editor,
		// counts as desktop.
		if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android) {
			deviceType = DeviceTypes.Mobile;
		}
		else {
			deviceType = DeviceTypes.Desktop;
		}

		LumosAnalytics.RecordEvent ("Load Game");
	}
		
	// Use this for initialization
	void Start () {
		pauseController.StartPauseController ();
		gameController.StartGameController ();
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetKeyDown ("escape"))
			Application.Quit ();

		pauseController.UpdatePauseController ();
		if (!pauseController.paused)
			gameController.UpdateGameController ();


		if (Input.GetKeyDown ("delete") || Input.GetKeyDown ("backspace")) {
			PlayerPrefController.inst.DestroySaveData();
		}
		if (Input.GetKeyDown ("g")) {
			GetComponent<GameBoyEffectController> ().ToggleActive ();
		}
		if (Input.GetKeyDown ("m")) {
			AudioController.inst.ToggleMute();
			AchievementManager.inst.AddProgressToAchievement("Test", 1f);
		}

		if (Input.touches.Length == 3) {
			if (Input.touches[2].phase == TouchPhase.Began) {
				if (Input.touches[0].position.x < Screen.width * 0.5f) {

				}
			}
		}
		else if (Input.touches.Length >= 4) {
			Application.LoadLevel("_Game");
		}

	}

	public void EnteredKonamiCode() {
		print ("Konami!");
	}

	// Misc app stuff
	void OnApplicationPause(bool pauseStatus) {
	}
	void OnApplicationFocus(bool focusStatus) {
	}
	void OnApplicationQuit() {
	}

}
