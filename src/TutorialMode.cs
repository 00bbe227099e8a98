/*
 * Runs a guided tutorial on top of GameMode. StartGame stops the player, spawns one enemy gate 100
 * units ahead and starts a coroutine that waits for the player to click or tap a hovered object or
 * press enter; then the path starts turning, the player accelerates and the state becomes Playing.
 * UpdateGame caps the speed at 30, raises the player from mid-radius as speed builds, and near
 * each gate starts a coroutine that tweens time toward a stop until the player rotates. Input
 * handlers talk to these coroutines only through the shared flags tutorialBeginTrigger,
 * shapeHovered and the startingRotating flags. Hitting an enemy gate ends the game as a win and
 * marks the intro tutorial completed.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Tutorial mode
/// </summary>
[System.Serializable]
public class TutorialMode : GameMode {
	/// <summary>
	/// gate1 and gate2 are spawned in sequence. Their distances decide when each gate tutorial
	/// starts.
	/// </summary>
	private Gate gate1;
	private Gate gate2;
	private Gate gate3;
	
	public GameObject gateTutorial1;
	public GameObject gateTutorial2;

	private bool introTutorial1Seen;
	private bool gateTutorial1Seen;
	private bool gateTutorial2Seen;

	/// <summary>
	/// Set by the rotation inputs. startingRotating is only ever set to true, while the left and
	/// right flags are cleared on every UpdateGame.
	/// </summary>
	private bool startingRotating;
	private bool startingRotatingLeft;
	private bool startingRotatingRight;

	public AnimationCurve playerRadiusCurve;

	/// <summary>
	/// Set by UpdateGame on enter or on a click or tap while hovering; StartIntroTutorial1 ends
	/// when it becomes true.
	/// </summary>
	private bool tutorialBeginTrigger;

	private bool shapeHovered;
	private Ray ray;

	public float tunnelOpacityTimer;
	public AnimationCurve tunnelOpacityCurve;

	/// <summary>
	/// Reset this instance and set it up
	/// </summary>
	public override void Reset() {
		gameMode = GameModes.Survival;
		name = "Survival";
		
		titleScreenProps.name = "Survival";
		titleScreenProps.description = "Survive as long as possible";
		titleScreenProps.shapeColor = new Color32 (0, 169, 255, 255);
		titleScreenProps.backgroundColor = new Color32 (67, 1, 71, 255);
		
		playerProps.speed = 34f;
		playerProps.acceleration = 0.0f;
		playerProps.playerState = PlayerStates.Playing;
		playerProps.positionMode = PlayerPositionMode.Inside;
		
		shapeProps.initialShape = Shapes.Triangle;
		shapeProps.shapeProgressionMode = ShapeProgressionMode.Linear;
		shapeProps.shapeProgressionRequirementMode = ShapeProgressionRequirementMode.Gates;
		shapeProps.gateProgressionDistance = 400f;
		shapeProps.gateProgressionTime = 8f;
		shapeProps.gatesPerShape = 14;
		shapeProps.instantOnceShapeChanged = false;
		shapeProps.shapeChangeLength = 46f;
		shapeProps.nextShapeIndex = 8;
		shapeProps.radiusChangeMode = RadiusChangeMode.Random;
		shapeProps.minRadius = new DistanceVaryingValue(7f, 8f, 8f, -0.00075f);
		shapeProps.maxRadius = new DistanceVaryingValue(8f, 8f, 11f, 0.0015f);
		shapeProps.minRadiusCommandLength = new DistanceVaryingValue(80f, 40f, 80.0f, -0.025f);
		shapeProps.maxRadiusCommandLength = new DistanceVaryingValue(160f, 80f, 160.0f, -0.05f);
		
		gateProps.gateSpawnMode = GateSpawnMode.Enemies;
		gateProps.boostSpeed = 0f;
		gateProps.startGateSpawnDistance = 46f;
		gateProps.minGateSpawnInterval = new DistanceVaryingValue(24f, 0f, 0f, 0f);
		gateProps.maxGateSpawnInterval = new DistanceVaryingValue(24f, 0f, 0f, 0f);
		gateProps.minGateDifficulty = new DistanceVaryingValue(0.5f, 0f, 1f, 0.00015f);
		gateProps.maxGateDifficulty = new DistanceVaryingValue(0.75f, 0f, 1f, 0.00005f);
		gateProps.gateColorStaticDistance = 60f;
		gateProps.gateColorFadeDistance = 40f;
		
		pathProps.pathCommandState = PathCommandStates.Straight;
		pathProps.canInvertRandomRotation = true;
		
		tunnelVisualsProps.createTunnelCap = true;
		tunnelVisualsProps.createTunnelCapCollider = true;

		tunnelProps.startDistance = 14f;

		// These later assignments override the gateSpawnMode and gateProgressionDistance set
		// above, so the effective values are None and 100.
		gateProps.gateSpawnMode = GateSpawnMode.None;
		shapeProps.gateProgressionDistance = 100f;

		tunnelLineSpeed = new Vector2 (-6.4f, 0f);

		// GUI Setup
		guiProps.guiDisplayType = GUITypes.SurvivalMode;
	}
	
	/// <summary>
	/// Start this instance
	/// </summary>
	public override void StartMode() {
		base.StartMode();
	}
	
	/// <summary>
	/// Update this instance
	/// </summary>
	public override void UpdateMode() {
		// Update Score in Update
		if (GameController.inst.gameState == GameStates.Playing){
			// While playing, the score is the elapsed game time. After game over, enter restarts
			// and back returns to this mode's title screen.
			gameModeStats.gameScore = gameModeStats.gameTime; // WITHOUT accounting for shape progression
			
		} else if (GameController.inst.gameState == GameStates.GameOver) {
			if (InputController.inst.enterButtonDown){
				GameController.inst.StartGame();
			} else if (InputController.inst.backButtonDown){
				GameController.inst.gameModeController.SetTitleScreen(GameController.inst.gameModeController.currentGameMode);
			}
		}
		base.UpdateMode();
	}
	
	/// <summary>
	/// Ends this instance
	/// </summary>
	public override void EndMode() {
		base.EndMode();
	}
	
	/// <summary>
	/// Start the game
	/// </summary>
	public override void StartGame(){



		// Game Stuff
		Player.inst.speed = 0f;
		Player.inst.acceleration = 0.0f;
		Player.inst.SetCanRotate(true);
		
		// The first gate is spawned here by hand and sits 100 units ahead of the stopped player.
		gate1 = GateController.inst.SpawnGate(Player.inst.distance + 100f, GateController.inst.enemyGatePrefab, new int[]{0});
		
		// StartCoroutine runs the coroutine up to its first yield right away, so
		// introTutorial1Seen is set before the next line.
		StartCoroutine(StartIntroTutorial1());
		
		base.StartGame();
	}
	
	/// <summary>
	/// Update the game
	/// </summary>
	public override void UpdateGame() {
		UpdateTunnelOpacity();
		if (Player.inst.speed < 30f){
			// The height moves from half the pipe radius toward 1.1 as speed nears 30. For
			// example, with radius 8 and a curve value of 0 at speed 0, the height is 4. At speed
			// 30 or above this is skipped and the last height stays.
			Player.inst.heightFromGround = Mathf.Lerp(ShapeController.inst.GetPipeRadiusAtDist(Player.inst.distance) * (1-0.5f), 1.1f, playerRadiusCurve.Evaluate(Player.inst.speed / 30f));
		}

		// Hard cap on speed; acceleration is zeroed so the cap holds.
		if (Player.inst.speed > 30f){
			Player.inst.speed = 30f;
			Player.inst.acceleration = 0.0f;
		}

		if (gate1 != null){
			// Fires within 20 units of the gate. The coroutine sets gateTutorial1Seen before its
			// first yield, so this block runs only once and gate2 is spawned once.
			if (!gateTutorial1Seen && Player.inst.distance > gate1.distance - 20f){
				Debug.Log(123);
				StartCoroutine(StartGateTutorial1());

				gate2 = GateController.inst.SpawnGate(Player.inst.distance + 100f, GateController.inst.enemyGatePrefab, new int[]{1, 2});
			}
		}

		if (gate2 != null){
			if (!gateTutorial2Seen && Player.inst.distance > gate2.distance - 20f){
				Debug.Log(45);
				StartCoroutine(StartGateTutorial2());
			}
		}

		// The one-shot direction flags last only until the next game update.
		if (startingRotatingLeft == true){
			startingRotatingLeft = false;
		}

		if (startingRotatingRight == true){
			startingRotatingRight = false;
		}

		// begin tutorial when shape is hovered
		if (InputController.inst.enterButtonDown || (shapeHovered && (InputController.inst.touchDown || InputController.inst.mouseDown))){
			tutorialBeginTrigger = true;
		}

		base.UpdateGame();
	}
	
	/// <summary>
	/// Ends the game
	/// </summary>
	public override void EndGame(bool didWin) {


		// Rounds to hundredths. For example, 12.346 becomes 1234.6, then 1235, then 12.35.
		gameModeStats.gameScore = (Mathf.Round(gameModeStats.gameScore * 100f)) * 0.01f;
		
		// Set session high score
		if (gameModeStats.gameScore > gameModeStats.sessionHighScore){
			gameModeStats.sessionHighScore = gameModeStats.gameScore;

			// Set the high score if the session high score is better
			if (gameModeStats.gameScore > gameModeStats.highScore){
				gameModeStats.highScore = gameModeStats.gameScore;
			}
		}

		if (!gameModeStats.overallCompleted)
			gameModeStats.overallCompleted = true;

		GameModeController.inst.introTutorialCompleted = true;

		// The base always receives true, whatever didWin is.
		base.EndGame(true);
	}

	public void UpdateTunnelOpacity(){
		// The timer keeps growing and drives both curves. The grid gets a fifth of the boost the
		// lines get.
		tunnelOpacityTimer += Time.deltaTime;
		
		// Tunnel Grid Colors
		TunnelVisuals.inst.gridMaterial.lightnessBoost = tunnelOpacityCurve.Evaluate(tunnelOpacityTimer) * 0.2f;
		TunnelVisuals.inst.lineMaterial.lightnessBoost = tunnelOpacityCurve.Evaluate(tunnelOpacityTimer);
	}

	IEnumerator StartIntroTutorial1(){

		introTutorial1Seen = true;

		// Polls once per frame. Any collider under the mouse counts as hovered.
		while(!tutorialBeginTrigger){

			ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			if (Physics.Raycast(ray)){
				SetShapeHovered(true);
			} else {
				SetShapeHovered(false);
			}
			Debug.Log(shapeHovered);
			yield return null;
		}

		// Runs once the trigger is set. It starts path turning, makes the player accelerate from
		// rest and switches the state to Playing.
		PathController.inst.pathCommandState = PathCommandStates.RandomZ;

		// Do animations
		Player.inst.speed = 0f;
		Player.inst.acceleration = 10.0f;

		GameController.inst.gameState = GameStates.Playing;
		Debug.Log("FINISH");




	}

	IEnumerator StartGateTutorial1(){

		gateTutorial1Seen = true;

		// Tweens the time scale toward zero. yield return null still resumes every frame at time
		// scale 0, so the wait below keeps polling.
		TimeController.inst.TweenTimeScale(0f, 0.9f);

		while (!startingRotating){
			yield return null;
		}

		// Turns the player in whichever direction the input chose, then restores normal time.
		if (startingRotatingLeft){
			Player.inst.OnRotateLeft();
		} else if (startingRotatingRight){
			Player.inst.OnRotateRight();
		}

		PathController.inst.pathCommandState = PathCommandStates.Random;

		TimeController.inst.TweenTimeScale(1f, 0.2f);
		GameController.inst.gameState = GameStates.Playing;

		Debug.Log("FINISH");

	}

	IEnumerator StartGateTutorial2(){

		gateTutorial2Seen = true;
		
		TimeController.inst.TweenTimeScale(0f, 0.9f);
		
		// This wait ends only on a right rotation input, and the rotation is applied after time is
		// restored.
		while (!startingRotatingRight){
			yield return null;
		}
		
		TimeController.inst.TweenTimeScale(1f, 0.2f);
		
		Player.inst.OnRotateRight();

		GameController.inst.gameState = GameStates.Playing;
		
		Debug.Log("FINISH");
		
	}
	
	IEnumerator PauseAndShowTutorialMessage(float timeToWait, GameObject tutorialMessage){
		
		// Wait for required time to show tutorial message
		yield return new WaitForSeconds(timeToWait);
		
		Debug.Log("WaitAndPrint " + Time.time);
		
	}
	
	/// <summary>
	/// Raises the mouse button down event.
	/// </summary>
	public override void OnMouseDown(){
		if (GameController.inst.gameState == GameStates.Playing){
			
		} else if (GameController.inst.gameState == GameStates.GameOver){
			// Input.mousePosition starts at the bottom-left, so this is the lower-left corner: x
			// under 25% and y under 20% of the screen returns to the title screen.
			if (Input.mousePosition.x/Screen.width < 0.25f){
				if (Input.mousePosition.y/Screen.height < 0.2f){
					GameController.inst.gameModeController.SetTitleScreen(GameController.inst.gameModeController.currentGameMode);
				}
			}
		}
		base.OnMouseDown();
	}
	
	/// <summary>
	/// Raises the touch down event.
	/// </summary>
	public override void OnTouchDown(){
		if (GameController.inst.gameState == GameStates.Playing){
			// Left and right screen halves rotate and set the flags that the gate tutorials wait
			// on. A press exactly at the centre does nothing.
			if (Input.mousePosition.x / Screen.width < 0.5f){
				RotateLeft();
				startingRotating = true;
				startingRotatingLeft = true;
			} else if (Input.mousePosition.x / Screen.width > 0.5f){
				RotateRight();
				startingRotating = true;
				startingRotatingRight = true;
			}
		} else if (GameController.inst.gameState == GameStates.GameOver){
			if (Input.mousePosition.x/Screen.width < 0.25f){
				if (Input.mousePosition.y/Screen.height < 0.2f){
					GameController.inst.gameModeController.SetTitleScreen(GameController.inst.gameModeController.currentGameMode);
				}
			}
		}
		base.OnTouchDown();
	}

	public override void OnLeftButtonDown(){
		startingRotating = true;
		startingRotatingLeft = true;
		base.OnLeftButtonDown();
	}

	public override void OnRightButtonDown(){
		startingRotating = true;
		startingRotatingRight = true;
		base.OnRightButtonDown();
	}

	/// <summary>
	/// Raises the enter button down event.
	/// </summary>
	public override void OnEnterButtonDown() {
		base.OnEnterButtonDown();
	}
	
	/// <summary>
	/// Raises the back button down event.
	/// </summary>
	public override void OnBackButtonDown() {
		base.OnBackButtonDown();
	}
	
	/// <summary>
	/// Raises the hit enemy gate event.
	/// </summary>
	public override void OnHitEnemyGate() {
		// An enemy gate ends the tutorial as a win before the base handler runs.
		EndGame(true);
		base.OnHitEnemyGate();
	}
	
	/// <summary>
	/// Raises the hit boost gate event.
	/// </summary>
	public override void OnHitBoostGate() {
		base.OnHitBoostGate();
	}
	
	/// <summary>
	/// Gets the formatted and more readable score
	/// </summary>
	/// <returns>The formatted score.</returns>
	public override string GetFormattedScore(){
		// Shows whole seconds and hundredths. For example, 7.5 becomes "07:50".
		return string.Format("{0:00}:{1:00}", Mathf.FloorToInt(gameModeStats.gameScore), Mathf.FloorToInt(gameModeStats.gameScore*100)%100);
	}
	
	/// <summary>
	/// Gets the formatted high score.
	/// </summary>
	/// <returns>The formatted high score.</returns>
	public override string GetFormattedHighScore(){
		if (gameModeStats.overallCompleted){
			return string.Format("{0:00}:{1:00}", Mathf.FloorToInt(gameModeStats.highScore), Mathf.FloorToInt(gameModeStats.highScore*100)%100);
		} else {
			// Before the first completion the placeholders are inserted as plain text, giving
			// "--:--".
			return string.Format("{0:00}:{1:00}", "--", "--");
		}
	}
	
	/// <summary>
	/// Sets the game mode active
	/// </summary>
	/// <param name="state">If set to <c>true</c> state.</param>
	public override void SetGameModeActive(bool state) {
		base.SetGameModeActive(state);
	}
	
	/// <summary>
	/// Sets the game properties
	/// </summary>
	public override void SetGameProperties(){
		base.SetGameProperties();
	}

	public void SetShapeHovered(bool state){
		// Skips the write when the state is unchanged.
		if (shapeHovered == state)
			return;

		shapeHovered = state;
	}
}
