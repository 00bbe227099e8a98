/*
 * An endless mode: the score is the survival time, and a higher score is better. StartGame hides
 * the game-over screen and shows the survival panel, and EndGame does the reverse. EndGame then
 * rounds the score, raises the session and all-time bests, writes both to the game-over screen and
 * always reports the run as a win to the base class. The only way a run ends here is hitting an
 * enemy gate. The subclasses in this document inherit this behaviour and override EndGame to
 * submit a stat before calling this one.
 */
using UnityEngine;

[System.Serializable]
public class SurvivalMode : GameMode
{

    public SurvivalMode()
    {

    }

    public override void Awake()
    {
        base.Awake();
    }

    /// <summary>
    /// Every subclass's Reset in this document only calls this method, so all of them share these
    /// values.
    /// </summary>
    public override void Reset()
    {
        gameMode = GameModes.Survival;
        name = "Survival";
        titleScreenProps.name = "Survival";
		titleScreenProps.description = "Survive as long as possible";
        titleScreenProps.shapeColor = new Color32(0, 169, 255, 255);
        titleScreenProps.backgroundColor = new Color32(67, 1, 71, 255);
        playerProps.speed = 34;
        playerProps.acceleration = 0;
        playerProps.playerState = PlayerStates.Playing;
        playerProps.positionMode = PlayerPositionMode.Inside;

        shapeProps.initialShape = Shapes.Triangle;
        // Shapes advance in LinearRepeat order, driven by gate count, with 14 gates per shape.
        shapeProps.shapeProgressionMode = ShapeProgressionMode.LinearRepeat;
        shapeProps.shapeProgressionRequirementMode = ShapeProgressionRequirementMode.Gates;
        shapeProps.gateProgressionDistance = 400;
        shapeProps.gateProgressionTime = 8;
        shapeProps.gatesPerShape = 14;
        shapeProps.instantOnceShapeChanged = false;
        shapeProps.shapeChangeLength = 46;
        shapeProps.nextShapeIndex = 8;
        shapeProps.radiusChangeMode = RadiusChangeMode.Random;
        shapeProps.minRadius = new DistanceVaryingValue(7, 8, 8, -0.00075f);
        shapeProps.maxRadius = new DistanceVaryingValue(8, 8, 11, 0.0015f);
        shapeProps.minRadiusCommandLength = new DistanceVaryingValue(80, 40, 80, -0.025f);
        shapeProps.maxRadiusCommandLength = new DistanceVaryingValue(160, 80, 160, -0.05f);

        // Only enemy gates spawn, which is why boostSpeed is 0.
        gateProps.gateSpawnMode = GateSpawnMode.Enemies;
        gateProps.boostSpeed = 0;
        gateProps.startGateSpawnDistance = 46;
        // The minimum and maximum spawn intervals are built from identical arguments, so the
        // interval range has no spread.
        gateProps.minGateSpawnInterval = new DistanceVaryingValue(24, 0, 0, 0);
        gateProps.maxGateSpawnInterval = new DistanceVaryingValue(24, 0, 0, 0);
        // The difficulty ranges start with the minimum below the maximum: 0.5 against 0.75.
        gateProps.minGateDifficulty = new DistanceVaryingValue(0.5f, 0, 1, 0.00015f);
        gateProps.maxGateDifficulty = new DistanceVaryingValue(0.75f, 0, 1, 0.00005f);

        gateProps.gateColorStaticDistance = 60;
        gateProps.gateColorFadeDistance = 40;

        // Rotations come from the random ranges in PathProps, and those rotations may be inverted.
        pathProps.pathCommandState = PathCommandStates.Random;
        pathProps.canInvertRandomRotation = true;

        tunnelLineSpeed = new Vector2(-64 * 0.1f, 0);

        guiProps.guiDisplayType = GUITypes.SurvivalMode;
    }

    public override void AwakeMode()
    {
        base.AwakeMode();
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
        else if (GameController.inst.gameState == GameStates.ModeSelectScreen)
        {
           
        }
        else if (GameController.inst.gameState == GameStates.Playing)
        {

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
        // Swaps the panels before base.StartGame runs. EndGame reverses this.
        GUIController.inst.gameOverScreen.SetActive(false);
        GUIController.inst.survivalMode.SetActive(true);
        base.StartGame();
    }

    public override void UpdateGame()
    {
        // The score tracks elapsed time, so surviving longer gives a higher score.
        gameModeStats.gameScore = gameModeStats.gameTime;

        base.UpdateGame();
    }

    public override void EndGame(bool didWin)
    {
        GUIController.inst.gameOverScreen.SetActive(true);
        GUIController.inst.survivalMode.SetActive(false);

        // Rounds to two decimals. For example, 12.3456 becomes 1234.56, rounds to 1235 and ends as
        // 12.35.
        gameModeStats.gameScore = Mathf.Round(gameModeStats.gameScore * 100) * 0.01f;

        // Only a higher score replaces the session best. The all-time best is checked only inside
        // that branch.
        if (gameModeStats.gameScore > gameModeStats.sessionHighScore)
        {
            gameModeStats.sessionHighScore = gameModeStats.gameScore;
            if (gameModeStats.gameScore > gameModeStats.highScore)
            {
                gameModeStats.highScore = gameModeStats.gameScore;
            }

        }

        // Marks that a run has been recorded, which switches GetFormattedHighScore from the
        // placeholder to the stored time.
        if (!gameModeStats.overallCompleted)
        {
            gameModeStats.overallCompleted = true;
        }


        // Written after rounding and after the records are updated, so the displayed high score
        // already includes this run.
        GUIController.inst.gameOverScreen.score.SetText(gameModeStats.gameScore.ToTime(2));
        GUIController.inst.gameOverScreen.highScore.SetText(gameModeStats.highScore.ToTime(2));

        // Reports a win regardless of didWin, because every survival run ends in a recorded score.
        base.EndGame(true);
    }

    public override void OnMouseDown()
    {
        // Clicks act only while playing. Every other state is a no-op here.
        if (GameController.inst.gameState == GameStates.TitleScreen)
        {
            
        }
        else if (GameController.inst.gameState == GameStates.ModeSelectScreen)
        {
            
        }
        else if (GameController.inst.gameState == GameStates.Playing)
        {
            // The same midpoint split as MarathonMode: exactly half the screen width rotates
            // neither way.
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
        if (GameController.inst.gameState == GameStates.TitleScreen)
        {
            
        }
        else if (GameController.inst.gameState == GameStates.ModeSelectScreen)
        {
           
        }
        else if (GameController.inst.gameState == GameStates.Playing)
        {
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
            // Unlike a mouse click, a touch in the game-over state restarts the game.
            GameController.inst.StartGame();
        }
        base.OnTouchDown();

    }

    public override void OnLeftButtonDown()
    {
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
        if (GameController.inst.gameState == GameStates.GameOver)
        {
            GameController.inst.StartGame();

        }
        base.OnEnterButtonDown();
    }

    public override void OnBackButtonDown()
    {
        if (GameController.inst.gameState == GameStates.GameOver)
        {
            // Back leaves for mode select only from game over, so it cannot abandon a run in
            // progress.
            GameController.inst.gameModeController.SetModeSelect(GameController.inst.gameModeController.currentGameMode);
        }
        base.OnBackButtonDown();
    }

    public override void OnVirtualLeftButtonDown()
    {
        // The virtual on-screen buttons rotate in any state, like the keyboard buttons.
        RotateLeft();
        base.OnVirtualLeftButtonDown();
    }

    public override void OnVirtualRightButtonDown()
    {
        RotateRight();
        base.OnVirtualRightButtonDown();
    }

    public override void RotateLeftStart()
    {
        base.RotateLeftStart();
    }

    public override void RotateLeft()
    {
        base.RotateLeft();
    }

    public override void RotateLeftEnd()
    {
        base.RotateLeftEnd();
    }

    public override void RotateRightStart()
    {
        base.RotateRightStart();
    }

    public override void RotateRight()
    {
        base.RotateRight();
    }

    public override void RotateRightEnd()
    {
        base.RotateRightEnd();
    }
    public override void OnHitEnemyGate()
    {
        // The enemy gate is the death condition, and EndGame records the run before the base gate
        // handling runs.
        EndGame(true);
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
        // The arguments are strings, so the 00 format is not applied, and "--:--" is shown until
        // the first recorded run.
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
