/*
 * Each Update replaces the camera projection with an orthographic matrix built from the six
 * inspector bounds.
 */
using UnityEngine;

[ExecuteInEditMode]
public class CameraMatrixTest5 : MonoBehaviour {
	public Vector3 scale;
	public Matrix4x4 originalMatrix;
	public Matrix4x4 matrix;
	public float left;
	public float right = 1;
	public float bottom = 1;
	public float top;
	public float zNear = 0.1f;
	public float zFar = 100f;
	public float fov = 100;
	public float aspect = 0.1f;
	
	void Start () {
		originalMatrix = camera.projectionMatrix;
	}

	void Update () {		
		// With the default bottom 1 and top 0, the vertical scale 2/(top-bottom) is -2, which
		// flips the image vertically.
		camera.projectionMatrix = matrix = Matrix4x4.Ortho( left, right, bottom, top, zNear, zFar );
	}

	#region Example
	void Example () {
	}
	#endregion
}
