/*
 * Each Update replaces the camera projection with a perspective matrix built from fov in degrees
 * and aspect, with clip planes fixed at 0.1 and 100.
 */
using UnityEngine;

[ExecuteInEditMode]
public class CameraMatrixTest4 : MonoBehaviour {
	public Vector3 scale;
	public Matrix4x4 originalMatrix;
	public Matrix4x4 matrix;
	public float fov = 1;
	public float aspect = 1;
	
	void Start () {
		originalMatrix = camera.projectionMatrix;
	}

	void Update () {		
		camera.projectionMatrix = matrix = Matrix4x4.Perspective(fov , aspect, 0.1f, 100f );
	}

	#region Example
	void Example () {
	}
	#endregion
}
