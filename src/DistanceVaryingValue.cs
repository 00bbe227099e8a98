/*
 * Computes start plus distance times distanceMultiplier, clamped to min..max unless both bounds
 * are zero, in which case it is unbounded; the result is also cached in current.
 */
using UnityEngine;

[System.Serializable]
public class DistanceVaryingValue
{
	public float current;
	public float start;
	public float min;
	public float max;
	public float distanceMultiplier;
	
	public DistanceVaryingValue (float newStart, float newMin, float newMax, float newDistanceMultiplier)
	{
		start = newStart;
		min = newMin;
		max = newMax;
		distanceMultiplier = newDistanceMultiplier;
	}
	
	public float GetMinValue()
	{
		return min;
	}
	
	public float GetMaxValue()
	{
		return max;
	}
	
	public float GetValueAtDistance(float distance)
	{
		if(min == 0f && max == 0f)
		{
			if(distanceMultiplier == 0f)
			{
				current = start;
			}
			else
			{
				current = start + (distance * distanceMultiplier);
			}
		}
		else
		{
			// E.g. start 10, multiplier 0.5, range 0 to 20: distance 4 gives 12, distance 30 gives
			// 20 (25 clamped).
			current = Mathf.Clamp(start + (distance * distanceMultiplier), min, max);
		}
		
		return current;
	}
}
