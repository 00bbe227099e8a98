/*
 * Switches a set of pixelize and color correction effects on or off together, applying the
 * inspector value of isActive when the component starts.
 */
using UnityEngine;

public class GameBoyEffectController : MonoBehaviour {
	public bool isActive;
	
	public ColorCorrectionCurves[] colorEffects;
	public SimplePixelizer[] pixelizeEffects;
	
	
	void Start() {
		SetActive(isActive);
	}
	
	public void ToggleActive() {
		SetActive(!isActive);
	}
	
	public void SetActive(bool state) {
		isActive = state;
		
		
		foreach (SimplePixelizer pixElem in pixelizeEffects) {
			pixElem.enabled = isActive;
		}
		
		foreach (ColorCorrectionCurves colorElem in colorEffects) {
			colorElem.enabled = isActive;
		}
		
	}
}
