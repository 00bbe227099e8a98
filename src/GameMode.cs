/*
 * Base MonoBehaviour for a game mode: Awake loads its stats from save data by name, AwakeMode
 * subscribes to Player and InputController events and pushes the mode's prop bundles onto the
 * controller singletons, and each play runs StartGame, UpdateGame every frame through UpdateMode
 * while Playing, then EndGame. EndGame folds the play's distance and time into session and total
 * tallies here and on GameController, appends a GameModeRecord, saves and hands off to
 * GameController. Subclasses supply defaults in Reset and react through the virtual input, gate
 * and formatting methods. SetGameModeActive(true) and (false) must be paired so handlers are
 * neither doubled nor left attached.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using LitJson;

#region GameMode
public class GameMode : MonoBehaviour
{
	public GameModes gameMode;
	/// <summary>
	/// Key for every save-data lookup and write in Awake, EndGame and SetLocked, so changing it
	/// detaches the mode from its stored stats.
	/// </summary>
	public string name = "Generic Game Mode";
	/// <summary>
	/// Awake does not load this from save data; it reaches save data only through SetLocked.
	/// </summary>
	public bool locked;
	/// <summary>
	/// Set at the end of SetGameModeActive, after subscriptions have changed.
	/// </summary>
	public bool isActive;
	public GameModeStats gameModeStats;
	/// <summary>
	/// Scratch reference for EndGame; each call assigns a new GameModeRecord, so records already
	/// added to the list are not overwritten.
	/// </summary>
	private GameModeRecord tmpGameModeRecord;

	public bool smoothEntrance;
	
	public TitleScreenProps titleScreenProps;
	public PlayerProps playerProps;
	public ShapeProps shapeProps;
	public GateProps gateProps;
	public PathProps pathProps;
	public TunnelProps tunnelProps;
	public TunnelVisualsProps tunnelVisualsProps;
	public CameraProps cameraProps;
	public GUIProps guiProps;
	public SoundProps soundProps;

	public bool tunnelLinePulse = true;
	public bool tunnelLineColorChange = true;
	public bool tunnelGridColorChange = true;
	/// <summary>
	/// Copied onto TunnelVisuals' line and grid materials in SetGameProperties; these live on the
	/// mode itself, not in tunnelVisualsProps.
	/// </summary>
	public Vector2 tunnelLinePosition;
	public Vector2 tunnelLineSpeed;
	public Vector2 tunnelGridPosition;
	public Vector2 tunnelGridSpeed;
	public bool tunnelGridPulse;

	/// <summary>
	/// Source returned by the last PlaySound call, for either in-game or game-over music; it is
	/// stopped before each replacement and in EndMode, so a new track replaces rather than overlaps
	/// the previous one.
	/// </summary>
	private AudioSource soundtrackSource;

	/// <summary>
	/// Empty in the base class; subclasses set their defaults here.
	/// </summary>
	public virtual void Reset()
	{
	}

	//Delegates
	public delegate void OnRotateLeftStartEvent();
	/// <summary>
	/// Each of these events is raised only by the matching Rotate method below.
	/// </summary>
	public event OnRotateLeftStartEvent OnRotateLeftStart;
	public delegate void OnRotateLeftEndEvent();
	public event OnRotateLeftEndEvent OnRotateLeftEnd;
	public delegate void OnRotateLeftEvent();
	public event OnRotateLeftEvent OnRotateLeft;
	public delegate void OnRotateRightStartEvent();
	public event OnRotateRightStartEvent OnRotateRightStart;
	public delegate void OnRotateRightEndEvent();
	public event OnRotateRightEndEvent OnRotateRightEnd;
	public delegate void OnRotateRightEvent();
	public event OnRotateRightEvent OnRotateRight;

	//Awake
    public virtual void Awake()
    {
    	// Needs PlayerPrefController.inst to be assigned before this runs. Every field triggers a
    	// fresh lookup by name; gameModeRecords takes the saved list object itself, so EndGame's
    	// Add lands in that same list. timesCompleted and the two dates are not restored here.
    	gameModeStats.timesPlayed = PlayerPrefController.inst.saveData.GetGameModeDataByGameModeName(name).timesPlayed;
    	gameModeStats.totalTime = PlayerPrefController.inst.saveData.GetGameModeDataByGameModeName(name).totalTime;
		gameModeStats.totalDistance = PlayerPrefController.inst.saveData.GetGameModeDataByGameModeName(name).totalDistance;
		gameModeStats.highScore = PlayerPrefController.inst.saveData.GetGameModeDataByGameModeName(name).highScore;
		gameModeStats.overallCompleted = PlayerPrefController.inst.saveData.GetGameModeDataByGameModeName(name).overallCompleted;
		gameModeStats.gameModeRecords = PlayerPrefController.inst.saveData.GetGameModeDataByGameModeName(name).gameModeRecords;
    }

    public virtual void Start()
    {
    }

	//Awakes this gameMode
	public virtual void AwakeMode()
	{
        // Subscribing here routes input and gate events to this mode from now on;
        // SetGameModeActive(true) already calls SetGameProperties, and the call after it applies
        // the same props again.
        SetGameModeActive(true);
        SetGameProperties();

		// Only these three session figures are zeroed; sessionTimesPlayed and sessionDistance keep
		// accumulating across activations.
		gameModeStats.sessionTime = 0f;
		gameModeStats.sessionHighScore = 0f;
		gameModeStats.sessionTimesCompleted = 0f;
	}

	//Start the gameMode
	public virtual void StartMode()
	{
	}
	
	//Update this gameMode
	public virtual void UpdateMode()
	{
		// Only the Playing state advances the game in the base class; the other branches do
		// nothing.
		if(GameController.inst.gameState == GameStates.TitleScreen)
		{
		}
		else if(GameController.inst.gameState == GameStates.ModeSelectScreen)
		{
		}
		else if(GameController.inst.gameState == GameStates.Playing)
		{
			UpdateGame();
		}
		else if(GameController.inst.gameState == GameStates.GameOver)
		{
		}
	}

	//End the gameMode
	public virtual void EndMode()
	{
        // Unsubscribes before notifying the controllers; GameController.EndGame is called directly
        // with false, so nothing is recorded or saved the way this class's EndGame would.
        SetGameModeActive(false);
        GameController.inst.EndGame(false);
        GUIController.inst.EndGameMode();

        if(soundtrackSource)
        {
        	AudioController.inst.StopSound(soundtrackSource);
        }
	}

	//Starts a game instance of this game mode
	public virtual void StartGame()
	{
		// Per-game figures start from zero; session and total figures keep accumulating.
		gameModeStats.gameCompleted = false;
		gameModeStats.gameScore = 0f;
		gameModeStats.gameDistance = 0f;
		gameModeStats.gameTime = 0f;
		gameModeStats.lastPlayedDate = DateTime.Now;

		// Checked before the increment, so firstPlayedDate is set only when no play has been
		// counted yet, including plays loaded from save data in Awake.
		if(gameModeStats.timesPlayed == 0)
		{
			gameModeStats.firstPlayedDate = DateTime.Now;
		}

		gameModeStats.timesPlayed++;
		gameModeStats.sessionTimesPlayed++;

		//Playing Music
        if(soundtrackSource)
        {
        	AudioController.inst.StopSound(soundtrackSource);
        }

        // Random.Range with ints excludes its upper bound, so the index runs 0 to Length-1; an
        // empty array starts no in-game music.
        if(soundProps.playing.Length > 0)
        {
       		soundtrackSource = AudioController.inst.PlaySound(soundProps.playing[UnityEngine.Random.Range(0, soundProps.playing.Length)], true, 1f, 1f);
        }

		// Cancels any running time-scale tween and restores scale 1, so a game never starts slowed
		// or sped up by a previous one.
		TimeController.inst.ResetTimeScale();
	}

	//Updates the current game
	public virtual void UpdateGame()
	{
		// Distance is copied from the player each frame rather than summed; the times add
		// Time.deltaTime, which is scaled by Time.timeScale, so slowed play counts less time.
		gameModeStats.gameDistance = Player.inst.gameDistance;
		gameModeStats.gameTime += Time.deltaTime;
		gameModeStats.sessionTime += Time.deltaTime;
		gameModeStats.totalTime += Time.deltaTime;
	}
	
	//Ends the current game
	public virtual void EndGame(bool didWin = false)
	{
		GC.Collect();

		// A win raises the mode's, the session's and GameController's completion counters
		// together.
		if(didWin)
		{
			gameModeStats.gameCompleted = true;
			gameModeStats.timesCompleted++;
			gameModeStats.sessionTimesCompleted++;
			GameController.inst.sessionTimesCompleted++;
			GameController.inst.totalTimesCompleted++;
		}
		
		// gameDistance holds the last value UpdateGame copied and is added once here, e.g. a
		// 1200-unit run raises the mode's session and total and GameController's session and total
		// by 1200 each.
		gameModeStats.sessionDistance += gameModeStats.gameDistance;
		gameModeStats.totalDistance += gameModeStats.gameDistance;

		GameController.inst.sessionDistance += gameModeStats.gameDistance;
		GameController.inst.totalDistance += gameModeStats.gameDistance;
		GameController.inst.sessionPlayTime += gameModeStats.gameTime;
		GameController.inst.totalPlayTime += gameModeStats.gameTime;
		
		// Exactly one record is appended per EndGame call, win or not.
		tmpGameModeRecord = new GameModeRecord();
		tmpGameModeRecord.playDate = DateTime.Now;
		tmpGameModeRecord.score = gameModeStats.gameScore;
		tmpGameModeRecord.distance = gameModeStats.gameDistance;
		tmpGameModeRecord.playTime = gameModeStats.gameTime;
		tmpGameModeRecord.completed = gameModeStats.gameCompleted;
		
		gameModeStats.gameModeRecords.Add(tmpGameModeRecord);
		
		// Global figures come from GameController, per-mode figures from gameModeStats, with
		// highScore and overallCompleted written as they stand; Save runs before
		// GameController.EndGame so stored data already includes this game.
		PlayerPrefController.inst.saveData.totalTimesCompleted = GameController.inst.totalTimesCompleted;
		PlayerPrefController.inst.saveData.totalDistance = GameController.inst.totalDistance;
		PlayerPrefController.inst.saveData.totalPlayTime = GameController.inst.totalPlayTime;
		PlayerPrefController.inst.saveData.GetGameModeDataByGameModeName(name).timesPlayed = gameModeStats.timesPlayed;
		PlayerPrefController.inst.saveData.GetGameModeDataByGameModeName(name).totalTime = gameModeStats.totalTime;
		PlayerPrefController.inst.saveData.GetGameModeDataByGameModeName(name).totalDistance = gameModeStats.totalDistance;
		PlayerPrefController.inst.saveData.GetGameModeDataByGameModeName(name).highScore = gameModeStats.highScore;
		PlayerPrefController.inst.saveData.GetGameModeDataByGameModeName(name).overallCompleted = gameModeStats.overallCompleted;
		PlayerPrefController.inst.saveData.GetGameModeDataByGameModeName(name).gameModeRecords = gameModeStats.gameModeRecords;
		PlayerPrefController.inst.Save();

        if(soundtrackSource)
        {
        	AudioController.inst.StopSound(soundtrackSource);
        }
        
        // The game-over track replaces the in-game one and is picked the same way as in StartGame.
        if(soundProps.gameOver.Length > 0)
        {
       		soundtrackSource = AudioController.inst.PlaySound(soundProps.gameOver[UnityEngine.Random.Range(0, soundProps.gameOver.Length)], true, 1f, 1f);
        }
		
		// Handed to GameController last, after stats are saved and the music switched.
		GameController.inst.EndGame(didWin);
	}

	//Set the gamemode to active or not; handle events
    public virtual void SetGameModeActive(bool state)
    {
        // Each true call adds another copy of every handler, because multicast delegates keep
        // duplicates, so calls must alternate true and false or handlers run twice.
        if(state)
        {
	        Player.inst.OnHitEnemyGate += new Player.HitEnemyGateEvent(OnHitEnemyGate);
	        Player.inst.OnHitBoostGate += new Player.HitBoostGateEvent(OnHitBoostGate);
        
	        InputController.inst.OnMouseDown += new InputController.OnMouseDownEvent(OnMouseDown);
	        InputController.inst.OnTouchDown += new InputController.OnTouchDownEvent(OnTouchDown);
	        InputController.inst.OnLeftButtonDown += new InputController.OnLeftButtonDownEvent(OnLeftButtonDown);
	        InputController.inst.OnRightButtonDown += new InputController.OnRightButtonDownEvent(OnRightButtonDown);
	        InputController.inst.OnEnterButtonDown += new InputController.OnEnterButtonDownEvent(OnEnterButtonDown);
	        InputController.inst.OnBackButtonDown += new InputController.OnBackButtonDownEvent(OnBackButtonDown);
	        
	        // Props are pushed once the handlers are in place.
	        SetGameProperties();
        }
        else
        {
	        // A newly built delegate still removes the earlier subscription because delegate
	        // equality compares the target object and method; each removal drops one copy.
	        Player.inst.OnHitEnemyGate -= new Player.HitEnemyGateEvent(OnHitEnemyGate);
	        Player.inst.OnHitBoostGate -= new Player.HitBoostGateEvent(OnHitBoostGate);
	        
	        InputController.inst.OnMouseDown -= new InputController.OnMouseDownEvent(OnMouseDown);
	        InputController.inst.OnTouchDown -= new InputController.OnTouchDownEvent(OnTouchDown);
	        InputController.inst.OnLeftButtonDown -= new InputController.OnLeftButtonDownEvent(OnLeftButtonDown);
	        InputController.inst.OnRightButtonDown -= new InputController.OnRightButtonDownEvent(OnRightButtonDown);
	        InputController.inst.OnEnterButtonDown -= new InputController.OnEnterButtonDownEvent(OnEnterButtonDown);
	        InputController.inst.OnBackButtonDown -= new InputController.OnBackButtonDownEvent(OnBackButtonDown);
        }
        
        isActive = state;
    }

	//On Input events
	//Controller:
	public virtual void OnMouseDown()
	{
	}
	/// <summary>
	/// The input hooks are empty in the base class; overrides receive them only while the mode is
	/// active, through the subscriptions in SetGameModeActive.
	/// </summary>
	public virtual void OnTouchDown()
	{
	}
	public virtual void OnLeftButtonDown()
	{
	}
	public virtual void OnRightButtonDown()
	{
	}
	public virtual void OnEnterButtonDown()
	{
	}
	public virtual void OnBackButtonDown()
	{
	}
	//GUI Controller:
	public virtual void OnVirtualLeftButtonDown()
	{
	}
	/// <summary>
	/// The virtual-button hooks are not subscribed in SetGameModeActive, so they run only when
	/// called on the mode directly.
	/// </summary>
	public virtual void OnVirtualRightButtonDown()
	{
	}
	
	public virtual void RotateLeftStart()
	{
		// The null check is needed because raising an event with no subscribers throws
		// NullReferenceException; the same guard is used in every Rotate method.
		if(OnRotateLeftStart != null)
		{
			OnRotateLeftStart();
		}
	}
	public virtual void RotateLeft()
	{
		if(OnRotateLeft != null)
		{
			OnRotateLeft();
		}
	}
	public virtual void RotateLeftEnd()
	{
		if(OnRotateLeftEnd != null)
		{
			OnRotateLeftEnd();
		}
	}
	public virtual void RotateRightStart()
	{
		if(OnRotateRightStart != null)
		{
			OnRotateRightStart();
		}
	}
	public virtual void RotateRight()
	{
		if(OnRotateRight != null)
		{
			OnRotateRight();
		}
	}
	public virtual void RotateRightEnd()
	{
		if(OnRotateRightEnd != null)
		{
			OnRotateRightEnd();
		}
	}
	//Player Events
	public virtual void OnHitEnemyGate()
	{
	}
	public virtual void OnHitBoostGate()
	{
	}
	
	public virtual bool GetLocked()
	{
		return locked;
	}

	public virtual void SetLocked(bool state)
	{
		locked = state;

		// Persists immediately, whereas stats are saved only in EndGame.
		PlayerPrefController.inst.saveData.GetGameModeDataByGameModeName(name).locked = state;
		PlayerPrefController.inst.Save();
	}

	//Formatting
	public virtual string GetFormattedScore()
	{
		// Returns empty text in the base class; a mode that keeps a score overrides this and
		// GetFormattedHighScore.
		return string.Empty;
	}
	public virtual string GetFormattedHighScore()
	{
		return string.Empty;
	}
	public virtual string GetFormattedGameTime()
	{
		// gameTime, sessionTime and totalTime are seconds summed in UpdateGame, so all three
		// include a game still in progress.
		return gameModeStats.gameTime.ToTime(2);
	}
	public virtual string GetFormattedSessionTime()
	{
		return gameModeStats.sessionTime.ToTime(2);
	}
	public virtual string GetFormattedTotalTime()
	{
		return gameModeStats.totalTime.ToTime(2);
	}
	public virtual string GetFormattedGameDistance()
	{
		// gameDistance mirrors Player.inst.gameDistance; sessionDistance and totalDistance are
		// summed only in EndGame, so they exclude a game in progress.
		return gameModeStats.gameDistance.ToDistance();
	}
	public virtual string GetFormattedSessionDistance()
	{
		return gameModeStats.sessionDistance.ToDistance();
	}
	public virtual string GetFormattedTotalDistance()
	{
		return gameModeStats.totalDistance.ToDistance();
	}

	public virtual void SetGameProperties()
	{
        // Copies the prop bundles onto the controller singletons, so each inst must already be
        // assigned; the values stay until another SetGameProperties call overwrites them.
        Player.inst.startSpeed = playerProps.speed;
        Player.inst.acceleration = playerProps.acceleration;
        Player.inst.playerState = playerProps.playerState;
        Player.inst.positionMode = playerProps.positionMode;
        Player.inst.heightFromGround = playerProps.heightFromGround;
        Player.inst.defaultRotateSpeed = playerProps.defaultRotateSpeed;

        ShapeController.inst.initialShape = shapeProps.initialShape;
        ShapeController.inst.shapeList = shapeProps.shapeList;
        ShapeController.inst.shapeProgressionMode = shapeProps.shapeProgressionMode;
        ShapeController.inst.shapeProgressionRequirementMode = shapeProps.shapeProgressionRequirementMode;
        ShapeController.inst.gateProgressionDistance = shapeProps.gateProgressionDistance;
        ShapeController.inst.gateProgressionTime = shapeProps.gateProgressionTime;
        ShapeController.inst.gatesPerShape = shapeProps.gatesPerShape;
        ShapeController.inst.instantOnceShapeChanged = shapeProps.instantOnceShapeChanged;
        ShapeController.inst.shapeChangeLength = shapeProps.shapeChangeLength;
        ShapeController.inst.nextShapeIndex = shapeProps.nextShapeIndex;

        ShapeController.inst.radiusChangeMode = shapeProps.radiusChangeMode;
        ShapeController.inst.minRadius = shapeProps.minRadius;
        ShapeController.inst.maxRadius = shapeProps.maxRadius;
        ShapeController.inst.minRadiusCommandLength = shapeProps.minRadiusCommandLength;
        ShapeController.inst.maxRadiusCommandLength = shapeProps.maxRadiusCommandLength;

        // gateSpawnMode has no initializer, so it holds the enum's default value unless Reset or
        // the inspector sets it.
        GateController.inst.gateSpawnMode = gateProps.gateSpawnMode;
        GateController.inst.boostSpeed = gateProps.boostSpeed;
        GateController.inst.startGateSpawnDistance = gateProps.startGateSpawnDistance;
        GateController.inst.minGateSpawnInterval = gateProps.minGateSpawnInterval;
        GateController.inst.maxGateSpawnInterval = gateProps.maxGateSpawnInterval;
        GateController.inst.minGateDifficulty = gateProps.minGateDifficulty;
        GateController.inst.maxGateDifficulty = gateProps.maxGateDifficulty;
        GateController.inst.gateColorStaticDistance = gateProps.gateColorStaticDistance;
        GateController.inst.gateColorFadeDistance = gateProps.gateColorFadeDistance;

        PathController.inst.pathCommandState = pathProps.pathCommandState;
        PathController.inst.canInvertRandomRotation = pathProps.canInvertRandomRotation;
        PathController.inst.minRandomRotation = pathProps.minRandomRotation;
        PathController.inst.maxRandomRotation = pathProps.maxRandomRotation;
        PathController.inst.minRandomZRotation = pathProps.minRandomZRotation;
        PathController.inst.maxRandomZRotation = pathProps.maxRandomZRotation;
        PathController.inst.sineZRotationMagnitude = pathProps.sineZRotationMagnitude;
        PathController.inst.sineZRotationTime = pathProps.sineZRotationTime;
        PathController.inst.changeShapeZRotation = pathProps.changeShapeZRotation;
        PathController.inst.changeShapeZRotationPerShape = pathProps.changeShapeZRotationPerShape;
        PathController.inst.commandStartDistance = pathProps.commandStartDistance;
        PathController.inst.minCommandInterval = pathProps.minCommandInterval;
        PathController.inst.maxCommandInterval = pathProps.maxCommandInterval;
        PathController.inst.minCommandLength = pathProps.minCommandLength;
        PathController.inst.maxCommandLength = pathProps.maxCommandLength;
        
        TunnelRenderer.inst.startDistance = tunnelProps.startDistance;
        TunnelRenderer.inst.tunnelLength = tunnelProps.tunnelLength;

		TunnelVisuals.inst.createTunnelCap = tunnelVisualsProps.createTunnelCap;
		TunnelVisuals.inst.createTunnelCapCollider = tunnelVisualsProps.createTunnelCapCollider;
		TunnelVisuals.inst.colors = tunnelVisualsProps.colors;
		TunnelVisuals.inst.colorGradient = tunnelVisualsProps.colorGradient;
		// Starts the tunnel at the gradient's colour at time 0, its start.
		TunnelVisuals.inst.masterTunnelProperties.SetColor(tunnelVisualsProps.colorGradient.Evaluate(0f));
        TunnelVisuals.inst.lineMaterial.position = tunnelLinePosition;
        TunnelVisuals.inst.lineMaterial.speed = tunnelLineSpeed;
        TunnelVisuals.inst.lineMaterial.pulseToMusic = tunnelLinePulse;
        TunnelVisuals.inst.gridMaterial.position = tunnelGridPosition;
        TunnelVisuals.inst.gridMaterial.speed = tunnelGridSpeed;
        TunnelVisuals.inst.gridMaterial.pulseToMusic = tunnelGridPulse;
        
        CameraController.inst.backgroundColor = cameraProps.backgroundColor;
        CameraController.inst.SetUseSpeedFOV(cameraProps.useSpeedFOV);

        GUIController.inst.SetGUIDisplayType(guiProps.guiDisplayType);


        // Both arrays are reassigned either way, so the player never keeps a previous mode's
        // rotate sounds when this mode has none of its own.
        if(soundProps.rotateLeftSounds.Length > 0)
        {
        	Player.inst.rotateLeftSounds = soundProps.rotateLeftSounds;
        }
        else
        {
        	Player.inst.rotateLeftSounds = SoundController.inst.defaultRotateLeftSounds;
        }
        if(soundProps.rotateRightSounds.Length > 0)
        {
        	Player.inst.rotateRightSounds = soundProps.rotateRightSounds;
        }
        else
        {
        	Player.inst.rotateRightSounds = SoundController.inst.defaultRotateRightSounds;
        }
	}
}
#endregion

#region GameModeStats
/// <summary>
/// game fields cover one play and are reset in StartGame; the total fields, timesPlayed, highScore,
/// overallCompleted and the record list are loaded in Awake and written back in EndGame.
/// </summary>
[Serializable]
public class GameModeStats
{
	public DateTime firstPlayedDate;
	public DateTime lastPlayedDate;
	public int timesPlayed;
	public int sessionTimesPlayed;
	public float totalTime;
	public float sessionTime;
	public float gameTime;
	public float totalDistance;
	public float sessionDistance;
	public float gameDistance;
	public float highScore;
	public float sessionHighScore;
	public float gameScore;
	public float timesCompleted;
	public float sessionTimesCompleted;
	public bool gameCompleted;
	public bool sessionCompleted;
	public bool overallCompleted;

	/// <summary>
	/// Starts empty, but Awake replaces it with the list held in save data.
	/// </summary>
	public List<GameModeRecord> gameModeRecords = new List<GameModeRecord>();
}

#region GameModeRecord
/// <summary>
/// Snapshot of one finished game, filled in EndGame from the game fields and the current time.
/// </summary>
[Serializable]
public class GameModeRecord
{
	public DateTime playDate;
	public float score;
	public float distance;
	public float playTime;
	public bool completed;
}
#endregion
#endregion

#region Props

#region TitleScreenProps
[System.Serializable]
public class TitleScreenProps
{
	public bool secret = true;

	public int displayIndex;
	public bool display = true;
	public string name = "Generic Game Mode";
	public string description = "Generic Game Description";
	public string lockedName = "LOCKED";
	public string lockedDescription = string.Empty;
	public Color shapeColor = new Color(0f, 0.55f, 1f, 1f);
	public Color backgroundColor = new Color(0.175f, 1f, 0.25f, 1f);
	public float tunnelSpeed;
}
#endregion

#region PlayerProps
[Serializable]
public class PlayerProps
{
	public float speed = 34f;
	public float acceleration;
	public PlayerStates playerState = PlayerStates.Playing;
	public PlayerPositionMode positionMode = PlayerPositionMode.Inside;
	public float heightFromGround = 1.1f;
	public float defaultRotateSpeed = 0.5f;

	/// <summary>
	/// Stops the player with zero speed and acceleration, the Playing state and the Inside
	/// position; heightFromGround and defaultRotateSpeed keep their values.
	/// </summary>
	public void SetStatic()
	{
		speed = 0f;
		acceleration = 0f;
		playerState = PlayerStates.Playing;
		positionMode = PlayerPositionMode.Inside;
	}
}
#endregion

#region ShapeProps
[Serializable]
public class ShapeProps
{
	public Shapes initialShape = Shapes.Triangle;
	public Shapes[] shapeList = new Shapes[4] {Shapes.Triangle, Shapes.Square, Shapes.Pentagon, Shapes.Hexagon};
	public ShapeProgressionMode shapeProgressionMode = ShapeProgressionMode.LinearRepeat;
	public ShapeProgressionRequirementMode shapeProgressionRequirementMode = ShapeProgressionRequirementMode.Distance;
	public float gateProgressionDistance = 400f;
	public float gateProgressionTime = 8f;
	public int gatesPerShape = 10;
	public bool instantOnceShapeChanged;
	public float shapeChangeLength = 50f;
	public int nextShapeIndex = 8;

	public RadiusChangeMode radiusChangeMode = RadiusChangeMode.Random;
	
	/// <summary>
	/// Starts at 7 but its range is 8 to 8, so at any non-negative distance the clamp holds it at
	/// 8.
	/// </summary>
	public DistanceVaryingValue minRadius = new DistanceVaryingValue(7f, 8f, 8f, -0.00075f);
	/// <summary>
	/// Grows by 0.0015 per unit: 8 at distance 0, 9.5 at 1000, capped at 11 from 2000 on.
	/// </summary>
	public DistanceVaryingValue maxRadius = new DistanceVaryingValue(8f, 8f, 11f, 0.0015f);
	public DistanceVaryingValue minRadiusCommandLength = new DistanceVaryingValue(80f, 40f, 80f, -0.025f);
	/// <summary>
	/// Both command lengths shrink with distance and hit their floors at distance 1600: the maximum
	/// at 160 - 0.05 × 1600 = 80, the minimum at 80 - 0.025 × 1600 = 40.
	/// </summary>
	public DistanceVaryingValue maxRadiusCommandLength = new DistanceVaryingValue(160f, 80f, 160f, -0.05f);
}
#endregion

#region GateProps
[Serializable]
public class GateProps
{
	public GateSpawnMode gateSpawnMode;
	public float boostSpeed = 14f;
	public float startGateSpawnDistance = 46f;
	/// <summary>
	/// With min and max both 0 there is no clamp, and with multiplier 0 both spawn intervals stay
	/// at 24 at every distance.
	/// </summary>
	public DistanceVaryingValue minGateSpawnInterval = new DistanceVaryingValue(24f, 00f, 00f, 0f);
	public DistanceVaryingValue maxGateSpawnInterval = new DistanceVaryingValue(24f, 00f, 00f, 0f);
	/// <summary>
	/// Difficulty rises slowly within 0 to 1: the minimum goes from 0.5 to 0.65 at distance 1000
	/// and reaches 1 near 3333; the maximum goes from 0.75 to 0.8 at 1000 and reaches 1 at 5000.
	/// </summary>
	public DistanceVaryingValue minGateDifficulty = new DistanceVaryingValue(0.50f, 0f, 1f, 0.00015f);
	public DistanceVaryingValue maxGateDifficulty = new DistanceVaryingValue(0.75f, 0f, 1f, 0.00005f);
	public float gateColorStaticDistance = 60f;
	public float gateColorFadeDistance = 40f;
}
#endregion

#endregion
