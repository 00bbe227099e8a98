/*
 * Each LateUpdate builds an off-center perspective matrix from the inspector's near-plane extents
 * and the camera's own clip distances, then assigns it as the camera projection.
 */
using UnityEngine;

[ExecuteInEditMode]
public class CameraMatrixTest1 : MonoBehaviour {
	public float left = -0.2f;
	public float right = 0.2f;
	public float top = 0.2f;
	public float bottom = -0.2f;
	
	void LateUpdate () {
		var thisCamera = this.camera;
		float far = thisCamera.farClipPlane;
		float near = thisCamera.nearClipPlane;
		var m = PerspectiveOffCenter(left, right, bottom, top, near, far);
		thisCamera.projectionMatrix = m;
	}
	
	static Matrix4x4 PerspectiveOffCenter(float left, float right, float bottom, float top, float near, float far) {
		float x =  2.0f * near / (right - left);
		float y =  2.0f * near / (top - bottom);
		// a and b shear the frustum and are zero for symmetric extents. x is 2·near/(right-left),
		// so near 0.3 and width 0.4 give 1.5. Left and right must differ, and so must top and
		// bottom.
		float a = (right + left) / (right - left);
		float b = (top + bottom) / (top - bottom);
		float c = -(far + near) / (far - near);
		float d = -(2.0f * far * near) / (far - near);
		float e = -1.0f;
		return new Matrix4x4 {
			[0, 0] = x, [0, 1] = 0, [0, 2] = a, [0, 3] = 0
		,	[1, 0] = 0, [1, 1] = y, [1, 2] = b, [1, 3] = 0
		,	[2, 0] = 0, [2, 1] = 0, [2, 2] = c, [2, 3] = d
		,	[3, 0] = 0, [3, 1] = 0, [3, 2] = e, [3, 3] = 0
		};
	}
}
