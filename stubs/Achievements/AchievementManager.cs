// Stand-in for the achievements service: keeps each achievement's progress in memory.
using System.Collections.Generic;
using UnityEngine;

public class AchievementManager : MonoBehaviour {
	public static AchievementManager inst;

	readonly Dictionary<string, float> progress = new Dictionary<string, float>();

	void Awake() {
		inst = this;
	}

	public void AddProgressToAchievement(string achievementName, float amount) {
		float current;
		progress.TryGetValue(achievementName, out current);
		progress[achievementName] = current + amount;
	}
}
