/*
 * Keeps a master volume that can be tweened over time and drives six plain filter controllers by
 * forwarding Awake, Start and Update to each in a fixed order. The controllers are not components,
 * so they run only through these calls.
 */
using UnityEngine;

public class AudioListenerController : MonoBehaviour {
	/// <summary>
	/// Assigned in Awake, so it refers to the last instance awakened.
	/// </summary>
	public static AudioListenerController inst;

	public float lastTargetVolume,targetVolume, volumeTweenTime, volumeTweenTimer;
	public float volume = 1;

	public LowPassFilterController lowPassFilter;
	public HighPassFilterController highPassFilter;
	public EchoFilterController echoFilter;
	public DistortionFilterController distortionFilter;
	public ReverbFilterController reverbFilter;
	public ChorusFilterController chorusFilter;

	void Awake() {
		inst = this;
		
		lowPassFilter.Awake();
		highPassFilter.Awake();
		echoFilter.Awake();
		distortionFilter.Awake();
		reverbFilter.Awake();
		chorusFilter.Awake();
	}

	void Start() {
		lowPassFilter.Start();
		highPassFilter.Start();
		echoFilter.Start();
		distortionFilter.Start();
		reverbFilter.Start();
		chorusFilter.Start();
	}

	void Update() {
		UpdateVolume();
		
		lowPassFilter.Update();
		highPassFilter.Update();
		echoFilter.Update();
		distortionFilter.Update();
		reverbFilter.Update();
		chorusFilter.Update();
	}
	
	public void UpdateVolume() {
		if (volumeTweenTimer < volumeTweenTime) {
			volumeTweenTimer += Time.deltaTime;
			// Example: TweenVolume(0, 2) from volume 1 gives 0.5 after one second. Mathf.Lerp
			// clamps t, so a timer that overshoots lands exactly on the target. A zero tween time
			// never enters this branch.
			SetVolume(Mathf.Lerp(lastTargetVolume, targetVolume, volumeTweenTimer / volumeTweenTime));
		}
	}
	
	public void SetVolume(float _volume) {
		volume = _volume;
	}

	public void TweenVolume(float _volume, float _volumeTweenTime) {
		// The tween starts from the current volume, so an interrupted tween continues from where
		// it stopped.
		lastTargetVolume = volume;
		targetVolume = _volume;
		volumeTweenTime = _volumeTweenTime;
		volumeTweenTimer = 0;
	}
}
