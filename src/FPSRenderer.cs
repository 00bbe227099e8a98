/*
 * Shows the current rate from FPSCounter.Instance as whole-number text, coloured red below 8,
 * yellow below 14, green below 18, blue below 24 and white otherwise.
 */
using UnityEngine;

[RequireComponent (typeof (GUIText))]
public class FPSRenderer : MonoBehaviour {
	
	private GUIText text;
	
	void Awake() {
		text = GetComponent<GUIText>();
	}
	
	void Update() {
		if (FPSCounter.Instance.fps < 8) {
			text.color = Color.red;
		}
		else if (FPSCounter.Instance.fps < 14) {
			text.color = Color.yellow;
		}
		else if (FPSCounter.Instance.fps < 18) {
			text.color = Color.green;
		}
		else if (FPSCounter.Instance.fps < 24) {
			text.color = Color.blue;
		}
		else {
			text.color = Color.white;
		}
		
		text.text = (FPSCounter.Instance.fps.RoundTo(0)).ToString() + " fps";
	}
	
}
