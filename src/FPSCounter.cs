/*
 * Measures frames per second with a coroutine started in Awake. The coroutine counts frames over
 * each sampling window and publishes the rate in fps through the static Instance.
 */
using UnityEngine;
using System.Collections;
using System.Linq;
using System.Collections.Generic;


public class FPSCounter : MonoBehaviour
{
	
	public static FPSCounter Instance;

	public AnimationCurve deltaTimeCurve;

	public float fps {get; protected set;}
	
	public float frequency = .5f;
		
		
	void Awake() {
		Instance = this;
		StartCoroutine(FPS());
	}
	
	void _Start() {
		
		deltaTimeCurve = new AnimationCurve();
		
	}
	
	void _Update() {
				
		deltaTimeCurve.AddKey(new Keyframe(Time.realtimeSinceStartup, Time.deltaTime));
		
		fps = GetAveragedFPS();
		
	}
	
	/// <summary>
	/// Walks the keys newest first, stops at the first key older than the window, and inverts the
	/// mean frame time.
	/// </summary>
	float GetAveragedFPS() {
		
		List<float> dts = new List<float>();
		
		for (int i = deltaTimeCurve.keys.Length - 1; i > 0 ;i--) {
			if (deltaTimeCurve.keys[i].time > (Time.realtimeSinceStartup - frequency)) {
				dts.Add(deltaTimeCurve.keys[i].value);
			} else {
				break;
			}
			
		}
		
		return (1f/dts.Average());
	}
	
	void OnApplicationPause() {
	}
	
	void OnApplicationResume() {
	}

	IEnumerator FPS()
	{
		// Infinite loop executed every "frequency" seconds.
		while (true) {
			// Update the FPS
			int lastFrameCount = Time.frameCount;
			// The span is measured in real time, so time scaling does not skew the rate.
			var lastTime = Time.realtimeSinceStartup;
			
			yield return new WaitForSeconds(frequency);
			
			var timeSpan = Time.realtimeSinceStartup - lastTime;
			var frameCount = Time.frameCount - lastFrameCount;
			
			// For example, 15 frames over 0.5 s gives 30, and the result is rounded to a whole
			// number.
			fps = Mathf.RoundToInt(frameCount / timeSpan);
		}
	}
}
