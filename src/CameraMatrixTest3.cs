/*
 * Each Update multiplies the projection captured at Start by a per-axis scale matrix, and a scale
 * of (1,1,1) leaves it unchanged.
 */
using UnityEngine;

[ExecuteInEditMode]
public class CameraMatrixTest3 : MonoBehaviour {
	public Vector3 scale;
	public Matrix4x4 originalMatrix;
	public Matrix4x4 matrix;
	
	void Start () {
		originalMatrix = camera.projectionMatrix;
	}

	void Update () {		
		camera.projectionMatrix = matrix = originalMatrix * Matrix4x4.Scale(scale);
	}

	#region Example
	void Example () {
	}
	#endregion
}
