/*
 * Coordinates one play session: Awake loads saved lifetime totals, and StartGameController
 * subscribes to input events, starts every sub-controller, then asks the game mode controller for
 * its default mode. Every mode switch comes back through ChangeGameMode, which resets each
 * controller and then runs StartGame. StartGame sets the state, counts and saves the play, and
 * starts each controller. UpdateGameController steps all controllers in a fixed order each time it
 * is called. EndGame moves to GameOver, blocks the enter button briefly, ends each controller and
 * uploads the save data.
 */
using UnityEngine;

public class GameController : MonoBehaviour
{		
		//INSTANCE	
		public static GameController inst;
		
		//CONTROLLERS
		public CameraController cameraController;
		public GameModeController gameModeController;
		public PathController pathController;
		public Tunnel tunnel;
		public TunnelRenderer tunnelRenderer;
		public TunnelVisuals tunnelVisuals;
		public GateController gateController;
		public ShapeController shapeController;
		public GUIController guiController;
		
		//CHARACTER
		public Player player;
		
		//STATES
		public GameStates gameState;
		//PROPERTIES
		public float startGameModeTween;
		public float startGameModeTime = 2.5f;
		public float playAgainTimeout = 0.5f;
		
		//STATISTICS
		public int totalPlayCount;
		public int sessionPlayCount;
		public float totalPlayTime;
		public float sessionPlayTime;
		public float totalDistance;
		public float sessionDistance;
		public int totalTimesCompleted;
		public int sessionTimesCompleted;

		//#### FUNCTION HOOKS ####//

		//AWAKE
		public void Awake ()
		{
				// PlayerPrefController.inst must already be assigned before this Awake runs,
				// because its saveData is read on the following lines; otherwise they throw a
				// NullReferenceException.
				inst = this;
				
				totalPlayCount = PlayerPrefController.inst.saveData.totalPlayCount;
				totalPlayTime = PlayerPrefController.inst.saveData.totalPlayTime;
				totalDistance = PlayerPrefController.inst.saveData.totalDistance;
				totalTimesCompleted = PlayerPrefController.inst.saveData.totalTimesCompleted;
				
		}

		//START GAME CONTROLLER
		public void StartGameController ()
		{
				// These subscriptions are removed in EndGameController. Calling
				// StartGameController twice without ending in between would add each handler
				// twice, so it would run twice per event.
				InputController.inst.OnTouchDown += OnTouchDown;
				InputController.inst.OnLeftButtonDown += OnLeftButtonDown;	
				InputController.inst.OnRightButtonDown += OnRightButtonDown;	
				InputController.inst.OnEnterButtonDown += OnEnterButtonDown;
				InputController.inst.OnBackButtonDown += OnBackButtonDown;	
				
				//START CONTROLLERS	
				gameModeController.StartGameModeController ();
				cameraController.StartCameraController ();
				shapeController.StartShapeController ();
				pathController.StartPathController ();
				gateController.StartGateController ();
				tunnel.StartTunnel ();
				guiController.StartGUIController ();
				player.StartPlayer ();
					
				// This runs last, after every controller has started, because it goes through
				// SetGameMode, which calls ChangeGameMode and StartGame on all of them.
				gameModeController.StartDefaultGameMode ();			
		}
		
		//END GAME CONTROLLER
		public void EndGameController ()
		{
				InputController.inst.OnTouchDown -= OnTouchDown;
				InputController.inst.OnLeftButtonDown -= OnLeftButtonDown;	
				InputController.inst.OnRightButtonDown -= OnRightButtonDown;	
				InputController.inst.OnEnterButtonDown -= OnEnterButtonDown;
				InputController.inst.OnBackButtonDown -= OnBackButtonDown;	
		}
				
		//UPDATE GAMECONTROLLER
		public void UpdateGameController ()
		{
				UpdatePlayTime ();
				
				// While Paused, no controller is updated. Every other state, including TitleScreen
				// and GameOver, runs the full update order below.
				if (gameState == GameStates.Paused) {
	
				} else {
						gameModeController.UpdateGameModeController ();
						pathController.UpdatePathController ();
						shapeController.UpdateShapeController ();
						cameraController.UpdateCameraController ();
						gateController.UpdateGateController ();
						tunnel.UpdateTunnel ();
						guiController.UpdateGUIController ();
						player.UpdatePlayer ();
				}
		}
				
		//CHANGE GAME MODE
		public void ChangeGameMode (GameMode newMode)
		{
				//GAME MODE CONTROLLERS
				shapeController.ChangeGameMode ();
				pathController.ChangeGameMode ();
				cameraController.ChangeGameMode ();
				gateController.ChangeGameMode ();
				tunnel.ChangeGameMode ();
				guiController.ChangeGameMode ();
				player.ChangeGameMode ();
			
				//START GAME
				StartGame ();
		}
		
		//START GAME
		public void StartGame ()
		{
				// This is an exact type comparison, so only TitleScreenMode itself gives
				// TitleScreen; a subclass of it would count as Playing.
				if (gameModeController.currentGameMode.GetType () == typeof(TitleScreenMode)) {
						gameState = GameStates.TitleScreen;
				} else {
						gameState = GameStates.Playing;
				}

				// Every StartGame counts as a play, title screen included. For example, playing a
				// mode and then returning to the title screen adds two to both counters.
				sessionPlayCount ++;
				totalPlayCount ++;
				PlayerPrefController.inst.saveData.totalPlayCount = totalPlayCount;
				PlayerPrefController.inst.saveData.lastPlayedDate = System.DateTime.Now;	
				
				PlayerPrefController.inst.Save ();
				
				//CONTROLLERS START GAME
				shapeController.StartGame ();
				pathController.StartGame ();
				cameraController.StartGame ();
				gateController.StartGame ();
				tunnel.StartGame ();
				guiController.StartGame ();
				player.StartGame ();
				
				gameModeController.currentGameMode.StartGame ();
		}

		//UPDATE PLAY TIME
		private void UpdatePlayTime ()
		{
		}

		//END GAME
		public void EndGame (bool didWin = false)
		{		
				// GateController spawns and updates gates only while the state is Playing, so
				// gates stop here.
				gameState = GameStates.GameOver;
				
				//DISABLE INPUT FOR A PERIOD	
				InputController.inst.enterButtonEnabled = false;
				// The method name in the string must match EnableEnterButton. Until the call
				// fires, for example for 0.5 s, InputController.EnterButtonPressed drops presses.
				Invoke ("EnableEnterButton", playAgainTimeout);
				
				player.EndGame ();
				cameraController.EndGame ();
				shapeController.EndGame ();
				pathController.EndGame ();
				gateController.EndGame ();
				tunnel.EndGame ();
				guiController.EndGame (didWin);
				
				PlayerPrefController.inst.UploadSaveData();
		}

		//ENABLE ENTER BUTTON
		private void EnableEnterButton ()
		{
				InputController.inst.enterButtonEnabled = true;
		}

		//INPUT EVENTS
		public void OnTouchDown ()
		{
		}

		public void OnLeftButtonDown ()
		{
		}

		public void OnRightButtonDown ()
		{
				
		}

		public void OnEnterButtonDown ()
		{
				
		}
		
		public void OnBackButtonDown ()
		{

		}
}
