/*
 * Finds the GameMode components under this object and sorts them by display index. It keeps
 * filtered lists of the modes to display and the unlocked ones. SetGameMode switches modes: it
 * ends the old mode, wakes the new one, lets GameController reset and restart every controller,
 * and then starts the mode. The title screen and mode select share one TitleScreenMode and differ
 * only in the state set on it after the switch.
 */
using System.Linq;
using System.Collections.Generic;
using UnityEngine;

public class GameModeController : MonoBehaviour
{
		//INSTANCE
		public static GameModeController inst;
		
		//GAME FLOW
		public bool introTutorialCompleted = false;
		public int currentModeDifficulty;
		
		//GAME MODES
		public GameMode startGameMode;
		public GameMode tutorialGameMode;
		public GameMode currentGameMode;
		public GameMode previousGameMode;
		
		public bool overrideStartMode;
		public GameMode overrideMode;
		
		public TitleScreenMode titleScreen;
		public List<GameMode> gameModes;
		private List<GameMode> tmpGameModeList;
		public List<GameMode> unlockedGameModes;
		public List<GameMode> displayGameModes;
		
		//METHODS
		
		//AWAKE
		private void Awake ()
		{
				//SET INSTANCE
				inst = this;
		}
		
		//START GAME MODE CONTROLLER
		public void StartGameModeController ()
		{
				// SetGameModes must fill gameModes before the two filters read it.
				SetGameModes ();
				SetUnlockedGameModes ();
				SetDisplayGameModes ();
		}
		
		//START DEFAULT GAME MODE
		public void StartDefaultGameMode ()
		{
				// The override wins only when the flag is set and a mode is assigned. Otherwise
				// the configured startGameMode is used, and if that is empty, titleScreen.
				if (overrideStartMode && overrideMode != null) {
						startGameMode = overrideMode;
				} else if (startGameMode == null) {
						startGameMode = titleScreen;
				}
				
				SetGameMode (startGameMode);
		}
		
		//UPDATE GAME MODE CONTROLLER
		public void UpdateGameModeController ()
		{
				// Unity's bool conversion is false for a null or destroyed object.
				if (currentGameMode) {
						currentGameMode.UpdateMode ();
				}
		}
		
		//SET TITLE SCREEN
		public void SetTitleScreen (GameMode lastGameMode)
		{
				previousGameMode = lastGameMode;
				SetTitleScreen ();
		}
		
		public void SetTitleScreen ()
		{
				// The cast holds because titleScreen is a TitleScreenMode. The state is set only
				// after the mode has fully started.
				SetGameMode (titleScreen);
				((TitleScreenMode)currentGameMode).ChangeGameState (TitleScreenStates.TitleScreen);		
		}
		
		//SET MODE SELECT
		public void SetModeSelect (GameMode lastGameMode)
		{
				previousGameMode = lastGameMode;
				SetModeSelect ();
		}
		
		public void SetModeSelect ()
		{
				SetGameMode (titleScreen);
				((TitleScreenMode)currentGameMode).ChangeGameState (TitleScreenStates.ModeSelectScreen);		
		}
		
		//SET GAME MODE
		public void SetGameMode (GameMode newGameMode)
		{				
				if (currentGameMode) {
						currentGameMode.EndMode ();
				}
				
				//SET CURRENT GAME MODE
				currentGameMode = newGameMode;
				
				// Call order for a switch: the new mode's AwakeMode, then each controller's
				// ChangeGameMode and StartGame, then the mode's StartGame (inside
				// GameController.StartGame), and finally StartMode.
				currentGameMode.AwakeMode ();
				
				//CHANGE GAME MODE
				GameController.inst.ChangeGameMode (newGameMode);
				
				//START GAME MODE
				currentGameMode.StartMode ();
		}
		
		//DISPLAY GAME MODE
		public void SetDisplayGameModes ()
		{
				displayGameModes = new List<GameMode> ();
				
				foreach (GameMode gameMode in gameModes) {
						if (gameMode.titleScreenProps.display) {
								displayGameModes.Add (gameMode);
						}
				}
		}
		
		//GET GAME MODES
		public void SetGameModes ()
		{
				// By default this collects components on this object and its active children.
				// OrderBy is stable, so modes with equal displayIndex keep their hierarchy order.
				gameModes = GetComponentsInChildren<GameMode> ().ToList ();
				gameModes = gameModes.OrderBy (x => x.titleScreenProps.displayIndex).ToList ();
		}
		
		public GameMode[] GetGameModes ()
		{
				return gameModes.ToArray ();
		}
		
		//GET UNLOCKED GAME MODES
		public void SetUnlockedGameModes ()
		{
				unlockedGameModes = new List<GameMode> ();
				
				foreach (GameMode gameMode in gameModes) {
						// A mode counts as unlocked only if it is also displayed.
						if (gameMode.titleScreenProps.display && !gameMode.locked) {
								unlockedGameModes.Add (gameMode);
						}
				}
		}
		
		public GameMode[] GetUnlockedGameModes ()
		{
				return unlockedGameModes.ToArray ();
		}
		
		//GET GAME MODE BY NAME
		public GameMode GetGameModeByName (string name)
		{
				foreach (GameMode gameMode in gameModes) {
						// This matches the GameObject name and returns the first match in
						// displayIndex order.
						if (gameMode.name == name) {
								return gameMode;
						}
				}
				
				return null;
		}
		
		//UNLOCK GAME MODE
		public void UnlockGameMode (GameMode gameMode)
		{
				gameMode.SetLocked (false);
				unlockedGameModes.Add (gameMode);
		}
		
		//UNLOCK GAME MODE BY NAME
		public void UnlockGameModeByName (string name)
		{
				GameMode newUnlockedMode = GetGameModeByName (name);
				
				if (newUnlockedMode != null) {
						UnlockGameMode (newUnlockedMode);
				} else {
						print ("Can't find and unlock game mode with name " + name);
				}
		}
}
