/*
 * Float and array helpers: a tolerance comparison; min, max, sum and mean over float lists; array
 * filling; and conversion of bool arrays to ints, floats or index lists.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class ArrayX
{
	public static bool NearlyEqual(this float a, float b, float maxDifference = .001f)
	{
		// Exact equality is checked first so that equal infinities match, because their difference
		// is NaN and fails the tolerance test.
		if (a == b)
			return true;
		return Mathf.Abs(a - b) < maxDifference;
	}

	public static float Smallest(this IList<float> values)
	{
		// The result starts from element 0, so an empty list has nothing to read and the call
		// fails.
		var result = values[0];
		for (int i = 1; i < values.Count; i++)
			result = Mathf.Min(result, values[i]);
		return result;
	}
	
	public static float Largest(this IList<float> values)
	{
		var result = values[0];
		for (int i = 1; i < values.Count; i++)
			result = Mathf.Max(result, values[i]);
		return result;
	}

	public static float Average(this IList<float> values)
	{
		// An empty list gives 0 / 0, which is NaN.
		return values.Total() / values.Count;
	}

	public static float Total(this IList<float> values)
	{
		var result = 0.0f;
		for (int i = 0; i < values.Count; i++)
			result += values[i];
		return result;
	}

	public static T[] Fill<T>(this T[] array, T value)
	{
		for (int i = 0; i < array.Length; i++)
			array[i] = value;
		return array;
	}

	public static bool IsNullOrEmpty(this Array array) 
	{ 
		// As an extension method it can be called on a null reference, and then it returns true.
		return (array == null || array.Length == 0);
	}
	
	public static float AverageMinMax(this float[] floatArray) {
		float total = 0; 
		for (int i = 0; i < floatArray.Length; i++) {
			total += floatArray[i];
		}
		float average = total / floatArray.Length;
		return average;
	}
	
	public static int[] BoolArrayToIntArray(bool[] boolArray) { 
		int[] retVal = new int[boolArray.Length];
		
		for (int i = 0; i < boolArray.Length; i++) {
			retVal[i] = Convert.ToInt32(boolArray[i]);
		}
		
		return retVal;
	}
	
	/// <summary>
	/// Collects the indices whose value equals state; for example, [true, false, true] with true
	/// gives [0, 2].
	/// </summary>
	public static int[] ValidBoolArrayToIntIndexArray(bool[] boolArray, bool state) { 
		List<int> newList = new List<int>();
		
		for (int i = 0; i < boolArray.Length; i ++) { 
			if (boolArray[i] == state) {
				newList.Add(i);
			}
		}
		
		return newList.ToArray();
	}
	
	public static float[] BoolArrayToFloatArray(bool[] boolArray) { 
		float[] retval = new float[boolArray.Length];
		
		for (int i = 0; i < boolArray.Length; i++) {
			retval[i] = Convert.ToSingle(boolArray[i]);
		}
		
		return retval;
	}
	
	
}
