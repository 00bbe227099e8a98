/*
 * Counts musical beats from a tempo. ChangeBPM turns beats per minute into seconds per beat and
 * into path distances per beat at the player's speed. Update counts down that interval and raises
 * beat flags that last for one frame only.
 */
using UnityEngine;

public class RhythmController : MonoBehaviour {

	public static RhythmController inst;

	// Temp music stuff
	public AudioClip music;

	// Music info
	public float songBPM = 120f;
	public float songBPS = 120f;
	public bool onQuarter;
	public bool onHalf;
	public bool onWhole;
	public bool onDouble;
	public int currentBeat;
	public float beatTimer;
	public float beatTime;
	public float quarterDistance;
	public float halfDistance;
	public float wholeDistance;
	public float doubleDistance;

	void Awake () {
		inst = this;
	}

	// Use this for initialization
	void Start () {
		InitSound();

		StartGame();
	}

	public void StartGame () {
		currentBeat = 0;
		ChangeBPM();
	}
	public void EndGame () {
	}

	private void InitSound () {
	}

	public void ChangeBPM () {
		// songBPS holds seconds per beat. For example, 120 BPM gives 0.5 s, and at speed 50 a
		// quarter spans 25 units and a whole spans 100.
		songBPS = 60f / songBPM;
		beatTime = songBPS;
		quarterDistance = Player.inst.speed * beatTime;
		halfDistance = quarterDistance * 2f;
		wholeDistance = halfDistance * 2f;
		doubleDistance = wholeDistance * 2f;
	}

	void FixedUpdate () {
	}
	void Update () {
		onQuarter = false;
		onHalf = false;
		onWhole = false;
		onDouble = false;
		beatTimer -= Time.deltaTime;
		if (beatTimer < 0) {
			Beat ();
			beatTimer = beatTime;
		}
	}

	private void Beat () {
		currentBeat++;
		// Every beat sets onQuarter, and every 2nd, 4th and 8th beat also sets the half, whole and
		// double flags.
		if (currentBeat % 1 == 0) {
			onQuarter = true;
			if (currentBeat % 2 == 0) {
				onHalf = true;
				if (currentBeat % 4 == 0) {
					onWhole = true;
					if (currentBeat % 8 == 0) {
						onDouble = true;
					}
				}
			}
		}
	}
}
