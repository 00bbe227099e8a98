/*
 * Float helpers for rounding to decimal places, time and distance text, angle clamping,
 * circle-to-square mapping, cosine oscillation and normalising to a range.
 */
using UnityEngine;

public static class FloatExtensions {

    public static float RoundTo(this float newNum, int decimalPlaces = 2) {
        // Scales by 10^places, rounds, then scales back: 3.14159 with 2 gives 314.159, then 314,
        // then 3.14.
        return Mathf.Round(newNum * Mathf.Pow(10, decimalPlaces))/Mathf.Pow(10, decimalPlaces) ;
    }

    public static float FloorTo(this float newNum, int decimalPlaces = 2) {
        return Mathf.Floor(newNum*Mathf.Pow(10,decimalPlaces))/Mathf.Pow(10,decimalPlaces);
    }

    public static float CeilTo(this float newNum, int decimalPlaces = 2) {
        return Mathf.Ceil(newNum * Mathf.Pow(10, decimalPlaces)) / Mathf.Pow(10, decimalPlaces);
    }

	public static string ToTime(this float time, int decimalPlaces = 2) {
		// Prints whole seconds, then the leading digits of the fraction: 12.345 with 2 gives
		// floor(1234.5) % 100 = 34, so "12:34".
		return string.Format("{0:00}:{1:00}", Mathf.FloorToInt(time), Mathf.FloorToInt(time * Mathf.Pow(10,decimalPlaces))% Mathf.Pow(10,decimalPlaces));
	}
	
	public static string ToDistance(this float distance) {
		return string.Format("{0}{1}", distance, "m");
	}
	
	public static float Abs(this float f) {
		return Mathf.Abs(f);
	}
	
	public static float Pythagoras(float a, float b) {
		return Mathf.Sqrt(a*a + b*b);
	}
	
	public static float ClampAngle(float angle , float min , float max){
		// Shifts by 360 at most once before clamping; 370 with limits -90 and 90 becomes 10.
		if (angle < -360) {
			angle += 360;
		}
		if (angle > 360){
			angle -= 360;
		}
		return Mathf.Clamp(angle, min, max);
	}

	public static Vector2 CircleCoordinatesToSquare(Vector2 circlePosition) {
		// One axis is fixed at 0.5 and the other is x / y scaled by 0.5; (0.2, 0.4) takes the x <
		// y branch and gives (0.25, 0.5).
		if (circlePosition.x < 0 && circlePosition.y < 0) {
			if (circlePosition.x < circlePosition.y) {
				return new Vector2(-circlePosition.x * 0.5f / circlePosition.y, 0.5f);
			} else {
				return new Vector2(0.5f, - circlePosition.x * 0.5f / circlePosition.y);
			}
		}
		else {
			if (circlePosition.x < circlePosition.y) {
				return new Vector2(circlePosition.x * 0.5f / circlePosition.y, 0.5f);
			} else {
				return new Vector2(0.5f, circlePosition.x * 0.5f / circlePosition.y);
			}
		}
		
	}
	
	public static float Oscellate(float value) {
		// Maps 0 to 0 and 0.5 to 1, rising and falling once per unit.
		return 1 - (Mathf.Cos(2 * Mathf.PI * value) + 1) / 2;
		
	}
	
	public static float Oscellate(float value, float min, float max) {
		return Mathf.Lerp(min, max, Oscellate(value));
	}

	public static float OscellateRepeating(float value) {
		return 1 - (Mathf.Cos(2 * Mathf.PI * (value%1)) + 1) / 2;
	}

	public static float OscellateRepeating(float value, float min, float max) {
		return Mathf.Lerp(min, max, OscellateRepeating(value));
	}

	public static float VolumeFromRadius(float radius) {
		return 4f / 3f * Mathf.PI * Mathf.Pow(radius,3);
	}

	public static int FloorToInt(float x) {
		// A cast truncates toward zero, so negative non-whole values step down one: -2.5 gives -3,
		// while -3 stays -3.
		return x >= 0 || x == (int)x ? (int)x : (int)x - 1; 
	}

	public static float Normalize(float min, float max, float value) {
		// Lerp clamps its fraction, so a value outside min..max gives 0 or 1; for example, 25 in
		// 10..20 gives 1.
		return Mathf.Lerp(0,1,(value - min)/(max - min));
	}
	
}
