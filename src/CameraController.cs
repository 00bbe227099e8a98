using UnityEngine;

/// <summary>
/// The game camera. In play it follows the player's camera point; on the title screen it runs a
/// dolly zoom that keeps dollyZoomTarget the same size on screen while TitleScreenMode moves it.
/// It adds the speed FOV to the field of view and tints the background by colour and danger.
/// </summary>
public class CameraController : MonoBehaviour
{
		//INSTANCE
		public static CameraController inst;

		//EFFECTS
		public BloomController bloomController;
		public BlurController blurController;
		public RGBEffect chromaticAbberation;

		//DOLLY ZOOM
		public Transform dollyZoomTarget;
		private bool dollyZoomActive;
		private float dollyZoomHeight;

		//FOLLOW
		private bool followPlayer = true;

		//FIELD OF VIEW
		public float fieldOfView = 95f;
		private bool useSpeedFOV;
		private float targetSpeedFOV;

		//COLOR
		public Color backgroundColor = Color.black;
		public Color dangerColor = Color.red;
		private bool colorTweening;
		private float colorTweenTimer;
		private float colorTweenTime;
		private Color lastTargetColor;
		private Color targetColor;

		//AWAKE
		private void Awake ()
		{
				inst = this;
		}

		//START CAMERA CONTROLLER
		public void StartCameraController ()
		{
				camera.fieldOfView = fieldOfView;
		}

		//UPDATE CAMERA CONTROLLER
		public void UpdateCameraController ()
		{
				if (followPlayer) {
						transform.position = Player.inst.cameraPos;
						transform.rotation = Player.inst.cameraRot;
				}

				if (colorTweening) {
						colorTweenTimer += Time.deltaTime;
						SetBackgroundColor (Color.Lerp (lastTargetColor, targetColor, colorTweenTimer / colorTweenTime));
						if (colorTweenTimer >= colorTweenTime) {
								colorTweening = false;
						}
				}

				if (dollyZoomActive) {
						// The view height at the target's distance stays what it was when the zoom began.
						float distance = Vector3.Distance (transform.position, dollyZoomTarget.position);
						camera.fieldOfView = 2f * Mathf.Atan (dollyZoomHeight * 0.5f / distance) * Mathf.Rad2Deg;
				} else {
						camera.fieldOfView = fieldOfView + (useSpeedFOV ? targetSpeedFOV : 0f);
				}
		}

		public void ChangeGameMode ()
		{
				SetTargetSpeedFOV (0f);
		}

		public void StartGame ()
		{
				SetTargetSpeedFOV (0f);
		}

		public void EndGame ()
		{
				SetTargetSpeedFOV (0f);
		}

		public void ResetTransform ()
		{
				transform.position = Vector3.zero;
				transform.rotation = Quaternion.identity;
		}

		public void SetFollowPlayer (bool state)
		{
				followPlayer = state;
		}

		public void SetDollyZoomActive (bool state)
		{
				dollyZoomActive = state;
				if (state) {
						dollyZoomHeight = 2f * Vector3.Distance (transform.position, dollyZoomTarget.position) * Mathf.Tan (fieldOfView * 0.5f * Mathf.Deg2Rad);
				}
		}

		public void SetUseSpeedFOV (bool state)
		{
				useSpeedFOV = state;
		}

		public void SetTargetSpeedFOV (float speedFOV)
		{
				targetSpeedFOV = speedFOV;
		}

		//COLOR
		public void SetColor (Color newColor)
		{
				colorTweening = false;
				SetBackgroundColor (newColor);
		}

		public void TweenColor (Color newColor, float time)
		{
				lastTargetColor = backgroundColor;
				targetColor = newColor;
				colorTweenTime = time;
				colorTweenTimer = 0f;
				colorTweening = true;
		}

		private void SetBackgroundColor (Color newColor)
		{
				backgroundColor = newColor;
				camera.backgroundColor = newColor;
		}

		public void SetBackgroundColorByDanger (float danger)
		{
				camera.backgroundColor = Color.Lerp (backgroundColor, dangerColor, danger);
		}
}
