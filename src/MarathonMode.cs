/*
 * A timed race mode: the player must cover a fixed distance, and the elapsed time is the score, so
 * a lower score is better. Reset loads the mode's preset into the property objects inherited from
 * GameMode. UpdateMode and UpdateGame keep the score equal to the game time. UpdateMode ends the
 * run as a win once the distance is reached. Hitting an enemy gate ends it as a loss. EndGame
 * rounds the time and, on a win only, updates the session and all-time bests before handing over
 * to the base class. Mouse and touch input rotate by screen half, and the keyboard buttons rotate
 * directly.
 */
using UnityEngine;

[System.Serializable]
public class MarathonMode : GameMode
{

    /// <summary>
    /// Goal distance. UpdateMode compares gameModeStats.gameDistance against it each frame.
    /// </summary>
    public float marathonModeDistance = 1000;

    public MarathonMode()
    {

    }

    public override void Reset()
    {
        // Overwrites fields in the shared title-screen, player, gate, shape, path and GUI property
        // objects. Anything not assigned here keeps whatever value it already held.
        gameMode = GameModes.Marathon;
        name = "Marathon";
		titleScreenProps.name = "Marathon";
		titleScreenProps.description = "Travel 1000M against the clock";
		// Color32 takes 0 to 255 channels.
		titleScreenProps.shapeColor = new Color32(42, 235, 91, 255);
		titleScreenProps.backgroundColor = new Color32(0, 14, 80, 255);
		playerProps.speed = 34;
        playerProps.acceleration = 0;
        playerProps.playerState = PlayerStates.Playing;
		playerProps.positionMode = PlayerPositionMode.Inside;
        gateProps.gateSpawnMode = GateSpawnMode.EnemiesAndBoosts;
        gateProps.boostSpeed = 24;
        tunnelLineSpeed = new Vector2(-64 * 0.1f, 0);
        shapeProps.initialShape = Shapes.Octagon;
        shapeProps.shapeProgressionMode = ShapeProgressionMode.None;
        shapeProps.radiusChangeMode = RadiusChangeMode.Linear;
        pathProps.pathCommandState = PathCommandStates.RandomZ;
        guiProps.guiDisplayType = GUITypes.MarathonMode;
    }

    public override void StartMode()
    {
        base.StartMode();
    }

    public override void UpdateMode()
    {
        if (GameController.inst.gameState == GameStates.TitleScreen)
        {


        }
        else if (GameController.inst.gameState == GameStates.Playing)
        {
            // The score is the elapsed time, so a faster finish gives a lower score.
            gameModeStats.gameScore = gameModeStats.gameTime;

            // Uses >= so a frame that overshoots the goal distance still counts as reaching it.
            if (gameModeStats.gameDistance >= marathonModeDistance)
            {
                EndGame(true);
            }
        }
        else if (GameController.inst.gameState == GameStates.GameOver)
        {

        }
        base.UpdateMode();
    }

    public override void EndMode()
    {
        base.EndMode();
    }

    public override void StartGame()
    {
        base.StartGame();

    }

    public override void UpdateGame()
    {
        gameModeStats.gameScore = gameModeStats.gameTime;

        base.UpdateGame();
    }

    public override void EndGame(bool didWin)
    {
        // Rounds to two decimals before any comparison. For example, 83.4567 becomes 8345.67,
        // rounds to 8346 and ends as 83.46.
        gameModeStats.gameScore = Mathf.Round(gameModeStats.gameScore * 100) * 0.01f;

        // Only a win touches the records. A loss leaves every best time unchanged.
        if (didWin)
        {
            gameModeStats.gameCompleted = true;

            if (!gameModeStats.sessionCompleted)
            {
                gameModeStats.sessionCompleted = true;
            }

            // Once a win has been recorded, only a faster time replaces the session best. The
            // all-time best is compared only when the session best improves.
            if (gameModeStats.overallCompleted)
            {
                if (gameModeStats.gameScore < gameModeStats.sessionHighScore)
                {
                    gameModeStats.sessionHighScore = gameModeStats.gameScore;

                    if (gameModeStats.gameScore < gameModeStats.highScore)
                    {
                        gameModeStats.highScore = gameModeStats.gameScore;
                    }
                }
            }
            else
            {
                // First win ever: both bests are set directly from this time instead of being
                // compared.
                gameModeStats.sessionHighScore = gameModeStats.gameScore;
                gameModeStats.highScore = gameModeStats.gameScore;
                gameModeStats.overallCompleted = true;
            }
        }
        else
        {

        }
        base.EndGame(didWin);
    }

    public override void OnMouseDown()
    {
        if (GameController.inst.gameState == GameStates.Playing)
        {
            // The screen is split at its midpoint. On a 1920-pixel-wide screen, x = 960 gives
            // exactly 0.5, which matches neither branch, so no rotation happens.
            if (Input.mousePosition.x / Screen.width < 0.5f)
            {
                RotateLeft();
            }
            else if (Input.mousePosition.x / Screen.width > 0.5f)
            {
                RotateRight();
            }
        }
        else if (GameController.inst.gameState == GameStates.GameOver)
        {
           
        }

        base.OnMouseDown();
    }

    public override void OnTouchDown()
    {
        if (GameController.inst.gameState == GameStates.Playing)
        {
            // Touch input is read through Input.mousePosition, using the same half-screen split as
            // the mouse handler.
            if (Input.mousePosition.x / Screen.width < 0.5f)
            {
                RotateLeft();
            }
            else if (Input.mousePosition.x / Screen.width > 0.5f)
            {
                RotateRight();
            }
        }
        else if (GameController.inst.gameState == GameStates.GameOver)
        {
            
        }

        base.OnTouchDown();
    }

    public override void OnLeftButtonDown()
    {
        // Unlike mouse and touch input, the keyboard rotation is not gated on the game state.
        RotateLeft();

        base.OnLeftButtonDown();
    }

    public override void OnRightButtonDown()
    {
        RotateRight();

        base.OnRightButtonDown();
    }

    public override void OnEnterButtonDown()
    {
        // Enter restarts the game only from the game-over state.
        if (GameController.inst.gameState == GameStates.GameOver)
        {
            GameController.inst.StartGame();
        }

        base.OnEnterButtonDown();
    }

    public override void OnBackButtonDown()
    {
        // Back returns to mode select in any state and passes in the current mode.
        GameController.inst.gameModeController.SetModeSelect(GameController.inst.gameModeController.currentGameMode);
        base.OnBackButtonDown();
    }

    public override void OnHitEnemyGate()
    {
        // An enemy gate ends the run as a loss, so the records are not updated.
        EndGame(false);
        base.OnHitEnemyGate();
    }

    public override void OnHitBoostGate()
    {
        base.OnHitBoostGate();
    }

    public override string GetFormattedScore()
    {
        return gameModeStats.gameScore.ToTime(2);
    }

    public override string GetFormattedHighScore()
    {
        if (gameModeStats.overallCompleted)
        {
            return gameModeStats.highScore.ToTime(2);
        }
        // The arguments are strings, so the 00 format is not applied to them, and the result is
        // "--:--". It is shown until the first win.
        return string.Format("{0:00}:{1:00}", "--", "--");
    }

    public override void SetGameModeActive(bool state)
    {
        base.SetGameModeActive(state);
    }

    public override void SetGameProperties()
    {
        base.SetGameProperties();
    }
}
