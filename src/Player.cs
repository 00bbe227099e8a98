using UnityEngine;
using System.Collections.Generic;
using System.Linq;


/// <summary>
/// Singleton runner that moves along the path by distance, turns between tunnel sides and sums
/// timed boosts into extra speed.
/// </summary>
public class Player : MonoBehaviour {

	// Singleton of this script
	public static Player inst;

	[HideInInspector]
	public Transform myTransform;

	// Current player state
	public PlayerStates playerState = PlayerStates.AutoStatic;
	public PlayerPositionMode positionMode = PlayerPositionMode.Inside;

	// Player speed variables
	public float startSpeed = 34;
	public float speed = 34;
	public float boostSpeed;
	public float acceleration;
	public AnimationCurve boostClampCurve;
	public AnimationCurve boostFalloffCurve;
	public List<Boost> boosts = new List<Boost>();
	private Boost tmpBoost;

	// rotationOffset values are how far into the future (and towards rotations) we
	// should look when moving through the path.
	public AnimationCurve rotationDistanceOffsetCurve;
	public float rotationDistanceOffset = 25;
	public float targetRotationDistanceOffset;
	public float rotationDistanceOffsetDamping = 5;

	// Distance used to track how far the player has traveled in meters
	public float startDistance;
	public float distance;
	public float gameDistance;

	// Player height from ground variables
	public float heightFromGround = 2.60f;
	private float lastTargetHeightFromGround;
	private float targetHeightFromGround;
	private float heightFromGroundTweenTime;
	private float heightFromGroundTweenTimer;

	// Player movement and rotation variables
	public Directions currentDirection = Directions.None;
	public bool canRotate = false;
	public bool canRotateLeft = false;
	public bool canRotateRight = false;
	public bool rotating;
	public bool canMove = true;
	public AnimationCurve rotationCurve = new AnimationCurve();
	public float defaultRotateSpeed = .5f;
	public float rotateSpeed = 1f;
	public float rotationTween;
	public float lastSideIndex;
	public float currentSideIndex;
	public int currentTargetSideIndex;
	public int targetSideIndex;

	// Immediate danger variables
	public bool inImmediateDanger;
	public float immediateDanger;

	// Start mode variables
	public float cameraOffset = 4;
	public float startModeTime = 2f;
	public float startModeTween;
	public float startModeSpeed;

	public AudioClip[] deathSounds;
	public AudioClip[] shapeChangeSounds;
	public AudioClip[] rotateLeftSounds;
	public AudioClip[] rotateRightSounds;

	public delegate void HitBoostGateEvent(); //defines the type of "event"
	public event HitBoostGateEvent OnHitBoostGate;

	public delegate void HitEnemyGateEvent(); //defines the type of "event"
	public event HitEnemyGateEvent OnHitEnemyGate;

	public PlayerPathLine pathLine;

	private bool changingShapeAtCurrentDistance;

	private Gate currentGate;
	private bool currentGateTremorCreated;
    
	public SpeedLines speedLines;
	public float rotationBoost;
	public float maxRotationBoost = 20;

	private Vector3 currentDir;
	private Vector3 lastDirection;

	public Vector3 cameraPos;
	public Quaternion cameraRot;

    void Awake () {

		// Store this as the player singleton
		inst = this;

		myTransform = transform;
	}

	public void StartPlayer(){

	}

	public void ChangeGameMode(){

	}

	public void StartGame(){

		// Allow the player to rotate
		SetCanRotate(true);

		// Tell the player to start moving
		SetPlayerState(PlayerStates.Playing);
		
		// The start distance is used to show distance passed rather than total distance passed
		startDistance = distance;

		// Reset speed variables
		speed = startSpeed;
		boostSpeed = 0;

		// Reset rotation variables
		lastSideIndex = 0;
		currentSideIndex = 0;
		currentTargetSideIndex = 0;
		targetSideIndex = 0;

		// Listen for the next gate in the level
		GateController.inst.OnCurrentGateChange += OnCurrentGateChange;
	}

	public void EndGame(){

		// Clear boosts
		ResetBoosts();

		// Update speed and FOV effects
		UpdateSpeedLines();
		UpdateFOV();

		// Don't allow the player to rotate anymore
		SetCanRotate(false);

		// Reset the player state
		SetPlayerState(PlayerStates.AutoStatic);

		// Reset the player transform
		ResetTransform();

		// Reset speed variables
		speed = startSpeed;

		// Clear rotation boosts
		boosts = new List<Boost>();
       
       // Unsubscribing here pairs with the subscription in StartGame, so each game adds exactly
       // one handler.
       GateController.inst.OnCurrentGateChange -= OnCurrentGateChange;
    }

    public void ResetTransform(){
		
		// Reset the distance values
		distance = startDistance = gameDistance = 0;

		// Reset the transform values
		myTransform.position = Vector3.zero;
		myTransform.rotation = Quaternion.identity;
	}


	public void SetPlayerState(PlayerStates newState){
		playerState = newState;
	}
	
	public void SetCanRotate(bool state){
		SetCanRotateLeft(state);
		SetCanRotateRight(state);
	}

	public void SetCanRotateLeft(bool state){
		// Returning early when the state is unchanged keeps the handler from being added or
		// removed twice.
		if(canRotateLeft==state){ return; }

		canRotateLeft = state;
		if(canRotateLeft){
			GameController.inst.gameModeController.currentGameMode.OnRotateLeft += OnRotateLeft;
		}else{
			GameController.inst.gameModeController.currentGameMode.OnRotateLeft -= OnRotateLeft;
		}
		CheckCanRotate();
	}

	public void SetCanRotateRight(bool state){
		if(canRotateRight==state){ return; }

		canRotateRight = state;
		if(canRotateRight){
			GameController.inst.gameModeController.currentGameMode.OnRotateRight += OnRotateRight;
		}else{
			GameController.inst.gameModeController.currentGameMode.OnRotateRight -= OnRotateRight;
		}
		CheckCanRotate();
	}

	/// <summary>
	/// canRotate only changes when both sides agree; with one side enabled and one disabled it
	/// keeps its previous value.
	/// </summary>
	public void CheckCanRotate(){
		if(canRotateLeft && canRotateRight){
			canRotate = true;
		}else if(!canRotateLeft && !canRotateRight){
			canRotate = false;
		}
	}

	public void OnRotateLeft(){

		// Reset the rotate speed
		rotateSpeed = defaultRotateSpeed;

		// Update the current and target indexes
		targetSideIndex++;
		currentDirection = Directions.Left;

		// Play a sound
		PlayRandomRotateLeftSound();

		// Start moving to the new position
		CheckCurrentSide();
		
		CameraController.inst.bloomController.SetLensFlareIntensity(0.5f);
		CameraController.inst.bloomController.TweenLensFlareIntensity(0, .3f);
	}

	public void OnRotateRight(){

		// Reset the rotate speed
		rotateSpeed = defaultRotateSpeed;

		// Update the current and target indexes
		targetSideIndex--;
		currentDirection = Directions.Right;

		// Play a sound
		PlayRandomRotateRightSound();

		// Start moving to the new position
		CheckCurrentSide();

		CameraController.inst.bloomController.SetLensFlareIntensity(0.5f);
		CameraController.inst.bloomController.TweenLensFlareIntensity(0, .3f);
	}

	public void PlayRandomRotateLeftSound(){
		// An empty sound array is skipped, because Random.Range(0,0) would index outside it.
		if(rotateLeftSounds.Length==0){ return; }

		AudioController.inst.PlaySound(rotateLeftSounds[Random.Range(0,rotateLeftSounds.Length)], false, 1f, 1f);
	}

	public void PlayRandomRotateRightSound(){
		if(rotateRightSounds.Length==0){ return; }

		AudioController.inst.PlaySound(rotateRightSounds[Random.Range(0,rotateRightSounds.Length)], false, 1f, 1f);
	}

	public void UpdatePlayer(){
		
		// Just a little debug stuff :)
		if(Input.GetKeyDown("l")){
			pathLine.enabled = !pathLine.enabled;
		}

		// Check if the player keeps pressing the left rotate button while rotating left
		if(currentDirection==Directions.Left && (Input.GetMouseButton(0) && Input.mousePosition.x < Screen.width/2 || Input.GetKey(KeyCode.LeftArrow)) ){

			// Update the boost value
			rotationBoost = rotationBoost + Time.deltaTime * 60f;
			rotateSpeed = rotateSpeed + Time.deltaTime * 2.2f;

		// See if the player keeps pressing the right rotate button while rotating right
		}else if(currentDirection==Directions.Right && (Input.GetMouseButton(0) && Input.mousePosition.x > Screen.width/2 || Input.GetKey(KeyCode.RightArrow)) ){

			// Rotation boost
			rotationBoost = rotationBoost + Time.deltaTime * 60f;
			rotateSpeed = rotateSpeed + Time.deltaTime * 2.2f;

		}else{

			// Update the boost value
			if(rotationBoost>0){
				rotationBoost = rotationBoost - Time.deltaTime * 12f;
				if(rotationBoost<0){
					rotationBoost = 0;
				}
			}
			// Releasing input drops the rotate speed straight back to the default rather than
			// easing it down.
			rotateSpeed = defaultRotateSpeed;
		}

		// Update the height from the ground
		UpdateHeightFromGround();

		// Check if the shape starts changing at the current distance
		if(ShapeController.inst.IsChangingShapeAtDist(distance) && !changingShapeAtCurrentDistance){
			StartChangingShapeAtCurrentDistance();
		}
		
		// Check if the shape stopped changing at the current distance
		if(!ShapeController.inst.IsChangingShapeAtDist(distance) && changingShapeAtCurrentDistance){
			EndChangingShapeAtCurrentDistance();
		}

		// Update the player rotation index postion if she's not rotating right now
		if(!rotating && !ShapeController.inst.IsChangingShapeAtDist(distance)){
			// While the player is idle and the shape is steady, every side index snaps to the
			// shape's repeating index, so the indexes do not drift apart.
			currentSideIndex = lastSideIndex = currentTargetSideIndex = targetSideIndex = (int)ShapeController.inst.GetRepeatingShapeIndexAtDist(distance, currentSideIndex);
		}

		// See if we should be rotating
		if(rotating){
			
			// Adjust the rotationTween value
			rotationTween = rotationTween + rotateSpeed * ShapeController.inst.GetShapeEdgesAtDist(distance, false) * Time.deltaTime;
			
			// Check if we're done rotating
			if(rotationTween>=1){
				// Clamping to 1 before EndPositionLerp lets the last frame land exactly on the
				// target side.
				rotationTween = 1;
				EndPositionLerp();
			}
		}

		// Update all of the boosts
		UpdateBoosts();

		// Update the player speed
		UpdateSpeed();

		// Update the player position based on the current path position
		UpdatePosition();
		
		// Check how close the player is to the current gate
		GetCurrentGateProximity();
		
		// Update our speed lines as well
		UpdateSpeedLines();
		UpdateFOV();

		// Update the look ahead rotation offset
		targetRotationDistanceOffset = 1500f * Mathf.Clamp01( -0.99f + Quaternion.Dot( PathController.inst.GetRotationAtDist(distance), PathController.inst.GetRotationAtDist(distance + Mathf.Max(5,rotationDistanceOffset))));
		rotationDistanceOffset = Mathf.Lerp( rotationDistanceOffset, targetRotationDistanceOffset, rotationDistanceOffsetDamping * TimeController.inst.realDeltaTime );
	}

	public void UpdateSpeedLines(){
		if(canMove){
			// The alpha reaches full at a boost speed of 30; 15 boost gives an alpha of 0.5.
			speedLines.SetColor( new Color(1,1,1,boostSpeed / 30f) );
			speedLines.FOV = 60f+speed;
		}
	}

	public void UpdateFOV(){
		if(canMove){
			CameraController.inst.SetTargetSpeedFOV(inst.boostSpeed * 3.4f);
		}else{
			CameraController.inst.SetTargetSpeedFOV(0f);
		}
	}

	public Boost CreateBoost(){
		tmpBoost = new Boost();
		boosts.Add(tmpBoost);

		// Return the boost in case we want to modify the values
		return tmpBoost;
	}

	public Boost CreateBoost(float _time, float _intensity){
		tmpBoost = new Boost(_time,_intensity);
		boosts.Add(tmpBoost);

		// Return the boost in case we want to modify the values
		return tmpBoost;
	}

	public Boost CreateBoost(float _time, float _intensity, AnimationCurve _falloffCurve){
		tmpBoost = new Boost(_time,_intensity,_falloffCurve);
		boosts.Add(tmpBoost);

		// Return the boost in case we want to modify the values
		return tmpBoost;
	}

	// Update the boosts
	private void UpdateBoosts(){

		// Reset speed
		this.boostSpeed = 0;

		// i is decremented after RemoveAt so the element shifted into slot i is not skipped; a
		// dead boost still adds its last intensity this frame.
		for(int i=0; i < boosts.Count; i++){
			
			// Update each boost
			boosts[i].Update();

			// Add the boost intensity
			this.boostSpeed = this.boostSpeed + boosts[i].currentIntensity;

			// Remove if the boost is out of juice :(
			if(!boosts[i].alive){
				boosts.RemoveAt(i);
				i--;
			}
		}

		// Ignore the rotation boost value
		rotationBoost = 0f;

		// Pass the boost through the clamp curve, then add the rotation boost back on
		boostSpeed = rotationBoost + boostClampCurve.Evaluate(this.boostSpeed);
	}

	// Remove all current boosts, useful for when you die or start a new game mode :)
	private void ResetBoosts(){
		boosts.Clear();
		boostSpeed = 0;
	}

	// Update the player speed
	private void UpdateSpeed(){

		// Accelerate over time if we're playing
		if(GameController.inst.gameState==GameStates.Playing){
			this.speed = this.speed + acceleration * Time.deltaTime;
		}
	}

	// Update the player height from ground
	public void UpdateHeightFromGround(){
		if(heightFromGroundTweenTimer<heightFromGroundTweenTime){
			heightFromGroundTweenTimer = heightFromGroundTweenTimer + Time.deltaTime;
			// When the tween time is zero the loop never runs, because the timer starts equal to
			// the time.
			SetHeightFromGround( Mathf.Lerp(lastTargetHeightFromGround,targetHeightFromGround,heightFromGroundTweenTimer/heightFromGroundTweenTime) );
		}
	}

	public void TweenHeightFromGroundToCenter(float _time = 1){
		TweenHeightFromGround(ShapeController.inst.GetPipeRadiusAtDist(distance)*.5f,_time);
	}

	public void TweenHeightFromGround(float _heightFromGround, float _time = 1){
		lastTargetHeightFromGround = heightFromGround;
		targetHeightFromGround = _heightFromGround;
		heightFromGroundTweenTime = _time;
		heightFromGroundTweenTimer = 0;
	}

	public void SetHeightFromGroundToCenter(){
		SetHeightFromGround(ShapeController.inst.GetPipeRadiusAtDist(distance)*.5f);
	}

	public void SetHeightFromGround(float _heightFromGround){
		heightFromGround = _heightFromGround;
	}

	// Update our position on the path
	private void UpdatePosition(){
		// Move the distance meter
		if(canMove){
			// Distance only advances when canMove is set, but the transform is still placed on the
			// path each frame.
			distance = distance + (speed+boostSpeed) * Time.deltaTime;
		}

		// Update the game distance if we're playing
		if(playerState==PlayerStates.Playing){
			gameDistance = distance-startDistance;
		}
		
		// Follow the path with the transform
		myTransform.position = PathController.inst.GetPositionAtDist(distance + cameraOffset);
		// The rotation samples further ahead than the position by rotationDistanceOffset, so the
		// view leans into upcoming turns.
		myTransform.rotation = PathController.inst.GetRotationAtDist(distance + cameraOffset + rotationDistanceOffset);

		// Move to center
		if(positionMode==PlayerPositionMode.Inside){
			// The player is pulled from the path centre out to the wall, less the height for
			// inside mode and plus the height for outside mode.
			myTransform.Translate(-Vector3.up*(ShapeController.inst.GetClosestRadiusAtDist(distance + cameraOffset) - heightFromGround));
		}else if(positionMode==PlayerPositionMode.Outside){
			myTransform.Translate(-Vector3.up*(ShapeController.inst.GetClosestRadiusAtDist(distance + cameraOffset) + heightFromGround));
		}else if(positionMode==PlayerPositionMode.Center){
			// Stay dead center
		}

		// Adjust the rotation
		currentSideIndex = Mathf.Lerp(lastSideIndex, currentTargetSideIndex, rotationCurve.Evaluate(rotationTween));
		// The player is rotated around the path centre at the interpolated side angle; a
		// fractional index places it between sides mid-turn.
		myTransform.RotateAround(PathController.inst.GetPositionAtDist(distance), myTransform.forward, -ShapeController.inst.GetShapeEdgeAngleAtDist(distance, currentSideIndex, true));

		cameraPos = myTransform.position;
		cameraRot = myTransform.rotation;
	}

	public void SetCanMove(bool _canMove){
		canMove = _canMove;
	}

	// Check the current side to see if we need to move this guy
	private void CheckCurrentSide(){
		StartPositionLerp();
	}

	// Start tweening between sides!
	private void StartPositionLerp(){
		rotationTween = 0;
		lastSideIndex = currentSideIndex;
		currentTargetSideIndex = targetSideIndex;
		rotating = true;
	}

	// Done rotating? How nice
	private void EndPositionLerp(){
		currentSideIndex = currentTargetSideIndex;
		// CheckCurrentSide sets rotating to true again, so the two lines after it are needed to
		// stop the turn.
		CheckCurrentSide();
		currentDirection = Directions.None;
		rotating = false;
	}

	void OnCurrentGateChange(Gate _currentGate){
		currentGate = _currentGate;
		currentGateTremorCreated = false;
	}

	public int closestSide;
	public float closestSideAngle;

	private void GetCurrentGateProximity(){
		// Boost gates and a missing gate create no danger, and the volume and danger effects are
		// not updated for them either.
		if(!currentGate || currentGate.GetType()==typeof(BoostGate)){ return; }

		// NOTE: Distance for detecting danger
		if(currentGate.distanceFromPlayer<20f){
			
			// Get the closest distance between the gate and our current angle
			float closestDistance = GetGateProximity(currentGate);
			
			// Closer than one side away
            if(closestDistance < 1f){
				
				// Immediate danger value based on how close we are
				immediateDanger = (1-closestDistance) * ((20f-currentGate.distanceFromPlayer) / 20f);

				if(!inImmediateDanger){
					inImmediateDanger = true;
				}
			}else{
				immediateDanger = 0;
				inImmediateDanger = false;
			}
			
		}else{

			immediateDanger = 0;

			if(inImmediateDanger){
				inImmediateDanger = false;
			}

		}

        currentGate.SetVolume(immediateDanger);
		GUIController.inst.dangerEffects.SetDanger(immediateDanger);

		if(inImmediateDanger){
			CameraController.inst.bloomController.SetLensFlareIntensity(immediateDanger * 2 );
		}
	}

	public float GetGateProximity(Gate gate){

		// Set the default closest sider distance
		float closestSideDistance = -1;
		closestSide = -1;

		// The loop reads currentGate and ignores the gate parameter. closestSide stays -1 if the
		// gate lists no teeth.
		for(int i=0; i<currentGate.validGateTeethIndexes.Count; i++){
			
			// If we've already found a side, check the valid side indexis
			if(closestSideDistance>=0){
				if(ShapeController.inst.GetClosestRepeatingSide(distance, currentSideIndex, currentGate.validGateTeethIndexes[i])<closestSideDistance){
					
					// Get the distance to that side from our current repeating side index
					closestSideDistance = ShapeController.inst.GetClosestRepeatingSide(distance, currentSideIndex, currentGate.validGateTeethIndexes[i]);
					
					closestSide = currentGate.validGateTeethIndexes[i];
				}
			}else{

				// Get the distance to that side from our current repeating side index
				closestSideDistance = ShapeController.inst.GetClosestRepeatingSide(distance, currentSideIndex, currentGate.validGateTeethIndexes[i]);

				closestSide = currentGate.validGateTeethIndexes[i];
			}
		}

		closestSideAngle = ShapeController.inst.GetShapeEdgeAngleAtDist(distance, closestSide, false);

		return closestSideDistance;
	}

	private void CheckCurrentGateTremor(){
		if(!currentGate || currentGateTremorCreated){ return; }
		
		if(currentGate.distanceFromPlayer <= 0){
			currentGateTremorCreated = true;
            
            if (immediateDanger > .325f)
            {
                // At danger 0.3 or more the time scale would drop to 0.1 or less before tweening
                // back to 1.
                TimeController.inst.SetTimeScale(1f - immediateDanger * 3f);
                TimeController.inst.TweenTimeScale(1f, immediateDanger * 1.1f);
            }
		}
	}

	private void StartChangingShapeAtCurrentDistance(){

		changingShapeAtCurrentDistance = true;

		AudioController.inst.PlayRandomSound(shapeChangeSounds, false);

		CreateBoost(3f,15);
	}

	private void EndChangingShapeAtCurrentDistance(){
		changingShapeAtCurrentDistance = false;
	}

	private Gate hitGate;

	void OnTriggerEnter(Collider other){
		if(other.gameObject.tag=="Gate"){

			hitGate = other.gameObject.GetComponent<Gate>();

			if(hitGate.GetType()==typeof(EnemyGate)){

				// Mouth trigger event
				OnHitEnemyGate();

				// Die
				Die();

			}else if(hitGate.GetType()==typeof(BoostGate)){
				
				// Trigger the OnHitBoostGate event
				OnHitBoostGate();

				// Start the boost!
				CreateBoost(2f, other.gameObject.GetComponent<BoostGate>().GetBoostAmount());

			}
		}
	}

	private void Die(){
		// Make a RANDOM death sound[s]
		AudioController.inst.PlayRandomSound(deathSounds, false);
	}
}

/// <summary>
/// A timed speed addition that eases from lastTargetIntensity to targetIntensity along
/// falloffCurve, then dies once its time runs out.
/// </summary>
[System.Serializable]
public class Boost {

	public float targetIntensity = 0.5f;

	public float currentIntensity;
	public float lastTargetIntensity;

	// Timer vars
	public float time = 1f;
	public float timer;

	public bool alive = true;
	public bool invincible;

	public AnimationCurve falloffCurve = new AnimationCurve();

	public Boost(){
		// Start off with this preset curve (overshoot)
        falloffCurve = AnimationCurveExtensions.EaseOut(-3.5f);
	}

	public Boost(AnimationCurve _falloffCurve){
		// Use the given falloff curve
		falloffCurve = _falloffCurve;

		// This only applies when we're adding boost mid boost, so slowly lerp into it
		lastTargetIntensity = 0;
	}

	public Boost(float _time, float _intensity){
		time = _time;
		targetIntensity = _intensity;

		// Start off with this preset curve (overshoot)
		falloffCurve = AnimationCurveExtensions.EaseOut(-3.5f);

		// This only applies when we're adding boost mid boost, so slowly lerp into it
		lastTargetIntensity = 0;
	}

	public Boost(float _time, float _intensity, AnimationCurve _falloffCurve){
		time = _time;
		targetIntensity = _intensity;

		// Use the given falloff curve
		falloffCurve = _falloffCurve;

		// This only applies when we're adding boost mid boost, so slowly lerp into it
		lastTargetIntensity = 0;
	}

	/// <summary>
	/// This restarts the timer and eases from the old target to the new one, so the speed does not
	/// jump.
	/// </summary>
	public void AddBoost(float _time = 4f, float _intensity = 10f){
		
		// Reset the timer
		timer = 0;

		// Set the new boost time
		time = _time;

		// Set the last target intensity
		lastTargetIntensity = targetIntensity;

		// Set the target intensity
		targetIntensity = _intensity;
	}
	
	// Use 0-1 ranges for time, then evaluate the animation curve to give us the current value
	public void Update(){
		timer = timer + Time.deltaTime;
		// timer/time runs from 0 to 1; a time of zero divides by zero.
		currentIntensity = Mathf.Lerp( lastTargetIntensity, targetIntensity, falloffCurve.Evaluate( timer/time ) );

		if(timer>time){
			alive = false;
		}
	}
}
