/*
 * Controls a depth of field effect used as a blur. The quality setting picks the blur sample count
 * or disables the effect. Blur intensity in [0,1] maps to focal size and is either set at once or
 * eased through an animation curve. Tweens advance only while quality is not Off.
 */
using UnityEngine;

public class BlurController : MonoBehaviour {
	public DepthOfFieldScatter depthOfField;
	public BlurEffectQualitySettings quality;
	
	public AnimationCurve tweenAnimCurve;

	public float blurIntensity = 0;
	public float lastTargetBlurIntensity = 0;
	public float targetBlurIntensity = 0;
	public float blurTweenTime = 0;
	public float blurTweenTimer = 0;
	
	
	void Start() {
	}
	
	void Update() {
		if (quality == BlurEffectQualitySettings.Off) {
			return;
		}
		
		UpdateBlurTween();
	}
	
	
	public void SetQualityLevel(BlurEffectQualitySettings _quality) {
		quality = _quality;
		
		
		if (quality == BlurEffectQualitySettings.Off) {
			depthOfField.enabled = false;
			// Clearing both timer and duration leaves no tween pending when quality is raised
			// again.
			blurTweenTimer = blurTweenTime = 0;
			blurIntensity = 0;
		} else if (quality == BlurEffectQualitySettings.Low) {
			depthOfField.enabled = true;
			
			depthOfField.blurSampleCount = DepthOfFieldScatter.BlurSampleCount.Low;
		} else if (quality == BlurEffectQualitySettings.Medium) {
			depthOfField.enabled = true;

			depthOfField.blurSampleCount = DepthOfFieldScatter.BlurSampleCount.Medium;
		} else if (quality == BlurEffectQualitySettings.High) {
			depthOfField.enabled = true;

			depthOfField.blurSampleCount = DepthOfFieldScatter.BlurSampleCount.High;
		}
	}
	
	
	
	public void UpdateBlurTween() {
		if (blurTweenTimer < blurTweenTime) {
			blurTweenTimer += Time.deltaTime;
			
			SetBlurIntensity(Mathf.Lerp(lastTargetBlurIntensity, targetBlurIntensity, tweenAnimCurve.Evaluate(blurTweenTimer / blurTweenTime)));
		}
	}
	
	public void SetBlurIntensity(float _blurIntensity) {
		// Clamping keeps focalSize between 2 (intensity 0) and 0 (intensity 1); for example, 0.25
		// gives 1.5.
		_blurIntensity = Mathf.Clamp01(_blurIntensity);
		
		blurIntensity = _blurIntensity;
		
		depthOfField.focalSize = 2.0f - blurIntensity*2.0f;
	}
	
	public void TweenBlurIntensity(float _blurIntensity, float _blurTweenTime) {
		// A zero duration applies the value at once. The lines below then record it as both start
		// and target, and the zero duration keeps UpdateBlurTween idle.
		if (_blurTweenTime == 0) {
			SetBlurIntensity(_blurIntensity);
		}
		
		lastTargetBlurIntensity = blurIntensity;
		targetBlurIntensity = _blurIntensity;
		blurTweenTime = _blurTweenTime;
		
		blurTweenTimer = 0;
	}
}
