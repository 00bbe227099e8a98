/*
 * Yields a value somewhere between two distance-keyed curves, at a random blend.
 */
using UnityEngine;
using System;

[System.Serializable]
public class DistanceVaryingAnimationCurve
{
	public AnimationCurve minCurve;
	public AnimationCurve maxCurve;

	public DistanceVaryingAnimationCurve(AnimationCurve _minCurve, AnimationCurve _maxCurve)
	{
		minCurve = _minCurve;
		maxCurve = _maxCurve;
	}

	public float GetValueAtDistance(float distance)
	{
		// Draws a fresh Random.value on each call, so repeated calls at one distance differ.
		return Mathf.Lerp(minCurve.Evaluate(distance), maxCurve.Evaluate(distance), UnityEngine.Random.value);
	}
}
