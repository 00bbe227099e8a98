/*
 * Models one temporary rotation along the path, with one curve per axis that eases from zero at
 * the start distance to the target rotation at the end distance. The path controller adds up the
 * values of all live commands at a distance to get the tunnel's rotation. Once the distance passes
 * a command's end, the controller retires it. The preset and manager classes only hold inspector
 * data for choosing rotations and lengths.
 */
using System;
using UnityEngine;

// Single instance of a PathCommand
[System.Serializable]
public class PathCommand {
	
	public float startDistance;
	public float endDistance;

	public Vector3 rotation;

	Keyframe tmpKeyframe;

	public AnimationCurve xRotCurve = new AnimationCurve();
	public AnimationCurve yRotCurve = new AnimationCurve();
	public AnimationCurve zRotCurve = new AnimationCurve();

	public PathCommand(float tmpStartDistance, float tmpEndDistance, Vector3 tmpRotation) {
		startDistance = tmpStartDistance;
		endDistance = tmpEndDistance;
		rotation = tmpRotation;

		SetCommand ();
	}

	// Builds the path command's own path infomation
	public void SetCommand () {
		// Zero tangents make each axis ease in and out. For start 200, end 260 and rotation.x 30,
		// xRotCurve reads 0 at 200, 15 at 230 and 30 at 260.
		tmpKeyframe = new Keyframe (startDistance, 0f);
		tmpKeyframe.inTangent = 0f;
		tmpKeyframe.outTangent = 0f;
		xRotCurve.AddKey(tmpKeyframe);
		yRotCurve.AddKey(tmpKeyframe);
		zRotCurve.AddKey(tmpKeyframe);

		tmpKeyframe = new Keyframe (endDistance, rotation.x);
		tmpKeyframe.inTangent = 0f;
		tmpKeyframe.outTangent = 0f;
		xRotCurve.AddKey (tmpKeyframe);

		tmpKeyframe = new Keyframe (endDistance, rotation.y);
		tmpKeyframe.inTangent = 0f;
		tmpKeyframe.outTangent = 0f;
		yRotCurve.AddKey (tmpKeyframe);

		tmpKeyframe = new Keyframe (endDistance, rotation.z);
		tmpKeyframe.inTangent = 0f;
		tmpKeyframe.outTangent = 0f;
		zRotCurve.AddKey (tmpKeyframe);
	}

	// Check to see if the path command is valid or not
	public bool CheckValid(float currentDist) {
		// A command still counts as valid at exactly endDistance. Past that distance the caller
		// keeps its final value and drops the command.
		if (currentDist > endDistance) {
			return false;
		}
		return true;
	}

	// Get rotation of this pathcommand at the specified distance
	public Vector3 GetRotationAtDist(float tmpDist) {
		return new Vector3 (xRotCurve.Evaluate (tmpDist), yRotCurve.Evaluate (tmpDist), zRotCurve.Evaluate (tmpDist));
	}
}

[System.Serializable]
public class PresetPathCommand {
	public Vector3 rotation;
	public AnimationCurve xRotCurve;
	public AnimationCurve yRotCurve;
	public AnimationCurve zRotCurve;

	public int cost = 1;
}

[System.Serializable]
public class PathCommandManager {
	public DistanceVaryingVector3AnimationCurve randomRotation;
	public DistanceVaryingAnimationCurve randomLength;

	public bool canInvertRandomRotation = true;
}
