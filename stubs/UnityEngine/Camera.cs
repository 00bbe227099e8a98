// Stand-in for the Unity engine: cameras and their projection maths (nothing is drawn).
namespace UnityEngine {
	public class Camera : Behaviour {
		public float fieldOfView = 60f;
		public bool orthographic;
		public float orthographicSize = 5f;
		public float nearClipPlane = 0.3f;
		public float farClipPlane = 1000f;
		public Color backgroundColor = Color.black;
		float? fixedAspect;
		Matrix4x4? customProjection;

		public static Camera main {
			get {
				foreach (Component c in EngineLoop.components) {
					if (c is Camera cam && cam && cam.isActiveAndEnabled && cam.tag == "MainCamera") return cam;
				}
				return null;
			}
		}

		public float aspect {
			get { return fixedAspect ?? (float)Screen.width / Screen.height; }
			set { fixedAspect = value; }
		}

		public Matrix4x4 projectionMatrix {
			get {
				if (customProjection.HasValue) return customProjection.Value;
				if (!orthographic) return Matrix4x4.Perspective(fieldOfView, aspect, nearClipPlane, farClipPlane);
				return Matrix4x4.Ortho(-orthographicSize * aspect, orthographicSize * aspect, -orthographicSize, orthographicSize, nearClipPlane, farClipPlane);
			}
			set { customProjection = value; }
		}

		public void ResetProjectionMatrix() {
			customProjection = null;
		}

		/// <summary>Viewport x and y run 0 to 1; z is the distance in front of the camera.</summary>
		public Vector3 ViewportToWorldPoint(Vector3 viewport) {
			// Unlike Unity, this ignores any matrix set through projectionMatrix and works from
			// fieldOfView, orthographicSize and aspect alone.
			float halfHeight = orthographic ? orthographicSize : Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad) * viewport.z;
			Vector3 local = new Vector3((viewport.x * 2f - 1f) * halfHeight * aspect, (viewport.y * 2f - 1f) * halfHeight, viewport.z);
			return transform.position + transform.rotation * local;
		}

		public Ray ScreenPointToRay(Vector3 position) {
			float x = position.x / Screen.width, y = position.y / Screen.height;
			if (orthographic) return new Ray(ViewportToWorldPoint(new Vector3(x, y, nearClipPlane)), transform.forward);
			Vector3 origin = transform.position;
			return new Ray(origin, ViewportToWorldPoint(new Vector3(x, y, 1f)) - origin);
		}
	}
}
