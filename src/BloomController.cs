/*
 * Drives a Bloom effect: the quality setting switches it off or selects cheap or high quality, and
 * lens flare intensity is either set directly or eased toward a target through an animation curve.
 */
using UnityEngine;

public class BloomController : MonoBehaviour {
	public Bloom bloom;
	public BloomEffectQualitySettings quality;
	
	public AnimationCurve tweenAnimCurve;
	
	public float lensFlareIntensity = 0;
	public float lastTargetLensFlareIntensity = 0;
	public float targetLensFlareIntensity = 0;
	public float lensFlareTweenTime = 0;
	public float lensFlareTweenTimer = 0;
	
	void Update() {
		UpdateLensFlareTween();
		
		// Reapplies the field every frame, so any change to lensFlareIntensity, including one made
		// in the inspector, reaches the effect.
		SetLensFlareIntensity(lensFlareIntensity);
	}
	
	public void SetQualityLevel(BloomEffectQualitySettings _quality) {
		quality = _quality;
		
		
		if (quality == BloomEffectQualitySettings.Off) {
			bloom.enabled = false;
		} else {
			bloom.enabled = true;
			
			if (quality == BloomEffectQualitySettings.Cheap) {
				bloom.quality = Bloom.BloomQuality.Cheap;
			} else {
				bloom.quality = Bloom.BloomQuality.High;
			}
		}
	}
	
	
	public void UpdateLensFlareTween() {
		// With a tween time of zero the timer is never below it, so no tween runs. Example: a
		// tween from 0 to 1 over 2 seconds evaluates the curve at 0.5 after 1 second and blends
		// the two values by its output.
		if (lensFlareTweenTimer < lensFlareTweenTime) {
			lensFlareTweenTimer += Time.deltaTime;
			
			SetLensFlareIntensity(Mathf.Lerp(lastTargetLensFlareIntensity, targetLensFlareIntensity, tweenAnimCurve.Evaluate(lensFlareTweenTimer / lensFlareTweenTime)));
		}
	}
	
	public void SetLensFlareIntensity(float _lensFlareIntensity) {
		bloom.lensflareIntensity = lensFlareIntensity = _lensFlareIntensity;
	}
	
	public void TweenLensFlareIntensity(float _lensFlareIntensity, float _lensFlareTweenTime) {
		// The tween starts from the current intensity, so retargeting in the middle of a tween
		// continues without a jump.
		lastTargetLensFlareIntensity = lensFlareIntensity;
		targetLensFlareIntensity = _lensFlareIntensity;
		lensFlareTweenTime = _lensFlareTweenTime;
		
		lensFlareTweenTimer = 0;
	}
}
