/*
 * Captures the camera projection at Start. Each Update then adds sine and cosine wobble of
 * amplitude floatStrength to four off-diagonal entries and assigns the result, also storing it in
 * actualProjection.
 */
using UnityEngine;

[ExecuteInEditMode]
public class CameraMatrixTest2 : MonoBehaviour {
	public Matrix4x4 originalProjection;
	public Matrix4x4 actualProjection;
	public float floatStrength = 0.1f;
	public float m01 = 1.2f;
	public float m10 = 1.5f;
	public float m03 = 1.2f;
	public float m13 = 1.5f;
	
	void Start () {
		Example();
	}

	void Update () {
		var m = originalProjection;
		
		// Offsets always start from the captured original, so the wobble stays within
		// ±floatStrength instead of accumulating.
		m.m01 += Mathf.Sin(Time.time*m01)*floatStrength;
		m.m10 += Mathf.Sin(Time.time*m10)*floatStrength;
		m.m03 += Mathf.Cos(Time.time*m01)*floatStrength;
		m.m13 += Mathf.Cos(Time.time*m10)*floatStrength;

		camera.projectionMatrix = actualProjection = m;
	}

	#region Example
	void Example () {
		originalProjection = camera.projectionMatrix;
	}
	#endregion
}
