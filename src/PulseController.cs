/*
 * Spawns pulses and pools the automatic ones. A single player pulse is created at start if
 * enabled. Every spawnTime seconds an auto pulse is placed 50 units behind the player, moving at
 * twice the player's speed. An active auto pulse goes back to the inactive pool once it is more
 * than 100 units ahead of the player or its lifetime has run out. New auto pulses reuse pooled
 * ones before new ones are instantiated.
 */
using System.Collections.Generic;
using UnityEngine;

public class PulseController : MonoBehaviour {

	public static PulseController inst;

	public bool createAutoPulses = true;
	public bool createPlayerPulse = true;

	public float spawnTime = 0.8f;
	
	public Pulse playerPulsePrefab;
	private Pulse playerPulse;

	public AutoPulse autoPulsePrefab;
	private List<AutoPulse> activeAutoPulses = new List<AutoPulse>();
	private List<AutoPulse> inactiveAutoPulses = new List<AutoPulse>();

	public float spawnTimer;

	void Awake () {
		inst = this;
	}

	void Start () {
		if (createPlayerPulse) {
			CreatePlayerPulse();
		}
	}

	void Update () {
		spawnTimer += Time.deltaTime;
		if (createAutoPulses && spawnTimer >= spawnTime) {
			CreateAutoPulse(Player.inst.distance - 50f, Player.inst.speed*2);
			spawnTimer = 0f;
		}

		// update all the regular pulses
		if (createPlayerPulse) {
			playerPulse.UpdatePulse();
		}

		for (int i = 0; i < activeAutoPulses.Count; i++) {
			activeAutoPulses[i].UpdatePulse();

			if (activeAutoPulses[i].distance > (Player.inst.distance) + 100f 
			     || activeAutoPulses[i].pulseLifeTimer >= activeAutoPulses[i].pulseLifeTime) {
				activeAutoPulses[i].gameObject.SetActive(false);
				inactiveAutoPulses.Add(activeAutoPulses[i]);
				activeAutoPulses.Remove(activeAutoPulses[i]);
				// Stepping back keeps the loop from skipping the pulse that shifts into the freed
				// slot.
				i--;
			}
		}
	}

	private void CreatePlayerPulse () {
		playerPulse = Instantiate(playerPulsePrefab, Vector3.zero, Quaternion.identity) as Pulse;
		playerPulse.StartPulse();
	}

	public AutoPulse CreateAutoPulse (float distance, float speed = 55) {
		AutoPulse tmpAutoPulse;
		if (inactiveAutoPulses.Count == 0) {
			tmpAutoPulse = Instantiate(autoPulsePrefab, Vector3.zero, Quaternion.identity) as AutoPulse;
		}
		else {
			tmpAutoPulse = inactiveAutoPulses[0];
			tmpAutoPulse.gameObject.SetActive(true);
			inactiveAutoPulses.Remove(inactiveAutoPulses[0]);
		}

		tmpAutoPulse.SetDistance(distance);
		tmpAutoPulse.SetSpeed(speed);
		tmpAutoPulse.StartPulse();
		activeAutoPulses.Add(tmpAutoPulse);

		return tmpAutoPulse;
	}
}
