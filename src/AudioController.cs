/*
 * Keeps a pool of child AudioSource objects for playing clips and controls overall volume through
 * AudioListener.volume. PlaySound reuses the first pooled source that is not playing, and the pool
 * grows only when every source is busy. Muting stores the current master volume and sets the
 * listener to zero; unmuting restores the stored value. The static inst is assigned in Awake, so
 * other scripts reach this component through it.
 */
using UnityEngine;
using System.Collections.Generic;


public class AudioController : MonoBehaviour {
	public static AudioController inst;
	
	
	private List<AudioSource> channels = new List<AudioSource>();
	
	public float masterVolume = 1.0f;
	
	
	public bool muted;
	public float savedMasterVolume = 0.0f;
	
	void Awake() {
		inst = this;
		// Stored before any muting, so a later unmute restores the inspector value rather than
		// zero.
		savedMasterVolume = masterVolume;
		
		// SetMute returns early when the state already matches, so a source muted in the
		// inspector zeroes the volume here.
		if (muted) {
			SetMasterVolume(0.0f);
		}
	}
	
	void Update() {
	
	}
	
	public void SetMasterVolume(float _volume) {
		masterVolume = _volume;
		AudioListener.volume = masterVolume;
	}
	
	public void ToggleMute() {
		SetMute(!muted);
	}
	
	public void SetMute(bool _muted) {
		// Repeated calls with the same state are ignored, so a second mute cannot overwrite
		// savedMasterVolume with zero.
		if (_muted == muted) {
			return;
		}
		
		muted = _muted;
		
		if (muted) {
			savedMasterVolume = masterVolume;
			SetMasterVolume(0.0f);
		} else {
			SetMasterVolume(savedMasterVolume);
		}
	}
	
	public AudioSource PlayRandomSound(AudioClip[] newClips, bool loop = false, float newVolume = 1.0f, float newPitch = 1.0f) {
		// Random.Range with int bounds excludes the upper bound, so any index from 0 to Length-1
		// can be picked.
		return PlaySound(newClips[Random.Range(0, newClips.Length)], loop, newVolume, newPitch);
	}
	
	public AudioSource PlaySound(AudioClip newClip, bool loop = false, float newVolume = 1.0f, float newPitch = 1.0f) {
		
		AudioSource available = FindFreeChannel();
		available.clip = newClip;
		
		available.loop = loop;
		available.volume = newVolume;
		available.pitch = newPitch;
		
		available.Play();
		
		// Sources started while muted are also muted individually, in addition to the zero
		// listener volume; a reused source started after unmuting plays again.
		if (muted) {
			available.mute = true;
		} else {
			available.mute = false;
		}
		
		return available;
	}
	
	public void StopSound(AudioSource source) {
		(FindSource(source)).Stop();
	}
	
	public AudioSource FindSource(AudioSource source) {
		for (int i=0; i<channels.Count; i++) {
			if (channels[i] == source) {
				return channels[i];
			}
		}
		
		return null;
	}
	
	private AudioSource CreateNewChannel() {
		GameObject newChannel = new GameObject("AudioSource"+channels.Count);
		newChannel.AddComponent("AudioSource");
		newChannel.transform.parent = transform;
		
		return newChannel.GetComponent<AudioSource>();
	}
	
	private AudioSource CreateNewChannel(GameObject source) {
		source.AddComponent("AudioSource");
		source.transform.parent = transform;
		
		return source.GetComponent<AudioSource>();
	}
	
	/// <summary>
	/// A source that has finished or been stopped counts as free, so PlaySound overwrites its
	/// previous clip and settings.
	/// </summary>
	private AudioSource FindFreeChannel() {
		for (int i=0; i<channels.Count; i++) {
			if (!channels[i].isPlaying) {
				return channels[i];
			}
		}
		
		// No source is free, so a new child is created and named after the current pool size; with
		// three sources already pooled it becomes AudioSource3.
		tmpAudioSource = CreateNewChannel();
		channels.Add(tmpAudioSource);
		return tmpAudioSource;
	}
	private AudioSource tmpAudioSource;
}
