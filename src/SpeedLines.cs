/*
 * Tweens the tint of the speed-line particles and writes FOV to the camera each frame. TweenColor
 * starts from the material's current tint, Update steps toward the target, and SetColor applies
 * each colour, pausing the particles at zero alpha.
 */
using UnityEngine;

public class SpeedLines : MonoBehaviour {
  
	public Camera cam;
	public ParticleSystem particles;
	public Material particleMaterial;
	
	public float colorTweenTimer;
	public float colorTweenTime;
	
	public Color targetColor;
	public Color lastTargetColor;
	
	public float FOV = 80;
	
	void Awake() {
		particles = GetComponent<ParticleSystem>();
	}
	
	// Update is called once per frame
	void Update () {
		if (colorTweenTimer < colorTweenTime) {
			colorTweenTimer += Time.deltaTime;
			// The last step sets the target itself, so the final colour is exactly the target.
			if (colorTweenTimer >= colorTweenTime) {
				colorTweenTimer = colorTweenTime;
				SetColor(targetColor);
			} else {
				SetColor(Color.Lerp(lastTargetColor, targetColor, colorTweenTimer / colorTweenTime));
			}
		}
		
		// Camera FOV
		cam.fieldOfView = FOV;
	}

	public virtual void TweenColor(Color newColor, float time) {
		lastTargetColor = GetColor();
		targetColor = newColor;
		colorTweenTime = time;
		colorTweenTimer = 0;	
		// Update runs no tween of zero length, so its colour is set at once.
		if (time == 0) {
			SetColor(newColor);
		}
	}
	
	public void SetColor(Color newColor) {
		particleMaterial.SetColor("_TintColor", newColor);
		
		if (newColor.a == 0) {
			particles.Pause();
		} else {
			particles.Play();
		}
	}
	
	public Color GetColor() {
		return particleMaterial.GetColor("_TintColor");
	}
	
}
