/*
 * Builds preset Unity curves on the 0 to 1 interval: a rise-and-fall bell, and two two-key eases
 * with tangents set by hand.
 */
using UnityEngine;

public static class AnimationCurveExtensions
{
	public static  AnimationCurve BellCurve(float center=0.5f, float height = 1) {
		return new AnimationCurve(new Keyframe(0, 0), new Keyframe(center, height), new Keyframe(1, 0));
	}

	public static AnimationCurve EaseIn(float outTangent=1) {
		Keyframe[] list = new Keyframe[2] {
			new Keyframe(0, 0),
			new Keyframe(1, 1)
		};
		// Keyframe is a struct, so the tangents are set through the array elements in place,
		// because changing a copied local would not reach the curve.
		list[0].inTangent = 0;
		list[0].outTangent = outTangent;
		list[1].inTangent = list[1].outTangent = 0;
		return new AnimationCurve(list);
	}
	
	public static AnimationCurve EaseOut(float outTangent=-1) {
		Keyframe[] list = new Keyframe[2] {
			new Keyframe(0, 1),
			new Keyframe(1, 0)
		};
		list[0].inTangent = 0;
		list[0].outTangent = outTangent;
		list[1].inTangent = list[1].outTangent = 0;
		return new AnimationCurve(list);
	}
	
}
