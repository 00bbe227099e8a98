/*
 * Holds audio clips for play states and rotation sounds behind a shared instance. Each
 * ResponsiveAudioClip tags a clip with energy, calmness and danger values, which default to 0.5.
 */
using System;
using UnityEngine;

public class SoundController : MonoBehaviour {
	
	public static SoundController inst;
	
	public ResponsiveAudioClip[] playing;
	public ResponsiveAudioClip[] gameOver;

	public AudioClip[] defaultRotateLeftSounds;
	public AudioClip[] defaultRotateRightSounds;
	
	void Awake () {
		inst = this;
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	public void RotateLeft () {
	}
	public void RotateRight () {
	}
}

[Serializable]
public class ResponsiveAudioClip {
	
	public AudioClip clip;
	
	public float energy = 0.5f;
	public float calmness = 0.5f;
	public float danger = 0.5f;
	
	public ResponsiveAudioClip() {
		
	}
}
