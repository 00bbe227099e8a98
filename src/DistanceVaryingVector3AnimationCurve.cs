/*
 * Builds a Vector3 where each axis is a random blend between that axis's min and max curves,
 * evaluated at a distance.
 */
using UnityEngine;
using System;

[System.Serializable]
public class DistanceVaryingVector3AnimationCurve
{
	public AnimationCurve minXCurve;
	public AnimationCurve maxXCurve;

	public AnimationCurve minYCurve;
	public AnimationCurve maxYCurve;

	public AnimationCurve minZCurve;
	public AnimationCurve maxZCurve;

	public DistanceVaryingVector3AnimationCurve(AnimationCurve _minXCurve, AnimationCurve _maxXCurve,
	                                            AnimationCurve _minYCurve, AnimationCurve _maxYCurve, 
	                                            AnimationCurve _minZCurve, AnimationCurve _maxZCurve)
	{
		minXCurve = _minXCurve;
		maxXCurve = _maxXCurve;
		minYCurve = _minYCurve;
		maxYCurve = _maxYCurve;
		minZCurve = _minZCurve;
		maxZCurve = _maxZCurve;
	}

	public Vector3 GetValueAtDistance(float distance)
	{
		// Each axis draws its own Random.value, so the axes vary independently: the result lies in
		// the box spanned by the min and max curve values, not necessarily on the line between
		// them, and differs between calls at the same distance.
		return new Vector3
		(
			Mathf.Lerp(minXCurve.Evaluate(distance), maxXCurve.Evaluate(distance), UnityEngine.Random.value),
			Mathf.Lerp(minYCurve.Evaluate(distance), maxYCurve.Evaluate(distance), UnityEngine.Random.value),
			Mathf.Lerp(minZCurve.Evaluate(distance), maxZCurve.Evaluate(distance), UnityEngine.Random.value)
		);
	}
}
