/*
 * Each frame, after Update, it replaces the camera's projection with one fixed hand-entered matrix
 * while enable is set, and otherwise it restores Unity's default projection.
 */
using UnityEngine;

[ExecuteInEditMode]
public class AsymetricProjection : MonoBehaviour {
	Matrix4x4 default_matrix;
	public bool enable = true;

	void start(){
		default_matrix = camera.projectionMatrix;
	}
	void LateUpdate() {
		var m = new Matrix4x4 {
			[0, 0] = 2.2168700695037842f, 	[0, 1] = -0.029828500747680665f, 	[0, 2] = -0.0096899001300334934f,	[0, 3] = 0
		,	[1, 0] = 0.05347749963402748f, 	[1, 1] = 4.0123300552368164f, 		[1, 2] = -0.14524099230766296f,		[1, 3] = 0
		,	[2, 0] = -0.001543849986046553f, [2, 1] = -0.026749900728464127f, 	[2, 2] = -0.99983996152877808f, 		[2, 3] = -2.0001997947692871f
		,	[3, 0] = -0.001543849986046553f, [3, 1] = -0.026749900728464127f, 	[3, 2] = -0.99963998794555664f,   	[3, 3] = 0
		};
		
		// The matrix is rebuilt and reapplied in every LateUpdate, so it overrides any projection
		// change made during Update in the same frame.
		if(enable) camera.projectionMatrix = m;
		else{
			camera.projectionMatrix = default_matrix;
			camera.ResetProjectionMatrix();
		}
	}
}
