/*
 * Builds the tunnel's path a fixed lead ahead of the player. It walks this object's transform
 * forward in steps and records position and Euler rotation as keyframes on six curves keyed by
 * path distance. The rotation at each step is the running total of retired path commands plus the
 * current values of the active ones. Commands are spawned by distance according to the path mode,
 * and a shape change forces its own roll command. Keys far behind the player are trimmed, and
 * other code samples the path through the three GetAtDist methods.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class PathController : MonoBehaviour {

	public static PathController inst;

	private Transform myTransform;
	public float distance; // This is the controller's own distance counter
	// It will match the player's distance, but using its own counter allows it to be independent

	// Path Command Settings
	public PathCommandStates pathCommandState;

	public float commandStartDistance = 200f;

	public DistanceVaryingVector3 minRandomRotation;
	public DistanceVaryingVector3 maxRandomRotation;

	public PathCommandManager pathCommandManager;

	public DistanceVaryingValue minRandomZRotation;
	public DistanceVaryingValue maxRandomZRotation;

	public List<PathCommand> activePathCommands;

	public float nextCommandSpawnDistance;

	public DistanceVaryingValue minCommandInterval;
	public DistanceVaryingValue maxCommandInterval;

	public DistanceVaryingValue minCommandLength;
	public DistanceVaryingValue maxCommandLength;

	public bool canInvertRandomRotation = true;

	public float sineZRotationMagnitude = 400f;
	public float sineZRotationTime = 5f;

	public float changeShapeZRotation = 280f;
	public float changeShapeZRotationPerShape = 15f;

	/// <summary>
	/// The path is kept this far ahead of the player, one keyframeSpawnInterval step at a time.
	/// </summary>
	private float keyframeSpawnDistance = 140f;
	private float keyframeSpawnInterval = 5f;

	// Curves to track how to move the body up the tunnel
	public AnimationCurve xPosCurve;
	public AnimationCurve yPosCurve;
	public AnimationCurve zPosCurve;

	public AnimationCurve xRotCurve;
	public AnimationCurve yRotCurve;
	public AnimationCurve zRotCurve;

	private bool addedShapeChangeCommand;

	void Awake () {
		inst = this;
		myTransform = transform;
	}

	public void StartPathController () {
		ResetTransform ();
		ResetCurves ();
		ResetPathCommands ();

		CreateKeyframesCheck ();
	}

	public void SetPathMode(PathCommandStates newPathCommandState) {
		pathCommandState = newPathCommandState;
	}


	private void ResetTransform () {
		myTransform.position = Vector3.zero;
		myTransform.rotation = Quaternion.identity;
		distance = 0f;
	}
	private void ResetCurves () {
		// Clears the total left by retired commands along with the curves, so a new path starts
		// level.
		currentRotation = Vector3.zero;
		xPosCurve = new AnimationCurve();
		yPosCurve = new AnimationCurve();
		zPosCurve = new AnimationCurve();
		xRotCurve = new AnimationCurve();
		yRotCurve = new AnimationCurve();
		zRotCurve = new AnimationCurve();
		// Only the position curves get an origin key at 0. The rotation curves get their first key
		// on the first step.
		xPosCurve.AddKey (0f, 0f);
		yPosCurve.AddKey (0f, 0f);
		zPosCurve.AddKey (0f, 0f);
	}
	private void ResetPathCommands () {
		activePathCommands = new List<PathCommand> ();
		nextCommandSpawnDistance = commandStartDistance;
	}

	public void ChangeGameMode () {
		ResetTransform ();
		ResetCurves ();
		ResetPathCommands ();
		CreateKeyframesCheck ();
	}

	public void StartGame () {

	}
	public void EndGame () {
		ResetTransform ();
		ResetCurves ();
		ResetPathCommands ();
		
		CreateKeyframesCheck ();
	}
	private void SetPathCommandState (PathCommandStates state) {
		pathCommandState = state;
	}

	public void UpdatePathController () {
		CreateKeyframesCheck ();
	}

	private void CreateKeyframesCheck () {
		// Each pass advances one step, which spawns, retires and trims commands, and then writes
		// keys. With the player at 0 and a lead of 140, the loop runs 28 passes and writes keys at
		// 5, 10 and so on up to 140.
		while (Player.inst.distance + keyframeSpawnDistance > distance) {
			ChangeDistance (keyframeSpawnInterval);
			AddCurveKeyframes();
		}
	}

	public void ChangeDistance (float change) {
		SetDistance (distance + change);
	}
	public void SetDistance (float newDistance) {
		distance = newDistance;

		// Shape changes are checked first, so that a shape change can push
		// nextCommandSpawnDistance past the transition before CreateCommandCheck compares against
		// it.
		ShapeChangeCheck ();
		CreateCommandCheck ();

		// Remove keyframes behind the player
		DestroyKeyframesCheck ();
	}

	private void DestroyKeyframesCheck () {
		// Removes the oldest key from all six curves together to keep them index-aligned. It keeps
		// going while the oldest position key is more than 200 units behind the player.
		while (xRotCurve.keys.Length > 0 && Player.inst.distance > xPosCurve.keys[0].time + 200f) {
			xPosCurve.RemoveKey(0);
			yPosCurve.RemoveKey(0);
			zPosCurve.RemoveKey(0);

			xRotCurve.RemoveKey(0);
			yRotCurve.RemoveKey(0);
			zRotCurve.RemoveKey(0);
		}
	}

	private void ShapeChangeCheck () {
		// The flag limits each shape change to one command. It is set when a change is first seen
		// at the current distance and cleared once the distance is past that change.
		if (addedShapeChangeCommand) { // Already added shape change command, check to remove it
			if (ShapeController.inst.IsChangingShapeAtDist(distance) == false) {
				addedShapeChangeCommand = false;
			}
		}
		else {
			if (ShapeController.inst.IsChangingShapeAtDist(distance)) {
				AddShapeChangePathCommand();
				// Regular spawning resumes only at the next static shape, so no other command
				// starts during the transition.
				nextCommandSpawnDistance = ShapeController.inst.GetNextStaticShapeDistFromDist(distance);
				addedShapeChangeCommand = true;
			}
		}
	}


	// Check to see if there needs to be any changes in rotation
	private void CreateCommandCheck () {
		// A while loop lets one step spawn several commands. Random and RandomZ space commands by
		// a random interval read at the player's game distance, while SineZ and Straight space
		// them by one keyframe step.
		while (distance > nextCommandSpawnDistance) {
			if (pathCommandState == PathCommandStates.Random) {
				AddRandomPathCommand();
				nextCommandSpawnDistance += UnityEngine.Random.Range(minCommandInterval.GetValueAtDistance(Player.inst.gameDistance), maxCommandInterval.GetValueAtDistance(Player.inst.gameDistance));
			}
			else if (pathCommandState == PathCommandStates.RandomZ) {
				AddRandomZPathCommand();
				nextCommandSpawnDistance += UnityEngine.Random.Range(minCommandInterval.GetValueAtDistance(Player.inst.gameDistance), maxCommandInterval.GetValueAtDistance(Player.inst.gameDistance));
			}
			else if (pathCommandState == PathCommandStates.SineZ) {
				AddSineZPathCommand();
				nextCommandSpawnDistance += keyframeSpawnInterval;
			}
			else if (pathCommandState == PathCommandStates.Straight) {
				AddStraightPathCommand();
				nextCommandSpawnDistance += keyframeSpawnInterval;
			}
		}
	}

	public void AddShapeChangePathCommand () {
		Vector3 tmpRotation = Vector3.zero;
		// The roll grows with the shape's edge count. With the defaults, 4 edges give 280 + 4 × 15
		// = 340 degrees, and Random.Range(0, 2) returns 0 or 1, which acts as a coin flip for the
		// sign.
		tmpRotation.z = changeShapeZRotation + ShapeController.inst.GetShapeEdgesAtDist(distance) * changeShapeZRotationPerShape;
		if (UnityEngine.Random.Range(0, 2) == 0) {
			tmpRotation.z *= -1;
		}
		
		AddPathCommand (distance, ShapeController.inst.GetNextStaticShapeDistFromDist(distance) - distance, tmpRotation);
	}

	Vector3 tmpRotation;
	// Add a random path command -- Takes in min/max rotation values, and required speed
	Vector3 randomMinRotation;
	Vector3 randomMaxRotation;
	public void AddRandomPathCommand () {
		tmpRotation = Vector3.zero;

		randomMinRotation = minRandomRotation.GetValueAtDistance(Player.inst.gameDistance);
		randomMaxRotation = maxRandomRotation.GetValueAtDistance(Player.inst.gameDistance);

		tmpRotation.x = UnityEngine.Random.Range(randomMinRotation.x, randomMaxRotation.x);
		tmpRotation.y = UnityEngine.Random.Range(randomMinRotation.y, randomMaxRotation.y);
		tmpRotation.z = UnityEngine.Random.Range(randomMinRotation.z, randomMaxRotation.z);

		tmpRotation = pathCommandManager.randomRotation.GetValueAtDistance (Player.inst.gameDistance);

		if (canInvertRandomRotation) {
			if (UnityEngine.Random.Range(0, 2) == 0)
				tmpRotation.x *= -1;
			if (UnityEngine.Random.Range(0, 2) == 0)
				tmpRotation.y *= -1;
			if (UnityEngine.Random.Range(0, 2) == 0)
				tmpRotation.z *= -1;
		}

		float length = GetPathCommandLength();

		// A command that would start or end inside a shape change is dropped. The caller still
		// advances the spawn distance.
		if (ShapeController.inst.IsChangingShapeAtDist (distance) || ShapeController.inst.IsChangingShapeAtDist (distance + length)) {
			print ("SDFGsdafgsdfgs " + distance + " " + (length + distance));
			return;
		}

		AddPathCommand (distance, length, tmpRotation);
	}

	// Add a random pathcommand where all the rotation is on the z axis
	public void AddRandomZPathCommand () {
		tmpRotation = Vector3.zero;
		tmpRotation.z = UnityEngine.Random.Range(minRandomZRotation.GetValueAtDistance(Player.inst.gameDistance), maxRandomZRotation.GetValueAtDistance(Player.inst.gameDistance));
		if (canInvertRandomRotation && UnityEngine.Random.Range(0, 2) == 0) {
			tmpRotation.z *= -1;
		}

		AddPathCommand(distance, GetPathCommandLength(), tmpRotation);
	}

	public void AddSineZPathCommand () {
		tmpRotation = Vector3.zero;
		// Only the phase follows game time. With sineZRotationTime 5 the sine completes one cycle
		// every 2π × 5 ≈ 31.4 seconds, swinging between -400 and 400.
		tmpRotation.z = sineZRotationMagnitude * Mathf.Sin (Time.time * (1f / sineZRotationTime));

		AddPathCommand(distance, GetPathCommandLength(), tmpRotation);
	}

	// Add a straight pathcommand
	public void AddStraightPathCommand () {
		AddPathCommand(distance, GetPathCommandLength(), Vector3.zero);
	}

	public float GetPathCommandLength () {
		return pathCommandManager.randomLength.GetValueAtDistance(Player.inst.gameDistance);
	}

	// Add a PathCommand to activePathCommands
	public void AddPathCommand(float distance, float length, Vector3 rotation) {
		PathCommand tmpPathCommand = new PathCommand (distance, distance + length, rotation);
		activePathCommands.Add (tmpPathCommand);
	}

	// Add a keyframe at the curves at the specified distance forward from the current distance
	Vector3 currentRotation = Vector3.zero;
	private void AddCurveKeyframes () {
		for (int i = 0; i < activePathCommands.Count; i++) {
			// A finished command is folded into currentRotation at its final value, so its turn
			// remains after the command is removed.
			if (activePathCommands[i].CheckValid(distance) == false) {
				currentRotation += activePathCommands[i].GetRotationAtDist(distance);
				activePathCommands.RemoveAt(i);
			}
		}

		Vector3 rotation = Vector3.zero;
		rotation += currentRotation;
		foreach (PathCommand o in activePathCommands) {
			rotation += o.GetRotationAtDist(distance);
		}
		xRotCurve.AddKey (distance, rotation.x);
		yRotCurve.AddKey (distance, rotation.y);
		zRotCurve.AddKey (distance, rotation.z);

		// The transform is turned to the rotation just keyed and then moved one step forward in
		// its own local space, so the position follows the accumulated rotation.
		myTransform.rotation = GetRotationAtDist (distance);

		myTransform.Translate (Vector3.forward * keyframeSpawnInterval);

		xPosCurve.AddKey (distance, myTransform.position.x);
		yPosCurve.AddKey (distance, myTransform.position.y);
		zPosCurve.AddKey (distance, myTransform.position.z);
	}

	// Gets points along the generated path
	public Vector3 GetPositionAtDist(float dist) {
		return new Vector3(xPosCurve.Evaluate(dist), yPosCurve.Evaluate(dist), zPosCurve.Evaluate(dist));
	}
	public Quaternion GetRotationAtDist(float dist) {
		return Quaternion.Euler (GetEulerRotationAtDist (dist));
	}
	public Vector3 GetEulerRotationAtDist(float dist) {
		return new Vector3 (xRotCurve.Evaluate (dist), yRotCurve.Evaluate (dist), zRotCurve.Evaluate (dist));
	}
}
