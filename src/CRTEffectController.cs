/*
 * Turns the CRT screen effect off for the Off quality level and on for every other level.
 */
using UnityEngine;

public class CRTEffectController : MonoBehaviour {
	public TVShader crtEffect;
	public CRTEffectQualitySettings quality;

	
	void Start() {
	
	}
	
	public void SetQualityLevel(CRTEffectQualitySettings _quality) {
		quality = _quality;
		
		
		if (quality == CRTEffectQualitySettings.Off) {
			crtEffect.enabled = false;
		} else {
			crtEffect.enabled = true;
		}
	}
}
