/*
 * Per-axis form of DistanceVaryingValue: each component changes linearly with distance, and
 * current holds the last result.
 */
using UnityEngine;
using System;

[System.Serializable]
public class DistanceVaryingVector3
{
	public Vector3 current;
	public Vector3 start;
	public Vector3 min;
	public Vector3 max;
	public Vector3 distanceMultiplier;

	public DistanceVaryingVector3 (Vector3 newStart, Vector3 newMin, Vector3 newMax, Vector3 newDistanceMultiplier)
	{
		start = newStart;
		min = newMin;
		max = newMax;
		distanceMultiplier = newDistanceMultiplier;
	}

	public Vector3 GetValueAtDistance(float distance)
	{
		// Bounds are skipped only when every component of both min and max is zero; if any one is
		// nonzero all three axes clamp, so an axis left at min 0 and max 0 is pinned to 0.
		if(min == Vector3.zero && max == Vector3.zero)
		{
			if(distanceMultiplier == Vector3.zero)
			{
				current = start;
			}
			else
			{
				current.x = start.x + (distance * distanceMultiplier.x);
				current.y = start.y + (distance * distanceMultiplier.y);
				current.z = start.z + (distance * distanceMultiplier.z);
			}
		}
		else
		{
			current.x = Mathf.Clamp(start.x + (distance*distanceMultiplier.x), min.x, max.x);
			current.y = Mathf.Clamp(start.y + (distance*distanceMultiplier.y), min.y, max.y);
			current.z = Mathf.Clamp(start.z + (distance*distanceMultiplier.z), min.z, max.z);
		}

		return current;
	}
}
