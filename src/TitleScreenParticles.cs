/*
 * Tweens the tint of the title-screen particles: TweenColor records the start, target and
 * duration, Update steps toward the target, and SetColor writes the tint.
 */
using UnityEngine;

public class TitleScreenParticles : MonoBehaviour {
  
	public ParticleSystem particles;
	public Material particleMaterial;
	
	public float colorTweenTimer;
	public float colorTweenTime;
	
	public Color targetColor;
	public Color lastTargetColor;
	
	void Awake() {
		particles = GetComponent<ParticleSystem>();
	}
	
	// Update is called once per frame
	void Update () {
		if (colorTweenTimer < colorTweenTime) {
			colorTweenTimer += Time.deltaTime;
			if (colorTweenTimer >= colorTweenTime) {
				colorTweenTimer = colorTweenTime;
				SetColor(targetColor);
			}
			else {
				SetColor(Color.Lerp(lastTargetColor, targetColor, colorTweenTimer / colorTweenTime));
			}
		}
	}

	public virtual void TweenColor(Color newColor, float time) {
		lastTargetColor = GetColor();
		targetColor = newColor;
		colorTweenTime = time;
		// With a time of zero the check in Update never passes, so no colour is applied.
		colorTweenTimer = 0;	
	}
	
	public void SetColor(Color newColor) {
		particleMaterial.SetColor("_TintColor", newColor);
		
		// Only an alpha of exactly 0 pauses the particles; any other alpha resumes play.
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
