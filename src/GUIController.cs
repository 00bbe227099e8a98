/*
 * Acts as the hub for the game's GUI panels. Awake publishes the static inst. StartGUIController
 * then starts every GUI mode, decides from the device type whether debug text shows, and hides all
 * panels. After that, UpdateGUIController must be called each frame: it updates each mode by hand
 * and runs the danger effects only while the game state is Playing. SetGUIDisplayType only
 * activates the panel for a new type; hiding is done separately through HideAllGUI.
 */
using UnityEngine;
   
public class GUIController : MonoBehaviour {
	public static GUIController inst;
	
	
	
	
	
	public GUITypes guiDisplayType = GUITypes.None;
	
	
	
	
	
	//Cameras
	public Camera guiCamera;
	
	public UnityEngine.GUISkin skin;
	
	//GUI Modes
	public TitleScreenGUI titleScreen;
	public ModeSelectGUI modeSelect;
	public CreditsGUI credits;
	
	//Gameplay GUI Modes
	public TutorialModeGUI tutorialMode;
	public SurvivalModeGUI survivalMode;
	public MarathonModeGUI marathonMode;
	
	//Post Gameplay GUI modes
	public GameOverGUI gameOverScreen;
	
	
	public GameObject vignette;
	public DangerEffects dangerEffects;
	
	
	public CRTEffectController crtEffectController;
	
	
	
	public bool showDebugInformation = true;
	
	
	void Awake() {
		inst = this;
	}
	
	public void StartGUIController() {
		// Debug text starts visible on desktop only; the d key toggles it later.
		if (MainController.inst.deviceType == DeviceTypes.Desktop) {
			showDebugInformation = true;
		} else {
			showDebugInformation = false;
		}
		

		
		titleScreen.Start();
		modeSelect.Start();
		
		credits.Start();
		
		tutorialMode.Start();
		survivalMode.Start();
		marathonMode.Start();
		
		gameOverScreen.Start();
		
		// Each mode is started before it is hidden, so every panel begins inactive whatever its
		// state in the scene.
		HideAllGUI();
	}
	
	public void StartGame() {
		dangerEffects.StartGame();
	}
	
	public void EndGame(bool didWin = false) {
		dangerEffects.EndGame(didWin);
		// Danger is reset after the end-of-game handling so the effects do not carry over.
		dangerEffects.SetDanger(0);
	}
	
	public void ChangeGameMode() {
		dangerEffects.SetDanger(0);
	}
	
	public void StartGameMode() {

	}
	
	public void EndGameMode() {
		HideAllGUI();
	}
	
	public void HideAllGUI() {
		titleScreen.SetActive(false);
		modeSelect.SetActive(false);
		
		credits.SetActive(false);
		
		tutorialMode.SetActive(false);
		survivalMode.SetActive(false);
		marathonMode.SetActive(false);
		
		gameOverScreen.SetActive(false);
		
	}
	
	public void UpdateGUIController() {
		if (Input.GetKeyDown("d")) {
			showDebugInformation = !showDebugInformation;
		}
		
		if (Input.GetKeyDown("g")) {
			// Only records the None type; panels already shown stay active, because no branch of
			// SetGUIDisplayType deactivates anything.
			SetGUIDisplayType(GUITypes.None);
		}
		
		if (Input.GetKeyDown("f")) {
			Screen.fullScreen = !Screen.fullScreen;
		}
		
		titleScreen.Update();
		modeSelect.Update();
		
		credits.Update();
		
		tutorialMode.Update();
		survivalMode.Update();
		marathonMode.Update();
		
		gameOverScreen.Update();
		
		
		if (MainController.inst.gameController.gameState == GameStates.Playing) {
			dangerEffects.UpdateDangerEffects();
		}
	}
	
	private void OnGUI() {
		if (showDebugInformation) {
			GUI.Label(new Rect(10, 10, 400, 20), "Version " + MainController.inst.gameVersion);
			// Labels sit in 20-pixel rows, and touch positions follow from y 210, one row per
			// active touch.
			GUI.Label(new Rect(10, 50, 800, 20), 
				"Graphic Size " + SystemInfo.graphicsMemorySize + ". "
				+ "RAM " + SystemInfo.systemMemorySize +". "
				+ "Processor " + SystemInfo.processorType +". "
				+ "Cores " + SystemInfo.processorCount);
			GUI.Label(new Rect(10, 70, 400, 20), "Quality " + PerformanceController.inst.quality + "/4");
			GUI.Label(new Rect(10, 90, 400, 20), "Device " + SystemInfo.deviceModel);
			GUI.Label(new Rect(10, 110, 400, 20), "Controls " + InputController.inst.controlType);
			GUI.Label(new Rect(10, 130, 400, 20), "User ID " + PlayerPrefController.inst.saveData.id);
			GUI.Label(new Rect(10, 150, 400, 20), "FOV " + CameraController.inst.camera.fieldOfView);
			GUI.Label(new Rect(10, 170, 400, 20), "FPS " + FPSCounter.Instance.fps);
			GUI.Label(new Rect(10, 190, 400, 20), "Time " + Time.time);
			
			for (int i=0; i<Input.touches.Length; i++) {
				GUI.Label(new Rect(10, 210 + i*20, 400, 20), "Touch " + i + " " + Input.touches[i].position.x + " " + Input.touches[i].position.y);
			}
		}
	}
	
	public void SetGUIDisplayType(GUITypes newGUIDisplayType) {
		// A call with the current type is ignored, so its panel is not activated again.
		if (guiDisplayType == newGUIDisplayType) {
			return;
		}
		
		guiDisplayType = newGUIDisplayType;
		
		// None, ModeSelect and TutorialMode activate no panel here.
		if (guiDisplayType == GUITypes.None) {
			//Nothing happens
		} else if (guiDisplayType == GUITypes.TitleScreen) {
			titleScreen.SetActive(true);
		} else if (guiDisplayType == GUITypes.ModeSelect) {	
		} else if (guiDisplayType == GUITypes.TutorialMode) {			
		} else if (guiDisplayType == GUITypes.SurvivalMode) {			
			survivalMode.SetActive(true);
		} else if (guiDisplayType == GUITypes.MarathonMode) {			
			marathonMode.SetActive(true);
		} else if (guiDisplayType == GUITypes.GameOver) {
			gameOverScreen.SetActive(true);
		}
	}
	
	/// <summary>
	/// Maps screen fractions to pixels; on a 1920x1080 screen, (0.5, 0.5, 0.25, 0.1) gives (960,
	/// 540, 480, 108).
	/// </summary>
	public Rect FluidRect(float x, float y, float width, float height) {
		return new Rect(x * Screen.width, y * Screen.height, 
						  width * Screen.width, height * Screen.height);	
	}
	
	public Rect FluidRect(Rect rect) {
		return new Rect(rect.x * Screen.width, rect.y * Screen.height, 
						  rect.width * Screen.width, rect.height * Screen.height);	
	}
	
	public Rect AspectFluidRect(float x, float y, float width, float height) {
		// Every value is scaled by the shorter screen side, so shapes keep their proportions; on
		// 1920x1080 the size is 1080, and (0.5, 0.5, 0.25, 0.1) gives (540, 540, 270, 108).
		float size = Mathf.Min(Screen.width, Screen.height);
		
		return new Rect(x * size, y * size, 
						  width * size, height * size);
	}
	
	public Rect AspectFluidRect(Rect rect) {
		float size = Mathf.Min(Screen.width, Screen.height);
		
		return new Rect(rect.x * size, rect.y * size, 
						  rect.width * size, rect.height * size);
	}
	
}
