/*
 * While active, cycles a TextMesh's color through a gradient, using a sine wave mapped onto the
 * gradient's 0 to 1 range.
 */
using UnityEngine;


public class TextPulse : MonoBehaviour {
	public TextMesh textMesh;
	
	public Gradient gradient;
	
	public float pulseTimer = 0.0f;
	public float pulseSpeed = 2;
	
	public bool isActive = true;
	
	void Awake() {
        if( !textMesh ) {
			textMesh = GetComponent<TextMesh>();
		}
    }
	

	void Update() {
		if (!isActive) {
			return;
		}
		
		pulseTimer += Time.deltaTime * pulseSpeed;
		
		// With pulseSpeed 2, one full color cycle takes about 3.14 seconds.
		textMesh.color = gradient.Evaluate(0.5f * (1.0f + Mathf.Sin(pulseTimer)));
	}
	
	public void StopAndReset() {
		// The last evaluated color stays on the text after stopping.
		isActive = false;
		pulseTimer = 0.0f;
	}
}
