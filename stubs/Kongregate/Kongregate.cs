// Stand-in for the Kongregate stats service: logs the stats it is sent.
using UnityEngine;

public static class Kongregate {
	public static void SubmitStat(string statName, int value) {
		Debug.Log("Stat submitted: " + statName + " = " + value);
	}
}
