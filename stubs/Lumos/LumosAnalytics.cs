// Stand-in for the Lumos analytics service: logs the events it is sent.
using UnityEngine;

public static class LumosAnalytics {
	public static void RecordEvent(string eventName) {
		Debug.Log("Analytics event: " + eventName);
	}
}
